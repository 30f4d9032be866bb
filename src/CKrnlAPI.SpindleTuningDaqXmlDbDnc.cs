namespace Calleno.OpenCNC
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.XPath;
    using System.Runtime.InteropServices;

    using Calleno.OpenCNC;


    /// <summary>
    /// krnl C# 的主要功能實作類別
    /// </summary>
    /// <remarks>
    /// 此類別具備以下功能：
    /// <list type="Bullet">
    /// <item><b>功能:</b>非同步資料讀取QueryData</item>
    /// <item><b>功能:</b>寄送主軸指令</item>
    /// <item><b>功能:</b>寄送轉軸指令</item>
    /// <item><b>功能:</b>寄送線性軸指令</item>
    /// <item><b>功能:</b>Krnl 命令相關函式</item>
    /// <item><description>路徑相關函式</description></item>
    /// <item><description>程式碼轉換</description></item>
    /// <item><description>座標轉換、檢查、傳回等函式</description></item>
    /// <item><description>主程式與次程式搜尋、跳至搜尋、呼叫主程式相關等函式</description></item>
    /// </list>
    /// </remarks>
    internal partial class CKrnlAPI
    {
        /// <summary>
        /// Get the default tuning mode and machine type
        /// </summary>
        /// <param name="nSpindleID">Spindle ID</param>
        /// <param name="nTuningMode">Default tuning mode</param>
        /// <param name="nMachineType">Default machine type</param>
        public static bool SpdTuning_GetDefault(int nSpindleID, ref int nTuningMode, ref int nMachineType)
        {
            In_OCK_SpdTuningGetDefault inArg = new In_OCK_SpdTuningGetDefault();
            Out_OCK_SpdTuningGetDefault outArg = new Out_OCK_SpdTuningGetDefault();
            inArg.nSpindleID = nSpindleID;

            // Every kernel call has two failure levels: hRet for the transport itself and
            // outArg.hr for the command; both must succeed.
            int hRet = OcApi.KrnlAPI(OCK_CODE.SpdTuningGetDefault, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            // Both outputs are set only after both status checks pass, so on false the caller's
            // values are unchanged.
            nTuningMode = outArg.nTuningMode;
            nMachineType = outArg.nMachineType;

            return true;
        }

        /// <summary>
        /// Set the tuning mode and machine type
        /// </summary>
        /// <param name="nSpindleID">Spindle ID</param>
        /// <param name="nTuningMode">The tuning mode that you want to set</param>
        /// <param name="nMachineType">The machine type that you want to set</param>
        public static bool SpdTuning_SetData(int nSpindleID, int nTuningMode, int nMachineType)
        {
            In_OCK_SpdTuningSetData inArg = new In_OCK_SpdTuningSetData();
            Out_OCK_SpdTuningSetData outArg = new Out_OCK_SpdTuningSetData();
            inArg.nSpindleID = nSpindleID;
            inArg.nTuningMode = nTuningMode;
            inArg.nMachineType = nMachineType;

            int hRet = OcApi.KrnlAPI(OCK_CODE.SpdTuningSetData, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));
            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Start auto tuning and the result could be fetched by calling @ref SpdTuning_GetStatus 
        /// </summary>
        /// <param name="nSpindleID">Spindle ID</param>
        public static bool SpdTuning_Start(int nSpindleID)
        {
            In_OCK_SpdTuningStart inArg = new In_OCK_SpdTuningStart();
            Out_OCK_SpdTuningStart outArg = new Out_OCK_SpdTuningStart();

            inArg.nSpindleID = nSpindleID;
            int hRet = OcApi.KrnlAPI(OCK_CODE.SpdTuningStart, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stop auto tuning
        /// </summary>
        /// <param name="nSpindleID">Spindle ID</param>
        public static bool SpdTuning_Stop(int nSpindleID)
        {
            In_OCK_SpdTuningStop inArg = new In_OCK_SpdTuningStop();
            Out_OCK_SpdTuningStop outArg = new Out_OCK_SpdTuningStop();

            inArg.nSpindleID = nSpindleID;

            int hRet = OcApi.KrnlAPI(OCK_CODE.SpdTuningStop, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Retrieve the result from auto tuing - inertia estimation
        /// </summary>
        /// <param name="nSpindleID">Spindle ID</param>
        /// <param name="nResult">Result</param>
        /// <returns>
        /// Tunning is finish or not
        /// </returns>
        public static int SpdTuning_GetStatus(int nSpindleID, ref int nResult)
        {
            In_OCK_SpdTuningGetStatus inArg = new In_OCK_SpdTuningGetStatus();
            Out_OCK_SpdTuningGetStatus outArg = new Out_OCK_SpdTuningGetStatus();

            inArg.nSpindleID = nSpindleID;

            int hRet = OcApi.KrnlAPI(
              OCK_CODE.SpdTuningGetStatus,
              ref inArg, Marshal.SizeOf(inArg),
              ref outArg, Marshal.SizeOf(outArg));

            // -1 marks a failed call, so callers must tell it apart from the finished flag in
            // isFinish.
            if (FAILED(hRet))
            {
                return -1;
            }

            if (FAILED(outArg.hr))
            {
                return -1;
            }

            // nResult is written only on success; on failure the caller's value stays unchanged.
            nResult = outArg.nResult;

            return outArg.isFinish;
        }

        /// <summary>
        /// Retrieves the tuning parameter to be tuned
        /// nDataIndex need to be 1: Position gain for 1st tuning stage
        ///                       2: Speed gain for 1st tuning stage
        ///                       3: Speed integral time for 1st tuning stage
        ///                       4: Speed filter time for 1st tuning stage
        ///                       5: torque filter time for 1st tuning stage
        /// </summary>
        /// <param name="nSpindleID">Spindle ID</param>
        /// <param name="nIndex">Tuning parameter index</param>
        /// <param name="nData">Tuning parameter</param>
        public static bool SpdAdvTuning_GetDefault(int nSpindleID, int nIndex, ref int nData)
        {
            In_OCK_SpdAdvTuningGetDefault inArg = new In_OCK_SpdAdvTuningGetDefault();
            Out_OCK_SpdAdvTuningGetDefault outArg = new Out_OCK_SpdAdvTuningGetDefault();

            inArg.nSpindleID = nSpindleID;
            inArg.nDataIndex = nIndex;

            int hRet = OcApi.KrnlAPI(OCK_CODE.SpdAdvTuningGetDefault, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            // The value is written only when both status checks pass.
            nData = outArg.nValue;

            return true;
        }  

        /// <summary>
        /// Set the parameter from the data index to be tuned
        /// nDataIndex need to be 1: Position gain for 1st tuning stage
        ///                       2: Speed gain for 1st tuning stage
        ///                       3: Speed integral time for 1st tuning stage
        ///                       4: Speed filter time for 1st tuning stage
        ///                       5: torque filter time for 1st tuning stage
        /// </summary>
        /// <param name="nSpindleID">Spindle ID</param>
        /// <param name="nIndex">Tuning parameter index</param>
        /// <param name="nData">Tuning parameter</param>
        public static bool SpdAdvTuning_SetData(int nSpindleID, int nIndex, int nData)
        {
            In_OCK_SpdAdvTuningSetData inArg = new In_OCK_SpdAdvTuningSetData();
            Out_OCK_SpdAdvTuningSetData outArg = new Out_OCK_SpdAdvTuningSetData();

            inArg.nSpindleID = nSpindleID;
            inArg.nDataIndex = nIndex;
            inArg.nValue = nData;

            int hRet = OcApi.KrnlAPI(OCK_CODE.SpdAdvTuningSetData, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }
            if (FAILED(outArg.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Calculate the tuned control gain corresponding to bandwidth
        /// </summary>
        /// <param name="nBandWidth">bandwidth</param>
        /// <param name="nPosGain">position gain</param>
        /// <param name="nSpeedGain">speed gain</param>
        /// <param name="nSpeedIntegralTime">speed integral time</param>
        /// <param name="nSpeedFilterTime">speed filter time</param>
        /// <param name="nTrqFilterTime">torque filter time</param>
        public static bool SpdAdvTuning_GainCalculation(int nBandWidth, ref int nPosGain, ref int nSpeedGain,
            ref int nSpeedIntegralTime, ref int nSpeedFilterTime, ref int nTrqFilterTime)
        {
            In_OCK_SpdAdvTuningGainCalculation inArg = new In_OCK_SpdAdvTuningGainCalculation();
            Out_OCK_SpdAdvTuningGainCalculation outArg = new Out_OCK_SpdAdvTuningGainCalculation();

            inArg.nBandWidth = nBandWidth;

            int hRet = OcApi.KrnlAPI(
                OCK_CODE.SpdAdvTuningGainCal,
                ref inArg, Marshal.SizeOf(inArg),
                ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            // The gains are copied only on success; nSpeedIntegralTime comes from the output field
            // spelled nSpeedIntergralTime.
            nPosGain = outArg.nPosGain;
            nSpeedGain = outArg.nSpeedGain;
            nSpeedIntegralTime = outArg.nSpeedIntergralTime;
            nSpeedFilterTime = outArg.nSpeedFilterTime;
            nTrqFilterTime = outArg.nTorqueFilterTime;

            return true;
        }

        /// <summary>
        /// Save the parameter to driver
        /// </summary>
        /// <param name="nSpindleID">Spindle ID</param>
        /// <returns>Return successfully or not</returns>
        public static bool SpdAdvTuning_SwitchOn(int nSpindleID)
        {
            In_OCK_SpdAdvTuningSwitchOn inArg = new In_OCK_SpdAdvTuningSwitchOn();
            Out_OCK_SpdAdvTuningSwitchOn outArg = new Out_OCK_SpdAdvTuningSwitchOn();

            inArg.nSpindleID = nSpindleID;

            int hRet = OcApi.KrnlAPI(OCK_CODE.SpdAdvTuningSwitchOn, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if the parameters are saved
        /// </summary>
        /// <param name="nSpindleID">Spindle ID</param>
        public static int SpdAdvTuning_TurnOn(int nSpindleID)
        {
            In_OCK_SpdAdvTuningTurnOn inArg = new In_OCK_SpdAdvTuningTurnOn();
            Out_OCK_SpdAdvTuningTurnOn outArg = new Out_OCK_SpdAdvTuningTurnOn();

            inArg.nSpindleID = nSpindleID;

            int hRet = OcApi.KrnlAPI(OCK_CODE.SpdAdvTuningTurnOn, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return -1;
            }

            if (FAILED(outArg.hr))
            {
                return -1;
            }

            // -1 means the query failed; otherwise the kernel's isSwitchOn value is passed through
            // unchanged.
            return outArg.isSwitchOn;
        }

        /// <summary>
        /// Finish the tuning and close the auto tuning process at initial stage
        /// </summary>
        /// <param name="nSpindleID">Spindle ID</param>
        public static bool SpdAdvTuning_TurnOff(int nSpindleID)
        {
            In_OCK_SpdAdvTuningTurnoff inArg = new In_OCK_SpdAdvTuningTurnoff();
            Out_OCK_SpdAdvTuningTurnOff outArg = new Out_OCK_SpdAdvTuningTurnOff();

            inArg.nSpindleID = nSpindleID;

            int hRet = OcApi.KrnlAPI(OCK_CODE.SpdAdvTuningTurnOff, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Start/stop tuning mode
        /// </summary>
        /// <param name="nAxisID">Axis ID</param>
        /// <param name="isServoOn">Watch mode on or off</param>
        public static bool AxisTuning_SetWatchMode(int nAxisID, int isServoOn)
        {
            In_OCK_AxisTuningSetWatchMode inArg = new In_OCK_AxisTuningSetWatchMode();
            Out_OCK_AxisTuningSetWatchMode outArg = new Out_OCK_AxisTuningSetWatchMode();

            inArg.nAxisID = nAxisID;
            // The isServoOn argument is sent as the watch-mode flag.
            inArg.isWatchMode = isServoOn;

            int hRet = OcApi.KrnlAPI(OCK_CODE.AxisTuningSetWatchMode,
              ref inArg, Marshal.SizeOf(inArg),
              ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Start to run the auto tuning 
        /// </summary>
        /// <param name="nSpindleID">Spindle ID</param>
        public static bool SpdTuning_StartCheck(int nSpindleID)
        {
            In_OCK_SpdTuningStartCheck inArg = new In_OCK_SpdTuningStartCheck();
            Out_OCK_SpdTuningStartCheck outArg = new Out_OCK_SpdTuningStartCheck();

            inArg.nSpindleID = nSpindleID;

            int hRet = OcApi.KrnlAPI(
              OCK_CODE.SpdTuningStartCheck,
              ref inArg, Marshal.SizeOf(inArg),
              ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            // The call can succeed while the kernel still reports that tuning cannot start, so
            // true needs both success and a nonzero isTuningStartOk.
            return Convert.ToBoolean(outArg.isTuningStartOk);
        }

        /// <summary>
        /// Init the DQ_Init which represents PC's oscilloscope function
        /// The idea is to first
        /// 1. DQ_Init with the parameters you need to analyze
        /// 2. DQ_Start
        /// 3. Let the motor do the stuff
        /// 4. DQ_ISBusy to check if data got
        /// 5. DQ_GetData to fetch the data, you feed a pre-determined array like 1000 in length
        /// 6. The DQ_GetData returns a list of int array for actual length
        /// </summary>
        /// <param name="FuncID">OCK_SRVDQFUNCID enum associated list, the FuncID is called Channel name, that is different Channel ID is different function</param>
        ///					 List[0] = DQFUNC_POSCMD;
        ///					 List[1] = DQFUNC_POSFB;
        ///					 List[2] = DQFUNC_POSERR;
        ///					 List[3] = DQFUNC_SPDCMD;
        ///					 List[4] = DQFUNC_SPDFB;
        ///					 List[5] = DQFUNC_CURCMD;
        ///					 List[6] = DQFUNC_CURFB;		
        /// <param name="nArgument">Almost of function does not need argument, Only Used when [FuncID == DQFUNC_CURSE_FUNC]</param>
        /// <param name="NumOfChannel">How many channel you will need, Max 2 channel</param>
        /// <param name="nDataLength">The length of Buffer you want to collected</param>
        /// <param name="nSampleTime">How do you want to sample, the unit is ms</param>
        /// <param name="nBufferLength">How can you get how many data will sampled, the unit is ms</param>
        public static void DQ_Init(int[] FuncID, int[] nArgument, int NumOfChannel, int nDataLength, int nSampleTime, int nBufferLength)
        {
            // The unmanaged input block is sized per channel count, so the same NumOfChannel must
            // size both the allocation and the length passed to KrnlAPI; a mismatch would let the
            // kernel read past the buffer.
            IntPtr pOcData = JMarshal.AllocHGlobal(JMarshal.SizeOfIn_OCK_DQ_Init(NumOfChannel));
            if (pOcData == IntPtr.Zero)
            {
                // Allocation failure returns silently, so callers cannot tell whether capture was
                // configured; DQ_IsBusy and DQ_GetData are the only later signals.
                return;
            }
            Out_OCK_DQ_InitParams outArg = new Out_OCK_DQ_InitParams();

            // FuncID and nArgument are packed into the native block here, so both arrays must hold
            // at least NumOfChannel entries.
            JMarshal.In_OCK_DQ_InitToPtr(FuncID, nArgument, NumOfChannel, nDataLength, nSampleTime, nBufferLength, pOcData);

            int hRet = OcApi.KrnlAPI(
                 OCK_CODE.DQ_Init,
                 pOcData, JMarshal.SizeOfIn_OCK_DQ_Init(NumOfChannel),
                 ref outArg, Marshal.SizeOf(outArg));

            // Every exit after a successful allocation frees pOcData, so no path leaves the native
            // block allocated; a new early return must free it too.
            if (FAILED(hRet))
            {
                JMarshal.FreeHGlobal(pOcData);
                return;
            }

            if (FAILED(outArg.hr))
            {
                JMarshal.FreeHGlobal(pOcData);
                return;
            }

            JMarshal.FreeHGlobal(pOcData);
        }

        /// <summary>
        /// Retrieves whether the data collection process is complete
        /// </summary>
        /// <returns>Return finishing state</returns>
        public static int DQ_IsBusy()
        {
            // DQ_IsBusy returns 0 on failure, the same as not busy, so a polling loop ends on an
            // error as if capture had finished.
            int inArg = 0;
            Out_OCK_DQ_IsBusyParams outArg = new Out_OCK_DQ_IsBusyParams();

            int hRet = OcApi.KrnlAPI(
              OCK_CODE.DQ_IsBusy,
              ref inArg, 0,
              ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return 0;
            }

            if (FAILED(outArg.hr))
            {
                return 0;
            }

            return outArg.bIsBusy;
        }

        /// <summary>
        /// Retrieves the accumulated percentage complete of the data analysis thus far
        /// </summary>
        /// <returns>Return progress</returns>
        public static int DQ_GetProgressPercentage()
        {
            int inArg = 0;
            Out_OCK_DQ_GetProgressPercentageParams outArg = new Out_OCK_DQ_GetProgressPercentageParams();

            int hRet = OcApi.KrnlAPI(OCK_CODE.DQ_GetProgressPercentage, ref inArg, 0, ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                // Failure reports 0 percent, so a failing kernel looks like no progress rather
                // than an error.
                return 0;
            }

            if (FAILED(outArg.hr))
            {
                return 0;
            }

            return outArg.nPercentage;
        }

        /// <summary>
        /// Retrieves the actual data sampling rate
        /// </summary>
        /// <returns>return Sampling time</returns>
        public static int DQ_GetTimeBase()
        {
            int inArg = 0;
            Out_OCK_DQ_GetTimeBaseParams outArg = new Out_OCK_DQ_GetTimeBaseParams();

            int hRet = OcApi.KrnlAPI(OCK_CODE.DQ_GetTimeBase, ref inArg, 0, ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                // A timebase of 0 signals failure; callers dividing by it must check first.
                return 0;
            }

            if (FAILED(outArg.hr))
            {
                return 0;
            }

            return outArg.nTimebase;
        }

        /// <summary>
        /// Start logging the data
        /// </summary>
        public static void DQ_Start()
        {
            int inArg = 0;
            Out_OCK_DQ_StartParams outArg = new Out_OCK_DQ_StartParams();

            int hRet = OcApi.KrnlAPI(OCK_CODE.DQ_Start, ref inArg, 0, ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return;
            }

            if (FAILED(outArg.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Free the DQ
        /// </summary>
        public static void DQ_Abort()
        {
            int inArg = 0;
            Out_OCK_DQ_AbortParams outArg = new Out_OCK_DQ_AbortParams();

            int hRet = OcApi.KrnlAPI(OCK_CODE.DQ_Abort, ref inArg, 0, ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return;
            }

            if (FAILED(outArg.hr))
            {
                return;
            }
        }
        
        /// <summary>
        /// Get the data and number of collected data
        /// </summary>
        /// <param name="nLength">buffer length</param>
        /// <returns>Return the int array with length</returns>
        public static int[] DQ_GetData(int nLength)
        {
            // The output buffer is sized for two int arrays of nLength each, matching the
            // two-channel maximum of DQ_Init; for example nLength 1000 reserves room for 2 x 1000
            // ints plus whatever header the layout adds.
            IntPtr pOcResult = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(2, nLength));
            if (pOcResult == IntPtr.Zero)
            {
                return null;
            }
            In_OCK_DQ_GetDataParams inArg = new In_OCK_DQ_GetDataParams();
            inArg.nLengthToRead = nLength;


            // The size passed here must equal the allocated size so the kernel never writes beyond
            // pOcResult.
            int hRet = OcApi.KrnlAPI(
                 OCK_CODE.DQ_GetData,
                 ref inArg, Marshal.SizeOf(inArg),
                 pOcResult, JMarshal.SizeOfOCK_IntArrayOut(2, nLength));

            // Only the call result is checked here; the status inside the output block is read
            // through PtrToOCK_IntArrayOut, whose own return value decides failure below.
            if (FAILED(hRet))
            {
                JMarshal.FreeHGlobal(pOcResult);
                return null;
            }
            int[] pnResult = null;

            // The native block is copied into a managed array before it is freed, so the returned
            // array stays valid after FreeHGlobal.
            hRet = JMarshal.PtrToOCK_IntArrayOut(pOcResult, ref pnResult, nLength);

            if (FAILED(hRet))
            {
                JMarshal.FreeHGlobal(pOcResult);
                return null;
            }

            JMarshal.FreeHGlobal(pOcResult);
            return pnResult;
        }

        /// <summary>
        /// Get the data and number of collected data in Double format
        /// </summary>
        /// <param name="nLength">buffer length</param>
        /// <returns>Return the double array with length</returns>
        public static double[] DQ_GetDataDouble(int nLength)
        {
            // Unlike DQ_GetData, this buffer is sized for a single double array of nLength, so the
            // layout differs from the int version and the two helpers must not be swapped.
            IntPtr pOcResult = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_DoubleArray(nLength));
            if (pOcResult == IntPtr.Zero)
            {
                return null;
            }
            In_OCK_DQ_GetDataDoubleParams inArg = new In_OCK_DQ_GetDataDoubleParams();
            inArg.nLengthToRead = nLength;


            int hRet = OcApi.KrnlAPI(
                 OCK_CODE.DQ_GetDataDouble,
                 ref inArg, Marshal.SizeOf(inArg),
                 pOcResult, JMarshal.SizeOfOCK_DoubleArray(nLength));

            if (FAILED(hRet))
            {
                JMarshal.FreeHGlobal(pOcResult);
                return null;
            }
            double[] pnResult = null;

            // Conversion reads at most nLength values, the same count used to size the buffer.
            hRet = JMarshal.PtrToOCK_DoubleArray(pOcResult, ref pnResult, nLength);

            if (FAILED(hRet))
            {
                JMarshal.FreeHGlobal(pOcResult);
                return null;
            }

            JMarshal.FreeHGlobal(pOcResult);
            return pnResult;
        }

        /// <summary>
        /// Set database root directory. The XMLDB will combine the root directory and the table path as the real path of Table.
        /// </summary>
        /// <param name="value">the root path of database</param>
        public static void XMLDB_SetDatabaseLocation(string value)
        {
            // Paths longer than SIZE_DEF.STR are rejected before marshalling because the input
            // struct holds a fixed-size string field; the call is skipped silently and a null
            // value throws here.
            if (value.Length > SIZE_DEF.STR)
            {
                return;
            }
            In_OCK_XMLDB_SetDatabaseLocationParams inArg = new In_OCK_XMLDB_SetDatabaseLocationParams();
            Out_OCK_XMLDB_SetDatabaseLocationParams outArg = new Out_OCK_XMLDB_SetDatabaseLocationParams();
            inArg.lpszLocation = value;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_SetDatabaseLocation, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return;
            }

            if (FAILED(outArg.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Add a database root directory. The XMLDB will combine the root directory and the table path as the real path of Table.
        /// </summary>
        /// <param name="szPath">the path of database</param>
        public static int XMLDB_AddDatabaseLocation(string szPath)
        {
            // Returns -1 on a long path or any failure, so -1 is the failure key and must not be
            // passed to the other XMLDB calls.
            if (szPath.Length > SIZE_DEF.STR)
            {
                return -1;
            }
            In_OCK_XMLDB_AddDatabaseLocationParams inArg = new In_OCK_XMLDB_AddDatabaseLocationParams();
            Out_OCK_XMLDB_AddDatabaseLocationParams outArg = new Out_OCK_XMLDB_AddDatabaseLocationParams();
            inArg.lpszLocation = szPath;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_AddDatabaseLocation, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return -1;
            }

            if (FAILED(outArg.hr))
            {
                return -1;
            }

            // The returned key identifies this location and is what the nKey parameter of the
            // other XMLDB calls expects.
            return outArg.nKey;
        }

        /// <summary>
        /// Delete database root directory for XMLDB.
        /// </summary>
        /// <param name="nKey">the key of database location</param>
        public static bool XMLDB_deleteDataBaseLocation(int nKey)
        {
            In_OCK_XMLDB_DeleteDataBaseLocationParams inArg = new In_OCK_XMLDB_DeleteDataBaseLocationParams();
            Out_OCK_XMLDB_DeleteDataBaseLocationParams outArg = new Out_OCK_XMLDB_DeleteDataBaseLocationParams();            
            inArg.nKey = nKey;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_DeleteDataBaseLocation, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Set root directory where schema file resides.
        /// </summary>
        /// <param name="value">the path of schema root directory</param>
        public static void XMLDB_SetSchemaLocation(string value)
        {
            if (value.Length > SIZE_DEF.STR)
            {
                return;
            }
            In_OCK_XMLDB_SetSchemaLocationParams inArg = new In_OCK_XMLDB_SetSchemaLocationParams();
            Out_OCK_XMLDB_SetSchemaLocationParams outArg = new Out_OCK_XMLDB_SetSchemaLocationParams();
            inArg.lpszLocation = value;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_SetSchemaLocation, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return;
            }

            if (FAILED(outArg.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Add another directory, where schema files could be looked for
        /// </summary>
        /// <param name="szPath">the path of schema </param>
        public static bool XMLDB_AddSchemaLocation(string szPath)
        {
            if (szPath.Length > SIZE_DEF.STR)
            {
                return false;
            }
            In_OCK_XMLDB_AddSchemaLocationParams inArg = new In_OCK_XMLDB_AddSchemaLocationParams();
            Out_OCK_XMLDB_AddSchemaLocationParams outArg = new Out_OCK_XMLDB_AddSchemaLocationParams();
            inArg.lpszLocation = szPath;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_AddSchemaLocation, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///  Save a cycle data by table name, cycle name
        /// </summary>
        /// <param name="TableName">the table name you want to save</param>
        /// <param name="CycleName">the cycle name you want to save</param>
        public static void XMLDB_SaveCycleData(string TableName, string CycleName, int nKey)
        {
            // Both names share the SIZE_DEF.STR limit because each goes into a fixed-size string
            // field.
            if (TableName.Length > SIZE_DEF.STR || CycleName.Length > SIZE_DEF.STR)
            {
                return;
            }
            In_OCK_XMLDB_SaveCycleDataParams inArg = new In_OCK_XMLDB_SaveCycleDataParams();
            Out_OCK_XMLDB_SaveCycleDataParams outArg = new Out_OCK_XMLDB_SaveCycleDataParams();

            inArg.nKey = nKey;
            inArg.lpszTableName = TableName;
            inArg.lpszCycleName = CycleName;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_SaveCycleData, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return;
            }

            if (FAILED(outArg.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Load a cycle data by table name from a specific database 
        /// </summary>
        /// <param name="TableName">the table name you want to load cycle data xml</param>
        /// <param name="nLength">Cycle data string buffer to return cycle data xml, the length should be SIZE_DEF.CycleDataBuffer</param>
        public static string XMLDB_LoadCycleData(string TableName, int nLength, int nKey)
        {
            // An empty string is returned both for a too-long name and for any kernel failure, so
            // an empty result cannot be told apart from an empty table.
            if (TableName.Length > SIZE_DEF.STR)
            {
                return "";
            }
            In_OCK_XMLDB_LoadCycleDataParams inArg = new In_OCK_XMLDB_LoadCycleDataParams();
            Out_OCK_XMLDB_LoadCycleDataParams outArg = new Out_OCK_XMLDB_LoadCycleDataParams();
            inArg.lpszTableName = TableName;
            // nLength tells the kernel how much of lpBuffer it may fill; the summary above asks
            // for SIZE_DEF.CycleDataBuffer.
            inArg.nLength = nLength;
            inArg.nKey = nKey;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_LoadCycleData, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return "";
            }

            if (FAILED(outArg.hr))
            {
                return "";
            }

            return outArg.lpBuffer;
        }

        /// <summary>
        /// Create a new cycle data.
        /// </summary>
        /// <param name="CycleName">the cycle name you want to save</param>
        public static void XMLDB_NewCycleData(string CycleName, int nKey)
        {
            if (CycleName.Length > SIZE_DEF.STR)
            {
                return;
            }
            In_OCK_XMLDB_NewCycleDataParams inArg = new In_OCK_XMLDB_NewCycleDataParams();
            Out_OCK_XMLDB_NewCycleDataParams outArg = new Out_OCK_XMLDB_NewCycleDataParams();
            inArg.nKey = nKey;
            inArg.lpszCycleName = CycleName;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_NewCycleData, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return;
            }

            if (FAILED(outArg.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Delete cycle table data by table name,before that you must set database location first
        /// </summary>
        /// <param name="TableName">cycle table that you want to delete</param>
        public static void XMLDB_DeleteTable(string TableName, int nKey)
        {
            if (TableName.Length > SIZE_DEF.STR)
            {
                return;
            }
            In_OCK_XMLDB_DeleteTableParams inArg = new In_OCK_XMLDB_DeleteTableParams();
            Out_OCK_XMLDB_DeleteTableParams outArg = new Out_OCK_XMLDB_DeleteTableParams();
            inArg.nKey = nKey;
            inArg.lpszTableName = TableName;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_DeleteTable, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return;
            }

            if (FAILED(outArg.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Get all cycle tables's name in a directory
        /// </summary>
        /// <param name="DirectoryName">database directory name</param>
        /// <param name="nLength">table list's length, the length should be SIZE_DEF.TableList</param>
        public static string XMLDB_GetTableList(string DirectoryName, int nLength, int nKey)
        {
            if (DirectoryName.Length > SIZE_DEF.STR)
            {
                return "";
            }
            // The table list comes back in a caller-sized native char buffer rather than a fixed
            // struct field, so nLength controls both the allocation and how many characters are
            // read back.
            IntPtr pOcData = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_CharArray(nLength));
            if (pOcData == IntPtr.Zero)
            {
                return "";
            }

            In_OCK_XMLDB_GetTableListParams inArg = new In_OCK_XMLDB_GetTableListParams();

            inArg.lpszTableDir = DirectoryName;
            inArg.nLength = nLength;
            inArg.nKey = nKey;

            // Only the call result is checked before conversion; a failed status inside the output
            // block is left to PtrToOCK_CharArray to report.
            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_GetTableList, ref inArg, Marshal.SizeOf(inArg), pOcData, JMarshal.SizeOfOCK_CharArray(nLength));
            if (FAILED(hRet))
            {
                JMarshal.FreeHGlobal(pOcData);
                return "";
            }
            String pResult = "";
            hRet = JMarshal.PtrToOCK_CharArray(pOcData, ref pResult, nLength);
            if (FAILED(hRet))
            {
                JMarshal.FreeHGlobal(pOcData);
                return "";
            }
            // The managed string is built before the buffer is freed, so the returned value does
            // not depend on native memory.
            JMarshal.FreeHGlobal(pOcData);
            return pResult;
        }

        /// <summary>
        /// Get the x-machinelinear NO.0-99
        /// </summary>
        /// <param name="nNo">device number</param>
        /// <param name="nLength">the length you want to return data</param>
        public static string XMLDB_GetXLDevice(int nNo, int nLength, int nKey)
        {

            // No length check on inputs here; nNo is passed straight to the kernel, which decides
            // which device numbers are valid.
            In_OCK_XMLDB_GetXLDeviceParams inArg = new In_OCK_XMLDB_GetXLDeviceParams();
            Out_OCK_XMLDB_GetXLDeviceParams outArg = new Out_OCK_XMLDB_GetXLDeviceParams();
            inArg.nLength = nLength;
            inArg.nNo = nNo;
            inArg.nKey = nKey;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_GetXLDevice, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return "";
            }

            if (FAILED(outArg.hr))
            {
                return "";
            }

            return outArg.lpBuffer;
        }

        /// <summary>
        /// Put the x-machinelinear by NO.0-99
        /// </summary>
        /// <param name="nNo">device number</param>
        /// <param name="value">the value you want to save</param>
        public static void XMLDB_PutXLDevice(int nNo, int nKey, string value)
        {
            // Device values are limited by SIZE_DEF.XMLDB_XLDevice rather than SIZE_DEF.STR
            // because they go into a different field.
            if (value.Length > SIZE_DEF.XMLDB_XLDevice)
            {
                return;
            }
            In_OCK_XMLDB_PutXLDeviceParams inArg = new In_OCK_XMLDB_PutXLDeviceParams();
            Out_OCK_XMLDB_PutXLDeviceParams outArg = new Out_OCK_XMLDB_PutXLDeviceParams();
            inArg.nNo = nNo;
            inArg.nKey = nKey;
            inArg.lpszNewValue = value;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_PutXLDevice, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return;
            }

            if (FAILED(outArg.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Load the cycle by cycle name
        /// </summary>
        /// <param name="CycleName">the name of cycle to load</param>
        /// <param name="nLength">the length you want to return data</param>
        public static string XMLDB_GetCycleData(string CycleName, int nLength, int nKey)
        {
            if (CycleName.Length > SIZE_DEF.STR)
            {
                return "";
            }
            In_OCK_XMLDB_GetCycleDataParams inArg = new In_OCK_XMLDB_GetCycleDataParams();
            Out_OCK_XMLDB_GetCycleDataParams outArg = new Out_OCK_XMLDB_GetCycleDataParams();
            inArg.lpszCycleName = CycleName;
            inArg.nLength = nLength;
            inArg.nKey = nKey;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_GetCycleData, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return "";
            }

            if (FAILED(outArg.hr))
            {
                return "";
            }

            return outArg.lpBuffer;
        }

        /// <summary>
        /// Save the cycle by cycle name
        /// </summary>
        /// <param name="CycleXml">the cycle data xml string</param>
        /// <param name="nLength">the length you want to return data</param>
        public static string XMLDB_PutCycleData(string CycleXml, int nLength, int nKey)
        {
            // Cycle XML is checked against SIZE_DEF.CycleDataBuffer, the larger buffer used for
            // whole cycle documents.
            if (CycleXml.Length > SIZE_DEF.CycleDataBuffer)
            {
                return "";
            }
            In_OCK_XMLDB_PutCycleDataParams inArg = new In_OCK_XMLDB_PutCycleDataParams();
            Out_OCK_XMLDB_PutCycleDataParams outArg = new Out_OCK_XMLDB_PutCycleDataParams();
            inArg.lpszCycleXml = CycleXml;
            inArg.nLength = nLength;
            inArg.nKey = nKey;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_PutCycleData, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return "";
            }

            if (FAILED(outArg.hr))
            {
                return "";
            }

            // The kernel returns text in lpBuffer after a put; an empty string means the length
            // check or the call failed.
            return outArg.lpBuffer;
        }

        /// <summary>
        /// Get the database location by nKey
        /// </summary>
        /// <param name="nKey">the key of database location</param>
        public static string XMLDB_GetDataBaseLocation( int nKey)
        {
            In_OCK_XMLDB_GetDataBaseLocationParams inArg = new In_OCK_XMLDB_GetDataBaseLocationParams();
            Out_OCK_XMLDB_GetDataBaseLocationParams outArg = new Out_OCK_XMLDB_GetDataBaseLocationParams();
            inArg.nKey= nKey;

            int hRet = OcApi.KrnlAPI(OCK_CODE.XMLDB_GetDataBaseLocation, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return "";
            }

            if (FAILED(outArg.hr))
            {
                return "";
            }

            return outArg.lpBuffer;
        }

        /// <summary>
        /// Get the Buffer Size of DNC
        /// </summary>
        /// <returns> Return the max buffer size  </returns>
        public static int DNC_GetBufferSize()
        {
            int inArg = 0;
            Out_OCK_DNC_GetBufferSizeParams outArg = new Out_OCK_DNC_GetBufferSizeParams();

            // Commands with no input pass a dummy int with size 0, so the kernel reads nothing
            // from it.
            int hRet = OcApi.KrnlAPI(OCK_CODE.DNC_GetBufferSize, ref inArg, 0, ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                // -1 marks failure, so a caller must check for it before using the value as a
                // size.
                return -1;
            }

            if (FAILED(outArg.hr))
            {
                return -1;
            }

            return outArg.nBufferSize;
        }

        /// <summary>
        /// Put the G Code block into block
        /// </summary>
        /// <param name="BlockData">Need to be no longer than DNC_MaxCmdSizeInChar()</param>
        /// <returns>Return successfully or not</returns>
        public static bool DNC_PutBlocks(string BlockData)
        {
            // The limit comes from DNC_MaxCmdSizeInChar at call time, so each put queries the
            // kernel once more before sending.
            if (BlockData.Length > DNC_MaxCmdSizeInChar())
            {
                return false;
            }
            In_OCK_DNC_PutBlocksParams inArg = new In_OCK_DNC_PutBlocksParams();
            Out_OCK_DNC_PutBlocksParams outArg = new Out_OCK_DNC_PutBlocksParams();

            // The whole string is sent as one put; callers must split longer programs into pieces
            // within the limit.
            inArg.lpszBlocks = BlockData;

            int hRet = OcApi.KrnlAPI(OCK_CODE.DNC_PutBlocks, ref inArg, Marshal.SizeOf(inArg), ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if DNC is Done
        /// </summary>
        /// <returns>Return successfully or not</returns>
        public static bool DNC_IsStreamEmpty()
        {
            int inArg = 0;
            Out_OCK_DNC_IsStreamEmptyParams outArg = new Out_OCK_DNC_IsStreamEmptyParams();

            int hRet = OcApi.KrnlAPI(OCK_CODE.DNC_IsStreamEmpty, ref inArg, 0, ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            return outArg.isEmpty;
        }

        /// <summary>
        /// reset DNC Stream buffer
        /// </summary>
        public static void DNC_Reset()
        {
            int inArg = 0;
            Out_OCK_DNC_ResetParams outArg = new Out_OCK_DNC_ResetParams();

            int hRet = OcApi.KrnlAPI(OCK_CODE.DNC_Reset, ref inArg, 0, ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return;
            }

            if (FAILED(outArg.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Query if command stream is ready
        /// </summary>
        public static bool DNC_IsStreamReady()
        {
            int inArg = 0;
            Out_OCK_DNC_IsStreamReadyParams outArg = new Out_OCK_DNC_IsStreamReadyParams();

            int hRet = OcApi.KrnlAPI(OCK_CODE.DNC_IsStreamReady, ref inArg, 0, ref outArg, Marshal.SizeOf(outArg));

            if (FAILED(hRet))
            {
                return false;
            }

            if (FAILED(outArg.hr))
            {
                return false;
            }

            // False is returned both when the stream is not ready and when the call fails.
            return outArg.isReady;
        }


    }
}
