/*
 * Declares one public struct whose only member is the int reserved.
 */
namespace Calleno.OpenCNC.BridgeAPIStruct
{
    public struct In_OCA_SetMMIThreadAffinity
    {
        public int reserved;
    }
}
