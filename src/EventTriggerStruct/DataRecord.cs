/*
 * Sequential-layout record that pairs an event's type fields with a timestamped double value.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC.EventTriggerStruct
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct DataRecord
    {
        public RecordType tType;
        public DataNode tNode;

        public DataRecord(ushort nEventID, uint nDataType, ushort nDataArg, ulong TimeStamp, double nData)
        {
            // The stored EventID is one more than the argument, so 0 becomes 1, and the ushort
            // cast wraps 65535 to 0.
            tType.EventID = (ushort)(nEventID + 1);
            tType.DataType = nDataType;
            tType.DataArg = nDataArg;
            tNode.nTimeStamp = TimeStamp;
            tNode.nData = nData;
        }
    }
}
