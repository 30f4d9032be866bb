using System.Collections.Generic;

namespace Calleno.KrnlAPI
{
    public class SerialPLCAxis
    {
        private static SerialPLCAxis m_SerialPLCAxis = null;
        /// <summary>
        /// The instance is created lazily on the first read of API, and every caller then shares
        /// it. Nothing guards the check against two threads reading API at the same moment for the
        /// first time.
        /// </summary>
        public static SerialPLCAxis API { get { return m_SerialPLCAxis == null ? m_SerialPLCAxis = new SerialPLCAxis() : m_SerialPLCAxis; } }

        public int NumOfAxis { get { return MAX_NumOfAxis; } }
        private TSPLCAParameterZone m_SPLCAParameter = new TSPLCAParameterZone();
        public TSPLCAParameterZone Param { get { return m_SPLCAParameter; } }
        /// <summary>
        /// A new TSPLCAMonitor is created and filled by the kernel on each call. The caller owns
        /// the returned copy, and later monitor updates do not change it.
        /// </summary>
        public Calleno.OpenCNC.TSPLCAMonitor GetMonitorData(int nID)
        {
            Calleno.OpenCNC.TSPLCAMonitor SSRAMonitor = new Calleno.OpenCNC.TSPLCAMonitor();
            Calleno.OpenCNC.CKrnlAPI.SPLCA_GetMonitorData(nID, ref SSRAMonitor);
            return SSRAMonitor;
        }
        /// <summary>
        /// This is read from the kernel once, when the single instance is constructed. NumOfAxis
        /// returns the cached value and does not query the kernel again.
        /// </summary>
        private int MAX_NumOfAxis = Calleno.OpenCNC.CKrnlAPI.SPLCA_GetNumOfMaxAxis();

        private SerialPLCAxis() { }

        public class TSPLCAParameterZone
        {
            internal TSPLCAParameterZone() { }
            /// <summary>
            /// The nID passed here goes to the kernel unchanged. The Serial* methods below add 1 to
            /// the axis ID before calling the kernel.
            /// </summary>
            public Calleno.OpenCNC.TParamSpec[] GetSchema(int nID) { return Calleno.OpenCNC.CKrnlAPI.SPLCA_ParamDump(nID); }
            /// <summary>
            /// The getter starts from 0 and ignores the kernel's return code. A failed read
            /// therefore looks the same as a parameter whose value is 0. The setter also discards
            /// the kernel result.
            /// </summary>
            public int this[int nID, int index] { get { int nValue = 0; Calleno.OpenCNC.CKrnlAPI.SPLCA_ParamGetValue(nID, index, ref nValue); return nValue; } set { Calleno.OpenCNC.CKrnlAPI.SPLCA_ParamPutValue(nID, index, value); } }
        }

        ///
        /// SerialPLCAxis Serial Parameter API
        ///
        /// <summary>
        /// Is meter ready?
        /// </summary>
        /// <returns>
        /// true if ready or false.
        /// </returns>
        public bool isSerialParamReady { get { return Calleno.OpenCNC.CKrnlAPI.SerialParam_IsReady(Calleno.OpenCNC.SerialServoEnum.AxisType.SPLCA); } }

        /// <summary>
        /// Getting capacity of Parameter
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <returns>
        /// Number of device parameter
        /// </returns>
        public int SerialParamGetCapacity(int nSPLCAxisID)
        {
            // Callers pass a zero-based axis ID, and the kernel receives it one-based. For
            // example, axis 0 is sent as 1. Every Serial* and Tuning* method in this class applies
            // the same +1, so a new method must add it too.
            return Calleno.OpenCNC.CKrnlAPI.SerialParam_GetCapacity(Calleno.OpenCNC.SerialServoEnum.AxisType.SPLCA, nSPLCAxisID + 1);
        }

