/*
 * Value types here carry inputs and results for two groups of serial servo calls, SPLCA axes and
 * rotary axes: monitor data, axis counts, channel types, parameter dump, import, export, get and
 * put, and tuning control. In_ structs hold the arguments and Out_ structs the results, and each
 * Out_ struct is led by an int hr. The SPLCA inputs and the Rot tuning inputs name their target
 * through nID, but the Rot parameter inputs have no nID. Channel-type arrays and filenames are
 * marshalled inline as fixed-size buffers, so struct sizes depend on those constants.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    #region Serial PLC axis

    internal struct In_OCK_SPLCA_GetMonitorData
    {
        public int nID;
    }

    internal struct Out_OCK_SPLCA_GetMonitorData
    {
        public int hr;
        public TSPLCAMonitor Value;
    }

    internal struct Out_OCK_SPLCA_GetNumOfMaxAxis
    {
        public int hr;
        public int nSize;
    }

    internal struct Out_OCK_SPLCA_GetTypeOfChArray
    {
        public int hr;
        /// <summary>
        /// ByValArray places SerialServoEnum.MaxNum.SPLCA ints right after hr. Attribute arguments
        /// must be constants, so that member has to be a compile-time const, and reading the struct
        /// back yields an array of exactly that length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SerialServoEnum.MaxNum.SPLCA)]
        public int[] nChTypeArray;
    }

    /// <summary>
    /// nID comes first in every SPLCA input, followed by the call's own arguments, here nID at 0
    /// and nLength at 4.
    /// </summary>
    internal struct In_OCK_SPLCA_ParamDump
    {
        public int nID;
        public int nLength;
    }

    /// <summary>
    /// With nID at 0, the 256-character filename starts at offset 4; under Unicode marshaling the
    /// struct is 4 + 512 = 516 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_SPLCA_ParamExport
    {
        public int nID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string filename;
    }

    internal struct Out_OCK_SPLCA_ParamExport
    {
        public int hr;
    }

    internal struct In_OCK_SPLCA_ParamGetCapacity
    {
        public int nID;
    }

    internal struct Out_OCK_SPLCA_ParamGetCapacity
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_SPLCA_ParamGetValue
    {
        public int nID;
        public int nNo;
    }

    internal struct Out_OCK_SPLCA_ParamGetValue
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_SPLCA_ParamImport
    {
        public int nID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string filename;
    }

    internal struct Out_OCK_SPLCA_ParamImport
    {
        public int hr;
    }

    /// <summary>
    /// The fields are three ints: nID at 0, nNo at 4 and newVal at 8, 12 bytes in all.
    /// </summary>
    internal struct In_OCK_SPLCA_ParamPutValue
    {
        public int nID;
        public int nNo;
        public int newVal;
    }

    internal struct Out_OCK_SPLCA_ParamPutValue
    {
        public int hr;
    }

    internal struct In_OCK_SPLCA_TuningGetDefault
    {
        public int nID;
    }

    /// <summary>
    /// nTuningMode and nMachineType come back in the same order that In_OCK_SPLCA_TuningSetData
    /// takes them after nID.
    /// </summary>
    internal struct Out_OCK_SPLCA_TuningGetDefault
    {
        public int hr;
        public int nTuningMode;
        public int nMachineType;
    }

    internal struct In_OCK_SPLCA_TuningGetStatus
    {
        public int nID;
    }

    /// <summary>
    /// isFinish is an int flag, not a bool; nResult sits at offset 4 and isFinish at 8.
    /// </summary>
    internal struct Out_OCK_SPLCA_TuningGetStatus
    {
        public int hr;
        public int nResult;
        public int isFinish;
    }

    internal struct In_OCK_SPLCA_TuningIsSupport
    {
        public int nID;
    }

    internal struct Out_OCK_SPLCA_TuningIsSupport
    {
        public int hr;
        public int isSupport;
    }

    internal struct In_OCK_SPLCA_TuningLimitCheck
    {
        public int nID;
    }

    internal struct Out_OCK_SPLCA_TuningLimitCheck
    {
        /// <summary>
        /// Default packing aligns the doubles to 8, so 4 pad bytes follow hr: MinRange is at 8,
        /// MaxRange at 16 and nLimitCheck at 24, and the struct is padded to 32 bytes.
        /// </summary>
        public int hr;
        public double MinRange;
        public double MaxRange;
        public int nLimitCheck;
    }

    /// <summary>
    /// The first and second limit setters and the start check appear only for SPLCA; the rotary
    /// region has no such structs.
    /// </summary>
    internal struct In_OCK_SPLCA_TuningSet1stLimit
    {
        public int nID;
    }

    internal struct Out_OCK_SPLCA_TuningSet1stLimit
    {
        public int hr;
    }

    internal struct In_OCK_SPLCA_TuningSet2ndLimit
    {
        public int nID;
    }

    internal struct Out_OCK_SPLCA_TuningSet2ndLimit
    {
        public int hr;
    }

    internal struct In_OCK_SPLCA_TuningSetData
    {
        public int nID;
        public int nTuningMode;
        public int nMachineType;
    }

    internal struct Out_OCK_SPLCA_TuningSetData
    {
        public int hr;
    }

    /// <summary>
    /// isWatchMode is an int, so the flag passes as a whole 4-byte value with no BOOL conversion.
    /// </summary>
    internal struct In_OCK_SPLCA_TuningSetWatchMode
    {
        public int nID;
        public int isWatchMode;
    }

    internal struct Out_OCK_SPLCA_TuningSetWatchMode
    {
        public int hr;
    }

    internal struct In_OCK_SPLCA_TuningStart
    {
        public int nID;
    }

    internal struct Out_OCK_SPLCA_TuningStart
    {
        public int hr;
    }

    internal struct In_OCK_SPLCA_TuningStartCheck
    {
        public int nID;
    }

    internal struct Out_OCK_SPLCA_TuningStartCheck
    {
        public int hr;
        /// <summary>
        /// isStartPosOk is an int at offset 4, right after hr.
        /// </summary>
        public int isStartPosOk;
    }

    internal struct In_OCK_SPLCA_TuningStop
    {
        public int nID;
    }

    internal struct Out_OCK_SPLCA_TuningStop
    {
        public int hr;
    }
    #endregion

    #region Rotary axis

    internal struct In_OCK_Rot_GetMonitorData
    {
        public int nID;
    }

    internal struct Out_OCK_Rot_GetMonitorData
    {
        public int hr;
        public TRotMonitor Value;
    }

    internal struct Out_OCK_Rot_GetNumOfMaxAxis
    {
        public int hr;
        public int nSize;
    }

    internal struct Out_OCK_Rot_GetTypeOfChArray
    {
        public int hr;
        /// <summary>
        /// This uses the same inline array form as the SPLCA version but is sized by
        /// SerialServoEnum.MaxNum.ROT, so the two structs differ in size unless those constants are
        /// equal.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SerialServoEnum.MaxNum.ROT)]
        public int[] nChTypeArray;
    }

    /// <summary>
    /// Rot parameter inputs carry no nID, unlike their SPLCA counterparts, so this dump input is a
    /// single int.
    /// </summary>
    internal struct In_OCK_Rot_ParamDump
    {
        public int nLength;
    }

    /// <summary>
    /// Without nID the filename starts at offset 0, so under Unicode marshaling the struct is just
    /// the 512-byte buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_Rot_ParamExport
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string filename;
    }

    internal struct Out_OCK_Rot_ParamExport
    {
        public int hr;
    }

    internal struct Out_OCK_Rot_ParamGetCapacity
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_Rot_ParamGetValue
    {
        public int nNo;
    }

    internal struct Out_OCK_Rot_ParamGetValue
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_Rot_ParamImport
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string filename;
    }

    internal struct Out_OCK_Rot_ParamImport
    {
        public int hr;
    }

    internal struct In_OCK_Rot_ParamPutValue
    {
        public int nNo;
        public int newVal;
    }

    internal struct Out_OCK_Rot_ParamPutValue
    {
        public int hr;
    }

    /// <summary>
    /// Rot tuning inputs do take nID, unlike the Rot parameter inputs above.
    /// </summary>
    internal struct In_OCK_Rot_TuningGetDefault
    {
        public int nID;
    }

    internal struct Out_OCK_Rot_TuningGetDefault
    {
        public int hr;
        public int nTuningMode;
        public int nMachineType;
    }

    internal struct In_OCK_Rot_TuningGetStatus
    {
        public int nID;
    }

    internal struct Out_OCK_Rot_TuningGetStatus
    {
        public int hr;
        public int nResult;
        public int isFinish;
    }

    internal struct In_OCK_Rot_TuningIsSupport
    {
        public int nID;
    }

    internal struct Out_OCK_Rot_TuningIsSupport
    {
        public int hr;
        public int isSupport;
    }

    internal struct In_OCK_Rot_TuningSetData
    {
        public int nID;
        public int nTuningMode;
        public int nMachineType;
    }

    internal struct Out_OCK_Rot_TuningSetData
    {
        public int hr;
    }

    internal struct In_OCK_Rot_TuningSetWatchMode
    {
        public int nID;
        public int isWatchMode;
    }

    internal struct Out_OCK_Rot_TuningSetWatchMode
    {
        public int hr;
    }

    internal struct In_OCK_Rot_TuningStart
    {
        public int nID;
    }

    internal struct Out_OCK_Rot_TuningStart
    {
        public int hr;
    }

    internal struct In_OCK_Rot_TuningStop
    {
        public int nID;
    }

    internal struct Out_OCK_Rot_TuningStop
    {
        public int hr;
    }
    #endregion
}
