/*
 * Defines fixed data layouts and numeric codes for exchanging PLC capacities, rotary monitor
 * snapshots, event-trigger records, laser tables, serial-servo parameters and remote I/O module
 * state through interop marshaling. None of these types has behavior. The contract is field order,
 * field sizes, MarshalAs sizes and the integer value of every enum member. Reordering fields or
 * inserting enum members silently changes what the other side reads. Several structs hold
 * fixed-size inline arrays or strings, and MachinePos carries an IntPtr whose target data travels
 * separately from the struct.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Calleno.OpenCNC;
using Calleno.OpenCNC.EventTriggerEnum;
using Calleno.OpenCNC.EventTriggerStruct;
using Calleno.OpenCNC.Forms;
using Calleno.OpenCNC.LaserStruct;
using Calleno.OpenCNC.SerialServoEnum;
using Calleno.OpenCNC.SerialServoStruct;
using Calleno.OpenCNC.CallenoRemoteInterfaceEnum;
using Calleno.OpenCNC.CallenoRemoteInterfaceStruct;
using Calleno.OpenCNC.BridgeAPIStruct;
namespace Calleno.OpenCNC
{
    public struct TPlcCapacity
    {
        public int IBits;
        public int OBits;
        public int CBits;
        public int SBits;
        public int ABits;
        public int RRegister;
        public int Timer;
        public int Counter;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct TReadOnlyTable
    {
        /// <summary>
        /// With CharSet.Auto these ByValTStr strings marshal as inline UTF-16 buffers on Windows,
        /// so szName takes 64 bytes. The last slot is the null terminator, so szName keeps at most
        /// 31 characters and szPort at most 15; longer strings are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=16)]
        public string szPort;
        public Int32 nLength;
        public Int32 nEnable;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct TRotMonitor
    {
        /// <summary>
        /// Sixteen Int32 fields give a 64-byte layout with no padding. The flag-like members are
        /// Int32 rather than bool, so each keeps a fixed four-byte slot.
        /// </summary>
        public Int32 nMode;
        public Int32 bRunning;
        public Int32 bFeedhold;
        public Int32 bAlarm;
        public Int32 bReady;
        public Int32 bServoOn;
        public Int32 bInPosition;
        public Int32 bHomeLatched;
        public Int32 TarToolNo;
        public Int32 CurToolNo;
        public Int32 CurTorqueLimit;
        public Int32 TorqueLoad;
        public Int32 CurPos;
        public Int32 CurVel;
        public Int32 bManualContMove;
        public Int32 bMPGCtrl;
    }

    // it's used to exchange information of OpenCNC client and server side for dipole connection
    public struct TCallenoDev
    {
        /// <summary>
        /// Twelve ushort fields with no padding give a 24-byte layout. Appending or reordering
        /// fields changes the size and offsets the other side must expect.
        /// </summary>
        public ushort nVersion;
        public ushort nHeaderSize;
        public ushort nDataOffset;
        public ushort nMaxDataNum;
        public ushort nMaxModNum;
        public ushort nModNum;
        public ushort nModMaxDataNum;
        public ushort nModDataNum;

        public ushort nMaxUnitNum;
        public ushort nUnitMaxDataNum;
        public ushort nUnitDataNum;
        public ushort nBootloaderVer;
    }


    public struct TToolOffset
    {
        public short ToolNose;
        public double RadiusGeometry;
        public double RadiusWear;
        public TLengthGeometry LengthGeometry;
        public TLengthWear LengthWear;
        public double ToolAngle;
    }
}

namespace Calleno.OpenCNC.EventTriggerStruct
{
    public struct DataHeader
    {
        /// <summary>
        /// Default sequential layout aligns TimeTick to 8 bytes. Length sits at 0, bytes 2–7 are
        /// padding, TimeTick sits at 8, DataType at 16, EventID at 20 and DataArg at 22, for 24
        /// bytes in total.
        /// </summary>
        public ushort Length;
        public LARGE_INTEGER TimeTick;
        public uint DataType;
        public ushort EventID;
        public ushort DataArg;
    }

    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct LARGE_INTEGER
    {
        /// <summary>
        /// QuadPart shares storage with LowPart and HighPart. On little-endian hardware, QuadPart =
        /// 0x100000002 reads back as HighPart 1 and LowPart 2.
        /// </summary>
        [FieldOffset(0)]
        public UInt64 QuadPart;
        [FieldOffset(0)]
        public UInt32 LowPart;
        [FieldOffset(4)]
        public UInt32 HighPart;
    }

    public struct MachinePos
    {
        public int nCount;
        /// <summary>
        /// Only the pointer is copied with this struct. The nCount entries it refers to must be
        /// read separately, for example through Marshal.
        /// </summary>
        public System.IntPtr Position;
    }

    public struct AxisVel
    {
        public int nID;
        public float nVelocity;
    }

    public struct PosInfo
    {
        public int nAxisID;
        public float Pos;
    }

    public struct ToolInfo
    {
        public Int64 nGroupID;
        public Int64 ToolNo;
        public int nAxisID;
        public float Len;
        public float Wear;
    }

    public struct HCSChange
    {
        public Int64 nGroupID;
        public int nAxisID;
        public float value;
    }

    public struct SYSTEMTIME
    {
        public ushort nYear;
        public byte nMonth;
        public byte nDayOfWeek;
        public byte nDay;
        public byte nHour;
        public byte nMinute;
        public byte nSecond;
        public ushort nMilliseconds;
    }

    public struct SystemVar
    {
        public int nGroupID;
        public Int64 nValue;
    }

    public struct SrvCmd
    {
        public int nID;
        public float nCommand;
    }

}

namespace Calleno.OpenCNC.EventTriggerEnum
{
    public enum EDataType
    {
        /// <summary>
        /// Members take implicit values 0 through 26 in declaration order, so DT_ABSOLUTE_FEEDBACK
        /// is 26. Inserting a member anywhere before it shifts every later code. DT_BUFFEROVERFLOW
        /// is pinned at 500 and is unaffected.
        /// </summary>
        DT_MACHINEPOS,
        DT_SETTABLESET,
        DT_BASICOFFSET,
        DT_G92OFFSET,
        DT_HCSOFFSET,
        DT_HCSCHANGE,
        DT_SYSTIME,
        DT_FEEDBACK,
        DT_HOMING,
        DT_AXESALRM,
        DT_TOOLINFO,
        DT_COORD,
        DT_SERVOCMD,
        DT_DUALFEEDBACK,
        DT_GLOBALVAR,		// global variable
        DT_SYSTEMVAR,           // system variable 
        DT_DEBUGVAR,		// debug variable
        DT_IBIT,		// PLC variable
        DT_OBIT,		// PLC variable
        DT_CBIT,		// PLC variable
        DT_SBIT,		// PLC variable
        DT_ABIT,		// PLC variable
        DT_SPINDLE_FEEDBACK_VEL,
        DT_SPINDLE_SERVOCMD_VEL,
        DT_REGISTER,		// PLC variable 
        DT_DEVICEVAL,
        DT_ABSOLUTE_FEEDBACK,
        DT_BUFFEROVERFLOW = 500,
    }

    public enum EDumpError
    {
        DE_SUCCESS,
        DE_NOTEXIST,
        DE_UNKNOWN
    }

    public enum ECatchRule
    {
        /// <summary>
        /// The values run from 0 to 21, matching the inline markers. From CR_I_ON (6) onward, each
        /// _ON member has an even value and its _OFF partner is that value plus one.
        /// </summary>
        CR_NONE,        // 0
        CR_CS,
        CR_NOTCS,
        CR_NCODE,       // 3
        CR_MCODE,
        CR_LINENO,      // 5
        CR_I_ON,        // 6
        CR_I_OFF,
        CR_O_ON,
        CR_O_OFF,
        CR_C_ON,       // 10
        CR_C_OFF,
        CR_S_ON,
        CR_S_OFF,
        CR_A_ON,      // 14
        CR_A_OFF,
        CR_R_ON,
        CR_R_OFF,
        CR_ALARM_ON,     // 18
        CR_ALARM_OFF,
        CR_VAR_ON,
        CR_VAR_OFF
    }

    // Eventhandler's triggertype enumeration
    public enum ETriggerType
    {
        /// <summary>
        /// The tick triggers take 1 through 7. The bit and register triggers continue implicitly
        /// from 8 (EVT_IBitOn) to 19 (EVT_RegisterOff), with each On/Off pair adjacent.
        /// </summary>
        EVT_tick1ms = 1,
        EVT_tick2ms,
        EVT_tick5ms,
        EVT_tick10ms,	// ticktime
        EVT_tick50ms,
        EVT_tick100ms,
        EVT_tick1000ms,

        EVT_IBitOn,
        EVT_IBitOff,
        EVT_OBitOn,
        EVT_OBitOff,
        EVT_CBitOn,
        EVT_CBitOff,
        EVT_SBitOn,
        EVT_SBitOff,
        EVT_ABitOn,
        EVT_ABitOff,
        EVT_RegisterOn,
        EVT_RegisterOff,

        /// <summary>
        /// The explicit 21 leaves 20 unused. Adding one member to the earlier groups would take 20.
        /// Adding two would give a second member the value 21, which C# accepts silently as a
        /// duplicate.
        /// </summary>
        EVT_OnReady = 21,
        EVT_OnReadyToCStart,	// some triggers behave differently when machine state transint b/w NotReady <--> C_START
        EVT_OnFHold,
        EVT_OnFHoldToCStart,
        EVT_OnBStop,
        EVT_OnBStopToCStart,

        EVT_OnMOTAlarm,
        EVT_OnHoming,

        EVT_OnG54_Change,
        EVT_OnG54_Setting,
        EVT_OnG92_Setting,
        EVT_OnExtOffset_Setting,
        EVT_OnToolLen_Setting,

        EVT_OnToolNum_Change,

        EVT_OnEnableHCS,
        EVT_OnDisableHCS,
        EVT_OnSetHCS,

        EVT_OnPLCAxisExe,
        EVT_OnPLCAxisMoveTo,
        EVT_OnFullCouple,

        EVT_OnAlarm,

        EVT_SeqChange,
        EVT_MCodeChange,

        EVT_SpindleRun,
        EVT_SpindleStop,
        EVT_Couple,
        EVT_NotCouple,
        EVT_ToolTableChange,
        EVT_OverHardPosLimit,
        EVT_OverHardNegLimit,

        /// <summary>
        /// Counting on from EVT_OnReady = 21, the last real trigger EVT_OverHardNegLimit is 50, so
        /// EVT_Last is 51.
        /// </summary>
        EVT_Last,
    };

}

namespace Calleno.OpenCNC.Forms
{
    public struct Point3dF
    {
        public double m_X;
        public double m_Y;
        public double m_Z;
    }

    public enum ETextAlignment
    {
        LeftJustify = 0,
        RightJustify = 1,
        Center = 2,
    };
}

namespace Calleno.OpenCNC.LaserStruct
{
    public struct TDistortion2DTable
    {
        public int nDim;
        /// <summary>
        /// ByValArray fields marshal inline. Each array must hold at least SizeConst elements
        /// before the struct is marshaled to unmanaged memory, or marshaling fails. PosArray alone
        /// is 200 × 25 = 5000 doubles, which is 40,000 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] nCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public int[] nReserved;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public double[] AngleArray;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200 * 25)]
        public double[] PosArray;
    }

    public struct TDistortion3DTable
    {
        /// <summary>
        /// The eight leading ints take 32 bytes, so AngleArray starts 8-byte aligned. Zpos follows
        /// the 5000-entry PosArray.
        /// </summary>
        public int nDim;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] nCount;
        public int nLayer;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] nReserved;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public double[] AngleArray;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200 * 25)]
        public double[] PosArray;
        public double Zpos;
    }

    public struct TLaserENGModulator
    {
        public int nCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] SpeedRatio;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] PowerRatio;
    }

    public struct TEnergyNode
    {
        public double Feedrate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public double[] AX;
        public int nCount;
        /// <summary>
        /// Energy is an inline block of 256 × 8 = 2048 bytes that must be allocated at that length
        /// before marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256 * 8)]
        public byte[] Energy;
    }
}


namespace Calleno.OpenCNC.SerialServoEnum
{
    public enum AxisType
    {
        NormalAxis = 0,
        Spindle,
        SPLCA,
        ROT,
        LASER
    };

    public enum ECallenoParam
    {
        VERSION = 10,
        SYSTEM_STATUS = 11,
        AUX_FUNCTION = 20
    };

    public enum ESerialParamPermission
    {
        READONLY = 0,
        WRITABLE
    };

    public enum EParamStatus
    {
        FAIL = 0,
        SUCCESS,
        BUSY,
        EXCEPTION
    };

    public enum EParamDef
    {
        NORMAL = 0,
        COMMON,
        M3_SPECIAL,
        NOT_DISPLAY
    };

    public enum EParamSaveStatus
    {
        BUSY = 0,
        FINISHED,
        FAIL
    };

    public enum EParamSaveResult
    {
        UNFINISHED = 0,
        FINISHED_FAIL,
        FINISHED_SUCCESS
    };


    public enum EParamResetStatus
    {
        FAIL = 0,
        SUCCESS,
        PROCESSING
    };

    public enum ERunningStatus
    {
        STOP = 0,
        RUNNING
    }
    public enum EReadyStatus
    {
        NOT_READY = 0,
        READY,
    };

    public enum EMotorStatus
    {
        SWITCH_OFF = 0,
        SWITCH_ON
    };

    public enum EDisplayFormat
    {
        DEC = 0,
        HEX
    };

    public enum EAdvTuningIndex
    {
        BANDWIDTH = 0,
        POSITION_GAIN,
        SPEED_GAIN,
        SPEED_INTEGRAL_TIME,
        SPEED_FILTER_TIME,
        TORQUE_FILTER_TIME,
        JOGSPEED,
        ACCELERATION,
        JERK,
        COUNT
    };

    public enum EWatchMode
    {
        OFF = 0,
        ON
    };

    public enum EFunctionType
    {
        CNC = 0,
        SPLCAx,
        ROT,
    };

    public enum EVendorID
    {
        /// <summary>
        /// The tens digit groups the IDs by the bus named in EProtocol: 2x for M2, 3x for M3, 5x
        /// for ECAT and 8x for RTEX.
        /// </summary>
        YASKAWA_M2_SIGMA5 = 21,
        CALLENO_M2 = 22,
        YASKAWA_M2_SIGMA7S = 23,
        CTB_M2 = 24,
        YASKAWA_M2_SIGMAM = 25,
        YASKAWA_M2_SIGMA7S_FT20 = 26,
        CALLENO_M2_3rd_PARTY = 27,
        CALLENO_M2_V2 = 28,	// Improved loop2 servo, special ctrl slave controller default OFF.

        YASKAWA_M3_SIGMA5 = 31,
        CALLENO_M3 = 32,
        YASKAWA_M3_SIGMA7S = 33,
        YASKAWA_M3_SIGMA7W = 34,
        YASKAWA_M3_SIGMAM = 35,
        YASKAWA_M3_SIGMA7S_FT20 = 36,
        CALLENO_M3_3rd_PARTY = 37,

        DELTA_ECAT_A2E = 51,
        PANASONIC_ECAT_A5B = 52,
        PANASONIC_ECAT_A6B = 53,

        PANASONIC_RTEX_A6N = 81,

        NOT_DEFINED = 99,
    };

    // Used in PCIO product: DMiniMailbox class, only define vendor 1000/1100/1200/2000/2100/600/500/0
    // Supposed to be obsolete definition.
    public enum EVendor_OldDef
    {
        /// <summary>
        /// These values are not interchangeable with EVendorID. CALLENO_M2 is 2000 here but 22
        /// there, so casting between the two enums by number maps to the wrong member or to none.
        /// </summary>
        NOT_DEFINE = 0,
        // M2
        //[Note]: This vendor ID(=22) conflicts to new vendor ID definition.
        CTB_M2 = 500,
        CALLENO_M2_3rd_PARTY = 600,
        YASKAWA_M2_SIGMA5 = 1000,
        YASKAWA_M2_SIGMA7S = 1100,
        YASKAWA_M2_SIGMAM = 1200,
        CALLENO_M2 = 2000,
        CALLENO_M2_V2 = 2100,
    }

    public enum EProtocol
    {
        NOT_SUPPORT = 0,
        M2,
        M3,
        ECAT,
        RTEX		//Reserved
    }

    public enum ELimitCheck
    {
        NOT_ENOUGH,
        OK,
        OVER_RANGE
    }

    public enum ETuningStatus
    {
        BUSY,
        FINISH
    }
    public enum ETuningResult
    {
        IN_PROCESS,
        SUCCESS,
        ABORT,
        SERVO_ALARM,
        FAIL,
        OPRATION_ERR,
        INTERRUPT_BY_ABNORMAL,
        INERTIA_ESTIMATE_ERR
    }

    public enum ETuningSelect
    {
        TYPE,
        MODE
    }
};

namespace Calleno.OpenCNC.SerialServoStruct
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct TSerialParamSchema
    {
        /// <summary>
        /// nHex sits at byte 5 and nReserved fills bytes 6–7. That puts nMax on a 4-byte boundary
        /// at offset 8, followed by nMin at 12, nDefault at 16 and the four SubParam entries.
        /// </summary>
        public Byte nSize;		  // [0]
        public Byte nCount;		  // [1]
        public Byte nPermission;	  // [2]
        public Byte nCommon;	  // [3]
        public Byte nSigned;	  // [4]
        public Byte nHex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public Byte[] nReserved;
        public Int32 nMax;
        public Int32 nMin;
        public Int32 nDefault;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public TSubSerialParamSchema[] SubParam;
    }

}

namespace Calleno.OpenCNC.CallenoRemoteInterfaceEnum
{
    public enum EProtocolType
    {
        Null = -1,
        Modbus = 0,
    }

    public enum EBaudrateType
    {
        /// <summary>
        /// Members are indexes, not rates. The casts are (int)_2400bps == 0, (int)_9600bps == 2 and
        /// (int)_10_0Mbps == 15, and Null is -1.
        /// </summary>
        Null = -1,
        _2400bps,
        _4800bps,
        _9600bps,
        _14400bps,
        _19200bps,
        _28800bps,
        _38400bps,
        _57600bps,
        _115200bps,
        _1_0Mbps,
        _2_0Mbps,
        _3_0Mbps,
        _4_0Mbps,
        _4_5Mbps,
        _5_0Mbps,
        _10_0Mbps,
    };

    public enum EControlMode
    {
        Null = -1,
        Software = 0,
        Hardware = 1,
        Hybrid = 2,
    };

    public enum EHardwareID
    {
        FC_DI_16 = 0x00,
        FC_DO_16 = 0x01,
        FC_AI_08 = 0x02,
        FC_AO_08 = 0x03,
        FC_AIO_4 = 0x04,
        FC_STMOT = 0x05,
        FC_SMLSR = 0x06,
    }

    public enum EDeviceMode
    {
        BL,
        APP,
    }

    public enum ESubEventID
    {
        UpdateFirmwareProgress = 0x01,
        UpdateFirmwareFinish = 0x02,
        UpdateFirmwareError = 0x03,
        QueryModuleInfoFinish = 0x04,
    }

}

namespace Calleno.OpenCNC.CallenoRemoteInterfaceStruct
{
    public struct TComPortConfig
    {
        /// <summary>
        /// By default a bool field marshals as a four-byte Win32 BOOL. That makes the struct
        /// non-blittable and places ProtocolType at offset 4.
        /// </summary>
        public bool bEnabled;
        public EProtocolType ProtocolType;
        public EBaudrateType BaudrateType;
        public EControlMode ControlMode;
        public int nScanTime;
        public int nTimeout;
    }
    
    public struct TComPortDbState
    {
        public bool bRunning;
        public int nRealScanTime;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct TModuleInfo
    {
        public byte nSlotID;
        public byte nModuleID;
        public byte nHardwareID;
        public byte nDeviceMode;

        public int nSerialNo;
        /// <summary>
        /// SizeConst 9 leaves room for at most 8 characters plus the terminator. With CharSet.Auto
        /// on Windows each string takes 18 bytes inline after nSerialNo.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string szFirmwareVer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string szDeviceType;
        public short nRValue_Read;
        public short nRValue_Write;
        public short nRValue_ReadSize;
        public short nRValue_WriteSize;
    }

    public struct TStationState
    {
        /// <summary>
        /// The array holds 8 × 2 = 16 status bytes inline and must be allocated at that length
        /// before marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8 * 2)]
        public byte[] moduleStatusArray;
    }


    public struct TStationDbState
    {
        /// <summary>
        /// The six status bytes are followed by nErrorCode at offset 6 and the four counters at 8,
        /// 12, 16 and 20, for 24 bytes in total.
        /// </summary>
        public byte Region;
        public byte bErrorFlag;
        public byte bTimeoutFlag;
        public byte bCRCErrorFlag;
        public byte bByteErrorFlag;
        public byte Reserved;

        public Int16 nErrorCode;
        public int ErrorCount;
        public int TimeoutCount;
        public int CRCErrorCount;
        public int ByteErrorCount;
    }
}
