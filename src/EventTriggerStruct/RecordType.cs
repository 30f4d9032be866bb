namespace Calleno.OpenCNC.EventTriggerStruct
{
	/// <summary>Only the fields DataRecord's constructor assigns, so it stays definitely assigned.</summary>
	public struct RecordType
	{
		public ushort EventID;
		public uint DataType;
		public ushort DataArg;
	}

	public struct DataNode
	{
		public ulong nTimeStamp;
		public double nData;
	}
}
