/*
 * Sequential layout of five inline string buffers, each fixed at 32 characters.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct TMakerConfigInfo
	{
		/// <summary>
		/// CharSet.Auto sets the character width per platform, so buffer byte size varies. Strings
		/// over 31 characters are cut when marshalled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string Model;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string MachSN;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string Date;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string DevSN;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string Phone;
	}
}