        /// <summary>
        /// Getting each parameter value
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <param name="nParamNo">Parameter Number</param>
        /// <param name="nValue">Parameter value</param>
        /// <returns>
        /// Parameter status : OK(0) when operating successfully, or other value when fail;
        /// </returns>
        public Calleno.OpenCNC.SerialServoEnum.EParamStatus SerialParamGetValue(int nSPLCAxisID, int nParamNo, ref int nValue)
        {
            // The kernel's int result is cast straight to EParamStatus. nValue is only filled in
            // by the kernel, so check the status before using it.
            return (Calleno.OpenCNC.SerialServoEnum.EParamStatus)Calleno.OpenCNC.CKrnlAPI.SerialParam_GetValue(
                Calleno.OpenCNC.SerialServoEnum.AxisType.SPLCA, nSPLCAxisID + 1, nParamNo, ref nValue);
        }

        /// <summary>
        /// Setting each parameter value
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <param name="nParamNo">Parameter Number</param>
        /// <param name="nValue">Parameter value</param>
        /// <returns>
        /// Parameter status : OK(0) when operating successfully, or other value when fail;
        /// </returns>
        public Calleno.OpenCNC.SerialServoEnum.EParamStatus SerialParamPutValue(int nSPLCAxisID, int nParamNo, int nValue)
        {
            return (Calleno.OpenCNC.SerialServoEnum.EParamStatus)(Calleno.OpenCNC.CKrnlAPI.SerialParam_PutValue(
                Calleno.OpenCNC.SerialServoEnum.AxisType.SPLCA, nSPLCAxisID + 1, nParamNo, nValue));
        }

        /// <summary>
        /// Restoring parameter value.
        /// This is only called when a parameter is out of range and need to return its old value.
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <param name="nParamNo">Parameter Number</param>
        /// <param name="nValue">Parameter value</param>
        /// <returns>
        /// Parameter status : OK(0) when operating successfully, or other value when fail;
        /// </returns>
        public Calleno.OpenCNC.SerialServoEnum.EParamStatus SerialParamRestoreValue(int nSPLCAxisID, int nParamNo, int nValue)
        {
            // This takes a value supplied by the caller, unlike SerialParamReloadValue, which
            // takes only the parameter number.
            return (Calleno.OpenCNC.SerialServoEnum.EParamStatus)(Calleno.OpenCNC.CKrnlAPI.SerialParam_RestoreValue(
                Calleno.OpenCNC.SerialServoEnum.AxisType.SPLCA, nSPLCAxisID + 1, nParamNo, nValue));
        }

        /// <summary>
        /// Getting the parameter status
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <param name="nParamNo">Parameter Number</param>
        /// <returns>
        /// Parameter status value.
        /// </returns>
        public int SerialParamGetStatus(int nSPLCAxisID, int nParamNo)
        {
            // This returns the raw kernel status as an int, without casting it to EParamStatus.
            return (Calleno.OpenCNC.CKrnlAPI.SerialParam_GetStatus(
                Calleno.OpenCNC.SerialServoEnum.AxisType.SPLCA, nSPLCAxisID + 1, nParamNo));
        }

        public int[] GetTypeOfChArray()
        {
            return Calleno.OpenCNC.CKrnlAPI.SPLCA_GetTypeOfChArray();
        }
        /// <summary>
        /// Dump all the schema at once.
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <param name="nLength">Number of parameters</param>
        /// <param name="SerialParamSpec">Parameter Schema.</param>
        /// <param name="nHexFormat">Hex format flag</param>
        /// <returns>
        /// Parameter status : OK(0) when operating successfully, or other value when fail;
        /// </returns>
        public Calleno.OpenCNC.SerialServoEnum.EParamStatus SerialParamDump(int nSPLCAxisID, int nLength, ref List<Calleno.OpenCNC.SerialServoStruct.TSerialParamSpec> SerialParamSpec, ref int nHexFormat)
        {
            // The list and nHexFormat are passed by ref, so the kernel call can replace or fill
            // them. nLength is forwarded unchanged, and the axis ID gets the usual +1.
            return (Calleno.OpenCNC.SerialServoEnum.EParamStatus)Calleno.OpenCNC.CKrnlAPI.SerialParam_Dump(
                Calleno.OpenCNC.SerialServoEnum.AxisType.SPLCA, nSPLCAxisID + 1, nLength, ref SerialParamSpec, ref nHexFormat);
        }

