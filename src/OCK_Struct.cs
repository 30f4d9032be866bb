using System;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    /// <summary>
    /// OpenCNC Object Datatypes and Struct
    /// </summary>
    
    internal struct  In_OCK_LASER_SetDCTType
    {
        public int nType;	// 1:Annular_New, 2:A4_New
    };
    
    internal struct  Out_OCK_LASER_SetDCTType
    {
        public int hr;
    };

    //取得DCT種類及 
    internal struct  Out_OCK_LASER_GetDCTType
    {		
        public int hr;
        public int nType;	// 1:Annular_New, 2:A4_New
    };

    internal struct  In_OCK_LASER_SetRLDCTAdjScaleAndOffset
    {
        public int nScaleX;
        public int nScaleY;
        public int nOffsetX;
        public int nOffsetY;
    };
    
    internal struct  Out_OCK_LASER_SetRLDCTAdjScaleAndOffset
    {
        public int hr;
    };

    internal struct  Out_OCK_LASER_GetRLDCTAdjScaleAndOffset
    {
        public int hr;
        public int nScaleX;
        public int nScaleY;
        public int nOffsetX;
        public int nOffsetY;
    };
    
    

    //Input For OCK_ROBOT_ToolCrdSetData
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct  In_OCK_ROBOT_ToolCrdSetData
    {
        /// <summary>
        /// Fixed 32-character name and 6 doubles; the marshaller pads or truncates to these sizes,
        /// and CoordValue must hold 6 entries when passed.
        /// </summary>
        public int nCoordID;	// 自定義,可當作唯一 ID,不存擋,勿使用 0o0000,及使用 4 個八進位去存储
        public int	nNo;	// 自定義,儲存用
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szName;	// 自定義
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public double[] CoordValue;	// 工具座標內容, XYZ OABC 為笛卡爾座標
    };

    //Input For OCK_ROBOT_UserCrdSetData
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct In_OCK_ROBOT_UserCrdSetData
    {
        public int nCoordID;	// 自定義,可當作唯一 ID,不存擋,勿使用 0o0000,及使用 4 個八進位去存储
        public int nNumber;	// 自定義,儲存用
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szName;	// 自定義
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public double[] CoordValue;	// 工具座標內容, XYZ OABC 為笛卡爾座標
    };
    /// <summary>
    /// Same tail layout as the tool-frame output; szName and nReserved sit between hr and
    /// CoordValue and must be kept even if unused.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct Out_OCK_ROBOT_UserCrdGetData
    {
        public int hr;	// Output, Common error code COM_ERR_ID
        // xxx.szName ignored in this version
        // xxx.nReserved ignored in this version
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szName;	// 自定義
        public int nReserved;	// 自定義,儲存用
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public double[] CoordValue;	// 工具座標內容, XYZ OABC 為笛卡爾座標
    };


    //Output For OCK_ROBOT_ToolCrdGetData
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_ROBOT_ToolCrdGetData
    {
        public int hr;	// Output, Common error code COM_ERR_ID
        // xxx.szName ignored in this version
        // xxx.nReserved ignored in this version
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=32 )]
        public string  szName;	// 自定義
        public int nReserved;	// 自定義,儲存用
        [MarshalAs(UnmanagedType.ByValArray,SizeConst =6)]
        public double[]  CoordValue;	// 工具座標內容, XYZ OABC 為笛卡爾座標
    };

    //Output For OCK_ROBOT_ToolCrdCalib4PtDoCalibration
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct Out_OCK_ROBOT_ToolCrdCalib4PtDoCalibration
    {
        /// <summary>
        /// ToolData, EEfPos and EEfPosMaxError each hold exactly 3 values; EEfPos is in mm while
        /// other lengths are in um.
        /// </summary>
        public int hr;		// Output, Common error code COM_ERR_ID
        public int nReserved;		// Output, ignored in this version
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public double[] ToolData;		// 工具向量或方位向量,請看pszCommand說明,
        /// <summary>
        /// 接下來幾個自行與之前版本是一致的
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public double[] EEfPos;	// 機台夾持工件時,工作終端最後理論落點(X,Y,Z),這是mm為單位,其他地方一律是um單位
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public double[] EEfPosMaxError;	// 模擬姿態的理論終點與觀測值誤差最差狀況下,三軸各別的誤差,相較EEfPos(理論終點)
        public double EEfPosMeanError;	// 模擬姿態的理論終點與觀測值誤差的平均值,影響曲面的好壞主要只會來自這個值
    }


    /// <summary>
    /// OC TOOL
    /// </summary>    

    [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Auto)]
    public struct  TOcVariant
    {
        /// <summary>
        /// Explicit union layout: m_long and m_double share offset 8, so only the member matching
        /// m_type is meaningful.
        /// </summary>
        [FieldOffset(0)]
        public  short m_type;
        [FieldOffset(2)]
        public short nReserved1;
        /// <summary>
        /// nReserved2 is 8 bytes at offset 4, overlapping m_long and m_double at offset 8, so
        /// writing it changes the value field.
        /// </summary>
        [FieldOffset(4)]
        public  long nReserved2;
        [FieldOffset(8)]
        public  long m_long;
        [FieldOffset(8)]
        public  double m_double;
    };

    [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Auto)]
    public struct  TocKey
    {
        /// <summary>
        /// byteKeyType sits at offset 24, leaving bytes 4 to 23 unmapped here; the total size must
        /// still match the native key.
        /// </summary>
        [FieldOffset(0)]
        public uint unKey;
        [FieldOffset(24)]
        public EKeyType byteKeyType;
    };

    /// <summary>
    /// Byte-backed to fit the one-byte key type field; value 0 has no named member.
    /// </summary>
    public enum  EKeyType : byte
    {
        EKT_SearchString = 1,
        EKT_DirectValue = 2,
        EKT_AxisName = 3,
    };

}
