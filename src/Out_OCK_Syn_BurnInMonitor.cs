/*
 * Fixed 16-byte layout of hr, two flags and a progress int, set by explicit offsets.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
	[StructLayout(LayoutKind.Explicit, CharSet = CharSet.Auto)]
	public struct Out_OCK_Syn_BurnInMonitor
	{
		[FieldOffset(0)]
		public int hr;

		/// <summary>
		/// Offset 4 follows the 4-byte hr; bool fields marshal as 4-byte values by default.
		/// </summary>
		[FieldOffset(4)]
		public bool bFinished;

		[FieldOffset(8)]
		public int nProgress;

		[FieldOffset(12)]
		public bool bAlarm;
	}
}