        /// <summary>
        /// This function should call before use SerialParamDumpAll(), Also make the status change from SerialParamGetStatus to OK
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        public void SerialParamReset(int nSPLCAxisID)
        {
            // Per the summary, this comes before the dump and resets the status reported by
            // SerialParamGetStatus. Check isSupportParamReset first, then poll
            // SerialParamGetResetStatus, which can report PROCESSING before OK or FAIL.
            Calleno.OpenCNC.CKrnlAPI.SerialParam_Reset(
                Calleno.OpenCNC.SerialServoEnum.AxisType.SPLCA, nSPLCAxisID + 1);
        }

        /// <summary>
        /// This function should call before use Parameter Reset function
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        public bool isSupportParamReset(int nSPLCAxisID)
        {
            return (Calleno.OpenCNC.CKrnlAPI.SerialParam_IsSupportParamReset(
                Calleno.OpenCNC.SerialServoEnum.AxisType.SPLCA, nSPLCAxisID + 1));
        }

        /// <summary>
        /// Getting parameter reset status
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <returns>
        /// situation : Result.OK(0), Result.PROCESSING(1), Result.FAIL(2)
        /// </returns>
        public Calleno.OpenCNC.SerialServoEnum.EParamResetStatus SerialParamGetResetStatus(int nSPLCAxisID)
        {
            // Poll this after SerialParamReset. PROCESSING(1) means the reset has not finished
            // yet.
            return Calleno.OpenCNC.CKrnlAPI.SerialParam_GetResetStatus(
                Calleno.OpenCNC.SerialServoEnum.AxisType.SPLCA, nSPLCAxisID + 1);
        }

        /// <summary>
        /// Reload parameter setting
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <param name="nParamNo">Parameter Number</param>
        /// <returns>
        /// Parameter status : OK(0) when operating successfully, or other value when fail;
        /// </returns>
        public Calleno.OpenCNC.SerialServoEnum.EParamStatus SerialParamReloadValue(int nSPLCAxisID, int nParamNo)
        {
            return (Calleno.OpenCNC.SerialServoEnum.EParamStatus)(Calleno.OpenCNC.CKrnlAPI.SerialParam_ReloadValue(
                Calleno.OpenCNC.SerialServoEnum.AxisType.SPLCA, nSPLCAxisID + 1, nParamNo));
        }

        /// <summary>
        /// SerialParamIsNeedSave() to see whether parameter need to be saved or not.
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <returns>
        /// true if the parameters need to be saved, otherwise false.
        /// </returns>
        public bool SerialParamIsNeedSave(int nSPLCAxisID)
        {
            return Calleno.OpenCNC.CKrnlAPI.SerialParam_IsNeedSave(
                Calleno.OpenCNC.SerialServoEnum.AxisType.SPLCA, nSPLCAxisID + 1);
        }

        /// <summary>
        /// Servo Tuning
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <returns>
        /// Return True or False.
        /// </returns>
        public bool TuningIsSupport(int nSPLCAxisID)
        {
            // The increment changes only the local copy, so the caller's zero-based ID is left as
            // it was. The kernel receives the same one-based ID as in the Serial* methods.
            nSPLCAxisID++;
            return (Calleno.OpenCNC.CKrnlAPI.SPLCA_TuningIsSupport(nSPLCAxisID));
        }

        /// <summary>
        /// Update the series command's dynamic range
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        public bool TuningSet1stLimit(int nSPLCAxisID)
        {
            nSPLCAxisID++;
            return (Calleno.OpenCNC.CKrnlAPI.SPLCA_TuningSet1stLimit(nSPLCAxisID));
        }

        /// <summary>
        /// Update the velocity command's dynamic range
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        public bool TuningSet2ndLimit(int nSPLCAxisID)
        {
            nSPLCAxisID++;
            return (Calleno.OpenCNC.CKrnlAPI.SPLCA_TuningSet2ndLimit(nSPLCAxisID));
        }

