/*
 * Collects fixed integer sizes for buffers, strings and tables in one place for code in this
 * assembly.
 */
namespace Calleno.OpenCNC {
	#region define
	/// <summary>
	/// These are static readonly fields, so they cannot appear where C# requires a constant, such
	/// as attribute arguments or case labels.
	/// </summary>
	internal static class SIZE_DEF {
		public static readonly int STR = 256;
		public static readonly int STRING = 1024;
		public static readonly int PassSeed = 20;
		public static readonly int PlatForm = 80;
		public static readonly int ParseBuffer = 20480;
		public static readonly int CycleDataBuffer = 8192;
		public static readonly int MDIBLOCKS = 1024;
		public static readonly int ExeBlocks = 256;
		public static readonly int XMLDB_TableList = 130172;
		public static readonly int XMLDB_XLDevice = 16384;
		public static readonly int XMLDB_PutCycleData = 128;
		public static readonly int DESKey = 10;
	}

}
#endregion
