/*
 * Exposes serial PLC axis support: a fixed axis count, one shared parameter zone that reads and
 * writes values by index through the kernel API, and a helper that returns a filled monitor record
 * for an ID.
 */
using Calleno.OpenCNC;
using Calleno.OpenCNC.CK2006;

namespace Calleno.OpenCNC
{
    public class SerialPLCAxis
    {
        const int MAX_NumOfAxis = 16;
        public static int NumOfAxis { get { return MAX_NumOfAxis; } }
        public class TSPLCAParameterZone
        {
            /// <summary>
            /// The internal constructor keeps outside code from creating zones, so callers go
            /// through Param.
            /// </summary>
            internal TSPLCAParameterZone() { }
            public TParamSpec[] GetSchema()
            {
                return CKrnlAPI.SPLCA_ParamDump();
            }
            public int this[int index]
            {
                get
                {
                    // The getter returns 0 if the kernel call leaves the ref value unchanged.
                    int value = 0; CKrnlAPI.SPLCA_ParamGetValue(index, ref value); return value;
                }
                set { CKrnlAPI.SPLCA_ParamPutValue(index, value); }
            }
        }
        static TSPLCAParameterZone m_SPLCAParameter = new TSPLCAParameterZone();
        public static TSPLCAParameterZone Param { get { return m_SPLCAParameter; } }

        /* 因為 SPLCA_GetMonitorData  的2nd 作為傳回值不易處理於SWIG ， 所以獨立一個函式處理 
        */
        public static TSPLCAMonitor GetMonitorData(int nID)
        {
            TSPLCAMonitor tSPLCAMonitor;
            tSPLCAMonitor = new TSPLCAMonitor();
            // A new record is passed by ref for the kernel to fill.
            CKrnlAPI.SPLCA_GetMonitorData(nID, ref tSPLCAMonitor);
            return tSPLCAMonitor;
        }
    }
}
