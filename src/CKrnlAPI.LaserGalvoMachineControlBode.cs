/*
 * Wraps kernel requests for galvo laser setup, basic machine-panel operations and
 * frequency-response (Bode) tuning as static methods of the partial CKrnlAPI class. Almost every
 * method fills an input struct and hands it, with its marshalled size and an output struct, to
 * OcApi.KrnlAPI under an OCK_CODE. It then checks two results: the call's return value and the hr
 * field inside the output struct. Bool methods report either failure as false, getters fall back
 * to zero or a new default value, and the void panel methods just stop. Methods that exchange
 * variable-length data allocate unmanaged memory, let JMarshal decode it and free it before
 * returning.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Calleno.OpenCNC
{
    internal partial class CKrnlAPI
    {
        #region Internal Functions (Both Main & MTCP are the same)

        #region Laser DCT
        /// <summary>
        /// Get laser galvo dct data from EEPROM.
        /// </summary>
        /// <param name="nSize">size of byte</param>
        /// <param name="data">dct data out.</param>
        /// <returns>true/false</returns>
        public static bool LASER_GetDCTParam(ref int nSize, ref byte[] data)
        {
            // The byte count comes from a separate count query and sizes both the unmanaged buffer
            // and the managed array. nSize is written even when the method then returns false, so
            // on that path the caller sees the zero or negative count.
            nSize = LASER_GetDCTParamCount();
            if (nSize <= 0)
            {
                return false;
            }
            // JMarshal turns the byte count into the size of the whole reply block. The block
            // holds a result code as well as the bytes, since the decode below reads both nOutHr
            // and data from it.
            int nInSize = JMarshal.SizeOfLASER_GetDCTParam(nSize);
            // From here on the unmanaged block must be released on every exit; each of the three
            // later returns frees it first.
            IntPtr ptrIn = System.Runtime.InteropServices.Marshal.AllocHGlobal(nInSize);
            if (ptrIn == IntPtr.Zero)
            {
                return false;
            }
            int nBuffLen = 0;
            // The input argument is nBuffLen with a length of 0, so no request data goes out, and
            // ptrIn receives the reply of nInSize bytes.
            int nHr = OcApi.KrnlAPI(OCK_CODE.LASER_GetDCTParam, ref nBuffLen, 0, ptrIn, nInSize);
            // Call failure: the block is freed before returning false, and data is left as the
            // caller passed it on this path.
            if (FAILED(nHr))
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(ptrIn);
                return false;
            }
            int nOutHr = 0;
            // The caller's array is replaced before the decode. If nOutHr then reports failure,
            // the method returns false with data already pointing at this new array.
            data = new byte[nSize];
            JMarshal.PtrToOut_OCK_LASER_GetDCTParam(ptrIn, nSize, ref nOutHr, ref data);
            // nOutHr is the result code read from inside the reply block, separate from nHr, which
            // only covers the call itself.
            if (FAILED(nOutHr))
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(ptrIn);
                return false;
            }
            // Success path: the block is freed only after data has been copied out of it into the
            // managed array.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptrIn);
            return true;
        }

        /// <summary>
        /// save dct data to RAM or EEPROM 
        /// </summary>
        public static bool LASER_SaveDCTData(int nDestination)
        {
            // nDestination is copied as is with no range check, so a value outside the accepted
            // set is not caught in this method.
            In_OCK_LASER_SaveDCTData sIndata = new In_OCK_LASER_SaveDCTData();
            Out_OCK_LASER_SaveDCTData sOutdata = new Out_OCK_LASER_SaveDCTData();
            sIndata.nDestination = nDestination;
            int nHr = OcApi.KrnlAPI(OCK_CODE.LASER_SaveDCTData,
                                    ref sIndata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sIndata),
                                    ref sOutdata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sOutdata));

            // Both the call result and the hr written into the reply must pass; either one failing
            // gives false.
            if (FAILED(nHr) || FAILED(sOutdata.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// clear dct data from RAM or EEPROM 
        /// </summary>
        public static bool LASER_ClearDCTData(int nDestination)
        {
            // Same request shape as the save call; only the OCK_CODE and the struct types differ.
            In_OCK_LASER_ClearDCTData sIndata = new In_OCK_LASER_ClearDCTData();
            Out_OCK_LASER_ClearDCTData sOutdata = new Out_OCK_LASER_ClearDCTData();
            sIndata.nDestination = nDestination;
            int nHr = OcApi.KrnlAPI(OCK_CODE.LASER_ClearDCTData,
                                    ref sIndata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sIndata),
                                    ref sOutdata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sOutdata));

            if (FAILED(nHr) || FAILED(sOutdata.hr))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Laser Galvo
        /// <summary>
        /// Switches the galvo servo on or off. The bool is turned into 1 or 0 because the request
        /// field is an int.
        /// </summary>
        public static bool LASER_ChangeServoOnState(bool bServoOn)
        {
            In_OCK_LASER_ChangeServoOnState sIndata = new In_OCK_LASER_ChangeServoOnState();
            Out_OCK_LASER_ChangeServoOnState sOutdata = new Out_OCK_LASER_ChangeServoOnState();
            if (bServoOn)
            {
                sIndata.nIsServoOn = 1;
            }
            else
            {
                sIndata.nIsServoOn = 0;
            }
            int nHr = OcApi.KrnlAPI(OCK_CODE.LASER_ChangeServoOnState,
                                    ref sIndata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sIndata),
                                    ref sOutdata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sOutdata));

            if (FAILED(nHr) || FAILED(sOutdata.hr))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads the servo state with no request payload (nIn with length 0). A failed call and a
        /// reply of servo off both return false, so the return value alone cannot tell them apart.
        /// </summary>
        public static bool LASER_GetServoOnState()
        {
            Out_OCK_LASER_GetServoOnState sOutdata = new Out_OCK_LASER_GetServoOnState();
            int nIn = 0;
            int nHr = OcApi.KrnlAPI(OCK_CODE.LASER_GetServoOnState,
                                    ref nIn,
                                    0,
                                    ref sOutdata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sOutdata));

            if (FAILED(nHr) || FAILED(sOutdata.hr))
            {
                return false;
            }
            // Any nonzero nIsServoOn counts as on; only 0 gives false.
            return (sOutdata.nIsServoOn == 0)? false : true;
        }
        /// <summary>
        /// Sends the galvo home-setting request with no input data. True means both the call and
        /// the reply hr succeeded; nothing else is read from the reply.
        /// </summary>
        public static bool LASER_GalvoHomeSetting()
        {
            Out_OCK_LASER_GalvoHomeSetting sOutdata = new Out_OCK_LASER_GalvoHomeSetting();
            int nIn = 0;
            int nHr = OcApi.KrnlAPI(OCK_CODE.LASER_GalvoHomeSetting,
                                    ref nIn,
                                    0,
                                    ref sOutdata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sOutdata));

            if (FAILED(nHr) || FAILED(sOutdata.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the value of a laser parameter in galvo.
        /// </summary>
        /// <param name="nAxisID">The axis ID.</param>
        /// <param name="nNo">The parameter number.</param>
        /// <param name="nValue">Parameter value.</param>
        /// <returns>true/ false</returns>
        public static bool LASER_GalvoParamGetValue(int nAxisID,
                                           int nNo, ref int nValue)
        {
            In_OCK_LASER_GalvoParamGetValue sIndata = new In_OCK_LASER_GalvoParamGetValue();
            Out_OCK_LASER_GalvoParamGetValue sOutdata = new Out_OCK_LASER_GalvoParamGetValue();
            sIndata.nAxisID = nAxisID;
            sIndata.nNo = nNo;
            int nHr = OcApi.KrnlAPI(OCK_CODE.LASER_GalvoParamGetValue,
                                    ref sIndata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sIndata),
                                    ref sOutdata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sOutdata));

            // A failure here returns before nValue is touched, so the caller's value is kept on
            // this path.
            if (FAILED(nHr) || FAILED(sOutdata.hr))
            {
                return false;
            }
            // nValue is written before the nStatus check. A reply with nStatus 0 therefore still
            // overwrites the caller's value while the method returns false.
            nValue = sOutdata.nValue;
            if (sOutdata.nStatus == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set the value of a laser param in galvo
        /// </summary>
        /// <param name="nAxisID">The axis ID.</param>
        /// <param name="nNo">The parameter number.</param>
        /// <param name="nValue">The parameter value to be set.</param>
        /// <returns>true/ false</returns>
        public static bool LASER_GalvoParamPutValue(int nAxisID,
                                           int nNo,
                                           int nValue)
        {
            In_OCK_LASER_GalvoParamPutValue sIndata = new In_OCK_LASER_GalvoParamPutValue();
            Out_OCK_LASER_GalvoParamPutValue sOutdata = new Out_OCK_LASER_GalvoParamPutValue();
            sIndata.nAxisID = nAxisID;
            sIndata.nNo = nNo;
            sIndata.nValue = nValue;
            int nHr = OcApi.KrnlAPI(OCK_CODE.LASER_GalvoParamPutValue,
                                    ref sIndata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sIndata),
                                    ref sOutdata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sOutdata));

            if (FAILED(nHr) || FAILED(sOutdata.hr))
            {
                return false;
            }
            // A reply can pass both result checks and still give false when its nStatus is 0.
            if (sOutdata.nStatus == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs a step-response analysis on one axis at the given amplitude level and hands back
        /// overshoot and settling time through the ref parameters.
        /// </summary>
        public static bool LASER_StepResponseAnalyze(int nAxisID, int nAmplitudeLevel, ref int nOvershoot, ref int nSettleTime)
        {
            In_OCK_LASER_StepResponseAnalyze sIndata = new In_OCK_LASER_StepResponseAnalyze();
            Out_OCK_LASER_StepResponseAnalyze sOutdata = new Out_OCK_LASER_StepResponseAnalyze();
            sIndata.nAxisID = nAxisID;
            sIndata.AmplitudeLevel = nAmplitudeLevel;
            int nHr = OcApi.KrnlAPI(OCK_CODE.LASER_StepResponseAnalyze,
                                    ref sIndata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sIndata),
                                    ref sOutdata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sOutdata));
            // bSuccess is checked after both result codes, so a reply that arrived fine but
            // reports an unsuccessful analysis still gives false. On every false path the ref
            // outputs keep their incoming values.
            if (FAILED(nHr) || FAILED(sOutdata.hr) || !sOutdata.bSuccess)
            { 
                return false; 
            }
            else
            {
                nOvershoot = sOutdata.nOvershoot;
                nSettleTime = sOutdata.nSettlingTime;
            }
            return true;
        }

        /// <summary>
        /// Set user stroke limit.
        /// </summary>
        /// <param name="nDirection">Axis number, 0:X-axis, 1:Y-axis</param>
        /// <param name="nMin">Stroke lower limit [mm]</param>
        /// <param name="nMax">Stroke upper limit [mm]</param>
        /// <returns>true/ false</returns>
        public static bool LASER_SetDCTUserStrokeLimit(int nDirection, int nMin, int nMax)
        {
            In_OCK_LASER_SetDCTUserStrokeLimit sIndata = new In_OCK_LASER_SetDCTUserStrokeLimit();
            Out_OCK_LASER_SetDCTUserStrokeLimit sOutdata = new Out_OCK_LASER_SetDCTUserStrokeLimit();
            // The direction goes into nDir. The doc comment gives 0 for X and 1 for Y, and nothing
            // here rejects other values; the same holds for nMin greater than nMax.
            sIndata.nDir = nDirection;
            sIndata.nMin = nMin;
            sIndata.nMax = nMax;
            int nHr = OcApi.KrnlAPI(OCK_CODE.LASER_SetDCTUserStrokeLimit,
                                    ref sIndata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sIndata),
                                    ref sOutdata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sOutdata));

            if (FAILED(nHr) || FAILED(sOutdata.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get user stroke limit.
        /// </summary>
        /// <param name="nDirection">The axis number, 0:X-axis, 1:Y-axis</param>
        /// <param name="nMin">Stroke lower limit [mm]</param>
        /// <param name="nMax">Stroke upper limit [mm]</param>
        /// <returns>true/false</returns>
        public static bool LASER_GetDCTUserStrokeLimit(int nDirection, ref int nMin, ref int nMax)
        {
            In_OCK_LASER_GetDCTUserStrokeLimit sIndata = new In_OCK_LASER_GetDCTUserStrokeLimit();
            Out_OCK_LASER_GetDCTUserStrokeLimit sOutdata = new Out_OCK_LASER_GetDCTUserStrokeLimit();
            sIndata.nDir = nDirection;
            // Only the direction is sent; the limits come back in the reply.
            int nHr = OcApi.KrnlAPI(OCK_CODE.LASER_GetDCTUserStrokeLimit,
                                    ref sIndata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sIndata),
                                    ref sOutdata,
                                    System.Runtime.InteropServices.Marshal.SizeOf(sOutdata));

            if (FAILED(nHr) || FAILED(sOutdata.hr))
            {
                return false;
            }
            // The limits are copied only after both checks pass, so on failure nMin and nMax stay
            // as the caller passed them.
            nMin = sOutdata.nMin;
            nMax = sOutdata.nMax;

            return true;
        }
        #endregion

        #region Basic Functions
        /// <summary>
        /// Sends the cycle-start request with no input. The method returns nothing, so a failing
        /// call or hr ends it with no signal to the caller. The same holds for every void method in
        /// this region.
        /// </summary>
        public static void CycleStart()
        {
            int nNullIn = 0;
            Out_OCK_SWP_CycleStart nullOut = new Out_OCK_SWP_CycleStart();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPCycleStart, ref nNullIn, 0, ref nullOut,
                            System.Runtime.InteropServices.Marshal.SizeOf(nullOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(nullOut.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Feed-hold request, shaped like CycleStart: empty input, reply hr checked, no result
        /// returned.
        /// </summary>
        public static void Feedhold()
        {
            int nNullIn = 0;
            Out_OCK_SWP_Feedhold nullOut = new Out_OCK_SWP_Feedhold();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPFeedhold, ref nNullIn, 0, ref nullOut,
                            System.Runtime.InteropServices.Marshal.SizeOf(nullOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(nullOut.hr))
            {
                return;
            }
        }

        /// <summary>
        /// One reply type serves both reset codes: isSWP picks SWPReset when true and NcReset when
        /// false.
        /// </summary>
        public static void Reset(bool isSWP)
        {
            // Both branches assign nReturn, so the -1 start value is always replaced before the
            // check.
            int nReturn = -1;
            int nIn = 0;
            Out_OCK_NcResetParams ResetOut = new Out_OCK_NcResetParams();
            if (isSWP)
            {
                // Both branches pass nIn with length 0, so no input data goes to either reset
                // code.
                nReturn = OcApi.KrnlAPI(OCK_CODE.SWPReset, ref nIn, 0, ref ResetOut,
                    System.Runtime.InteropServices.Marshal.SizeOf(ResetOut));
            }
            else
            {
                nReturn = OcApi.KrnlAPI(OCK_CODE.NcReset, ref nIn, 0, ref ResetOut,
                    System.Runtime.InteropServices.Marshal.SizeOf(ResetOut));
            }
            // Check the return, if it's false exit
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(ResetOut.hr))
            {
                return;
            }

        }

        /// <summary>
        /// Starts or stops jogging one axis. bPositive picks the direction and is sent as a bool,
        /// while the on/off flag is sent as the int nisOn.
        /// </summary>
        public static void Jog(int nAxisID, bool bPositive, bool bOn)
        {
            In_OCK_SWP_JOG ckIndata = new In_OCK_SWP_JOG();
            ckIndata.nAxisID = nAxisID;
            ckIndata.bPositive = bPositive;
            // The flag defaults to 1 and drops to 0 only when bOn is false. For example, Jog(0,
            // true, false) sends axis 0, positive, nisOn 0.
            ckIndata.nisOn = 1;
            if (!bOn)
            {
                ckIndata.nisOn = 0;
            }

            Out_OCK_SWP_JOG ckOut = new Out_OCK_SWP_JOG();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPJOG, ref ckIndata,
                System.Runtime.InteropServices.Marshal.SizeOf(ckIndata), ref ckOut,
                System.Runtime.InteropServices.Marshal.SizeOf(ckOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(ckOut.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Turns the MPG state on or off through the SWPMPGSimulation code. Unlike Jog, bOn goes
        /// into the struct as a bool rather than 1 or 0.
        /// </summary>
        public static void MPG(bool bOn)
        {
            In_OCK_SWP_MPG ckIndata = new In_OCK_SWP_MPG();
            ckIndata.bOn = bOn;
            Out_OCK_SWP_MPG ckOut = new Out_OCK_SWP_MPG();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPMPGSimulation, ref ckIndata,
                System.Runtime.InteropServices.Marshal.SizeOf(ckIndata), ref ckOut,
                System.Runtime.InteropServices.Marshal.SizeOf(ckOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(ckOut.hr))
            {
                return;
            }
        }


        /// <summary>
        /// Sends the set-machine-position request for the one axis given. Only nAxisID is passed;
        /// no position value goes with it.
        /// </summary>
        public static void SetMachinePos(int nAxisID)
        {
            In_OCK_SWP_SetMachinePos ckIndata = new In_OCK_SWP_SetMachinePos();
            ckIndata.nAxisID = nAxisID;
            Out_OCK_SWP_SetMachinePos ckOut = new Out_OCK_SWP_SetMachinePos();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPSetMachinePosition, ref ckIndata,
                System.Runtime.InteropServices.Marshal.SizeOf(ckIndata), ref ckOut,
                System.Runtime.InteropServices.Marshal.SizeOf(ckOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(ckOut.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Turns manual control on or off for one axis, mapping bOn to nisOn 1 or 0 as Jog does.
        /// </summary>
        public static void SetManualControl(int nAxisID, bool bOn)
        {
            In_OCK_SWP_SetManualControl ckIndata = new In_OCK_SWP_SetManualControl();
            ckIndata.nAxisID = nAxisID;
            ckIndata.nisOn = 1;
            if (!bOn)
            {
                ckIndata.nisOn = 0;
            }
            Out_OCK_SWP_SetManualControl ckOut = new Out_OCK_SWP_SetManualControl();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPSetManualControl, ref ckIndata,
                System.Runtime.InteropServices.Marshal.SizeOf(ckIndata), ref ckOut,
                System.Runtime.InteropServices.Marshal.SizeOf(ckOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(ckOut.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Passes the single-block flag to the kernel as a bool, with the usual two result checks.
        /// </summary>
        public static void SingleBlock(bool bOn)
        {
            In_OCK_SWP_SingleBlock ckIndata = new In_OCK_SWP_SingleBlock();
            ckIndata.bOn = bOn;
            Out_OCK_SWP_SingleBlock ckOut = new Out_OCK_SWP_SingleBlock();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPSingleBlock, ref ckIndata,
                System.Runtime.InteropServices.Marshal.SizeOf(ckIndata), ref ckOut,
                System.Runtime.InteropServices.Marshal.SizeOf(ckOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(ckOut.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Passes nMode straight to SWPModeSelection; the mode numbers are not checked here.
        /// </summary>
        public static void Mode(int nMode)
        {
            In_OCK_SWP_Mode ckIndata = new In_OCK_SWP_Mode();
            ckIndata.nMode = nMode;
            Out_OCK_SWP_Mode ckOut = new Out_OCK_SWP_Mode();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPModeSelection, ref ckIndata,
                System.Runtime.InteropServices.Marshal.SizeOf(ckIndata), ref ckOut,
                System.Runtime.InteropServices.Marshal.SizeOf(ckOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(ckOut.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Sends nVal as the increment-feed setting with no range check.
        /// </summary>
        public static void IncrementFeed(int nVal)
        {
            In_OCK_SWP_IncrementFeed ckIndata = new In_OCK_SWP_IncrementFeed();
            ckIndata.nVal = nVal;
            Out_OCK_SWP_IncrementFeed ckOut = new Out_OCK_SWP_IncrementFeed();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPIncrementFeed, ref ckIndata,
                System.Runtime.InteropServices.Marshal.SizeOf(ckIndata), ref ckOut,
                System.Runtime.InteropServices.Marshal.SizeOf(ckOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(ckOut.hr))
            {
                return;
            }
        }

        /// <summary>
        /// The jog override value is sent as given; nothing in this method limits its range.
        /// </summary>
        public static void JogOverride(int nVal)
        {
            In_OCK_SWP_SetJogOverride ckIndata = new In_OCK_SWP_SetJogOverride();
            ckIndata.nVal = nVal;
            Out_OCK_SWP_SetJogOverride ckOut = new Out_OCK_SWP_SetJogOverride();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPSetJOGOverride, ref ckIndata,
                System.Runtime.InteropServices.Marshal.SizeOf(ckIndata), ref ckOut,
                System.Runtime.InteropServices.Marshal.SizeOf(ckOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(ckOut.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Sets the spindle override to nVal. Unlike GetSpindleOverride, the request carries no
        /// spindle number.
        /// </summary>
        public static void SetSpindleOverride(int nVal)
        {
            In_OCK_SWP_SetSpindleOverride ckIndata = new In_OCK_SWP_SetSpindleOverride();
            ckIndata.nVal = nVal;
            Out_OCK_SWP_SetSpindleOverride ckOut = new Out_OCK_SWP_SetSpindleOverride();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPSetSpindleOverride, ref ckIndata,
                System.Runtime.InteropServices.Marshal.SizeOf(ckIndata), ref ckOut,
                System.Runtime.InteropServices.Marshal.SizeOf(ckOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(ckOut.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Reads the override for spindle nSpdID. Either failed check returns 0, the same value as
        /// a real override of 0, so a 0 result does not prove the read worked.
        /// </summary>
        public static int GetSpindleOverride(int nSpdID)
        {
            In_OCK_GetSpindleOverride sIndata = new In_OCK_GetSpindleOverride();
            sIndata.nSpdID = nSpdID;
            Out_OCK_GetSpindleOverride sOutdata = new Out_OCK_GetSpindleOverride();
            int nHr = OcApi.KrnlAPI(OCK_CODE.GetSpindleOverride, ref sIndata, 
                            System.Runtime.InteropServices.Marshal.SizeOf(sIndata), 
                            ref sOutdata, 
                            System.Runtime.InteropServices.Marshal.SizeOf(sOutdata));
            if(FAILED(nHr))
            {
                return 0; 
            }
            if (FAILED(sOutdata.hr))
            {
                return 0;
            }
            return sOutdata.nOverride;
        }

        /// <summary>
        /// Feedrate override setter, shaped like the other override setters.
        /// </summary>
        public static void SetFeedrateOverride(int nVal)
        {
            In_OCK_SWP_SetFeedrateOverride ckIndata = new In_OCK_SWP_SetFeedrateOverride();
            ckIndata.nVal = nVal;
            Out_OCK_SWP_SetFeedrateOverride ckOut = new Out_OCK_SWP_SetFeedrateOverride();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPSetFeedrateOverride, ref ckIndata,
                System.Runtime.InteropServices.Marshal.SizeOf(ckIndata), ref ckOut,
                System.Runtime.InteropServices.Marshal.SizeOf(ckOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(ckOut.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Reads the feedrate override with no input; both failure paths return 0.
        /// </summary>
        public static int GetFeedrateOverride()
        {
            int nNullIn = 0;
            Out_OCK_GetFeedrateOverride nullOut = new Out_OCK_GetFeedrateOverride();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.GetFeedrateOverride, ref nNullIn, 0, ref nullOut,
                            System.Runtime.InteropServices.Marshal.SizeOf(nullOut));
            if (FAILED(nReturn))
            {
                return 0;
            }
            if (FAILED(nullOut.hr))
            {
                return 0;
            }
            return nullOut.nOverride;
        }

        /// <summary>
        /// Rapid travel override setter; note its request type is In_OCK_SWP_SetTravelOverride
        /// while the OCK_CODE is SWPSetRapidTravelOverride.
        /// </summary>
        public static void SetRapidTravelOverride(int nVal)
        {
            In_OCK_SWP_SetTravelOverride ckIndata = new In_OCK_SWP_SetTravelOverride();
            ckIndata.nVal = nVal;
            Out_OCK_SWP_SetTravelOverride ckOut = new Out_OCK_SWP_SetTravelOverride();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.SWPSetRapidTravelOverride, ref ckIndata,
                System.Runtime.InteropServices.Marshal.SizeOf(ckIndata), ref ckOut,
                System.Runtime.InteropServices.Marshal.SizeOf(ckOut));
            if (FAILED(nReturn))
            {
                return;
            }
            if (FAILED(ckOut.hr))
            {
                return;
            }
        }

        /// <summary>
        /// Rapid travel override getter, with the same 0-on-failure rule as GetFeedrateOverride.
        /// </summary>
        public static int GetRapidTravelOverride()
        {
            int nNullIn = 0;
            Out_OCK_GetRapidTravelOverride nullOut = new Out_OCK_GetRapidTravelOverride();
            int nReturn = OcApi.KrnlAPI(OCK_CODE.GetRapidTravelOverride, ref nNullIn, 0, ref nullOut,
                            System.Runtime.InteropServices.Marshal.SizeOf(nullOut));
            if (FAILED(nReturn))
            {
                return 0;
            }
            if (FAILED(nullOut.hr))
            {
                return 0;
            }
            return nullOut.nOverride;
        }
        #endregion

        #region Bode Funtions
        /// <summary>
        /// Asks whether the axis supports anti-resonance filtering, sending axisType as its int
        /// value in nObjectType. Any failure maps to NOT_SUPPORT, so callers treat a failed request
        /// the same as an axis without support.
        /// </summary>
        public static Calleno.KrnlAPI.ENotchSupportStatus BODE_isSupportAntiResonance(SerialServoEnum.AxisType axisType, int nAxisID)
        {
            In_OCK_BODE_IsSupportAntiResonance stIn = new In_OCK_BODE_IsSupportAntiResonance();
            Out_OCK_BODE_IsSupportAntiResonance stOut = new Out_OCK_BODE_IsSupportAntiResonance();
            stIn.nObjectType = (int)axisType;
            stIn.nObjectID = nAxisID;
            int nReturn = OcApi.KrnlAPI(OCK_CODE.BODE_IsSupportAntiResonance,
                ref stIn, System.Runtime.InteropServices.Marshal.SizeOf(stIn),
                ref stOut, System.Runtime.InteropServices.Marshal.SizeOf(stOut));
            // When both checks pass, the reply's Status is returned unchanged, so any
            // ENotchSupportStatus value in the reply reaches the caller.
            if (FAILED(nReturn) || FAILED(stOut.hr))
            {
                return Calleno.KrnlAPI.ENotchSupportStatus.NOT_SUPPORT;
            }
            return stOut.Status;
        }

        /// <summary>
        /// Reads the notch filter picked by nFilterID for the axis. On failure the result is a
        /// newly constructed TNotchFilterData rather than data read from the axis, and the caller
        /// gets no separate failure flag.
        /// </summary>
        public static TNotchFilterData BODE_GetNotchFilterData(SerialServoEnum.AxisType axisType, int nAxisID, int nFilterID)
        {
            In_OCK_BODE_GetNotchFilterData stIn = new In_OCK_BODE_GetNotchFilterData();
            Out_OCK_BODE_GetNotchFilterData stOut = new Out_OCK_BODE_GetNotchFilterData();
            stIn.nObjectType = (int)axisType;
            stIn.nObjectID = nAxisID;
            stIn.nFilterID = nFilterID;
            int nReturn = OcApi.KrnlAPI(OCK_CODE.BODE_GetNotchFilterData,
                ref stIn, System.Runtime.InteropServices.Marshal.SizeOf(stIn),
                ref stOut, System.Runtime.InteropServices.Marshal.SizeOf(stOut));
            if (FAILED(nReturn) || FAILED(stOut.hr))
            {
                return new TNotchFilterData(); 
            }
            return stOut.FilterData;
        }

        public static bool BODE_SetNotchFilterData(SerialServoEnum.AxisType axisType, int nAxisID,
            int nFilterID, TNotchFilterData data)
        {
            In_OCK_BODE_SetNotchFilterData stIn = new In_OCK_BODE_SetNotchFilterData();
            Out_OCK_BODE_SetNotchFilterData stOut = new Out_OCK_BODE_SetNotchFilterData();
            stIn.nObjectType = (int)axisType;
            stIn.nObjectID = nAxisID;
            stIn.nFilterID = nFilterID;
            // The four fields are copied one by one into the request. A field added to
            // TNotchFilterData is not sent unless a matching line is added here.
            stIn.FilterData.bEnable = data.bEnable;
            stIn.FilterData.nFrequency = data.nFrequency;
            stIn.FilterData.nQValue = data.nQValue;
            stIn.FilterData.nDepth = data.nDepth;
            int nReturn = OcApi.KrnlAPI(OCK_CODE.BODE_SetNotchFilterData,
                ref stIn, System.Runtime.InteropServices.Marshal.SizeOf(stIn),
                ref stOut, System.Runtime.InteropServices.Marshal.SizeOf(stOut));
            if (FAILED(nReturn) || FAILED(stOut.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets display bounds for one notch filter. A failure returns a newly constructed
        /// TDisplayBoundary.
        /// </summary>
        public static TDisplayBoundary BODE_GetNotchFilterDisplay(SerialServoEnum.AxisType axisType, int nAxisID, int nFilterID)
        {
            In_OCK_BODE_GetNotchFilterDisplay stIn = new In_OCK_BODE_GetNotchFilterDisplay();
            Out_OCK_BODE_GetNotchFilterDisplay stOut = new Out_OCK_BODE_GetNotchFilterDisplay();
            stIn.nObjectType = (int)axisType;
            stIn.nObjectID = nAxisID;
            stIn.nFilterID = nFilterID;
            int nReturn = OcApi.KrnlAPI(OCK_CODE.BODE_GetNotchFilterDisplay,
                ref stIn, System.Runtime.InteropServices.Marshal.SizeOf(stIn),
                ref stOut, System.Runtime.InteropServices.Marshal.SizeOf(stOut));
            if (FAILED(nReturn) || FAILED(stOut.hr))
            {
                return new TDisplayBoundary();
            }
            return stOut.BoundData;
        }

        /// <summary>
        /// Starts system identification on the axis. True only means both checks passed for the
        /// start request, not that identification has finished; BODE_isIdentifyFinished reports
        /// that.
        /// </summary>
        public static bool BODE_StartSystemIdentify(SerialServoEnum.AxisType axisType, int nAxisID)
        {
            In_OCK_BODE_StartSystemIdentify stIn = new In_OCK_BODE_StartSystemIdentify();
            Out_OCK_BODE_StartSystemIdentify stOut = new Out_OCK_BODE_StartSystemIdentify();
            stIn.nObjectType = (int)axisType;
            stIn.nObjectID = nAxisID;
            int nReturn = OcApi.KrnlAPI(OCK_CODE.BODE_StartSystemIdentify,
                ref stIn, System.Runtime.InteropServices.Marshal.SizeOf(stIn),
                ref stOut, System.Runtime.InteropServices.Marshal.SizeOf(stOut));
            if (FAILED(nReturn) || FAILED(stOut.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Polls the identification result. The return value says whether the run has finished and
        /// bSuccess says whether it succeeded; the two come from separate reply fields.
        /// </summary>
        public static bool BODE_isIdentifyFinished(SerialServoEnum.AxisType axisType, int nAxisID, ref bool bSuccess)
        {
            In_OCK_BODE_GetIdentifyResult stIn = new In_OCK_BODE_GetIdentifyResult();
            Out_OCK_BODE_GetIdentifyResult stOut = new Out_OCK_BODE_GetIdentifyResult();
            stIn.nObjectType = (int)axisType;
            stIn.nObjectID = nAxisID;
            int nReturn = OcApi.KrnlAPI(OCK_CODE.BODE_GetIdentifyResult,
                ref stIn, System.Runtime.InteropServices.Marshal.SizeOf(stIn),
                ref stOut, System.Runtime.InteropServices.Marshal.SizeOf(stOut));
            // A failed request sets bSuccess false and returns false, the same outputs as an
            // unfinished run that reports no success.
            if (FAILED(nReturn) || FAILED(stOut.hr))
            {
                bSuccess = false;
                return false;
            }
            // bSuccess is set from nIsSuccess whether or not the run has finished. For example,
            // nIsFinish 1 with nIsSuccess 0 returns true with bSuccess false, while nIsFinish 0
            // with nIsSuccess 1 returns false with bSuccess true.
            if (stOut.nIsSuccess == 0)
            {
                bSuccess = false;
            }
            else
            {
                bSuccess = true;
            }
            // Only nIsFinish decides the return value.
            if (stOut.nIsFinish == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the total number of FFT points (nTotalLength) for the axis. A caller can use it
        /// to bound nDataIndex and nDataLength in the data getters below.
        /// </summary>
        public static int BODE_GetFftDataLength(SerialServoEnum.AxisType axisType, int nAxisID)
        {
            In_OCK_BODE_GetFftDataLength stIn = new In_OCK_BODE_GetFftDataLength();
            Out_OCK_BODE_GetFftDataLength stOut = new Out_OCK_BODE_GetFftDataLength();
            stIn.nObjectType = (int)axisType;
            stIn.nObjectID = nAxisID;
            int nReturn = OcApi.KrnlAPI(OCK_CODE.BODE_GetFftDataLength,
                ref stIn, System.Runtime.InteropServices.Marshal.SizeOf(stIn),
                ref stOut, System.Runtime.InteropServices.Marshal.SizeOf(stOut));
            // A failed call gives 0, so a loop bounded by this length reads nothing.
            if (FAILED(nReturn) || FAILED(stOut.hr))
            {
                return 0;
            }
            return stOut.nTotalLength;
        }

        /// <summary>
        /// Reads nDataLength frequency values starting at nDataIndex into a new int array. Null
        /// means the allocation, the call or the decode failed.
        /// </summary>
        public static int[] BODE_GetFrequencyData(SerialServoEnum.AxisType axisType, int nAxisID, 
            int nDataIndex, int nDataLength)
        {
            // The buffer size from SizeOfOCK_IntArrayOut(1, nDataLength) is computed again for the
            // KrnlAPI call. The two must match, so change both together.
            IntPtr ptrOut = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(1, nDataLength));
            if (ptrOut == IntPtr.Zero)
            {
                return null;
            }
            In_OCK_BODE_GetFrequencyData stIn = new In_OCK_BODE_GetFrequencyData();
            stIn.nObjectType = (int)axisType;
            stIn.nObjectID = nAxisID;
            stIn.nDataIndex = nDataIndex;
            stIn.nDataLength = nDataLength;
            int nReturn = OcApi.KrnlAPI(OCK_CODE.BODE_GetFrequencyData,
                ref stIn, System.Runtime.InteropServices.Marshal.SizeOf(stIn),
                ptrOut, JMarshal.SizeOfOCK_IntArrayOut(1, nDataLength));
            // Only the call's return value is checked here. There is no reply struct with an hr
            // field; the decode below returns its own result code.
            if (FAILED(nReturn))
            {
                JMarshal.FreeHGlobal(ptrOut);
                return null;
            }
            int[] nData = null;
            // nData starts as null and is filled by the decode. Freeing ptrOut afterwards does not
            // affect it, because the values now sit in a managed array.
            nReturn = JMarshal.PtrToOCK_IntArrayOut_Ex(ptrOut, ref nData, nDataLength);
            if (FAILED(nReturn))
            {
                JMarshal.FreeHGlobal(ptrOut);
                return null;
            }
            JMarshal.FreeHGlobal(ptrOut);
            return nData;
        }

        /// <summary>
        /// Same steps as BODE_GetFrequencyData but for gain values under BODE_GetGainData,
        /// including the size computed twice and null on any failure.
        /// </summary>
        public static int[] BODE_GetGainData(SerialServoEnum.AxisType axisType, int nAxisID,
            int nDataIndex, int nDataLength)
        {
            IntPtr ptrOut = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(1, nDataLength));
            if (ptrOut == IntPtr.Zero)
            {
                return null;
            }
            In_OCK_BODE_GetGainData stIn = new In_OCK_BODE_GetGainData();
            stIn.nObjectType = (int)axisType;
            stIn.nObjectID = nAxisID;
            stIn.nDataIndex = nDataIndex;
            stIn.nDataLength = nDataLength;
            int nReturn = OcApi.KrnlAPI(OCK_CODE.BODE_GetGainData,
                ref stIn, System.Runtime.InteropServices.Marshal.SizeOf(stIn),
                ptrOut, JMarshal.SizeOfOCK_IntArrayOut(1, nDataLength));
            if (FAILED(nReturn))
            {
                JMarshal.FreeHGlobal(ptrOut);
                return null;
            }
            int[] nData = null;
            nReturn = JMarshal.PtrToOCK_IntArrayOut_Ex(ptrOut, ref nData, nDataLength);
            if (FAILED(nReturn))
            {
                JMarshal.FreeHGlobal(ptrOut);
                return null;
            }
            JMarshal.FreeHGlobal(ptrOut);
            return nData;
        }

        /// <summary>
        /// Same steps again for phase values under BODE_GetPhaseData.
        /// </summary>
        public static int[] BODE_GetPhaseData(SerialServoEnum.AxisType axisType, int nAxisID,
            int nDataIndex, int nDataLength)
        {
            IntPtr ptrOut = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(1, nDataLength));
            if (ptrOut == IntPtr.Zero)
            {
                return null;
            }
            In_OCK_BODE_GetPhaseData stIn = new In_OCK_BODE_GetPhaseData();
            stIn.nObjectType = (int)axisType;
            stIn.nObjectID = nAxisID;
            stIn.nDataIndex = nDataIndex;
            stIn.nDataLength = nDataLength;
            int nReturn = OcApi.KrnlAPI(OCK_CODE.BODE_GetPhaseData,
                ref stIn, System.Runtime.InteropServices.Marshal.SizeOf(stIn),
                ptrOut, JMarshal.SizeOfOCK_IntArrayOut(1, nDataLength));
            if (FAILED(nReturn))
            {
                JMarshal.FreeHGlobal(ptrOut);
                return null;
            }
            int[] nData = null;
            nReturn = JMarshal.PtrToOCK_IntArrayOut_Ex(ptrOut, ref nData, nDataLength);
            if (FAILED(nReturn))
            {
                JMarshal.FreeHGlobal(ptrOut);
                return null;
            }
            JMarshal.FreeHGlobal(ptrOut);
            return nData;
        }

        /// <summary>
        /// Returns the resonance point packed into a Point, with frequency in X and peak in Y. On
        /// failure the result is (0, 0), which equals Point.Empty, so check for it before using the
        /// values.
        /// </summary>
        public static Point BODE_GetResonancePoint(SerialServoEnum.AxisType axisType, int nAxisID)
        {
            In_OCK_BODE_GetResonancePoint stIn = new In_OCK_BODE_GetResonancePoint();
            Out_OCK_BODE_GetResonancePoint stOut = new Out_OCK_BODE_GetResonancePoint();
            stIn.nObjectType = (int)axisType;
            stIn.nObjectID = nAxisID;
            int nReturn = OcApi.KrnlAPI(OCK_CODE.BODE_GetResonancePoint,
                ref stIn, System.Runtime.InteropServices.Marshal.SizeOf(stIn),
                ref stOut, System.Runtime.InteropServices.Marshal.SizeOf(stOut));
            // Both fields are read from the reply only after the two checks pass.
            if (FAILED(nReturn) || FAILED(stOut.hr))
            {
                return new Point(0, 0);
            }
            int nFreq = stOut.nResonanceFreq;
            int nPeak = stOut.nResonancePeak;

            return new Point(nFreq, nPeak);
        }

        /// <summary>
        /// Stops identification on the axis; true means both the call and the reply hr succeeded.
        /// </summary>
        public static bool BODE_StopSystemIdentify(SerialServoEnum.AxisType axisType, int nAxisID)
        {
            In_OCK_BODE_StopSystemIdentify stIn = new In_OCK_BODE_StopSystemIdentify();
            Out_OCK_BODE_StopSystemIdentify stOut = new Out_OCK_BODE_StopSystemIdentify();
            stIn.nObjectType = (int)axisType;
            stIn.nObjectID = nAxisID;
            int nReturn = OcApi.KrnlAPI(OCK_CODE.BODE_StopSystemIdentify,
                ref stIn, System.Runtime.InteropServices.Marshal.SizeOf(stIn),
                ref stOut, System.Runtime.InteropServices.Marshal.SizeOf(stOut));
            if (FAILED(nReturn) || FAILED(stOut.hr))
            {
                return false;
            }
            return true;
        }
        #endregion

        #endregion


        #region serial device DAQ function
        /// <summary>
        /// Each DAQ method here forwards to its MultiTCP_ counterpart with IntPtr.Zero as the first
        /// argument and the other arguments unchanged. Its result is whatever that method returns.
        /// </summary>
        public static bool SerialDevice_isSupportDAQ(int nType, int nID)
        {
            return MultiTCP_SerialDevice_isSupportDAQ(IntPtr.Zero, nType, nID);
        }
        public static int SerialDevice_GetSampleFrequency(int nType, int nID)
        {
            return MultiTCP_SerialDevice_GetSampleFrequency(IntPtr.Zero, nType, nID);
        }
        /// <summary>
        /// nMinPeriod and nActivePeriod are passed on by ref, so they receive whatever the
        /// forwarded call writes into them.
        /// </summary>
        public static bool SerialDevice_GetSampleTime(int nType, int nID, ref int nMinPeriod, ref int nActivePeriod)
        {
            return MultiTCP_SerialDevice_GetSampleTime(IntPtr.Zero, nType, nID, ref nMinPeriod, ref nActivePeriod);
        }
        /// <summary>
        /// nDevider is forwarded unchanged as the sample divider; no range check happens in this
        /// wrapper.
        /// </summary>
        public static bool SerialDevice_SetSampleDivider(int nType, int nID, int nDevider)
        {
            return MultiTCP_SerialDevice_SetSampleDivider(IntPtr.Zero, nType, nID, nDevider);
        }
        #endregion
    }
}
