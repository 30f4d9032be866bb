/*
 * Gives access to friction-adjustment calls for motor axes through one FrictionAdjust instance,
 * reached via FrictionAdjust.API. Each method passes its arguments straight to the matching
 * CKrnlAPI function and returns that result unchanged. The instance holds no data of its own, so
 * all state lives behind CKrnlAPI.
 */
using Calleno.OpenCNC;

namespace Calleno.KrnlAPI
{
    //MOTOR Friction Adjust Class
    public class FrictionAdjust
    {
        private static FrictionAdjust m_FrictionAdjust = null;

        /// <summary>
        /// The constructor is private, so the API property is the only way to get an instance.
        /// </summary>
        private FrictionAdjust()
        {
        }

        static public FrictionAdjust API
        {
            get
            {
                // The instance is created on the first read of API, and every later read returns
                // that same object.
                if (m_FrictionAdjust == null)
                {
                    m_FrictionAdjust = new FrictionAdjust();
                }
                return m_FrictionAdjust;
            }
        }

        public bool GetCtrlParam(int nAxisID, ref TMotorParam tCtrlParam)
        {
            return CKrnlAPI.FrictionAdjust_GetCtrlParam(nAxisID, ref tCtrlParam);
        }

        public bool SetCtrlParam(int nAxisID, TMotorParam tCtrlParam)
        {
            return CKrnlAPI.FrictionAdjust_SetCtrlParam(nAxisID, tCtrlParam);
        }

        public bool SetArcCuttingInfo(int nFirstAxisID, int nSecondAxisID, double Radius, double FeedRate)
        {
            return CKrnlAPI.FrictionAdjust_SetArcCuttingInfo(nFirstAxisID, nSecondAxisID, Radius, FeedRate);
        }

        public int CheckDataStatus()
        {
            return CKrnlAPI.FrictionAdjust_CheckDataStatus();
        }

        /// <summary>
        /// CKrnlAPI fills Data as an out parameter. nReturnDataLength is passed by reference, so
        /// its value comes back from that call.
        /// </summary>
        public bool GetDisplayData(int nDataLength, int nAxisIndex, ref int nReturnDataLength, out double[] Data)
        {
            return CKrnlAPI.FrictionAdjust_GetDisplayData(nDataLength, nAxisIndex, ref nReturnDataLength, out Data);
        }

        public bool GetRawData(int nDataLength, int nAxisIndex, int nDataType, ref int nReturnDataLength, out double[] Data)
        {
            return CKrnlAPI.FrictionAdjust_GetRawData(nDataLength, nAxisIndex, nDataType, ref nReturnDataLength, out Data);
        }

        /// <summary>
        /// Both indices are passed by reference and hold whatever CKrnlAPI writes into them.
        /// </summary>
        public bool GetRawDataIndex(ref int nStartIndex, ref int nEndIndex)
        {
            return CKrnlAPI.FrictionAdjust_GetRawDataIndex(ref nStartIndex, ref nEndIndex);
        }

        public bool Clear()
        {
            return CKrnlAPI.FrictionAdjust_Clear();
        }

        public bool SetFricCompMethod(int nCompMethod)
        {
            return CKrnlAPI.FrictionAdjust_SetFricCompMethod(nCompMethod);
        }
    }
}
//$INSERT_ENDOFFILE$