        /// <summary>
        /// Get the specified command's dynamic range
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <param name="MinRange">Minimum value</param>
        /// <param name="MaxRange">Maximum value</param>
        /// <returns>
        /// the result of value limit checking.
        /// </returns>
        public Calleno.OpenCNC.SerialServoEnum.ELimitCheck TuningLimitCheck(int nSPLCAxisID, ref double MinRange, ref double MaxRange)
        {
            nSPLCAxisID++;
            // MinRange and MaxRange come back through ref, and the kernel result is cast to
            // ELimitCheck.
            return (Calleno.OpenCNC.SerialServoEnum.ELimitCheck)
                (Calleno.OpenCNC.CKrnlAPI.SPLCA_TuningLimitCheck(nSPLCAxisID, ref MinRange, ref MaxRange));
        }

        /// <summary>
        /// Setting Default value according to different machines
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <param name="nTuningMode">Tuning mode</param>
        /// <param name="nMachineType">Machine type</param>
        /// <returns>
        /// Return True or False.
        /// </returns>
        public bool TuningGetDefault(int nSPLCAxisID, ref int nTuningMode, ref int nMachineType)
        {
            // This reads the default tuning mode and machine type back through the ref arguments.
            // They can then be passed to TuningSetData.
            nSPLCAxisID++;
            return (Calleno.OpenCNC.CKrnlAPI.SPLCA_TuningGetDefault(nSPLCAxisID, ref nTuningMode, ref nMachineType));
        }

        /// <summary>
        /// Setting specified command's value
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <param name="nTuningMode">Tuning mode</param>
        /// <param name="nMachineType">Machine type</param>
        /// <returns>
        /// Return True or False.
        /// </returns>
        public bool TuningSetData(int nSPLCAxisID, int nTuningMode, int nMachineType)
        {
            nSPLCAxisID++;
            return (Calleno.OpenCNC.CKrnlAPI.SPLCA_TuningSetData(nSPLCAxisID, nTuningMode, nMachineType));
        }

        /// <summary>
        /// Checking conditions to start tuning
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <returns>
        /// Return True or False.
        /// </returns>
        public bool TuningStartCheck(int nSPLCAxisID)
        {
            // Per its summary, this checks whether the conditions for tuning are met. It returns a
            // bool, which the caller can use to decide whether to call TuningStart.
            nSPLCAxisID++;
            return (Calleno.OpenCNC.CKrnlAPI.SPLCA_TuningStartCheck(nSPLCAxisID));
        }

        /// <summary>
        /// Tuning start
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <returns>
        /// Return True or False.
        /// </returns>
        public bool TuningStart(int nSPLCAxisID)
        {
            nSPLCAxisID++;
            return (Calleno.OpenCNC.CKrnlAPI.SPLCA_TuningStart(nSPLCAxisID));
        }

        /// <summary>
        /// Tuning stop
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <returns>
        /// Return True or False.
        /// </returns>
        public bool TuningStop(int nSPLCAxisID)
        {
            nSPLCAxisID++;
            return (Calleno.OpenCNC.CKrnlAPI.SPLCA_TuningStop(nSPLCAxisID));
        }

        /// <summary>
        /// Getting tuning status
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <param name="nResult">Tuning result</param>
        /// <returns>
        /// Tuning status
        /// </returns>
        public Calleno.OpenCNC.SerialServoEnum.ETuningStatus TuningGetStatus(int nSPLCAxisID, ref int nResult)
        {
            nSPLCAxisID++;
            // nResult is filled by the kernel alongside the returned ETuningStatus.
            return (Calleno.OpenCNC.SerialServoEnum.ETuningStatus)(Calleno.OpenCNC.CKrnlAPI.SPLCA_TuningGetStatus(nSPLCAxisID, ref nResult));
        }

        /// <summary>
        /// Setting Power on/off flag
        /// </summary>
        /// <param name="nSPLCAxisID">Axis ID</param>
        /// <param name="isServoOn">Servo on/off flag</param>
        /// <returns>
        /// Return True or False.
        /// </returns>
        public bool TuningSetWatchMode(int nSPLCAxisID, int isServoOn)
        {
            nSPLCAxisID++;
            // isServoOn is an int flag, not a bool, and it is forwarded to the kernel as given.
            return (Calleno.OpenCNC.CKrnlAPI.SPLCA_TuningSetWatchMode(nSPLCAxisID, isServoOn));
        }

    }
}
