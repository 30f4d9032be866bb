/*
 * Output struct for the native bridge call; hr carries its status code.
 */
namespace Calleno.OpenCNC.BridgeAPIStruct
{
    public struct Out_OCA_SetMMIThreadAffinity
    {
        public int hr;
    }
}
