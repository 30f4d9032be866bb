using System.Security;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
	[StructLayout(LayoutKind.Sequential)]
	public struct FILETIME 
	{
		/// <summary>
		/// The low part comes before the high part in this layout, so the field order matters when
		/// marshalling.
		/// </summary>
		public int dwLowDateTime;
		public int dwHighDateTime;
	}
}
