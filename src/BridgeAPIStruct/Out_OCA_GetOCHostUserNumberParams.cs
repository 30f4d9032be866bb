/*
 * Holds two integer output fields, hr and nCount, for one bridge call.
 */
namespace Calleno.OpenCNC.BridgeAPIStruct
{
    public struct Out_OCA_GetOCHostUserNumberParams
    {
        public int hr;
        public int nCount;
    }
}
