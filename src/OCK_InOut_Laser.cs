/*
 * Request and result structs for laser parameters, per-axis GAxis and galvo values, parameter
 * import and export by file name, and motion calls for servo-on state, inverse transform and block
 * execution. Each result struct opens with an int hr. File names are 256-character inline buffers
 * with CharSet.Auto, so on Windows they are UTF-16 and take 512 bytes whatever name they hold.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    #region Laser parameters

    internal struct In_OCK_LASER_GAxisParamDump
    {
        public int nAxisID;
        public int nLength;
    }

    /// <summary>
    /// nAxisID sits at offset 0 and filename at offset 4. A path longer than the buffer is
    /// truncated as it is marshaled in, leaving room for the terminator, rather than rejected.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_LASER_GAxisParamExport
    {
        public int nAxisID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string filename;
    }

    internal struct Out_OCK_LASER_GAxisParamExport
    {
        public int hr;
    }

    internal struct In_OCK_LASER_GAxisParamGetCapacity
    {
        public int nAxisID;
    }

    internal struct Out_OCK_LASER_GAxisParamGetCapacity
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_LASER_GAxisParamGetValue
    {
        public int nAxisID;
        public int nNo;
    }

    internal struct Out_OCK_LASER_GAxisParamGetValue
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_LASER_GAxisParamImport
    {
        public int nAxisID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string filename;
    }

    internal struct Out_OCK_LASER_GAxisParamImport
    {
        public int hr;
    }

    internal struct In_OCK_LASER_GAxisParamPutValue
    {
        public int nAxisID;
        public int nNo;
        /// <summary>
        /// The GAxis and plain parameter puts name the value newVal while the galvo put uses
        /// nValue, and only the galvo put returns nStatus beside hr; code that binds by name has to
        /// follow each.
        /// </summary>
        public int newVal;
    }

    internal struct Out_OCK_LASER_GAxisParamPutValue
    {
        public int hr;
    }

    internal struct Out_OCK_LASER_GalvoHomeSetting
    {
        public int hr;
    }

    internal struct In_OCK_LASER_GalvoParamGetValue
    {
        public int nAxisID;
        public int nNo;
    }

    internal struct Out_OCK_LASER_GalvoParamGetValue
    {
        public int hr;
        public int nValue;
        public int nStatus;
    }

    internal struct In_OCK_LASER_GalvoParamPutValue
    {
        public int nAxisID;
        public int nNo;
        public int nValue;
    }

    internal struct Out_OCK_LASER_GalvoParamPutValue
    {
        public int hr;
        public int nStatus;
    }

    internal struct In_OCK_LASER_ParamDump
    {
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_LASER_ParamExport
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string filename;
    }

    internal struct Out_OCK_LASER_ParamExport
    {
        public int hr;
    }

    internal struct In_OCK_LASER_ParamGetCapacity
    {
        public int reserved;
    }

    internal struct Out_OCK_LASER_ParamGetCapacity
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_LASER_ParamGetValue
    {
        public int nNo;
    }

    internal struct Out_OCK_LASER_ParamGetValue
    {
        public int hr;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct In_OCK_LASER_ParamImport
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string filename;
    }

    internal struct Out_OCK_LASER_ParamImport
    {
        public int hr;
    }

    internal struct In_OCK_LASER_ParamPutValue
    {
        public int nNo;
        public int newVal;
    }

    internal struct Out_OCK_LASER_ParamPutValue
    {
        public int hr;
    }
    #endregion

    #region Laser motion

    internal struct In_OCK_LASER_ChangeServoOnState
    {
        public int nIsServoOn;
    }

    internal struct Out_OCK_LASER_ChangeServoOnState
    {
        public int hr;
    }

    internal struct In_OCK_LASER_DoInverseTransform
    {
        public double xPos;
        public double yPos;
        public double zPos;
    }

    internal struct Out_OCK_LASER_DoInverseTransform
    {
        public int hr;
        /// <summary>
        /// Default packing adds four padding bytes after hr, so xAngle, yAngle and zAngle sit at
        /// offsets 8, 16 and 24, and the struct is 32 bytes.
        /// </summary>
        public double xAngle;
        public double yAngle;
        public double zAngle;
    }

    internal struct In_OCK_LASER_ExecuteBlock
    {
        /// <summary>
        /// EnergyNode is embedded by value, so this request's size is exactly that of
        /// LaserStruct.TEnergyNode.
        /// </summary>
        public LaserStruct.TEnergyNode EnergyNode;
    }

    internal struct Out_OCK_LASER_ExecuteBlock
    {
        public int hr;
    }

    internal struct Out_OCK_LASER_GetServoOnState
    {
        public int hr;
        public int nIsServoOn;
    }
    #endregion
}
