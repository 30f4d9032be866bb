using System;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC.CK2006 { }

namespace Calleno.OpenCNC
{
	/// <summary>
	/// Whether OCAPIInitEx starts the NC when the kernel link comes up (read once, OcApi.cs:39).
	/// </summary>
	public static class CncSetting
	{
		public static bool StartUp = true;
	}

	public class RegisterValueChangeArgs : EventArgs
	{
		public readonly int Value;
		public RegisterValueChangeArgs(int value) { Value = value; }
	}

	/// <summary>
	/// Values are the nLength passed to the XMLDB calls: SIZE_DEF.CycleDataBuffer and SIZE_DEF.XMLDB_XLDevice.
	/// </summary>
	public enum XMLDBCycleSendFlags
	{
		XMLDB_CYCLE_SEND_USER_CYCLE = 8192,
		XMLDB_CYCLE_SEND_XL_CONFIG = 16384,
	}

	/// <summary>Win32 SYSTEMTIME, 16 bytes, as JMarshal sizes the alarm records.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SYSTEMTIME
	{
		public ushort wYear, wMonth, wDayOfWeek, wDay;
		public ushort wHour, wMinute, wSecond, wMilliseconds;
	}

	/// <summary>268 bytes in the ParamDump buffer: No, Title[128] (2-byte chars), UBound, LBound.</summary>
	public struct TParamSpec
	{
		public int No;
		public string Title;
		public int UBound;
		public int LBound;
	}

	/// <summary>12 bytes, embedded in Out_OCK_LgcGetTimerParams.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TPlcTimer
	{
		public short State;
		public short Type;
		public int Setting;
		public int Elapse;

		public TPlcTimer(short state, short type, int setting, int elapse)
		{
			State = state; Type = type; Setting = setting; Elapse = elapse;
		}
	}

	/// <summary>12 bytes, embedded in Out_OCK_LgcGetCounterParams.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TPlcCounter
	{
		public short State;
		public short Type;
		public int Setting;
		public int Count;

		public TPlcCounter(short state, short type, int setting, int count)
		{
			State = state; Type = type; Setting = setting; Count = count;
		}
	}

	public struct TAlarmInfo
	{
		public EAlarmClassID ClassID;
		public short ObjectID;
		public short AlarmID;
		public DateTime Time;
		public string HintText;
	}

	public struct TVersionInfo
	{
		public string strModuleName;
		public short nFileMajorPart;
		public short nFileMinorPart;
		public short nFileBuildPart;
		public short nFilePrivatePart;
	}

	/// <summary>The first 8 of the record's 20 ints.</summary>
	public class TPrecisionRecord
	{
		public int PostTA;
		public int CornerFeedrate;
		public int ArcRefFeedrate;
		public int CuttingTA;
		public int BellShapeTA;
		public int CuttingTOL;
		public int RadialCmpsEnable;
		public int ChordErrTol;
	}

	public class TWorkpieceFrame
	{
		public double[] Origin = new double[16];
		public bool[] bMirror = new bool[16];
		public double[] Angle = new double[16];
		public int Exchange;
	}

	public class TMCodeGroupTable
	{
		public int nNum;
		public TMCodeTable Table;
	}

	public class TMCodeTable
	{
		public TMCodeGroup[] MCodeGroup = new TMCodeGroup[10];
	}

	public class TMCodeGroup
	{
		public int nNum;
		public int[] nMCode = new int[5];
	}

	public struct TMyFileInfo
	{
		public uint dwFileAttributes;
		public FILETIME ftLastWriteTime;
		public uint nFileSizeHigh;
		public uint nFileSizeLow;
		public string cFileName;
		public string FileDescription;
	}

	public struct TNcBlockData
	{
		public int ClassID;
		public int OpCode;
		public double[] Position;
		public double[] Center;
		public int LineNo;
		public int SequenceNo;
	}

	/// <summary>524 bytes, as OCK_ModuleBurninToPtr writes it and Marshal.SizeOf must measure it.</summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct TUnitBurnin
	{
		public int nModuleNo;
		public int nUnitNo;
		public short nUnitVer;
		public short nModuleVer;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string lpszFullFilename;
	}

	public struct TReloadStatus
	{
		public bool bCncStateErr;
		public bool bSPlcStateErr;
		public bool bRotStateErr;
		public bool bLaserStateErr;
		public bool isVersionSupport;

		public TReloadStatus(bool bCncStateErr, bool bSPlcStateErr, bool bRotStateErr, bool bLaserStateErr, bool isVersionSupport)
		{
			this.bCncStateErr = bCncStateErr;
			this.bSPlcStateErr = bSPlcStateErr;
			this.bRotStateErr = bRotStateErr;
			this.bLaserStateErr = bLaserStateErr;
			this.isVersionSupport = isVersionSupport;
		}
	}

	/// <summary>Embedded in Out_OCK_BODE_GetNotchFilterData; bEnable marshals as a 4-byte BOOL.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TNotchFilterData
	{
		public bool bEnable;
		public int nFrequency;
		public int nQValue;
		public int nDepth;
	}

	// Used only as a whole (members never read in this tree).
	public struct TDisplayBoundary { }
	public struct TModuleUnit { }
	public struct TSPLCAMonitor { }

	public struct TECAMProfileErrorInfo
	{
		public int nErrCode;
		public int nErrFeature;
	}

	public struct TReadWriteTable
	{
		public int nStartBit;
		public int nBitType;
	}

	/// <summary>64 bytes in the IOMap buffers: szName[32] and szPort[16] ASCII, nLength, nEnable, nStartBit, nBitType.</summary>
	public struct TMapTable
	{
		public TReadOnlyTable Table_RO;
		public TReadWriteTable Table_RW;
	}

	public class TLengthGeometry
	{
		public double[] Value = new double[12];
	}

	public class TLengthWear
	{
		public double[] Value = new double[12];
	}
}
