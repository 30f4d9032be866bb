/*
 * Internal input and output structs, grouped in regions, laid out sequentially by default as C#
 * structs are. In_ structs carry call arguments, and every Out_ struct begins with an int hr
 * followed by any returned values. Flags such as bEnable, isSupport and bIsBusy are declared as
 * int, so they take four bytes each. The only narrower field is bStart in In_OCK_OPLogDump.
 */
namespace Calleno.OpenCNC
{
    #region Serial device data acquisition

    /// <summary>
    /// Every input struct in this region opens with nType then nID, so both come first in memory.
    /// </summary>
    internal struct In_OCK_SD_AdjustVelChirpSignal
    {
        public int nType;
        public int nID;
        public int nStartFreq;
        public int nEndFreq;
        public int nDuringTime;
        public int nMagnitude;
    }

    internal struct Out_OCK_SD_AdjustVelChirpSignal
    {
        public int hr;
    }

    internal struct In_OCK_SD_EnableAuxiliarySignal
    {
        public int nType;
        public int nID;
        /// <summary>
        /// An int rather than a bool, so the field is exactly four bytes with no marshalling
        /// conversion.
        /// </summary>
        public int bEnable;
        public int nAuxType;
    }

    internal struct Out_OCK_SD_EnableAuxiliarySignal
    {
        public int hr;
    }

    internal struct In_OCK_SD_EnableDAQChannel
    {
        public int nType;
        public int nID;
        public int nDAQCh;
        public int bEnable;
    }

    internal struct Out_OCK_SD_EnableDAQChannel
    {
        public int hr;
    }

    internal struct In_OCK_SD_EnableSampleData
    {
        public int nType;
        public int nID;
        public int bEnable;
    }

    internal struct Out_OCK_SD_EnableSampleData
    {
        public int hr;
    }

    internal struct In_OCK_SD_GetDAQChSetting
    {
        public int nType;
        public int nID;
        public int nDAQCh;
    }

    /// <summary>
    /// Four ints, 16 bytes: hr and then the three values read back.
    /// </summary>
    internal struct Out_OCK_SD_GetDAQChSetting
    {
        public int hr;
        public int bEnable;
        public int nMapIndex;
        public int nDataType;
    }

    internal struct In_OCK_SD_GetNumDAQChannel
    {
        public int nType;
        public int nID;
    }

    internal struct Out_OCK_SD_GetNumDAQChannel
    {
        public int hr;
        public int nNumDAQCh;
    }

    internal struct In_OCK_SD_GetSampleFrequency
    {
        public int nType;
        public int nID;
    }

    internal struct Out_OCK_SD_GetSampleFrequency
    {
        public int hr;
        public int nSampleFreq;
    }

    internal struct In_OCK_SD_GetSampleTime
    {
        public int nType;
        public int nID;
    }

    internal struct Out_OCK_SD_GetSampleTime
    {
        public int hr;
        public int nMinPeriod;
        public int nActivePeriod;
    }

    internal struct In_OCK_SD_IsSupportDAQ
    {
        public int nType;
        public int nID;
    }

    internal struct Out_OCK_SD_IsSupportDAQ
    {
        public int hr;
        public int isSupport;
    }

    /// <summary>
    /// Seven ints, 28 bytes; unlike the Get output, it also carries nSelectType before nMapIndex.
    /// </summary>
    internal struct In_OCK_SD_PutDAQChSetting
    {
        public int nType;
        public int nID;
        public int nDAQch;
        public int bEnable;
        public int nSelectType;
        public int nMapIndex;
        public int nDataType;
    }

    internal struct Out_OCK_SD_PutDAQChSetting
    {
        public int hr;
    }

    internal struct In_OCK_SD_SetSampleDivider
    {
        public int nType;
        public int nID;
        public int nDivider;
    }

    internal struct Out_OCK_SD_SetSampleDivider
    {
        public int hr;
    }
    #endregion

    #region Data acquisition

    internal struct Out_OCK_DQ_AbortParams
    {
        public int hr;
    }

    /// <summary>
    /// Same single-int layout as In_OCK_DQ_GetDataParams; only the type name differs.
    /// </summary>
    internal struct In_OCK_DQ_GetDataDoubleParams
    {
        public int nLengthToRead;
    }

    internal struct In_OCK_DQ_GetDataParams
    {
        public int nLengthToRead;
    }

    internal struct Out_OCK_DQ_GetProgressPercentageParams
    {
        public int hr;
        public int nPercentage;
    }

    internal struct Out_OCK_DQ_GetTimeBaseParams
    {
        public int hr;
        public int nTimebase;
    }

    internal struct Out_OCK_DQ_InitParams
    {
        public int hr;
    }

    internal struct Out_OCK_DQ_IsBusyParams
    {
        public int hr;
        public int bIsBusy;
    }

    internal struct Out_OCK_DQ_StartParams
    {
        public int hr;
    }

    internal struct Out_OCK_OscInit
    {
        public int hr;
        public int nUserID;
    }
    #endregion

    #region Listener

    internal struct In_OCK_DumpRecordsParams
    {
        public int nUserID;
        public int nBufferSize;
    }

    internal struct In_OCK_Listener_Init
    {
        public int nBufferSize;
    }

    internal struct In_OCK_Listener_UserID
    {
        public int nUserID;
    }

    /// <summary>
    /// An hr-only result with the same four-byte layout as the other hr-only Out_ structs.
    /// </summary>
    internal struct Out_OCK_Result
    {
        public int hr;
    }
    #endregion

    #region Operation log

    /// <summary>
    /// Two uints and a byte give Marshal.SizeOf 12: 9 bytes of data padded to the 4-byte alignment.
    /// </summary>
    internal struct In_OCK_OPLogDump
    {
        public uint hDumpHandle;
        public uint nLogDataCount;
        public byte bStart;
    }

    internal struct Out_OCK_OPLogFlush
    {
        public int hr;
    }

    internal struct In_OCK_OPLogPostParams
    {
        /// <summary>
        /// An unsigned int, so values up to 4294967295 fit without a sign.
        /// </summary>
        public uint nLogData;
    }

    internal struct Out_OCK_OPLogPostParams
    {
        public int hr;
    }
    #endregion
}
