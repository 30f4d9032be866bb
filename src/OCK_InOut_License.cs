/*
 * Request and result structs for software options and use-time control: option and function enable
 * checks, trial and remaining times, machine, model and serial identifiers, pass seeds, and the
 * keys, IDs and passwords written to the native side. Each result struct begins with an int hr.
 * Text fields are inline fixed-size buffers that CharSet.Auto makes UTF-16 on Windows, so a
 * struct's size is set by SizeConst, not by the string it holds.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    #region Software options

    internal struct Out_OCK_SWOP_getEnabledAxesParams
    {
        public int hr;
        public int EnabledAxes;
    }

    internal struct In_OCK_SWOP_getMachineParams
    {
        /// <summary>
        /// nLength is sent as a plain int and does not resize lpMachine in the result, which
        /// SizeConst fixes at 256 characters, so asking for more than 256 gives no extra room.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_SWOP_getMachineParams
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpMachine;
    }

    internal struct In_OCK_SWOP_getModelParams
    {
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_SWOP_getModelParams
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpModel;
    }

    internal struct Out_OCK_SWOP_getNumOfOptionParams
    {
        public int hr;
        public int nNumOfOption;
    }

    internal struct In_OCK_SWOP_getOptionTryLeftTimeParams
    {
        public int nOptionID;
    }

    internal struct Out_OCK_SWOP_getOptionTryLeftTimeParams
    {
        public int hr;
        public int nLeftTime;
    }

    internal struct In_OCK_SWOP_getPassSeedParams
    {
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_SWOP_getPassSeedParams
    {
        public int hr;
        /// <summary>
        /// SizeConst 20 gives lpPassSeed 20 characters, 40 bytes in UTF-16, terminator included, so
        /// the native writer has only that much room; the UT pass seed result has the same layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] // SIZE_DEF.PassSeed
        public string lpPassSeed;
    }

    internal struct In_OCK_SWOP_getSerialNoParams
    {
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_SWOP_getSerialNoParams
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpSerialNo;
    }

    internal struct Out_OCK_SWOP_getStatusParams
    {
        public int hr;
        public int nValue;
    }

    internal struct Out_OCK_SWOP_getTimeRemainParams
    {
        public int hr;
        public int nValue;
    }

    internal struct Out_OCK_SWOP_getWorkPieceNumber
    {
        public int hr;
        public int nNumber;
    }

    internal struct In_OCK_SWOP_isFunctionEnabledParams
    {
        public int nFunctionID;
    }

    internal struct Out_OCK_SWOP_isFunctionEnabledParams
    {
        public int hr;
        /// <summary>
        /// bIsEnabled is an int despite its prefix, so it is copied as four raw bytes with no
        /// true/false mapping.
        /// </summary>
        public int bIsEnabled;
    }

    internal struct In_OCK_SWOP_isOptionEnabledParams
    {
        public int nOptionID;
    }

    internal struct Out_OCK_SWOP_isOptionEnabledParams
    {
        public int hr;
        public int bIsEnabled;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_SWOP_putPassKeyParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpPassKey;
    }

    internal struct Out_OCK_SWOP_putPassKeyParams
    {
        public int hr;
        public int nValue;
    }
    #endregion

    #region Use time

    internal struct Out_OCK_UT_AcceptRemoteUnlock
    {
        public int hr;
        public int nStatus;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_UT_GetUTChannelState
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string szDeviceID;
    }

    internal struct Out_OCK_UT_GetUTChannelState
    {
        public int hr;
        public int nStatus;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_UT_RequestUTChannel
    {
        /// <summary>
        /// szToken is the request's only field, so the struct is exactly the 512-byte buffer, and a
        /// longer token is truncated when marshaled in.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string szToken;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_UT_RequestUTChannel
    {
        /// <summary>
        /// hr sits at offset 0 and the 256-character szCNCData at offset 4, so nStatus follows the
        /// 512-byte buffer at offset 516. Any change to SizeConst moves nStatus, and the native
        /// struct must move with it.
        /// </summary>
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string szCNCData;
        public int nStatus;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_UT_SetCncUseTime
    {
        /// <summary>
        /// As with the other text inputs here, a password longer than the buffer is truncated on
        /// the way in, not rejected.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string szPassWord;
    }

    internal struct Out_OCK_UT_SetCncUseTime
    {
        public int hr;
        public int nResult;
    }

    internal struct In_OCK_UT_getFactoryIDParams
    {
        /// <summary>
        /// nLength here likewise travels apart from lpFactoryID in the result, whose capacity stays
        /// fixed at 256 characters.
        /// </summary>
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_UT_getFactoryIDParams
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpFactoryID;
    }

    internal struct In_OCK_UT_getPassSeedParams
    {
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_UT_getPassSeedParams
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] // SIZE_DEF.PassSeed
        public string lpPassSeed;
    }

    internal struct Out_OCK_UT_getStatusParams
    {
        public int hr;
        public int nValue;
    }

    internal struct Out_OCK_UT_getTimeRemainParams
    {
        public int hr;
        public int nValue;
    }

    internal struct Out_OCK_UT_getTimeSetParams
    {
        public int hr;
        public int nValue;
    }

    internal struct Out_OCK_UT_getTimeStartParams
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_UT_putFactoryIDParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpFactoryID;
    }

    internal struct Out_OCK_UT_putFactoryIDParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_UT_putInnerKeyParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpInnerKey;
    }

    internal struct Out_OCK_UT_putInnerKeyParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_UT_putPassKeyParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpPassKey;
    }

    internal struct Out_OCK_UT_putPassKeyParams
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_UT_putUserIDParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpUserID;
    }

    internal struct Out_OCK_UT_putUserIDParams
    {
        public int hr;
    }
    #endregion
}
