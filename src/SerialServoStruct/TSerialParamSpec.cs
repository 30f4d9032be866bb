using System;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC.SerialServoStruct
{
	/// <summary>88 bytes in the SerialParam dump buffer: nNo, then the 84-byte schema.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TSerialParamSpec
	{
		public int nNo;
		public TSerialParamSchema ParamSchema;
	}

	/// <summary>16 bytes: nStart @0, nEnd @2, nPermission @4, 3 reserved, nMax @8, nMin @12.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TSubSerialParamSchema
	{
		public UInt16 nStart;
		public UInt16 nEnd;
		public Byte nPermission;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public Byte[] nReserved;
		public Int32 nMax;
		public Int32 nMin;
	}

	/// <summary>8 bytes in the state-variable dump buffer: nNo, then 4 schema bytes.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TSerialStateVarSpec
	{
		public int nNo;
		public TSerialStateVarSchema StateVarSchema;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct TSerialStateVarSchema
	{
		public Byte nSize;
		public Byte nCommon;
		public Byte nSigned;
		public Byte nHex;
	}
}
