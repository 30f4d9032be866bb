/*
 * Request and result structs for the NC kernel: state, coordinate, global and debug variable
 * access; program selection and block execution; alarms; workpiece, tool and position data; part
 * counts and work records; and system services such as directories, disk space, OS info, keys and
 * the system clock. Every result struct starts with an int hr except Out_OCK_NcGetAxisLoad, which
 * holds only nValue. Fixed-size strings use CharSet.Auto with SizeConst values from 10 up to 20480
 * characters, so struct sizes vary widely.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    #region NC state and variables

    internal struct Out_OCK_NcCheckRegisterMaxCount
    {
        public int hr;
        public int nMaxCount;
    }

    internal struct In_OCK_NcCoordStateGetValueParams
    {
        /// <summary>
        /// The coordinate requests name the field CoordID with no n prefix, while the program
        /// requests use nCoordID; in both it is an int at offset 0.
        /// </summary>
        public int CoordID;
        public int nNo;
    }

    internal struct In_OCK_NcCoordVarDumpParams
    {
        public int CoordID;
        /// <summary>
        /// nFirst and nLengthToRead travel as plain ints and the request holds no buffer, so it
        /// stays 12 bytes for any length; the debug, global and state dumps use the same pair.
        /// </summary>
        public int nFirst;
        public int nLengthToRead;
    }

    internal struct In_OCK_NcCoordVarGetValueParams
    {
        public int CoordID;
        public int nNo;
    }

    internal struct Out_OCK_NcCoordVarPutValueParams
    {
        public int hr;
    }

    internal struct In_OCK_NcDebugDumpParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    internal struct Out_OCK_NcDebugGetCapacityParams
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_NcGlobalDumpParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    internal struct Out_OCK_NcGlobalGetCapacityParams
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_NcGlobalGetValueParams
    {
        public int nNo;
    }

    internal struct Out_OCK_NcGlobalPutValueParams
    {
        public int hr;
    }

    internal struct Out_OCK_NcResetParams
    {
        public int hr;
    }

    internal struct Out_OCK_NcSetCheckRegister
    {
        public int hr;
    }

    internal struct In_OCK_NcStateDumpParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    internal struct Out_OCK_NcStateGetCapacityParams
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_NcStateGetValueParams
    {
        public int nNo;
    }

    internal struct Out_OCK_NcStateGetValueParams
    {
        public int hr;
        public int nValue;
    }
    #endregion

    #region NC program

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_NcExecuteBlocksParams
    {
        /// <summary>
        /// lpszBlocks is the only field, a 256-character inline buffer of 512 bytes in UTF-16, so
        /// block text longer than the buffer is truncated when marshaled in rather than rejected.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.ExeBlocks
        public string lpszBlocks;
    }

    internal struct Out_OCK_NcExecuteBlocksParams
    {
        public int hr;
    }

    internal struct In_OCK_NcGetExeSubProgramNameParams
    {
        public int reserved;
    }

    internal struct Out_OCK_NcGetExeSubProgramNameParams
    {
        public int hr;
    }

    internal struct In_OCK_NcGetExecuteBlockLineNoParams
    {
        public int nCoordID;
    }

    internal struct Out_OCK_NcGetExecuteBlockLineNoParams
    {
        public int hr;
        public int nLineNo;
    }

    internal struct In_OCK_NcGetMainProgramName
    {
        public int nCoordID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_NcGetMainProgramName
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string pProgName;
    }

    internal struct In_OCK_NcGetProgramName
    {
        public int nCoordID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_NcGetProgramName
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string pProgName;
    }

    internal struct In_OCK_NcGetSysMainProgramName
    {
        public int nCoordID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_NcGetSysMainProgramName
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string pProgName;
    }

    internal struct In_OCK_NcPutBreakPoint
    {
        public int nCoordID;
        public int nBreakLineNo;
        public int nBreakSeqNo;
    }

    internal struct Out_OCK_NcPutBreakPoint
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_NcPutMainProgram
    {
        /// <summary>
        /// The three ints come first, at offsets 0, 4 and 8, so lpszProgramName starts at offset
        /// 12.
        /// </summary>
        public int nCoordID;
        public int nStartSeqNum;
        public int nStartLineNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszProgramName;
    }

    internal struct Out_OCK_NcPutMainProgram
    {
        public int hr;
    }

    internal struct Out_OCK_NcSetMCodeGroupTable
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_ParseMacroParams
    {
        /// <summary>
        /// lpszVal holds 20480 characters inline, 40960 bytes in UTF-16, so nLength and NShift sit
        /// after it at offsets 40960 and 40964. The result's lpBuffer is the same size, so each
        /// call moves about 80 KB across the boundary whatever nLength says.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20480)] // SIZE_DEF.ParseBuffer
        public string lpszVal;
        public int nLength;
        public int NShift;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_ParseMacroParams
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20480)] // SIZE_DEF.ParseBuffer
        public string lpBuffer;
    }
    #endregion

    #region NC alarm

    internal struct Out_OCK_NcClearHintParams
    {
        public int hr;
    }

    internal struct Out_OCK_NcClearHistoryParams
    {
        public int hr;
    }

    internal struct In_OCK_NcDumpAlarmHistoryDuration
    {
        public int nLengthToRead;
    }

    internal struct In_OCK_NcDumpAlarmHistoryParams
    {
        public int nLengthToRead;
    }

    internal struct In_OCK_NcDumpPendingAlarmParams
    {
        public int nLengthToRead;
    }

    internal struct Out_OCK_NcGetPendingAlarmSizeParams
    {
        public int hr;
        public int nValue;
    }
    #endregion

    #region NC workpiece, tool and position

    internal struct In_OCK_NcGetAxisLoad
    {
        public int nAxisID;
    }

    internal struct Out_OCK_NcGetAxisLoad
    {
        /// <summary>
        /// Unlike every other result in this file, this one has no hr, only nValue at offset 0.
        /// </summary>
        public int nValue;
    }

    internal struct Out_OCK_NcGetEnabledToolNumberParams
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_NcGetModeGroupCoordNum
    {
        public int nID;
    }

    internal struct Out_OCK_NcGetModeGroupCoordNum
    {
        public int hr;
        public int nNumber;
    }

    internal struct In_OCK_NcGetPrecisionParameter
    {
        public int nNo;
    }

    internal struct In_OCK_NcGetSyncSpdPosData
    {
        public int nGroupID;
    }

    internal struct Out_OCK_NcGetSyncSpdPosData
    {
        public int hr;
        /// <summary>
        /// The two doubles follow four padding bytes after hr, at offsets 8 and 16, for 24 bytes in
        /// all; In_OCK_NcSetSyncSpdPosData sends only nGroupID, not these values.
        /// </summary>
        public double StdAngleOffset;
        public double CurAngleDiff;
    }

    internal struct In_OCK_NcGetToolCompensationParams
    {
        public int nFirst;
    }

    internal struct Out_OCK_NcGetWorkpieceTableSizeParams
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_NcGetWorkpieceZeroParams
    {
        public int nFirst;
        public int nLengthToRead;
    }

    internal struct In_OCK_NcIsCoordSystemFrameWritable
    {
        public int nCSFrameType;
        public int nWorkPieceNo;
    }

    internal struct Out_OCK_NcIsCoordSystemFrameWritable
    {
        /// <summary>
        /// The result carries only hr, so whatever answer the call gives can reach the caller only
        /// through that field.
        /// </summary>
        public int hr;
    }

    internal struct Out_OCK_NcPutExternWorkpieceZeroParams
    {
        public int hr;
    }

    internal struct Out_OCK_NcPutPrecisionParameter
    {
        public int hr;
    }

    internal struct Out_OCK_NcPutRelativePositionParams
    {
        public int hr;
    }

    internal struct Out_OCK_NcPutToolCompensationParams
    {
        public int hr;
    }

    internal struct Out_OCK_NcPutWorkpieceZeroParams
    {
        public int hr;
    }

    internal struct Out_OCK_NcRestorePrecisionParamDefault
    {
        public int hr;
    }

    internal struct In_OCK_NcSetMachinePositionParams
    {
        public int nAxisID;
        /// <summary>
        /// long is 64 bits, so default packing puts four padding bytes after nAxisID and nPosition
        /// at offset 8, making the struct 16 bytes; the native side needs a matching 64-bit,
        /// eight-byte-aligned field.
        /// </summary>
        public long nPosition;
    }

    internal struct Out_OCK_NcSetMachinePositionParams
    {
        public int hr;
    }

    internal struct In_OCK_NcSetSyncSpdPosData
    {
        public int nGroupID;
    }

    internal struct Out_OCK_NcSetSyncSpdPosData
    {
        public int hr;
    }
    #endregion

    #region NC part count and work record

    internal struct Out_OCK_NcClearAccCycleTime
    {
        public int hr;
    }

    internal struct Out_OCK_NcGetPartCountNumber
    {
        public int hr;
        public int nCount;
    }

    internal struct Out_OCK_NcGetRequiredPartCountNumber
    {
        public int hr;
        public int nCount;
    }

    internal struct Out_OCK_NcGetTotalPartCountNumber
    {
        public int hr;
        public int nCount;
    }

    internal struct Out_OCK_NcGetWorkRecordFlag
    {
        public int hr;
        public int nRecordFlag;
    }

    internal struct Out_OCK_NcIsRecordModeEnabled
    {
        public int hr;
        public int bEnabled;
    }

    internal struct In_OCK_NcPutPartCountNumber
    {
        public int newVal;
    }

    internal struct Out_OCK_NcPutPartCountNumber
    {
        public int hr;
    }

    internal struct In_OCK_NcPutRequiredPartCountNumber
    {
        public int newVal;
    }

    internal struct Out_OCK_NcPutRequiredPartCountNumber
    {
        public int hr;
    }

    internal struct In_OCK_NcPutTotalPartCountNumber
    {
        public int newVal;
    }

    internal struct Out_OCK_NcPutTotalPartCountNumber
    {
        public int hr;
    }

    internal struct In_OCK_NcPutWorkRecordFlag
    {
        /// <summary>
        /// nRecordFlag has the same name and type as the field Out_OCK_NcGetWorkRecordFlag returns
        /// after hr.
        /// </summary>
        public int nRecordFlag;
    }

    internal struct Out_OCK_NcPutWorkRecordFlag
    {
        public int hr;
    }

    internal struct Out_OCK_NcRecordModeStart
    {
        public int hr;
    }
    #endregion

    #region NC system, files and keys

    internal struct In_OCK_GetDesKey
    {
        public int nCount;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_GetDesKey
    {
        public int hr;
        /// <summary>
        /// SizeConst 10 leaves room for nine characters plus the terminator; nCount is a separate
        /// int in the request and does not widen lpKey.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)] // SIZE_DEF.DESKey
        public string lpKey;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_GetDiskFreeSpace
    {
        public int nLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszDiskPath;
    }

    internal struct Out_OCK_GetDiskFreeSpace
    {
        public int hr;
        /// <summary>
        /// FreeBytesAvailable is a 64-bit long, so it sits at offset 8 after four padding bytes and
        /// the struct is 16 bytes; Out_OCK_NcGetFreeSpace has the same layout.
        /// </summary>
        public long FreeBytesAvailable;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_NcGetDirFiles
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)] // SIZE_DEF.STRING
        public string lpDir;
        /// <summary>
        /// Here lpDir comes first, so nLength sits after the 2048-byte buffer at offset 2048,
        /// whereas In_OCK_NcGetDirFilesInfo puts nLength at 0 and lpDir at 4; each order has to
        /// match its own native struct.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_NcGetDirFiles
    {
        public int hr;
        /// <summary>
        /// The listing comes back in one 1024-character buffer, so the native writer must fit all
        /// of it, terminator included, into 2048 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)] // SIZE_DEF.STRING
        public string lpBuffer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_NcGetDirFilesInfo
    {
        public int nLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)] // SIZE_DEF.STRING
        public string lpDir;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_NcGetDirs
    {
        public int nLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)] // SIZE_DEF.STRING
        public string lpszName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_NcGetDirs
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)] // SIZE_DEF.STRING
        public string lpBuffer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_NcGetEnvKeyName
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string KeyName;
    }

    internal struct Out_OCK_NcGetFreeSpace
    {
        public int hr;
        public long FreeBytesAvailable;
    }

    internal struct Out_OCK_NcGetMakerConfigInfo
    {
        public int hr;
        public TMakerConfigInfo tMakerConfigInfo;
    }

    internal struct In_OCK_NcGetOSInfo
    {
        public int nNameLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_NcGetOSInfo
    {
        public int hr;
        /// <summary>
        /// dwMajorVersion and dwMinorVersion sit at offsets 4 and 8, so lpName starts at 12;
        /// nNameLength in the request does not resize that buffer.
        /// </summary>
        public int dwMajorVersion;
        public int dwMinorVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpName;
    }

    internal struct Out_OCK_NcGetSupportFuncNum
    {
        public int hr;
        public int nNumOf_Support;
    }

    internal struct In_OCK_NcGetSystemDateTime
    {
        public int reserved;
    }

    internal struct Out_OCK_NcGetSystemDateTime
    {
        public int hr;
        /// <summary>
        /// The six date and time ints follow hr in the same order In_OCK_NcSetSystemDateTime takes
        /// them, so a read value can be copied field by field into a set request.
        /// </summary>
        public int nYear;
        public int nMonth;
        public int nDay;
        public int nHour;
        public int nMinute;
        public int nSecond;
    }

    internal struct In_OCK_NcGetVersionInfo
    {
        public int nLengthToRead;
    }

    internal struct In_OCK_NcPutMakerConfigInfo
    {
        /// <summary>
        /// Embeds the same TMakerConfigInfo value that Out_OCK_NcGetMakerConfigInfo returns after
        /// hr, so a configuration that was read can be written back unchanged.
        /// </summary>
        public TMakerConfigInfo tMakerConfigInfo;
    }

    internal struct Out_OCK_NcPutMakerConfigInfo
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_NcSetCryptologyKeyParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszKeyValue;
    }

    internal struct Out_OCK_NcSetCryptologyKeyParams
    {
        public int hr;
    }

    internal struct In_OCK_NcSetSystemDateTime
    {
        public int nYear;
        public int nMonth;
        public int nDay;
        public int nHour;
        public int nMinute;
        public int nSecond;
    }

    internal struct Out_OCK_NcSetSystemDateTime
    {
        public int hr;
        /// <summary>
        /// bSucceeded is a bool, marshaled from a four-byte BOOL at offset 4, and it is reported
        /// apart from hr.
        /// </summary>
        public bool bSucceeded;
    }
    #endregion
}
