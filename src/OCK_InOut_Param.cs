/*
 * Value types here carry each call's inputs (In_) and results (Out_) for parameter and registry
 * access across interop, with fields in declaration order so they match a native buffer. Filenames
 * are marshalled as fixed inline character buffers rather than pointers, and every Out_ struct
 * starts with an int hr at offset 0, followed by any returned value.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    #region Parameter

    internal struct In_OCK_ParamDumpParams
    {
        public int nLength;
    }

    /// <summary>
    /// CharSet.Auto marshals the filename as Unicode on Windows, so the 256-character inline buffer
    /// takes 512 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_ParamExportParams
    {
        /// <summary>
        /// ByValTStr embeds the characters in the struct itself; a name of 256 or more characters
        /// is cut to 255 plus the terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszFilename;
    }

    internal struct Out_OCK_ParamExportParams
    {
        public int hr;
    }

    internal struct Out_OCK_ParamGetCapacityParams
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_ParamGetValueParams
    {
        public int nNo;
    }

    /// <summary>
    /// hr sits at offset 0 and nValue at 4, so the struct is 8 bytes.
    /// </summary>
    internal struct Out_OCK_ParamGetValueParams
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_ParamImportParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszFilename;
    }

    internal struct Out_OCK_ParamImportParams
    {
        public int hr;
    }

    /// <summary>
    /// nNo and newVal sit at offsets 0 and 4, the same two-int shape as the get input plus the
    /// value to write.
    /// </summary>
    internal struct In_OCK_ParamPutValueParams
    {
        public int nNo;
        public int newVal;
    }

    internal struct Out_OCK_ParamPutValueParams
    {
        public int hr;
    }
    #endregion

    #region Registry

    /// <summary>
    /// The registry structs follow the parameter ones field for field, except that GetVersion
    /// stands where GetCapacity did and there is no dump input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_RegistryExportParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszFilename;
    }

    internal struct Out_OCK_RegistryExportParams
    {
        public int hr;
    }

    internal struct In_OCK_RegistryGetValueParams
    {
        public int nNo;
    }

    internal struct Out_OCK_RegistryGetValueParams
    {
        public int hr;
        public int nValue;
    }

    internal struct Out_OCK_RegistryGetVersionParams
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_RegistryImportParams
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string lpszFilename;
    }

    internal struct Out_OCK_RegistryImportParams
    {
        public int hr;
    }

    internal struct In_OCK_RegistryPutValueParams
    {
        public int nNo;
        public int newVal;
    }

    internal struct Out_OCK_RegistryPutValueParams
    {
        public int hr;
    }
    #endregion
}
