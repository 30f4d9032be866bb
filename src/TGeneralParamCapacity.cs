/*
 * Groups three integer counts describing general parameter capacity.
 */
namespace Calleno.OpenCNC
{
    public struct TGeneralParamCapacity
    {
        public int nParamDescripDimension;
        public int nParamCtrlDimension;
        public int nNumOfParam;
    };
}
