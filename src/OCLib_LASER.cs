/*
 * Declares input records for laser operations, each a plain value type holding int or double
 * fields and no methods; all are internal except In_OCK_LASER_SetHomePosition, which is public.
 * They share no state and impose no call order: a caller fills the fields and passes the struct,
 * which is copied on assignment.
 */
namespace Calleno.OpenCNC
{
    #region Struct
    /// <summary>
    /// Fields are laid out in declaration order under the default sequential layout, so reordering
    /// them changes the memory layout of the record.
    /// </summary>
    internal struct In_OCK_LASER_AdjustSpecifiedPoint
    {
        public int   nXCount;
        public int   nYCount;
        public int   nMaxSize;
        public int   XPos;
        public int   YPos;
        public int   ActualXPos;
        public int   ActualYPos;
    };

    internal struct In_OCK_LASER_ClearDCTData
    {
        public int   nDestination;
    };

    internal struct In_OCK_LASER_GetDCTUserStrokeLimit
    {
        public int   nDir;
    };

    internal struct In_OCK_LASER_GetGeomAdjustParam
    {
        public int   nSelect;
    };

    internal struct In_OCK_LASER_SaveDCTData
    {
        public int   nDestination;
    };

    /// <summary>
    /// The only record here with double fields, four 8-byte values in declaration order.
    /// </summary>
    internal struct In_OCK_LASER_SetBarrelFactor
    {
        public double   nBarrelFactorX_Ng;
        public double   nBarrelFacotrX_Ps;
        public double   nBarrelFactorY_Ng;
        public double   nBarrelFactorY_Ps;
    };

    internal struct In_OCK_LASER_SetCreateTableMode
    {
        public int   nMode;
    };

    internal struct In_OCK_LASER_SetDCTUserStrokeLimit
    {
        public int   nDir;
        public int   nMin;
        public int   nMax;
    };

    internal struct In_OCK_LASER_SetDesiredCentralLength
    {
        public int   nDesiredCentralLength;
    };

    internal struct In_OCK_LASER_SetFocalLength
    {
        public int   nFocalLength;
    };

    internal struct In_OCK_LASER_SetGeomAdjustParam
    {
        public int   nSelect;
        public int   nFactorX;
        public int   nFactorY;
    };

    internal struct In_OCK_LASER_SetGridCount
    {
        public int   nGridCount;
    };

    /// <summary>
    /// Public, so code outside the assembly can build it.
    /// </summary>
    public struct In_OCK_LASER_SetHomePosition
    {
    	///<summary>Specifies the axis's ID.</summary>
        public int   nAxisID;
    };

    internal struct In_OCK_LASER_SetRotationInfo
    {
        public int   nAngle;
        public int   nCenterX;
        public int   nCenterY;
    };

    internal struct In_OCK_LASER_StepResponseAnalyze
    {
        public int   nAxisID;
        public int   AmplitudeLevel;
    };
    #endregion // Struct

}
