/*
 * Declares plain value-type records that hold the output of grinder and laser operations. Every
 * struct carries an int status field named hr, and most add the values that operation returns.
 * Set-style structs hold only hr, while get-style ones pair it with counts, limits, angles or
 * factors. None has methods or constructors, so a default instance has every field at zero, or
 * false for the bool. Most are internal by default, and three are public.
 */
namespace Calleno.OpenCNC
{
    #region for Grinder

    /// <summary>
    /// Holds only the hr status and no other result.
    /// </summary>
    struct Out_OCK_Grinder_DoTuneAngle
    {
        public int hr;
    }

    /// <summary>
    /// Mixes int fields for status, readiness and spindle speed with double fields for the
    /// magnitude and the three angles.
    /// </summary>
    struct Out_OCK_Grinder_GetGrinderResult
    {
        public int hr;
        public int nReady;
        public int SpdSpeed;
        public double Magnitude;
        public double Theta;
        public double AlphaAngle;   //for test temp
        public double BetaAngle;    //for test temp
        public double GamaAngle;    //for test temp
    }

    #endregion

    #region for Laser

    /// <summary>
    /// Public, unlike most of these structs, and keeps its flag as an int rather than a bool.
    /// </summary>
    public struct Out_OCK_LASER_IsBufferFull
    {
        public int hr;
        public int bFull;
    }

    struct Out_OCK_LASER_GetTableMode
    {
        public int hr;
        public int nMode;
    }

    struct Out_OCK_LASER_SetCreateTableMode
    {
        public int hr;
    }

    struct Out_OCK_LASER_GetGridCount
    {
        public int hr;
        public int nGridCount;
    }

    struct Out_OCK_LASER_SetGridCount
    {
        public int hr;
    }

    struct Out_OCK_LASER_GetDesiredLength
    {
        public int hr;
        public int nLength;
    }

    struct Out_OCK_LASER_GetDCTParamCount
    {
        public int hr;
        public int nSize;
    }

    struct Out_OCK_LASER_PutDCTParam
    {
        public int hr;
    }

    struct Out_OCK_LASER_GetActualCentralCount
    {
        public int hr;
        public int nCount;
    }

    struct Out_OCK_LASER_SetActualCentralLength
    {
        public int hr;
    }

    struct Out_OCK_LASER_SetDesiredCentralLength
    {
        public int hr;
    }

    struct Out_OCK_LASER_SetScaleAndOffset
    {
        public int hr;
    }

    struct Out_OCK_LASER_GetScaleAndOffsetCount
    {
        public int hr;
        public int nLayerCount;
    }

    /// <summary>
    /// The two adjustment factors come back as ints, not as doubles like the barrel factors below.
    /// </summary>
    struct Out_OCK_LASER_GetGeomAdjustParam
    {
        public int hr;
        public int nFactorX;
        public int nFactorY;
    }

    struct Out_OCK_LASER_SetGeomAdjustParam
    {
        public int hr;
    }

    struct Out_OCK_LASER_GetRotationInfo
    {
        public int hr;
        public int nAngle;
        public int nCenterX;
        public int nCenterY;
    }

    struct Out_OCK_LASER_SetRotationInfo
    {
        public int hr;
    }

    struct Out_OCK_LASER_GetZAxisCount
    {
        public int hr;
        public int nZCount;
    }

    struct Out_OCK_LASER_SetZAxisInfo
    {
        public int hr;
    }

    struct Out_OCK_LASER_SaveDCTData
    {
        public int hr;
    }

    struct Out_OCK_LASER_ClearDCTData
    {
        public int hr;
    }

    struct Out_OCK_LASER_SetBarrelFactor
    {
        public int hr;
    }

    /// <summary>
    /// Four double factors, one per axis and per _Ng or _Ps side, with the field names used as they
    /// stand.
    /// </summary>
    struct Out_OCK_LASER_GetBarrelFactor
    {
        public int hr;
        public double BarrelFactorX_Ng;
        public double BarrelFacotrX_Ps;
        public double BarrelFactorY_Ng;
        public double BarrelFactorY_Ps;
    }

    struct Out_OCK_LASER_AdjustSpecifiedPoint
    {
        public int hr;
    }

    /// <summary>
    /// bSuccess is a C# bool, while the other flags in this file are ints.
    /// </summary>
    struct Out_OCK_LASER_StepResponseAnalyze
    {
        public int hr;
        public bool bSuccess;
        public int nOvershoot;
        public int nSettlingTime;
    }

    /// <summary>
    /// Public, like the buffer-full struct, and holds only the status.
    /// </summary>
    public struct Out_OCK_LASER_ReloadDistortionTable
    {
        public int hr;
    }

    public struct Out_OCK_LASER_SetHomePosition
    {
        public int hr;
    }

    struct Out_OCK_LASER_GetDCTUserStrokeLimit
    {
        public int hr;
        public int nMin;
        public int nMax;
    }

    struct Out_OCK_LASER_SetDCTUserStrokeLimit
    {
        public int hr;
    }

    struct Out_OCK_LASER_GetFocalLength
    {
        public int hr;
        public int nFocalLength;
    }

    struct Out_OCK_LASER_SetFocalLength
    {
        public int hr;
    }

    #endregion

    /// <summary>
    /// Sits outside the Laser region but follows the same status-only pattern.
    /// </summary>
    struct Out_OCK_LASER_putPrintData
    {
        public int hr;
    }

    /// <summary>
    /// Unlike every other struct here, hr comes second, and a struct's fields follow declaration
    /// order by default, so this order is part of its shape.
    /// </summary>
    struct Out_OCK_LASER_queryLaserFreeBufferSize
    {
        public int nFreeSize;
        public int hr;
    }
}
