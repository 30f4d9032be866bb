/*
 * Groups five int values into one value-type record with no methods; copies are independent.
 */
namespace Calleno.OpenCNC
{
    #region Struct
    internal struct In_OCK_Grinder_DoTuneAngle
    {
        public int nTunningState;
        public int nSpdID;
        public int nEncoderType;
        public int nEncoderID;
        public int SpdSpeed;
    };
    #endregion // Struct

}
