/*
 * Drives a kernel data-acquisition session through CKrnlAPI DQ_ calls. The constructor reads the
 * timebase and uses it as the first sample time. SampleTime is only passed on at Init, so it must
 * be set before Init to take effect. After Init come Start, polling with Busy or Percentage, and
 * reading with GetData or GetDataDouble; Abort stops the run. Init stores the channel count and
 * buffer length that size the reads.
 */
using System;

namespace Calleno.OpenCNC
{
    public class OCAcquisition
    {
        public enum DQID
        {
            AbsoluteCounter = 1, 
            ServoCommand = 2,
            MachinePosition = 3,
            FollowingError = 4,
            DualAbsoluteCounter = 5,
            DualFollowingError = 6,
            RRegister = 7
        }
        /// <summary>
        /// These defaults apply until the constructor reads the timebase and Init stores the real
        /// channel count and buffer length.
        /// </summary>
        private int m_nNumOfChannel = 1;
        private int m_nBufferLength = 1000;
        private int m_nSampleTime   = 10000;
        private int m_nTimebase     = 10000;


        #region | Property |
        /// <summary>
        /// With a positive timebase, the value is rounded to the nearest whole multiple of it, with
        /// at least one multiple. For example, with timebase 10000, 24999 becomes 20000 and 3000
        /// becomes 10000. With a timebase of zero or less, the value is kept as given.
        /// </summary>
        public int SampleTime
        {
            get { return this.m_nSampleTime; }
            set 
            {
                if (m_nTimebase > 0)  // hardware timer
                {
                    int nIndex = (value + m_nTimebase / 2) / m_nTimebase;

                    if (nIndex < 1)
                    {
                        nIndex = 1;
                    }

                    m_nSampleTime = nIndex * m_nTimebase; 
                }
                else                  // software timer
                {
                    m_nSampleTime = value;
                }
            }
        }

        public int Timebase
        {
            get { return this.m_nTimebase; }
        }


        /// <summary>
        /// True only when DQ_IsBusy returns a positive value.
        /// </summary>
        public bool Busy
        {
            get 
            {
                if (CKrnlAPI.DQ_IsBusy() > 0)
                    return true;

                return false; 
            }
        }

        public int Percentage
        {
            get { return CKrnlAPI.DQ_GetProgressPercentage(); }
        }
        #endregion

        public OCAcquisition()
        {
           m_nTimebase  = CKrnlAPI.DQ_GetTimeBase();
           m_nSampleTime = m_nTimebase;
        }


		/// <summary>
		/// The buffer is made one sample longer than the data length.
		/// </summary>
		public void Init(int[] FuncID, int[] nArgument, int nDataLength)
		{
			//make nBufferLength bigger than nDataLength to avoid glitch
			Init(FuncID, nArgument, nDataLength, nDataLength + 1);		
        }

		/// <summary>
		/// FuncID[i] pairs with nArgument[i]. Arrays that are empty or of different lengths are
		/// ignored without error, and the previous settings stay.
		/// </summary>
		public void Init(int[] FuncID, int[] nArgument, int nDataLength, int nBufferLength)
		{
			if(FuncID.Length == nArgument.Length && FuncID.Length > 0)
			{
				//Set Number Of Channel
				m_nNumOfChannel = FuncID.Length;

				//Set Buffer Length
				m_nBufferLength = nBufferLength;

				//Init data acquisition
				CKrnlAPI.DQ_Init(FuncID, nArgument, m_nNumOfChannel, nDataLength, m_nSampleTime, nBufferLength);
			}
        }
		
		
		public void Start()
        {
            CKrnlAPI.DQ_Start();
        }
		
		
		public void Abort()
        {
            CKrnlAPI.DQ_Abort();
        }

        public int[] GetData()
        {
            // Requests buffer length times channel count values, e.g. 2 channels with a buffer of
            // 1001 gives 2002. Before Init, the defaults give 1000.
            int Length = m_nBufferLength*m_nNumOfChannel;
            return CKrnlAPI.DQ_GetData(Length);
        }

        public double[] GetDataDouble()
        {
            int Length = m_nBufferLength*m_nNumOfChannel;
            return CKrnlAPI.DQ_GetDataDouble(Length);
        }
	}
}
