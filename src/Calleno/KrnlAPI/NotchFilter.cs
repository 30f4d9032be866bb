using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calleno.KrnlAPI
{
    /// <summary>
    /// Wraps the notch-filter and Bode identification calls for one axis type. After construction,
    /// a one-second timer fills SupportAxisIdList in the background.
    /// </summary>
    public sealed class NotchFilter
    {
        //-------------------- Members ---------------
        #region Members

        Calleno.OpenCNC.SerialServoEnum.AxisType m_AxisType;
        int m_nAxisNum;
        List<int> m_SupportAxisIdList;
        private System.Windows.Forms.Timer m_tmrLoadIdList;

        #endregion
        // ------------------- Members End ---------------
        #region Properties
        public List<int> SupportAxisIdList
        {
            get { return m_SupportAxisIdList; }
        }
        #endregion

        // ------------------- Methods --------------------
        #region Methods

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="axisType">axis type of serial servo</param>
        public NotchFilter(Calleno.OpenCNC.SerialServoEnum.AxisType axisType)
        {
            m_AxisType = axisType;
            m_SupportAxisIdList = new List<int>();
            // Sets the number of axes to probe: 16 for normal and LASER axes, 6 for spindles. Any
            // other type gets 0, so the timer finds nothing and stops on its first tick.
            switch (m_AxisType)
            {
                case Calleno.OpenCNC.SerialServoEnum.AxisType.NormalAxis:
                case Calleno.OpenCNC.SerialServoEnum.AxisType.LASER:
                    m_nAxisNum = 16;
                    break;
                case Calleno.OpenCNC.SerialServoEnum.AxisType.Spindle:
                    m_nAxisNum = 6;
                    break;
                default:
                    m_nAxisNum = 0;
                    break;
            }

            // This is a Windows Forms timer, so Tick runs on the UI thread. The object must be
            // created on a thread that runs a message loop, or the list never fills.
            m_tmrLoadIdList = new Timer();
            m_tmrLoadIdList.Tick += new EventHandler(m_tmrLoadIdList_Tick);
            m_tmrLoadIdList.Interval = 1 * 1000; //1 second
            m_tmrLoadIdList.Enabled = true;
        }

        /// <summary>
        /// get notch filter setting data
        /// </summary>
        /// <param name="nAxisID">axis id</param>
        /// <param name="nFilterID">filter id</param>
        public Calleno.OpenCNC.TNotchFilterData GetData(int nAxisID, int nFilterID)
        {
            return Calleno.OpenCNC.CKrnlAPI.BODE_GetNotchFilterData(m_AxisType, nAxisID, nFilterID);
        }

        /// <summary>
        /// save notch filter setting data
        /// </summary>
        /// <param name="nAxisID">axis id</param>
        /// <param name="nFilterID">filter id</param>
        public void SaveData(int nAxisID, int nFilterID, bool bEnable, int nFrequency, int nQValue, int nDepth)
        {
            Calleno.OpenCNC.TNotchFilterData Data = new Calleno.OpenCNC.TNotchFilterData();
            Data.bEnable = bEnable;
            Data.nFrequency = nFrequency;
            Data.nQValue = nQValue;
            Data.nDepth = nDepth;
            Calleno.OpenCNC.CKrnlAPI.BODE_SetNotchFilterData(m_AxisType, nAxisID, nFilterID, Data);
        }

        /// <summary>
        /// get boundary setting for trace window
        /// </summary>
        /// <param name="nAxisID">axis id</param>
        /// <param name="nFilterID">filter id</param>
        /// <returns>boundary data</returns>
        public Calleno.OpenCNC.TDisplayBoundary GetBoundary(int nAxisID, int nFilterID)
        {
            return Calleno.OpenCNC.CKrnlAPI.BODE_GetNotchFilterDisplay(m_AxisType, nAxisID, nFilterID);
        }

        /// <summary>
        /// get identify is finished or not
        /// </summary>
        /// <param name="nAxisID">axis id</param>
        /// <returns>true/false</returns>
        public bool IsIdentifyFinished(int nAxisID)
        {
            // The call returns the kernel's finished flag, false when it fails; bSuccess is not
            // needed here.
            bool bSuccess = false;
            return Calleno.OpenCNC.CKrnlAPI.BODE_isIdentifyFinished(m_AxisType, nAxisID, ref bSuccess);
        }

        /// <summary>
        /// Is identify success
        /// </summary>
        /// <param name="nAxisID">Axis id</param>
        /// <returns>true/false</returns>
        public bool IsIdentifySuccess(int nAxisID)
        {
            bool bSuccess = false;
            bool bFinished = Calleno.OpenCNC.CKrnlAPI.BODE_isIdentifyFinished(m_AxisType, nAxisID, ref bSuccess);
            // Returns the kernel's success flag only once the identification has finished, and
            // false otherwise.
            return bFinished ? bSuccess : false;
        }

        /// <summary>
        /// get data length of notch filter setting
        /// </summary>
        /// <param name="nAxisID">axis id</param>
        /// <returns>data length of notch filter setting</returns>
        public int GetFftDataLength(int nAxisID)
        {
            return Calleno.OpenCNC.CKrnlAPI.BODE_GetFftDataLength(m_AxisType, nAxisID);
        }

        /// <summary>
        /// get analys resonace frequency
        /// </summary>
        /// <param name="nAxisID">axis id</param>
        /// <returns>resonace frequency</returns>
        public int GetResonanceFrequency(int nAxisID)
        {
            // Each of these two getters makes its own kernel call, so the frequency and the peak
            // can come from different readings.
            return Calleno.OpenCNC.CKrnlAPI.BODE_GetResonancePoint(m_AxisType, nAxisID).X;
        }

        /// <summary>
        /// get analys resonace peak
        /// </summary>
        /// <param name="nAxisID">axis id</param>
        /// <returns>resonace peak</returns>
        public int GetResonancePeak(int nAxisID)
        {
            return Calleno.OpenCNC.CKrnlAPI.BODE_GetResonancePoint(m_AxisType, nAxisID).Y;
        }

        /// <summary>
        /// start identify
        /// </summary>
        /// <param name="nAxisID">axis id</param>
        /// <returns>true/false</returns>
        public bool StartIdentify(int nAxisID)
        {
            return Calleno.OpenCNC.CKrnlAPI.BODE_StartSystemIdentify(m_AxisType, nAxisID);
        }

        /// <summary>
        /// stop identify
        /// </summary>
        /// <param name="nAxisID">axis id</param>
        /// <returns>true/false</returns>
        public bool StopIdentify(int nAxisID)
        {
            return Calleno.OpenCNC.CKrnlAPI.BODE_StopSystemIdentify(m_AxisType, nAxisID);
        }

        /// <summary>
        /// get frequency data
        /// </summary>
        /// <param name="nAxisID">axis id</param>
        /// <param name="nDataIndex">offset index</param>
        /// <param name="nDataLength">data length</param>
        public int[] GetFrequencyData(int nAxisID, int nDataIndex, int nDataLength)
        {
            return Calleno.OpenCNC.CKrnlAPI.BODE_GetFrequencyData(m_AxisType, nAxisID, nDataIndex, nDataLength);
        }

        /// <summary>
        /// get gain data
        /// </summary>
        /// <param name="nAxisID">axis id</param>
        /// <param name="nDataIndex">offset index</param>
        /// <param name="nDataLength">data length</param>
        public int[] GetGainData(int nAxisID, int nDataIndex, int nDataLength)
        {
            return Calleno.OpenCNC.CKrnlAPI.BODE_GetGainData(m_AxisType, nAxisID, nDataIndex, nDataLength);
        }

        /// <summary>
        /// get phase data
        /// </summary>
        /// <param name="nAxisID">axis id</param>
        /// <param name="nDataIndex">offset index</param>
        /// <param name="nDataLength">data length</param>
        public int[] GetPhaseData(int nAxisID, int nDataIndex, int nDataLength)
        {
            return Calleno.OpenCNC.CKrnlAPI.BODE_GetPhaseData(m_AxisType, nAxisID, nDataIndex, nDataLength);
        }
        #endregion

        // ------------------ Events --------------------

        private void m_tmrLoadIdList_Tick(object sender, EventArgs e)
        {
            // Axis IDs here start at 1. Axes already in the list are skipped, so each axis is
            // added at most once across ticks.
            ENotchSupportStatus enuStatus = ENotchSupportStatus.NOT_SUPPORT;
            for (int i = 1; i <= m_nAxisNum; i++)
            {
                if (false == m_SupportAxisIdList.Contains(i))
                {
                    enuStatus = Calleno.OpenCNC.CKrnlAPI.BODE_isSupportAntiResonance(m_AxisType, i);
                    // If any axis is still unknown, stop and try again on the next tick. Axes
                    // after it are not checked in this pass.
                    if (enuStatus == ENotchSupportStatus.YET_UNKNOWN)
                    {
                        return;
                    }
                    if (enuStatus == ENotchSupportStatus.SUPPORT)
                    {
                        m_SupportAxisIdList.Add(i);
                    }
                }
            }

            // Only reached once every axis has a known answer, so the list is final when the timer
            // stops.
            m_tmrLoadIdList.Enabled = false;
        }
    }
}
