using System.Runtime.InteropServices;

namespace Calleno.OpenCNC.CallenoRemoteInterfaceStruct
{
	/// <summary>
	/// 836 bytes as JMarshal reads and writes it: nID, nModuleCount, 2 spare bytes, then always 16
	/// module slots of 52 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TStationInfo
	{
		public byte nID;
		public byte nModuleCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public TModuleInfo[] moduleInfoArray;
	}
}
