using System.Security;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
	[StructLayout(LayoutKind.Sequential)]
	public struct FILETIME 
	{
		/// <summary>
		/// The high part comes before the low part in this layout, so the field order matters when
		/// marshalling.
		/// </summary>
		public int dwHighDateTime;
		public int dwLowDateTime;
	}
}
