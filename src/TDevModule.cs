/*
 * Sequential layout: four ushort fields, then two fixed-size inline string buffers of 32
 * characters.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct TDevModule
	{
		public ushort nSlotType;

		public ushort nType;

		public ushort nVer;

		public ushort nUnitNum;

		/// <summary>
		/// ByValTStr holds at most 31 characters plus a terminator; longer strings are truncated
		/// when marshalled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string szMode;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string szSN;
	}
}
