namespace Calleno.OpenCNC
{
    #region PLC bits, registers, timers and counters

    /// <summary>
    /// The four dump inputs share one shape, two ints at offsets 0 and 4; only the type name tells
    /// which PLC area is meant.
    /// </summary>
    internal struct In_OCK_LgcDumpBitsParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    internal struct In_OCK_LgcDumpCounterParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    internal struct In_OCK_LgcDumpRRegisterParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    internal struct In_OCK_LgcDumpTimerParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    internal struct In_OCK_LgcGetABitParams
    {
        public int nNo;
    }

    /// <summary>
    /// hr is at 0 and the byte Value at 4; default packing pads the struct to 8 bytes, so three pad
    /// bytes follow Value.
    /// </summary>
    internal struct Out_OCK_LgcGetABitParams
    {
        public int hr;
        public byte Value;
    }

    internal struct In_OCK_LgcGetCBitParams
    {
        public int nNo;
    }

    internal struct Out_OCK_LgcGetCBitParams
    {
        public int hr;
        public byte Value;
    }

    internal struct Out_OCK_LgcGetCapacityParams
    {
        public int hr;
        /// <summary>
        /// TPlcCapacity is embedded inline after hr, so its own layout fixes the size of this
        /// struct.
        /// </summary>
        public TPlcCapacity Value;
    }

    internal struct In_OCK_LgcGetCounterParams
    {
        public int nNo;
    }

    internal struct Out_OCK_LgcGetCounterParams
    {
        public int hr;
        public TPlcCounter Value;
    }

    internal struct In_OCK_LgcGetIBitParams
    {
        public int nNo;
    }

    internal struct Out_OCK_LgcGetIBitParams
    {
        public int hr;
        public byte Value;
    }

    internal struct In_OCK_LgcGetOBitParams
    {
        public int nNo;
    }

    internal struct Out_OCK_LgcGetOBitParams
    {
        public int hr;
        public byte Value;
    }

    internal struct In_OCK_LgcGetRRegisterParams
    {
        public int nNo;
    }

    internal struct Out_OCK_LgcGetRRegisterParams
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_LgcGetSBitParams
    {
        public int nNo;
    }

    internal struct Out_OCK_LgcGetSBitParams
    {
        public int hr;
        public byte Value;
    }

    internal struct In_OCK_LgcGetTimerParams
    {
        public int nNo;
    }

    internal struct Out_OCK_LgcGetTimerParams
    {
        public int hr;
        public TPlcTimer Value;
    }

    internal struct Out_OCK_LgcPutBitsParams
    {
        public int hr;
    }

    /// <summary>
    /// newVal is a byte, not a bool, so it marshals as one byte at offset 4 with no BOOL
    /// conversion.
    /// </summary>
    internal struct In_OCK_LgcPutCBitParams
    {
        public int nNo;
        public byte newVal;
    }

    internal struct Out_OCK_LgcPutCBitParams
    {
        public int hr;
    }

    internal struct In_OCK_LgcPutIBitParams
    {
        public int nNo;
        public byte newVal;
    }

    internal struct Out_OCK_LgcPutIBitParams
    {
        public int hr;
    }

    /// <summary>
    /// R registers are written as full ints, unlike the byte-wide bit writers around them.
    /// </summary>
    internal struct In_OCK_LgcPutRRegisterParams
    {
        public int nNo;
        public int newVal;
    }

    internal struct Out_OCK_LgcPutRRegisterParams
    {
        public int hr;
    }

    internal struct In_OCK_LgcPutSBitParams
    {
        public int nNo;
        public byte newVal;
    }

    internal struct Out_OCK_LgcPutSBitParams
    {
        public int hr;
    }
    #endregion

    #region PLC force and hold

    /// <summary>
    /// bHold has no MarshalAs, so when marshalled it becomes a 4-byte Win32 BOOL: nNo at 0,
    /// newValue at 4, bHold aligned to 8, 12 bytes in all.
    /// </summary>
    internal struct In_OCK_PlcForceIBit
    {
        public int nNo;
        public byte newValue;
        public bool bHold;
    }

    internal struct Out_OCK_PlcForceIBit
    {
        public int hr;
    }

    internal struct Out_OCK_PlcForceIBitArray
    {
        public int hr;
    }

    internal struct In_OCK_PlcForceOBit
    {
        public int nNo;
        public byte newValue;
        public bool bHold;
    }

    internal struct Out_OCK_PlcForceOBit
    {
        public int hr;
    }

    internal struct Out_OCK_PlcForceOBitArray
    {
        public int hr;
    }

    /// <summary>
    /// Hold queries take only a count and no start index, unlike the dump inputs above.
    /// </summary>
    internal struct In_OCK_PlcGetHoldIBit
    {
        public int nLengthToRead;
    }

    internal struct In_OCK_PlcGetHoldOBit
    {
        public int nLengthToRead;
    }

    internal struct Out_OCK_PlcHoldBitReset
    {
        public int hr;
    }

    internal struct In_OCK_PlcReleaseHoldIBit
    {
        public int nNo;
    }

    internal struct Out_OCK_PlcReleaseHoldIBit
    {
        public int hr;
    }

    internal struct In_OCK_PlcReleaseHoldOBit
    {
        public int nNo;
    }

    internal struct Out_OCK_PlcReleaseHoldOBit
    {
        public int hr;
    }

    /// <summary>
    /// bEnabled is a bool, so it marshals as a 4-byte BOOL, the same size as an int.
    /// </summary>
    internal struct In_OCK_PlcSetForceIOEnable
    {
        public bool bEnabled;
    }

    internal struct Out_OCK_PlcSetForceIOEnable
    {
        public int hr;
    }
    #endregion

    #region IO map and PLC reload

    internal struct Out_OCK_IOMap_GetHint
    {
        public int hr;
        public int nHintID;
    }

    /// <summary>
    /// bFileGood is an int, not a bool, so callers compare it with zero; nLength_I and nLength_O
    /// appear in the same order in In_OCK_IOMap_LoadTable.
    /// </summary>
    internal struct Out_OCK_IOMap_GetTableInfo
    {
        public int hr;
        public int bFileGood;
        public int nLength_I;
        public int nLength_O;
    }

    internal struct In_OCK_IOMap_LoadTable
    {
        public int nLength_I;
        public int nLength_O;
    }

    internal struct Out_OCK_IOMap_RestoreDefaultTable
    {
        public int hr;
        public int nMsgID;
    }

    /// <summary>
    /// nResult follows hr at offset 4 as a separate value, so this struct is 8 bytes.
    /// </summary>
    internal struct Out_OCK_UpdatePLC
    {
        public int hr;
        public int nResult;
    }
    #endregion
}
