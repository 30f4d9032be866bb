/*
 * Exposes rotary-axis data through static members, and every member forwards its read or write to
 * CKrnlAPI. One shared parameter zone gives indexed access to parameters. The axis count is read
 * once, when the class is first used. Monitor snapshots are fetched by axis ID.
 */
using System.Windows.Forms;

namespace Calleno.OpenCNC
{
    public class Rot
    {
        static TRotParameterZone m_RotParameter = new TRotParameterZone();
        public static TRotParameterZone Param
        {
            get
            {
                return m_RotParameter;
            }
        }

        /// <summary>
        /// A static initializer fills this once, so the value stays fixed for the process even if
        /// the kernel's maximum changes.
        /// </summary>
        static int MAX_NumOfRotAxis = CKrnlAPI.Rot_GetNumOfMaxAxis();
        public static int NumOfRotAxis
        {
            get
            {
                return MAX_NumOfRotAxis;
            }
        }
        public static TRotMonitor GetMonitorData(int nID)
        {
            TRotMonitor MonData = new TRotMonitor();
            CKrnlAPI.Rot_GetMonitorData(nID, ref MonData);
            return MonData;
        }

        public class TRotParameterZone
        {
            /// <summary>
            /// Only this assembly can build a zone, so callers reach parameters through the single
            /// Param instance.
            /// </summary>
            internal TRotParameterZone() { }
            public TParamSpec[] GetSchema()
            {
                return CKrnlAPI.Rot_ParamDump();
            }
            public int this[int index]
            {
                get
                {
                    // The getter returns whatever CKrnlAPI leaves in temp, which starts at 0.
                    int temp = 0;
                    CKrnlAPI.Rot_ParamGetValue(index, ref temp);
                    return temp;
                }
                set
                {
                    CKrnlAPI.Rot_ParamPutValue(index, value);
                }
            }
        }
    }
}
