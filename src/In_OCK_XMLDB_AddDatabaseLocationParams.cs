/*
 * One string field, marshalled inline as a fixed 256-character buffer in the platform character
 * set.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	internal struct In_OCK_XMLDB_AddDatabaseLocationParams
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
		public string lpszLocation;
	}
}
