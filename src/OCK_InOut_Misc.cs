/*
 * Declares the fixed-layout parameter records passed to and from the native calls for the XML
 * database, the DNC stream, hardware queries and the soft panel. Each call gets an In_ struct for
 * its arguments where it takes any and an Out_ struct for its answer, and every Out_ struct starts
 * with an int hr field ahead of any data. String fields are marshalled inline as fixed character
 * arrays, so field order and SizeConst together define the byte layout the native side reads.
 * Reordering fields or changing a size silently shifts every later field.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    #region XML database

    /// <summary>
    /// A C# struct without a StructLayout attribute is still laid out sequentially, so this all-int
    /// record matches its native counterpart by field order alone.
    /// </summary>
    internal struct In_OCK_XMLDB_DeleteDataBaseLocationParams
    {
        public int nKey;
    }

    internal struct Out_OCK_XMLDB_DeleteDataBaseLocationParams
    {
        public int hr;
    }

    /// <summary>
    /// ByValTStr embeds the string as SizeConst characters inside the struct rather than as a
    /// pointer. CharSet.Auto picks the platform's character width, so this field alone takes 256
    /// characters of space, and a longer managed string is cut to fit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_XMLDB_DeleteTableParams
    {
        /// <summary>
        /// In this record nKey comes before the name, but in several others it comes after. Each
        /// record has to mirror its own native layout, so do not normalise the order across
        /// structs.
        /// </summary>
        public int nKey;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszTableName;
    }

    internal struct Out_OCK_XMLDB_DeleteTableParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_XMLDB_GetCycleDataParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszCycleName;
        public int nLength;
        public int nKey;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_XMLDB_GetCycleDataParams
    {
        public int hr;
        /// <summary>
        /// When the struct is marshalled back, the text is read out of this 8192-character area up
        /// to the first null character.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8192)] // SIZE_DEF.CycleDataBuffer
        public string lpBuffer;
    }

    internal struct In_OCK_XMLDB_GetDataBaseLocationParams
    {
        public int nKey;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_XMLDB_GetDataBaseLocationParams
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpBuffer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_XMLDB_GetTableListParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszTableDir;
        public int nLength;
        public int nKey;
    }

    internal struct In_OCK_XMLDB_GetXLDeviceParams
    {
        public int nLength;
        public int nNo;
        public int nKey;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_XMLDB_GetXLDeviceParams
    {
        public int hr;
        /// <summary>
        /// This is the largest buffer in the file. With two-byte characters it alone makes the
        /// struct over 32 KB, which is worth keeping in mind when the struct is copied or placed on
        /// the stack.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16384)] // SIZE_DEF.XMLDB_XLDevice
        public string lpBuffer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_XMLDB_LoadCycleDataParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszTableName;
        public int nLength;
        public int nKey;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_XMLDB_LoadCycleDataParams
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8192)] // SIZE_DEF.CycleDataBuffer
        public string lpBuffer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_XMLDB_NewCycleDataParams
    {
        public int nKey;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszCycleName;
    }

    internal struct Out_OCK_XMLDB_NewCycleDataParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_XMLDB_PutCycleDataParams
    {
        /// <summary>
        /// This is the same 8192 size as the Get and Load cycle buffers, so cycle text obtained
        /// through those calls fits back here without being cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8192)] // SIZE_DEF.CycleDataBuffer
        public string lpszCycleXml;
        public int nLength;
        public int nKey;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_XMLDB_PutCycleDataParams
    {
        public int hr;
        /// <summary>
        /// Besides hr, this call returns a short text answer of at most 128 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] // SIZE_DEF.XMLDB_PutCycleData
        public string lpBuffer;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_XMLDB_PutXLDeviceParams
    {
        public int nNo;
        public int nKey;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16384)] // SIZE_DEF.XMLDB_XLDevice
        public string lpszNewValue;
    }

    internal struct Out_OCK_XMLDB_PutXLDeviceParams
    {
        public int hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_XMLDB_SaveCycleDataParams
    {
        public int nKey;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszTableName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszCycleName;
    }

    internal struct Out_OCK_XMLDB_SaveCycleDataParams
    {
        public int hr;
    }
    #endregion

    #region DNC

    /// <summary>
    /// The DNC calls below mostly take no input record, so only their Out_ structs are declared.
    /// PutBlocks is the exception.
    /// </summary>
    internal struct Out_OCK_DNC_GetBufferSizeParams
    {
        public int hr;
        public int nBufferSize;
    }

    internal struct Out_OCK_DNC_IsStreamEmptyParams
    {
        public int hr;
        /// <summary>
        /// Without MarshalAs, a bool field in a struct is marshalled as a 4-byte Win32 BOOL, so any
        /// nonzero native value reads as true. This also makes the struct non-blittable.
        /// </summary>
        public bool isEmpty;
    }

    internal struct Out_OCK_DNC_IsStreamReadyParams
    {
        public int hr;
        public bool isReady;
    }

    internal struct Out_OCK_DNC_MaxCmdSizeInCharParams
    {
        public int hr;
        public int nSize;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_DNC_PutBlocksParams
    {
        /// <summary>
        /// The block text sent in one call is limited to this fixed 256-character field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszBlocks;
    }

    internal struct Out_OCK_DNC_PutBlocksParams
    {
        public int hr;
    }

    internal struct Out_OCK_DNC_ResetParams
    {
        public int hr;
    }
    #endregion

    #region Hardware

    internal struct Out_OCK_HW_GetCPUTemperatureParams
    {
        public int hr;
        public int nValue;
    }

    /// <summary>
    /// This input record carries only a length, with no key.
    /// </summary>
    internal struct In_OCK_HW_GetPlatformNameParams
    {
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_HW_GetPlatformNameParams
    {
        public int hr;
        /// <summary>
        /// The platform name comes back in an 80-character field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)] // SIZE_DEF.PlatForm
        public string lpBuffer;
    }

    internal struct Out_OCK_HW_GetSystemTemperatureParams
    {
        public int hr;
        public int nValue;
    }

    internal struct Out_OCK_HW_OffPanelBacklightParams
    {
        public int hr;
    }

    internal struct Out_OCK_HW_OnPanelBacklightParams
    {
        public int hr;
    }
    #endregion

    #region Soft panel and overrides

    /// <summary>
    /// These override records have no Params suffix. Refer to them by the names exactly as
    /// declared.
    /// </summary>
    internal struct Out_OCK_GetFeedrateOverride
    {
        public int hr;
        public int nOverride;
    }

    internal struct Out_OCK_GetLoaderAxesNumberParams
    {
        public int hr;
        public int nValue;
    }

    internal struct Out_OCK_GetRapidTravelOverride
    {
        public int hr;
        public int nOverride;
    }

    internal struct In_OCK_GetSpindleOverride
    {
        /// <summary>
        /// This selects which spindle's override the matching Out_ struct reports.
        /// </summary>
        public int nSpdID;
    }

    internal struct Out_OCK_GetSpindleOverride
    {
        public int hr;
        public int nOverride;
    }

    internal struct Out_OCK_SWP_CycleStart
    {
        public int hr;
    }

    internal struct Out_OCK_SWP_Feedhold
    {
        public int hr;
    }
    #endregion
}
