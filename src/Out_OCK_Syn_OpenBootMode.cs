/*
 * Fixed 12-byte layout of hr and two bool flags, set by explicit offsets.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
	[StructLayout(LayoutKind.Explicit, CharSet = CharSet.Auto)]
	public struct Out_OCK_Syn_OpenBootMode
	{
		[FieldOffset(0)]
		public int hr;

		/// <summary>
		/// Each bool takes a 4-byte slot when marshalled by default.
		/// </summary>
		[FieldOffset(4)]
		public bool bReady;

		[FieldOffset(8)]
		public bool bAlarm;
	}
}
