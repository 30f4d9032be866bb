/*
 * Exposes the NC kernel to user-interface code through the static class Cnc, which holds one
 * instance of each nested zone class (global, system, registry, PLC, state, tool table and more)
 * and hands them out through read-only properties, while each zone's indexers and methods forward
 * to the native bridges CKrnlAPI, OcApi, OcUser and CBridgeAPI. Kernel notifications arrive as
 * window messages: when Cnc's static fields initialize, a CNCStartup instance advises the kernel
 * of a hidden message window, whose WndProc passes each raised event to RawCncEventHandler, which
 * fires the matching .NET event. Direct reads query the kernel on every call, while the Polling
 * methods read values from the bridge's device buffer and substitute a default when none is held.
 * A few values are cached after the first successful read, and the checked-register list is
 * filtered and kept here before being handed to the kernel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using Calleno.OpenCNC.BridgeAPI; // For load build-in function

// Direct and Propose of this API:
// For Calleno CNC application, will UI programing to use.
namespace Calleno.OpenCNC
{
    // The FrontEnd API class NOT for public
    // This public allow the application using
    // the CNC variables and function.

    /////////////////////////////////////////////////////////////////////////////
    // Direct:
    //      This is a model class to data exchange between Calleno NC-Kernel
    //      and User Interface code.
    // Propose:
    //      He shall handle all NC-Kernel serivces. Variables exchange, Java Events
    //      firing, etc..
    //
    //
    public class Cnc
    {

        // Registered variables
        private static TGlobalVariableZone m_GlobalVariable = new TGlobalVariableZone();
        private static TDebugVariableZone m_DebugVariable = new TDebugVariableZone();
        private static TSystemVariableZone m_SystemVariable = new TSystemVariableZone();
        private static TCoordStateVariableZone m_CoordStateVariable = new TCoordStateVariableZone();
        private static TRegistryVariableZone m_RegistryVariable = new TRegistryVariableZone();
        private static TSystemParameterZone m_SystemParameter = new TSystemParameterZone();
        private static TWorkpieceFrameZone m_WorkpieceFrame = new TWorkpieceFrameZone();
        private static TCncAlarmZone m_CncAlarm = new TCncAlarmZone();
        private static TStateZone m_State = new TStateZone();
        private static TUseTimeZone m_UseTime = new TUseTimeZone();
        private static TOptionProtectZone m_OptionProtect = new TOptionProtectZone();
        private static THardwareZone m_Hardware = new THardwareZone();
        private static TFirmwareZone m_Firmware = new TFirmwareZone();
        private static TPLCZone m_PLC = new TPLCZone();
        private static TToolTableZone m_ToolTable = new TToolTableZone();
        /// <summary>
        /// Creating this during static initialization of Cnc registers the message window with the
        /// kernel; without it none of the events below would ever be raised. The field itself is
        /// not read anywhere else in the class.
        /// </summary>
        private static CNCStartup m_Startup = new CNCStartup();
        private static TPrecisionRecordZone m_PrecisionRecord = new TPrecisionRecordZone();
        /// <summary>
        /// Stays null until Version is first read and returns something non-null; from then on it
        /// holds the kernel's answer for the life of the process.
        /// </summary>
        private static TVersionInfo[] m_Version = null;

        private static TServoNetZone m_ServoNet = new TServoNetZone();

        private static TDNCZone m_DNC = new TDNCZone();

        private static TSWP m_SWP = new TSWP();

        private static TAxisVariableZone m_AxisVariable = new TAxisVariableZone();

        /// <summary>
        /// These three string fields only mirror the last value read or written through their
        /// properties; each getter refreshes them from the registry, so they are not the source of
        /// truth.
        /// </summary>
        private static string m_EditProgram;
        private static string m_NcSubDirEditName;
        private static string m_NcSubDirProgName;

        /// <summary>
        /// Number of leading entries of m_CheckedRegister that hold valid register numbers; the
        /// array itself may be longer, because SetCheckRegister sizes it before filtering.
        /// </summary>
        private static int m_CheckedRegisterSize = 0;
        private static int[] m_CheckedRegister = null;
        /// <summary>
        /// Bit position that an event-trigger notification must carry in its parameter mask for
        /// OnEventTriggerHappen to be raised; with the value 0 the mask tested is 1.
        /// </summary>
        private static int m_nCurDeviceId = 0;

        ///////////////////////////////////////////////////////////////////////

        private const int NCEVENT_OnAlarmChanged = 1;
        /// <summary>
        /// Each event code is a distinct single bit and arrives as the message WParam;
        /// RawCncEventHandler compares for equality, so a value with two bits set matches no case
        /// and raises nothing.
        /// </summary>
        private const int NCEVENT_OnParamChanged = 2;
        private const int NCEVENT_OnCncShutdown = 4;
        private const int NCEVENT_OnResetHappen = 8;
        private const int NCEVENT_OnCncModeChanged = 16;
        private const int NCEVENT_OnCncStatusChanged = 32;
        private const int NCEVENT_OnCheckedRegisterValueChanged = 64;
        private const int NCEVENT_OnEventTrgHappen = 128;
        private const int NCEVENT_OnSriEventHappen = 256;
        private const int NCEVENT_OnAbsCoordChanged = 512;
        private const int NCEVENT_SvoPowerOff = 1024;
        private const int NCEVENT_OnUseTimeSetStateChanged = 4096;

        // The AlarmChanged event can be registered by user
        // to observe whether the Alarm State changed
        public static event EventHandler OnAlarmChanged;
        // The OnParamChanged event event can be registered by user
        // to observe whether the OnParamChanged State changed
        public static event EventHandler OnParamChanged;
        // The OnCncShutdown event event can be registered by user
        // to observe whether the OnCncShutdown State changed
        public static event EventHandler OnCncShutdown;
        // The OnResetHappen event event can be registered by user
        // to observe whether a reset happened
        public static event EventHandler OnResetHappen;
        // The OnCncModeChanged event event can be registered by user
        // to observe whether the OnCncModeChanged State changed
        public static event EventHandler OnCncModeChanged;
        // The OnCncStatusChanged event event can be registered by user
        // to observe whether the OnCncStatusChanged State changed
        public static event EventHandler OnCncStatusChanged;
        /// <summary>
        /// Raised for the use-time set-state notification code and receives the raw notification
        /// parameter instead of EventArgs.
        /// </summary>
        public static event RequestAcceptRemoteUnlockStateEventHandler OnRequestAcceptRemoteUnlockStateChanged;
        //Event Trigger
        public static event EventHandler OnEventTriggerHappen;
        /// <summary>
        /// Receives the notification parameter unchanged as its only argument, with no sender.
        /// </summary>
        public static event SriEventHandler OnSriEventHappen;
        // The OnCheckedRegisterValueChanged event can be registered by user
        // to track whether the CheckRegister value changed
        public static event CheckedRegisterEventHandler OnCheckedRegisterValueChanged;
        // The OnAbsCoordChanged event can be registered by user
        // to observe whether the Absolute Coordinate State changed
        public static event EventHandler OnAbsCoordChanged;
        /// <summary>
        ///     This event can be registed to observe 
        ///     whether Servo Power Off happened
        /// </summary>
        public static event EventHandler SvoPowerOff;


        //on low level we can linked to that event or not
        //we use if this source event or not by checking if the link value is NULL
        //that is rawEventSourceLink

        //casting to 
        //raw to cncEvent
        public static void RawCncEventHandler(IntPtr objLink,
                                              int EventID,
                                              int dwParam)
        {
            // Dispatches one kernel notification: EventID selects the .NET event and dwParam
            // carries its payload, while objLink is not consulted. Each event is raised only when
            // it has subscribers, with a null sender and EventArgs.Empty for the plain
            // EventHandler events; codes not listed fall through the switch silently. When called
            // from the message listener, handlers run on the thread that owns its window.
            switch (EventID)
            {
                case NCEVENT_OnAlarmChanged:
                    if (OnAlarmChanged != null)
                        OnAlarmChanged(null, System.EventArgs.Empty);
                    break;

                case NCEVENT_OnParamChanged:
                    if (OnParamChanged != null)
                        OnParamChanged(null, System.EventArgs.Empty);
                    break;

                case NCEVENT_OnCncShutdown:
                    if (OnCncShutdown != null)
                        OnCncShutdown(null, System.EventArgs.Empty);
                    break;

                case NCEVENT_OnResetHappen:
                    if (OnResetHappen != null)
                        OnResetHappen(null, System.EventArgs.Empty);
                    break;

                case NCEVENT_OnCncModeChanged:
                    if (OnCncModeChanged != null)
                        OnCncModeChanged(null, System.EventArgs.Empty);
                    break;

                case NCEVENT_OnCncStatusChanged:
                    if (OnCncStatusChanged != null)
                        OnCncStatusChanged(null, System.EventArgs.Empty);
                    break;

                case NCEVENT_OnCheckedRegisterValueChanged:
                    // dwParam is handed to RegisterValueChangeArgs as is; the handler gets no
                    // sender argument.
                    if (OnCheckedRegisterValueChanged != null)
                        OnCheckedRegisterValueChanged(new RegisterValueChangeArgs(dwParam));
                    break;

                case NCEVENT_OnEventTrgHappen:
                    // dwParam is treated as a device mask: Math.Pow turns m_nCurDeviceId into its
                    // bit, so id 0 tests bit 0 (mask 1) and id 3 tests mask 8. A trigger whose
                    // mask lacks that bit is dropped even when handlers are attached.
                    if (((int)Math.Pow(2, m_nCurDeviceId) & dwParam) != 0 &&
                        OnEventTriggerHappen != null)
                        OnEventTriggerHappen(null, System.EventArgs.Empty);
                    break;

                case NCEVENT_OnSriEventHappen:
                    if (OnSriEventHappen != null)
                        OnSriEventHappen(dwParam);
                    break;

                case NCEVENT_OnAbsCoordChanged:
                    if (OnAbsCoordChanged != null)
                        OnAbsCoordChanged(null, System.EventArgs.Empty);
                    break;

                case NCEVENT_SvoPowerOff:
                    if (SvoPowerOff != null)
                        SvoPowerOff(null, System.EventArgs.Empty);
                    break;

                case NCEVENT_OnUseTimeSetStateChanged:
                    // The use-time set-state code is surfaced through the remote-unlock event,
                    // passing dwParam straight through.
                    if (OnRequestAcceptRemoteUnlockStateChanged != null)
                        OnRequestAcceptRemoteUnlockStateChanged(dwParam);
                    break;
            }
        }

        /// <summary>
        /// Every zone accessor returns the same shared instance created with the class, so state
        /// kept inside a zone, such as TPLCZone's force-IO flag, is shared by all callers.
        /// </summary>
        public static TGlobalVariableZone GlobalVar { get { return m_GlobalVariable; } }

        public static TDebugVariableZone DebugVar { get { return m_DebugVariable; } }

        public static TSystemVariableZone SystemVar { get { return m_SystemVariable; } }

        public static TCoordStateVariableZone CoordStateVar { get { return m_CoordStateVariable; } }

        public static TRegistryVariableZone RegistryVar { get { return m_RegistryVariable; } }

        public static TSystemParameterZone Param { get { return m_SystemParameter; } }

        public static TWorkpieceFrameZone WorkpieceFrame { get { return m_WorkpieceFrame; } }

        public static TPrecisionRecordZone PrecisionRecord { get { return m_PrecisionRecord; } }

        public static TCncAlarmZone Alarm { get { return m_CncAlarm; } }

        public static TStateZone State { get { return m_State; } }

        public static TUseTimeZone UseTime { get { return m_UseTime; } }

        public static TOptionProtectZone OptionProtect { get { return m_OptionProtect; } }

        public static THardwareZone Hardware { get { return m_Hardware; } }

        public static TFirmwareZone Firmware { get { return m_Firmware; } }

        /// <summary>
        /// Unlike its neighbours this property is an instance member, so it needs a Cnc object;
        /// both getter and setter work on coordinate system 1.
        /// </summary>
        public String MainProgram
        {
            get { return CKrnlAPI.MultiTCPNcGetMainProgramName(IntPtr.Zero, 1); }
            set
            {
                // Only the file name reaches the kernel: for "D:\NC\O1000" the last backslash is
                // at index 5 and Substring(6) yields "O1000"; with no separator LastIndexOfAny
                // gives -1 and the whole string is kept. A null value throws before any kernel
                // call.
                int nSeparator = value.LastIndexOfAny("\\/".ToCharArray());
                String fileName = value.Substring(nSeparator + 1);
                // Passes coordinate 1, sequence number 0 and line number 1, in the argument order
                // AssignMainProgram forwards; the kernel's result is discarded.
                CKrnlAPI.NcAssignMainProgram(IntPtr.Zero, fileName, 1, 0, 1);
            }
        }

        public static TSWP SWP { get { return m_SWP; } }

        public static TAxisVariableZone AxisVar { get { return m_AxisVariable; } }

        public static TPLCZone PLC { get { return m_PLC; } }

        public static TToolTableZone ToolTable { get { return m_ToolTable; } }

        public static String CryptologyKey
        {
            // Write-only: the key is handed to the kernel and not kept in this class.
            set { CKrnlAPI.NcSetCryptologyKey(value); }
        }

        public static TServoNetZone ServoNet { get { return m_ServoNet; } }

        public static String EditProgramName
        {
            get
            {
                // Registry string slot 4040 is the store; each read re-queries it, so a value
                // changed elsewhere is seen on the next get.
                m_EditProgram = RegistryVar.GetString(4040);
                return m_EditProgram;
            }
            set
            {
                m_EditProgram = value;
                RegistryVar.PutString(4040, value);
            }
        }

        public static String NcSubDirEditName
        {
            get
            {
                // Same pattern as EditProgramName, backed by registry string slot 4740.
                m_NcSubDirEditName = RegistryVar.GetString(4740);
                return m_NcSubDirEditName;
            }
            set
            {
                m_NcSubDirEditName = value;
                RegistryVar.PutString(4740, value);
            }
        }

        public static String NcSubDirProgName
        {
            get
            {
                // Same pattern again, backed by registry string slot 4770.
                m_NcSubDirProgName = RegistryVar.GetString(4770);
                return m_NcSubDirProgName;
            }
            set
            {
                m_NcSubDirProgName = value;
                RegistryVar.PutString(4770, value);
            }
        }

        /// <summary>
        /// Queried from the kernel on every read, not cached; SetCheckRegister may call it twice in
        /// one run.
        /// </summary>
        public static int CheckRegisterMaxCount { get { return CKrnlAPI.NcCheckRegisterMaxCount(); } }

        public static int[] CheckedRegister
        {
            get
            {
                // Returns null rather than an empty array when no registers are checked, otherwise
                // a fresh copy of just the valid entries, so callers cannot alter the stored list.
                // Example: after SetCheckRegister(new[] {7, 50000, 12}) this yields {7, 12}.
                if (m_CheckedRegisterSize == 0)
                    return null;
                int[] result = new int[m_CheckedRegisterSize];
                for (int i = 0; i < m_CheckedRegisterSize; i++)
                    result[i] = m_CheckedRegister[i];
                return result;
            }
        }

        public static TDNCZone DNC { get { return m_DNC; } }

        public static void NcStartControlSystem()
        {
            // Goes through OcApi rather than CKrnlAPI, as Restart does.
            OcApi.NcStartControlSystem();
        }

        public static void NcSetMachinePosition(int nAxisID, long nPosition)
        {
            CKrnlAPI.NcSetMachinePosition(nAxisID, nPosition);
        }

        /// <summary>
        /// Restarts through OcApi with one argument set when OcApiTCP reports TCP mode and another
        /// when it does not; strInfo receives the mode check's text and is not used here. A
        /// non-negative result means success, and any exception is swallowed and reported as false.
        /// </summary>
        public static bool Restart()
        {
            try
            {
                String strInfo = "";
                if (!OcApiTCP.IsTCPMode(ref strInfo))
                    return OcApi.NcRestartCNC(0, 5000, false, false) >= 0;
                return OcApi.NcRestartCNC(60000, 5000, true, false) >= 0;
            }
            catch
            {
                return false;
            }
        }

        public static void ResetCNC()
        {
            // Calls Reset with false, whereas TSWP.ResetCnc passes true.
            CKrnlAPI.Reset(false);
        }

        public static void ClearHistory()
        {
            CKrnlAPI.NcClearHistory();
        }

        public static void ClearHint()
        {
            CKrnlAPI.NcClearHint();
        }

        public static void ExecuteBlocks(String blocks)
        {
            CKrnlAPI.NcExecuteBlocks(blocks);
        }

        public static String ParseMacro(String source, int NShift)
        {
            // Returns the kernel's expansion of source; the fixed argument 20480 and NShift go to
            // the kernel unchanged.
            return CKrnlAPI.ParseMacro(source, 20480, NShift);
        }

        /// <summary>
        /// Reads and decodes a file through OcUser: the buffer is sized from the file's length on
        /// disk, nSize goes in as that length and Length receives whatever nSize holds after the
        /// call. The returned array keeps the on-disk size, so callers should use only the first
        /// Length bytes. A missing file makes FileInfo.Length throw before the decoder runs.
        /// </summary>
        public static byte[] DesFileToBuff(String FileName, String key, ref ulong Length)
        {
            // This second key comes from the kernel and is passed to the decoder alongside the
            // caller's key.
            String desKey = CKrnlAPI.GetDesKey(10);
            FileInfo fileInfo = new FileInfo(FileName);
            ulong nSize = (ulong)fileInfo.Length;
            byte[] buffer = new byte[nSize];
            OcUser.OCUser_DesFileToBuff(FileName, buffer, ref nSize, key, desKey);
            Length = nSize;
            return buffer;
        }

        public static void ExportParamToFile(String filename)
        {
            // The four export and import calls move parameters and the registry to and from files
            // entirely inside the kernel; no file handling happens in this class.
            CKrnlAPI.ParamExport(filename);
        }

        public static void ExportRegistryToFile(String filename)
        {
            CKrnlAPI.RegistryExport(filename);
        }

        public static void ImportParamFromFile(String filename)
        {
            CKrnlAPI.ParamImport(filename);
        }

        public static void ImportRegistryFromFile(String filename)
        {
            CKrnlAPI.RegistryImport(filename);
        }

        public static int GetFeedrateOverride()
        {
            // The three override getters return kernel values as is, with no scaling or clamping
            // here.
            return CKrnlAPI.GetFeedrateOverride();
        }

        public static int GetSpindleOverride(int nSpdID)
        {
            return CKrnlAPI.GetSpindleOverride(nSpdID);
        }

        public static int GetRapidTravelOverride()
        {
            return CKrnlAPI.GetRapidTravelOverride();
        }

        public static bool PutPartCountNumber(int nPartCountNum)
        {
            // Part-count setters return the kernel's success flag; the matching getters below
            // return the current counts directly.
            return CKrnlAPI.NcPutPartCountNumber(nPartCountNum);
        }

        public static bool PutRequiredPartCountNumber(int nRequiredPartCountNum)
        {
            return CKrnlAPI.NcPutRequiredPartCountNumber(nRequiredPartCountNum);
        }

        public static bool PutTotalPartCountNumber(int nTotalPartCountNum)
        {
            return CKrnlAPI.NcPutTotalPartCountNumber(nTotalPartCountNum);
        }

        public static int GetPartCountNumber()
        {
            return CKrnlAPI.NcGetPartCountNumber();
        }

        public static int GetRequiredPartCountNumber()
        {
            return CKrnlAPI.NcGetRequiredPartCountNumber();
        }

        public static int GetTotalPartCountNumber()
        {
            return CKrnlAPI.NcGetTotalPartCountNumber();
        }

        public static int GetLoaderAxesNumber()
        {
            // Uses the MultiTCP variant with a null link, as the other MultiTCP calls in this file
            // do.
            return CKrnlAPI.MultiTCPGetLoaderAxesNumber(IntPtr.Zero);
        }

        public static String LookupDirs(String key)
        {
            CKrnlAPI.NcGetEnvKeyName();
            StringBuilder dirs = new StringBuilder(256);
            // Resolves key through OcUser with a 256-character buffer and the kernel's environment
            // key name; any nonzero status returns null, while LookupMMIDirs below returns an
            // empty string on failure, so the two differ in how failure looks.
            int result = OcUser.NcGetDirs(key, dirs, dirs.Capacity, CKrnlAPI.NcGetEnvKeyName());
            if (result != 0)
                return null;
            return dirs.ToString();
        }

        public static String LookupMMIDirs(String key)
        {
            StringBuilder dirs = new StringBuilder(256);
            int result = OcUser.MMIGetDirs(key, dirs, dirs.Capacity);
            if (result != 0)
                return "";
            return dirs.ToString();
        }

        public static String LookupCncDirs(String key)
        {
            // LookupCncDirs, GetCncDirFiles and GetCncDirFilesInfo go straight to CKrnlAPI, which
            // takes a fixed first argument and returns the result itself.
            return CKrnlAPI.NcGetDirs(256, key);
        }

        public static String GetCncDirFiles(String dir)
        {
            return CKrnlAPI.NcGetDirFiles(256, dir);
        }

        public static TMyFileInfo[] GetCncDirFilesInfo(String dir)
        {
            return CKrnlAPI.NcGetDirFilesInfo(200, dir);
        }

        public static long GetCncFreeSpace()
        {
            return CKrnlAPI.NcGetFreeSpace();
        }

        public static long GetDiskFreeSpace(String diskPath)
        {
            return CKrnlAPI.GetDiskFreeSpace(diskPath);
        }

        public static String GetCncCurBlock()
        {
            StringBuilder programName = new StringBuilder(128);
            StringBuilder block = new StringBuilder(256);
            int nLineNo = 0;
            // The program name and line number are filled in by the call but only the block text
            // is returned; a nonzero status gives an empty string.
            int result = OcUser.MultiTCPGetCncCurBlock(IntPtr.Zero, programName, programName.Capacity,
                                                       ref nLineNo, block, block.Capacity);
            if (result != 0)
                return "";
            return block.ToString();
        }

        public static bool AssignMainProgram(int nCoordID, String ProgramName, int nSequenceNumber, int nLineNumber)
        {
            // Note the argument order: this wrapper takes the coordinate first, while the kernel
            // call takes the program name first.
            return CKrnlAPI.NcAssignMainProgram(IntPtr.Zero, ProgramName, nCoordID, nSequenceNumber, nLineNumber);
        }

        public static void PutBreakLineNo(int nCoordID, int nSeqNumber, int nLineNumber)
        {
            // Forwards through a null link; nothing is returned, so a rejected position is not
            // reported to the caller.
            CKrnlAPI.MultiTCPNcPutBreakPoint(IntPtr.Zero, nCoordID, nSeqNumber, nLineNumber);
        }

        public static String GetDeviceValueString(String szDeviceName, String szFormat)
        {
            StringBuilder value = new StringBuilder(1024);
            // The value is formatted by the device layer into a 1024-character buffer; the call's
            // status is not checked, and an untouched buffer gives an empty string.
            OcUser.CncDevice_GetString(szDeviceName, szFormat, value, value.Capacity);
            return value.ToString();
        }

        public static void PutDeviceValueString(String szDeviceName, String szFormat, String szNewValue)
        {
            OcUser.CncDevice_PutString(szDeviceName, szFormat, szNewValue);
        }

        public static void UpdatePreConfigName(String szFileName)
        {
            OcUser.JXMLPreConfig_UpdateFileName(szFileName);
        }

        public static bool GetOSInformation(out int MajorVersion, out int MinorVersion, out String OSName)
        {
            // Returns the kernel's success flag; the version numbers and name come back through
            // the out parameters.
            return CKrnlAPI.NcGetOSInfo(80, out MajorVersion, out MinorVersion, out OSName);
        }

        public static void RestorePrecisionParamDefault()
        {
            CKrnlAPI.NcRestorePrecisionParamDefault();
        }

        /// <summary>
        /// Rebuilds the checked-register list: the input is cut to CheckRegisterMaxCount entries,
        /// values outside 0..39999 are dropped, and the survivors are packed to the front in their
        /// original order before array and count go to the kernel. Example with a maximum of 4 and
        /// input {5, -1, 40000, 12, 9}: the cut keeps the first four, 5 and 12 survive, the array
        /// is {5, 12, 0, 0} with size 2, and 9 is never considered. A null input throws after the
        /// size has been reset to 0.
        /// </summary>
        public static void SetCheckRegister(int[] CheckRegister)
        {
            // Reset first so the count restarts from zero while filtering; the getter sees an
            // empty list until new entries are counted.
            m_CheckedRegisterSize = 0;
            int nCount = CheckRegister.Length;
            if (nCount > CheckRegisterMaxCount)
                nCount = CheckRegisterMaxCount;

            m_CheckedRegister = new int[nCount];
            for (int i = 0; i < nCount; i++)
            {
                if (CheckRegister[i] <= 39999 && CheckRegister[i] >= 0)
                {
                    m_CheckedRegister[m_CheckedRegisterSize] = CheckRegister[i];
                    m_CheckedRegisterSize++;
                }
            }
            // The kernel receives the whole array together with the count of valid entries at its
            // front.
            CKrnlAPI.NcSetCheckRegister(m_CheckedRegister, m_CheckedRegisterSize);
        }

        public static int GetAxisLoad(int nAxisID)
        {
            return CKrnlAPI.GetAxisLoad(nAxisID);
        }

        public static bool CalRobotConfigration(double[] Input, out double[] Output, int bIKMode, int nID, int nLength, out int AlarmID)
        {
            // Collapses the kernel's integer status to a bool: zero is success and anything else
            // gives false, with Output and AlarmID set by the kernel call.
            if (CKrnlAPI.CalRobotConfigration(Input, out Output, bIKMode, nID, nLength, out AlarmID) != 0)
                return false;
            return true;
        }

        public static bool GetSyncSpdPosData(int nGroupID, ref double StdAngleOffset, ref double CurAngleDiff)
        {
            return CKrnlAPI.NcGetSyncSpdPosData(IntPtr.Zero, nGroupID, ref StdAngleOffset, ref CurAngleDiff);
        }

        public static bool SetSyncSpdPosData(int nGroupID)
        {
            return CKrnlAPI.NcSetSyncSpdPosData(IntPtr.Zero, nGroupID);
        }

        public static bool ClearAccCycleTime()
        {
            return CKrnlAPI.NcClearAccCycleTime();
        }

        #region Axis Log Record API
        public static bool RecordModeStart()
        {
            return CKrnlAPI.NcRecordModeStart();
        }
        public static bool IsRecordModeEnabled()
        {
            return CKrnlAPI.NcIsRecordModeEnabled();
        }
        #endregion

        public static bool PutMakerConfigInfo(TMakerConfigInfo tTMakerConfigInfo)
        {
            return CKrnlAPI.NcPutMakerConfigInfo(tTMakerConfigInfo);
        }

        public static bool GetMakerConfigInfo(ref TMakerConfigInfo tTMakerConfigInfo)
        {
            return CKrnlAPI.NcGetMakerConfigInfo(ref tTMakerConfigInfo);
        }

        /// <summary>
        /// Reads and writes go straight to the kernel flag; nothing is cached here.
        /// </summary>
        public static bool bWorkRecordAccess
        {
            get { return CKrnlAPI.NcGetWorkRecordFlag(); }
            set { CKrnlAPI.NcPutWorkRecordFlag(value); }
        }

        public static bool IsCoordSysWritable(int nType, int nWorkpieceIndex)
        {
            return CKrnlAPI.NcCoordSystemIsWritable(nType, nWorkpieceIndex);
        }

        public static TVersionInfo[] Version
        {
            get
            {
                // Fetched once with the fixed argument 16 and then reused; a null answer is not
                // stored, so the kernel is asked again on the next read.
                if (m_Version == null)
                    m_Version = CKrnlAPI.NcGetVersionInfo(16);
                return m_Version;
            }
        }

        public static bool OPLogPost(TOPLog log)
        {
            // Packs the log entry into one 32-bit word with ID in the high half and Data in the
            // low half: ID 50 with Data 0x0305 becomes 0x00320305. The overload below does the
            // same from separate values.
            return CKrnlAPI.OPLogPost(((uint)log.ID << 16) | log.Data);
        }

        public static bool OPLogPost(ushort eventID, ushort data)
        {
            return CKrnlAPI.OPLogPost(((uint)eventID << 16) | data);
        }

        public static bool OPLogFlush()
        {
            return CKrnlAPI.OPLogFlush();
        }

        public static int Listener_Init(int nBufferSize)
        {
            // The returned id is what Listener_Register, Listener_DumpRecords,
            // Listener_DumpRawData, Listener_isAlive and Listener_Deinit take as nUserID.
            return CKrnlAPI.Listener_Init(nBufferSize);
        }

        public static void Listener_Deinit(int nUserID)
        {
            CKrnlAPI.Listener_Deinit(nUserID);
        }

        public static void Listener_Register(int nUserID, CEvt evt, uint nCatchID, ushort nCatchArg)
        {
            // Spreads the CEvt fields into the kernel call in the order event, start and end, each
            // as an ID and argument pair, followed by the catch ID and argument;
            // Listener_Unregister passes the same set.
            CKrnlAPI.RegisterOscEvent(nUserID, evt.nEvtID, evt.nEvtArg, evt.nStartID, evt.nStartArg,
                                      evt.nEndID, evt.nEndArg, nCatchID, nCatchArg);
        }

        public static void Listener_Unregister(int nUserID, CEvt evt, uint nCatchID, ushort nCatchArg)
        {
            CKrnlAPI.UnRegisterOscEvent(nUserID, evt.nEvtID, evt.nEvtArg, evt.nStartID, evt.nStartArg,
                                        evt.nEndID, evt.nEndArg, nCatchID, nCatchArg);
        }

        public static int Listener_DumpRecords(int nUserID, ref List<EventTriggerStruct.DataRecord> tList)
        {
            // tList is passed by ref so the kernel wrapper can fill or replace it; the return
            // value comes from the kernel unchanged.
            return CKrnlAPI.Listener_DumpRecords(nUserID, ref tList);
        }

        public static bool Listener_DumpRawData(int nUserID, int nMaxReadBytes, out byte[] bData)
        {
            return CKrnlAPI.Listener_DumpRawData(nUserID, nMaxReadBytes, out bData);
        }

        public static void Listener_isAlive(int nUserID)
        {
            CKrnlAPI.OscilloscopeAlive(nUserID);
        }

        public static void RegisterDeviceBuffer(IntPtr IdKey, List<CncDeviceObject> DevObjList)
        {
            // Registers the device objects with the bridge under IdKey; the Polling methods in the
            // zones below read through CBridgeAPI.FetchValueFromDeviceBuffer.
            CBridgeAPI.RegisterDipoleDevices(IdKey, DevObjList);
        }

        public static void UnRegisterDeviceBuffer(IntPtr hWnd)
        {
            CBridgeAPI.UnRegisterDipoleDevices(hWnd);
        }

        public static bool SetSpdPosingHomeOffset(int nSpdID, int nPosition)
        {
            return CKrnlAPI.Adjust_SetSpdPosingHomeOffset(nSpdID, nPosition);
        }

        public static int GetSpdPosingHomeOffset(int nSpdID)
        {
            return CKrnlAPI.Adjust_GetSpdPosingHomeOffset(nSpdID);
        }

        public static bool SaveSpdPosingHomeOffset(int nSpdID)
        {
            return CKrnlAPI.Adjust_SaveSpdPosingHomeOffset(nSpdID);
        }

        public static int GetSpdEncFeedbackPos(int nSpdID)
        {
            return CKrnlAPI.Adjust_GetSpdEncFeedbackPos(nSpdID);
        }

        public static bool IOMap_GetHint(ref int nHintID)
        {
            return CKrnlAPI.IOMap_GetHint(ref nHintID);
        }

        public static bool IOMap_GetTableLength(ref int nLength_I, ref int nLength_O, ref bool bFileGood)
        {
            return CKrnlAPI.IOMap_GetTableLength(ref nLength_I, ref nLength_O, ref bFileGood);
        }

        public static bool IOMap_LoadTable(int nLength_I, int nLength_O, ref TMapTable[] MapTable_I, ref TMapTable[] MapTable_O)
        {
            return CKrnlAPI.IOMap_LoadTable(nLength_I, nLength_O, ref MapTable_I, ref MapTable_O);
        }

        public static bool IOMap_RestoreDefaultTable(ref int nMsgID)
        {
            return CKrnlAPI.IOMap_RestoreDefaultTable(ref nMsgID);
        }

        public static bool IOMap_SaveTable(int nLength_I, int nLength_O, TMapTable[] MapTable_I, TMapTable[] MapTable_O,
                                           ref bool bSaveSuccess, ref int nMsgID, ref String szErr)
        {
            return CKrnlAPI.IOMap_SaveTable(nLength_I, nLength_O, MapTable_I, MapTable_O,
                                            ref bSaveSuccess, ref nMsgID, ref szErr);
        }

        /// <summary>
        /// Ties the kernel's event delivery to this process: its constructor advises the kernel of
        /// the message window's handle and stores the returned cookie, and its finalizer withdraws
        /// the advice when a cookie was obtained. The nested MessageListener turns each posted
        /// OCM_RAISEEVENT message into a call on Cnc.RawCncEventHandler.
        /// </summary>
        private class CNCStartup
        {
            /// <summary>
            /// Stays 0 until NcAdvise fills it; the finalizer treats 0 as nothing to undo.
            /// </summary>
            private int m_Cookie;

            #region User Message
            // For listening User message from TANetlib to use
            public class MessageListener : MessageWindow
            {
                // WM_USER Message definition
                private const int WM_USER = 0x0400;
                /// <summary>
                /// The raise-event message is the first application-defined message value, WM_USER
                /// itself (0x0400).
                /// </summary>
                private const int OCM_FIRST = WM_USER;
                private const int OCM_RAISEEVENT = OCM_FIRST;

                protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
                {
                    // Check window message
                    if (msg.Msg == OCM_RAISEEVENT)
                    {
                        // WParam carries the event code and LParam its parameter, and the link
                        // argument is IntPtr.Zero. Other messages pass through untouched, and
                        // base.WndProc runs in every case.
                        Cnc.RawCncEventHandler(IntPtr.Zero, (int)msg.WParam, (int)msg.LParam);
                    }
                    // WndProc process message default
                    base.WndProc(ref msg);
                }
            }
            // Instance a Message listener into CNC Model
            private static MessageListener m_Listener = new MessageListener();
            #endregion

            public CNCStartup()
            {
                // The static listener is created when CNCStartup's static fields initialize, which
                // happens before this constructor runs, so its Hwnd is available here.
                OcApi.NcAdvise((IntPtr)1, m_Listener.Hwnd, ref m_Cookie);
            }
            ~CNCStartup()
            {
                // Runs only when the garbage collector finalizes this instance, which for the
                // static m_Startup field is late in the process's life.
                if (m_Cookie != 0)
                    OcApi.NcUnadvise(m_Cookie);
            }
        }

        /// <summary>
        /// Global variables: numbered values are read and written through the indexer as boxed
        /// objects, strings live in pool 1 of the OcApi string store, and Polling reads the
        /// bridge's buffered copy.
        /// </summary>
        public class TGlobalVariableZone
        {
            internal TGlobalVariableZone() { }

            public int Length { get { return CKrnlAPI.NcGlobalGetCapacity(); } }

            // From GET, the host is a private pool has been null-terminated
            public String GetString(int nNo)
            {
                // Pool selector 1 picks the global-variable strings; TRegistryVariableZone uses 0
                // and TPlcRRegisterZone uses 2 with the same three methods.
                return OcApi.CncLoadStringExt(
                    1,
                    nNo, false);    // inhibit SHM
            }

            // To PUT, the host is a link-list pool has been null-terminated
            public void PutString(int nNo, String newVal)
            {
                OcApi.CncSaveStringExt(
                    1,
                    nNo, newVal);
            }

            // From GET, the host is a SHARED pool has been null-terminated
            public String PollingString(int nNo)
            {
                return OcApi.CncLoadStringExt(
                    1,
                    nNo, true);     // allow SHM
            }

            private Object GetValue(int nNo)
            {
                // GetValue and PutValue are private; outside code reaches them only through the
                // indexer.
                return CKrnlAPI.NcGlobalGetValue(nNo);
            }

            private void PutValue(int nNo, object newVal)
            {
                CKrnlAPI.NcGlobalPutValue(nNo, newVal);
            }

            public Object[] Dump(int nFirst, int nLengthToRead)
            {
                // Reads nLengthToRead values starting at nFirst in one kernel call, each boxed as
                // an object.
                return CKrnlAPI.NcGlobalDump(nFirst, nLengthToRead);
            }

            public Object this[int index]
            {
                get { return GetValue(index); }
                set { PutValue(index, value); }
            }

            public Object Polling(int nNo)
            {
                // A null from the buffer is replaced by default(Vacant), the same empty marker the
                // other object-valued Polling and indexer methods in this file return.
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.GLOBAL_VARIABLE, nNo);
                if (value == null)
                    return default(Vacant);
                else
                    return value;
            }
        }

        /// <summary>
        /// System variables are addressed by an ID plus an index; the indexer and Dump use the
        /// kernel's coordinate-variable calls, while Polling reads the buffer.
        /// </summary>
        public class TSystemVariableZone
        {
            internal TSystemVariableZone() { }
            public Object[] Dump(int ID, int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.NcCoordVarDump(ID, nFirst, nLengthToRead);
            }

            public Object Polling(int nID, int nIndex)
            {
                // Argument order differs from the indexer: the buffer call takes nIndex first and
                // nID second.
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.SYSTEM_VARIABLE, nIndex, nID);
                if (value == null)
                    return default(Vacant);
                else
                    return value;
            }

            public Object this[int ID, int index]
            {
                get { return CKrnlAPI.NcCoordVarGetValue(ID, index); }
                set { CKrnlAPI.NcCoordVarPutValue(ID, index, value); }
            }
        }

        /// <summary>
        /// Read-only: coordinate state has no setter, and both Polling and the indexer turn a null
        /// result into default(Vacant).
        /// </summary>
        public class TCoordStateVariableZone
        {
            internal TCoordStateVariableZone() { }
            public Object Polling(int nID, int nIndex)
            {
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.COORD_VARIABLE, nIndex, nID);
                if (value == null)
                    return default(Vacant);
                else
                    return value;
            }

            public Object this[int ID, int index]
            {
                get
                {
                    Object value = CKrnlAPI.NcCoordStateGetValue(ID, index);
                    if (value == null)
                        return default(Vacant);
                    else
                        return value;
                }
            }
        }

        /// <summary>
        /// Registry variables hold ints through the indexer and strings in pool 0;
        /// Cnc.EditProgramName and the two sub-directory properties keep their text here.
        /// </summary>
        public class TRegistryVariableZone
        {
            internal TRegistryVariableZone() { }

            // From GET, the host is a private pool has been null-terminated
            public String GetString(int nNo)
            {
                return OcApi.CncLoadStringExt(
                    0,
                    nNo, false);    // inhibit SHM
            }

            // To PUT, the host is a link-list pool has been null-terminated
            public void PutString(int nNo, String newVal)
            {
                OcApi.CncSaveStringExt(
                    0,
                    nNo, newVal);
            }

            // From GET, the host is a SHARED pool has been null-terminated
            public String PollingString(int nNo)
            {
                return OcApi.CncLoadStringExt(
                    0,
                    nNo, true);     // allow SHM
            }

            public int RegistryVersion { get { return CKrnlAPI.RegistryGetVersion(); } }

            public int this[int index]
            {
                get { return CKrnlAPI.RegistryGetValue(index); }
                set { CKrnlAPI.RegistryPutValue(index, value); }
            }

            public int Polling(int nIndex)
            {
                // Unlike the object-valued zones, this int Polling returns 0 for a missing
                // buffered value, so that case cannot be told apart from a stored zero; a buffered
                // value that cannot convert makes Convert.ToInt32 throw.
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.L_REGISTER, nIndex);
                if (value == null)
                    return 0;
                else
                    return Convert.ToInt32(value);
            }
        }

        [Serializable]
        public class TDebugVariableZone
        {

            internal TDebugVariableZone() { }
            public int Length { get { return CKrnlAPI.NcDebugGetCapacity(); } }

            public int[] Dump(int nFirst, int nLengthToRead)
            {
                int[] arrData = CKrnlAPI.NcDebugDump(nFirst, nLengthToRead);

                return arrData;
            }
        }

        public class TSystemParameterZone
        {
            internal TSystemParameterZone() { }

            public TParamSpec[] GetSchema()
            {
                // Returns ParamDump's array of parameter specifications as the kernel builds it.
                return CKrnlAPI.ParamDump();
            }


            public int this[int index]
            {
                get
                {
                    // value starts at 0 and is filled through ParamGetValue's ref argument; the
                    // call's own result is not used, so an index the kernel leaves untouched reads
                    // as 0.
                    int value = 0;
                    CKrnlAPI.ParamGetValue(index, ref value);
                    return value;
                }
                set { CKrnlAPI.ParamPutValue(index, value); }
            }

            public int Polling(int nIndex)
            {
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.PARAM, nIndex);
                if (value == null)
                    return 0;
                else
                    return Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Axis data addressed by axis ID: the indexer gives raw state values with null turned into
        /// default(Vacant), and the named methods each fetch one per-axis quantity from the kernel.
        /// </summary>
        public class TAxisVariableZone
        {
            internal TAxisVariableZone() { }

            public Object this[int nAxisID, int nIndex]
            {
                get
                {
                    Object value = CKrnlAPI.NcAxisStateGetValue(nAxisID, nIndex);
                    if (value == null)
                        return default(Vacant);
                    else
                        return value;
                }
            }

            // @brief This function allows the user to capture 
            // search origin status
            // @param nAxisID Axis ID
            // @return Axis search origin status
            public int SearchOriginStatus(int nAxisID)
            {
                return CKrnlAPI.GetSearchOriginStatus(nAxisID);
            }

            public double PitchCompSpace(int nAxisID)
            {
                return CKrnlAPI.GetPitchCompSpace(nAxisID);
            }

            public long PitchCompHomeIndex(int nAxisID)
            {
                return CKrnlAPI.GetPitchCompHomeIndex(nAxisID);
            }

            #region TFF
            #region TFF Friction
            #region TFF Fric Comp DB

            /// <summary>
            /// Each friction and drive query below returns the kernel's value for one axis as is,
            /// without caching.
            /// </summary>
            public int FricCompMethod(int nAxisID)
            {
                return CKrnlAPI.GetFricCompMethod(nAxisID);
            }

            public int IsDrvSupportTFF(int nAxisID)
            {
                return CKrnlAPI.IsDrvSupportTFF(nAxisID);
            }

            public bool TFFGlitchCompLStatus(int nAxisID)
            {
                return CKrnlAPI.TFFGlitchCompLStatus(nAxisID);
            }

            public double MotorInerita(int nAxisID)
            {
                return CKrnlAPI.GetMotorInerita(nAxisID);
            }

            public double RatedTorque(int nAxisID)
            {
                return CKrnlAPI.GetRatedTorque(nAxisID);
            }

            #endregion

            #region New Feature

            public double StaticFricPos(int nAxisID)
            {
                return CKrnlAPI.GetStaticFricPos(nAxisID);
            }

            public double StaticFricNeg(int nAxisID)
            {
                return CKrnlAPI.GetStaticFricNeg(nAxisID);
            }

            #endregion
            #endregion
            #endregion
        }

        public class TWorkpieceFrameZone
        {
            internal TWorkpieceFrameZone() { }

            public TWorkpieceFrame this[int nNo]
            {
                get
                {
                    // Index 0 selects the external workpiece zero and any other number a numbered
                    // workpiece zero; the setter uses the same split, so writes to 0 never reach
                    // NcPutWorkpieceZero.
                    if (nNo == 0)
                        return CKrnlAPI.NcGetExternWorkpieceZero();
                    else
                        return CKrnlAPI.NcGetWorkpieceZero(nNo);
                }
                set
                {
                    if (nNo == 0)
                        CKrnlAPI.NcPutExternWorkpieceZero(value);
                    else
                        CKrnlAPI.NcPutWorkpieceZero(nNo, value);
                }
            }
        }

        public class TPrecisionRecordZone
        {
            internal TPrecisionRecordZone() { }

            public TPrecisionRecord this[int nNo]
            {
                get
                {
                    return CKrnlAPI.NcGetPrecisionParameter(nNo);
                }
                set
                {
                    CKrnlAPI.NcPutPrecisionParameter(nNo, value);
                }
            }
        }

        /// <summary>
        /// Groups the PLC sub-zones, one instance each created with this zone, and adds force-IO
        /// control, hold-bit release and ladder reload.
        /// </summary>
        [Serializable]
        public class TPLCZone
        {
            // Add flag to mark if the forceIO is enable or not
            private bool m_bForceIOEnable;

            private TPlcIBitZone m_PlcIBit = new TPlcIBitZone();
            private TPlcOBitZone m_PlcOBit = new TPlcOBitZone();
            private TPlcCBitZone m_PlcCBit = new TPlcCBitZone();
            private TPlcSBitZone m_PlcSBit = new TPlcSBitZone();
            private TPlcABitZone m_PlcABit = new TPlcABitZone();
            private TPlcRRegisterZone m_PlcRRegister = new TPlcRRegisterZone();
            private TPlcTimerZone m_PlcTimer = new TPlcTimerZone();
            private TPlcCounterZone m_PlcCounter = new TPlcCounterZone();

            internal TPLCZone() { }

            public TPlcIBitZone IBit { get { return m_PlcIBit; } }

            public TPlcOBitZone OBit { get { return m_PlcOBit; } }

            public TPlcCBitZone CBit { get { return m_PlcCBit; } }

            public TPlcSBitZone SBit { get { return m_PlcSBit; } }

            public TPlcABitZone ABit { get { return m_PlcABit; } }

            public TPlcRRegisterZone RRegister { get { return m_PlcRRegister; } }

            public TPlcTimerZone Timer { get { return m_PlcTimer; } }

            public TPlcCounterZone Counter { get { return m_PlcCounter; } }

            /// <summary>
            /// The getter returns the last value the kernel accepted; it starts false whatever the
            /// kernel's state, and a refused request leaves it unchanged.
            /// </summary>
            public bool bForceIOEnable
            {
                get { return m_bForceIOEnable; }
                set
                {
                    if (CKrnlAPI.PlcSetForceIOEnable(value))
                        m_bForceIOEnable = value;
                }
            }

            public bool ReleaseHoldBits()
            {
                return CKrnlAPI.PlcHoldBitReset();
            }

            public TReloadStatus Reload()
            {
                //Reload to load current variables' PLC ladder program into memory, and clear current Timer or Counter's remaining time or value.
                return CKrnlAPI.ReloadPLC(IntPtr.Zero);
            }
        }




        /// <summary>
        /// Input bits can be written plainly through the indexer and Put, or through Force and
        /// ForceArray with a hold flag; held bits are read back with GetHoldArray and released one
        /// at a time with ReleaseHold.
        /// </summary>
        [Serializable]
        public class TPlcIBitZone
        {
            internal TPlcIBitZone() { }
            /// <summary>
            /// Length is the IBits field of the capacity structure, fetched from the kernel on each
            /// read; every PLC sub-zone reads its own field the same way.
            /// </summary>
            public int Length { get { return CKrnlAPI.LgcGetCapacity().IBits; } }

            /// <summary>   Executes the dump action.    </summary>
            /// <param name="nFirst">       The first.      </param>
            /// <param name="nLengthToRead">  Length to read.    </param>
            /// <returns>   An array of I bits.    </returns>
            public byte[] Dump(int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.LgcDumpIBits(nFirst, nLengthToRead);
            }

            /// <summary>   Executes the put action.     </summary>
            /// <param name="nFirst">   The first.          </param>
            /// <param name="nLengthToRead">  Length to write.    </param>
            /// <param name="IBits"> The plc i bits.      </param>
            public void Put(int nFirst, int nLengthToRead, byte[] IBits)
            {
                CKrnlAPI.LgcPutIBits(nFirst, nLengthToRead, IBits);
            }

            public bool Force(int nNo, byte value, bool bHold)
            {
                return CKrnlAPI.PlcForceIBit(nNo, value, bHold);
            }

            public bool ForceArray(int nFirst, int nLengthToPut,
                                    byte[] values, bool bHold)
            {
                return CKrnlAPI.PlcForceIBitArray(nFirst, nLengthToPut, values, bHold);
            }

            public int[] GetHoldArray(int nLengthToRead)
            {
                return CKrnlAPI.PlcGetHoldIBit(nLengthToRead);
            }

            public bool ReleaseHold(int nNo)
            {
                return CKrnlAPI.PlcReleaseHoldIBit(nNo);
            }

            public byte this[int index]
            {
                get { return CKrnlAPI.LgcGetIBit(index); }
                set { CKrnlAPI.LgcPutIBit(index, value); }
            }
            /// <summary>   Polling a value.                </summary>
            /// <param name="nIndex">   Zero-based index.   </param>
            /// <returns>   An object.                      </returns>
            public byte Polling(int nIndex)
            {
                // The buffered value is converted with Convert.ToByte; a missing value reads as 0,
                // the same as a cleared bit.
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.I_BIT, nIndex);
                if (value == null)
                    return 0;
                else return Convert.ToByte(value);
            }


        }
        /// <summary>   A CNC plc o bit zone.    </summary>
        [Serializable]
        public class TPlcOBitZone
        {
            /// <summary>
            /// Output bits have no plain setter: the only writes are Force and ForceArray, and the
            /// indexer is read-only.
            /// </summary>
            internal TPlcOBitZone() { }
            public int Length { get { return CKrnlAPI.LgcGetCapacity().OBits; } }

            /// <summary>   Executes the dump action.    </summary>
            /// <param name="nFirst">       The first.      </param>
            /// <param name="nLengthToRead">  Length to read.    </param>
            /// <returns>   An array of O bits.    </returns>
            public byte[] Dump(int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.LgcDumpOBits(nFirst, nLengthToRead);
            }

            public bool Force(int nNo, byte value, bool bHold)
            {
                return CKrnlAPI.PlcForceOBit(nNo, value, bHold);
            }

            public bool ForceArray(int nFirst, int nLengthToPut,
                                    byte[] values, bool bHold)
            {
                return CKrnlAPI.PlcForceOBitArray(nFirst, nLengthToPut, values, bHold);
            }

            public int[] GetHoldArray(int nLengthToRead)
            {
                return CKrnlAPI.PlcGetHoldOBit(nLengthToRead);
            }

            public bool ReleaseHold(int nNo)
            {
                return CKrnlAPI.PlcReleaseHoldOBit(nNo);
            }

            public byte this[int index]
            {
                get { return CKrnlAPI.LgcGetOBit(index); }
            }
            /// <summary>   Polling a value.                </summary>
            /// <param name="nIndex">   Zero-based index.   </param>
            /// <returns>   An object.                      </returns>
            public byte Polling(int nIndex)
            {
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.O_BIT, nIndex);
                if (value == null)
                    return 0;
                else return Convert.ToByte(value);
            }
        }
        /// <summary>   A CNC plc c bit zone.    </summary>
        [Serializable]
        public class TPlcCBitZone
        {
            /// <summary>
            /// C bits are writable one at a time through the indexer but have no force or hold
            /// methods.
            /// </summary>
            internal TPlcCBitZone() { }
            public int Length { get { return CKrnlAPI.LgcGetCapacity().CBits; } }

            /// <summary>   Executes the dump action.    </summary>
            /// <param name="nFirst">       The first.      </param>
            /// <param name="nLengthToRead">  Length to read.    </param>
            /// <returns>   An array of C bits.    </returns>
            public byte[] Dump(int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.LgcDumpCBits(nFirst, nLengthToRead);
            }

            public byte this[int index]
            {
                get { return CKrnlAPI.LgcGetCBit(index); }
                set { CKrnlAPI.LgcPutCBit(index, value); }
            }

            /// <summary>   Polling a value.                </summary>
            /// <param name="nIndex">   Zero-based index.   </param>
            /// <returns>   An object.                      </returns>
            public byte Polling(int nIndex)
            {
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.C_BIT, nIndex);
                if (value == null)
                    return 0;
                else return Convert.ToByte(value);
            }
        }
        /// <summary>   A CNC plc s bit zone.    </summary>
        [Serializable]
        public class TPlcSBitZone
        {
            /// <summary>
            /// Same shape as TPlcCBitZone, applied to S bits.
            /// </summary>
            internal TPlcSBitZone() { }
            public int Length { get { return CKrnlAPI.LgcGetCapacity().SBits; } }

            /// <summary>   Executes the dump action.    </summary>
            /// <param name="nFirst">       The first.      </param>
            /// <param name="nLengthToRead">  Length to read.    </param>
            /// <returns>   An array of S bits.    </returns>
            public byte[] Dump(int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.LgcDumpSBits(nFirst, nLengthToRead);
            }

            public byte this[int index]
            {
                get { return CKrnlAPI.LgcGetSBit(index); }
                set { CKrnlAPI.LgcPutSBit(index, value); }
            }

            /// <summary>   Polling a value.                </summary>
            /// <param name="nIndex">   Zero-based index.   </param>
            /// <returns>   An object.                      </returns>
            public byte Polling(int nIndex)
            {
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.S_BIT, nIndex);
                if (value == null)
                    return 0;
                else return Convert.ToByte(value);
            }
        }
        /// <summary>   A CNC plc a bit zone.    </summary>
        [Serializable]
        public class TPlcABitZone
        {
            /// <summary>
            /// A bits are read-only here: there is no setter, Put or force method.
            /// </summary>
            internal TPlcABitZone() { }
            public int Length { get { return CKrnlAPI.LgcGetCapacity().ABits; } }

            /// <summary>   Executes the dump action.    </summary>
            /// <param name="nFirst">       The first.      </param>
            /// <param name="nLengthToRead">  Length to read.    </param>
            /// <returns>   An array of A bits.    </returns>
            public byte[] Dump(int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.LgcDumpABits(nFirst, nLengthToRead);
            }

            public byte this[int index]
            {
                get { return CKrnlAPI.LgcGetABit(index); }
            }

            /// <summary>   Polling a value.                </summary>
            /// <param name="nIndex">   Zero-based index.   </param>
            /// <returns>   An object.                      </returns>
            public byte Polling(int nIndex)
            {
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.A_BIT, nIndex);
                if (value == null)
                    return 0;
                else return Convert.ToByte(value);
            }
        }
        /// <summary>   A CNC plc registers.    </summary>
        [Serializable]
        public class TPlcRRegisterZone
        {
            /// <summary>
            /// R registers hold ints through the indexer and strings in pool 2 of the string store.
            /// </summary>
            internal TPlcRRegisterZone() { }
            public int Length { get { return CKrnlAPI.LgcGetCapacity().RRegister; } }
            // From GET, the host is a private pool has been null-terminated
            public String GetString(int nNo)
            {
                return OcApi.CncLoadStringExt(
                    2,
                    nNo, false);    // inhibit SHM
            }

            // To PUT, the host is a link-list pool has been null-terminated
            public void PutString(int nNo, String newVal)
            {
                OcApi.CncSaveStringExt(
                    2,
                    nNo, newVal);
            }

            // From GET, the host is a SHARED pool has been null-terminated
            public String PollingString(int nNo)
            {
                return OcApi.CncLoadStringExt(
                    2,
                    nNo, true);     // allow SHM
            }

            /// <summary>   Executes the dump action.    </summary>
            /// <param name="nFirst">       The first.      </param>
            /// <param name="nLengthToRead">  Length to read.    </param>
            /// <returns>   An array of R registers.    </returns>
            public int[] Dump(int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.LgcDumpRRegister(nFirst, nLengthToRead);
            }

            public int this[int index]
            {
                get { return CKrnlAPI.LgcGetRRegister(index); }
                set { CKrnlAPI.LgcPutRRegister(index, value); }
            }
            public int Polling(int nNo)
            {
                // A missing buffered register reads as 0, like the registry and parameter polls.
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.R_REGISTER, nNo);
                if (value == null)
                    return 0;
                else return Convert.ToInt32(value);
            }
        }
        /// <summary>   A CNC plc timer.    </summary>
        [Serializable]
        public class TPlcTimerZone
        {
            internal TPlcTimerZone() { }
            public int Length { get { return CKrnlAPI.LgcGetCapacity().Timer; } }
            public TPlcTimer[] Dump(int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.LgcDumpTimer(nFirst, nLengthToRead);
            }
            public TPlcTimer this[int index]
            {
                get { return CKrnlAPI.LgcGetTimer(index); }
            }
            public TPlcTimer Polling(int nNo)
            {
                // Builds the result from four separate buffer entries (state, type, setting,
                // elapsed); if any of them is missing the all-zero timer created here is returned,
                // so a partly buffered timer is never handed out half-filled.
                TPlcTimer ret = new TPlcTimer(0, 0, 0, 0);
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.TIMER_STATE, nNo);
                Object value1 = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.TIMER_TYPE, nNo);
                Object value2 = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.TIMER_SETTING, nNo);
                Object value3 = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.TIMER_ELAPSE, nNo);
                if (value == null || value2 == null ||
                    value1 == null || value3 == null)
                    return ret;

                // Each field is converted from the boxed value the buffer holds.
                ret.State = Convert.ToInt16(value);
                ret.Type = Convert.ToInt16(value1);
                ret.Setting = Convert.ToInt32(value2);
                ret.Elapse = Convert.ToInt32(value3);
                return ret;
            }
        }
        /// <summary>   A CNC plc counter zone.  </summary>
        [Serializable]
        public class TPlcCounterZone
        {
            internal TPlcCounterZone() { }
            public int Length { get { return CKrnlAPI.LgcGetCapacity().Counter; } }
            public TPlcCounter[] Dump(int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.LgcDumpCounter(nFirst, nLengthToRead);
            }
            public TPlcCounter this[int index]
            {
                get { return CKrnlAPI.LgcGetCounter(index); }
            }
            public TPlcCounter Polling(int nNo)
            {
                // Same scheme as the timer poll, with the count in place of the elapsed time; any
                // missing entry returns the zeroed counter.
                TPlcCounter ret = new TPlcCounter(0, 0, 0, 0);
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.COUNTER_STATE, nNo);
                Object value1 = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.COUNTER_TYPE, nNo);
                Object value2 = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.COUNTER_SETTING, nNo);
                Object value3 = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.COUNTER_COUNT, nNo);
                if (value == null || value2 == null ||
                    value1 == null || value3 == null)
                    return ret;

                // As with timers, each field is converted from the boxed value.
                ret.State = Convert.ToInt16(value);
                ret.Type = Convert.ToInt16(value1);
                ret.Setting = Convert.ToInt32(value2);
                ret.Count = Convert.ToInt32(value3);
                return ret;
            }
        }

        /// <summary>
        /// Use-time state comes straight from the kernel's UT calls on each read; nothing here is
        /// cached.
        /// </summary>
        public class TUseTimeZone
        {
            internal TUseTimeZone() { }
            public int Status { get { return CKrnlAPI.UT_getStatus(); } }
            public String PassSeed { get { return CKrnlAPI.UT_getPassSeed(20); } }
            public int TimeStart { get { return CKrnlAPI.UT_getTimeStart(); } }
            public bool NoLimit
            {
                get
                {
                    int nTimeSet = CKrnlAPI.UT_getTimeSet();
                    // A time setting of 0 or -1 both count as no limit; any other value, positive
                    // or negative, means a limit applies.
                    if (nTimeSet == 0x0 || nTimeSet == -0x1)
                        return true;
                    else return false;
                }
            }
            public DateTime TimeSet
            {
                // Computed on each read as the current local time plus TimeRemain hours, so
                // TimeRemain 48 at noon gives noon two days later, and the result moves with the
                // clock.
                get { return DateTime.Now.AddHours((double)TimeRemain); }
            }
            public int TimeRemain
            {
                get { return CKrnlAPI.UT_getTimeRemain(); }
            }
            public void putUserID(String UserID)
            {
                CKrnlAPI.UT_putUserID(UserID);
            }
            public int putPassKey(String PassKey)
            {
                // Returns the kernel's integer result, whereas putUserID and putInnerKey return
                // nothing.
                return CKrnlAPI.UT_putPassKey(PassKey);
            }
            public void putInnerKey(String InnerKey)
            {
                CKrnlAPI.UT_putInnerKey(InnerKey);
            }
            public String FactoryID { get { return CKrnlAPI.UT_getFactoryID(20); } }
            public void putFactoryID(String FactoryID)
            {
                CKrnlAPI.UT_putFactoryID(FactoryID);
            }

            public int AcceptRemoteUnlock()
            {
                return CKrnlAPI.UT_AcceptRemoteUnlock();
            }

            public bool isRequestAccpetRemoteUnlock
            {
                get
                {
                    int result = CKrnlAPI.UT_getAcceptRemoteUnlockState();
                    // Only a state of exactly 1 counts as a pending request; 0, 2 or any other
                    // value reads false.
                    if (result == 1)
                        return true;
                    else
                        return false;
                }
            }

        }




        /// <summary>
        /// Software-option queries to the kernel's SWOP calls; Model and Machine pass false as the
        /// last argument and their Local variants pass true.
        /// </summary>
        public class TOptionProtectZone
        {
            private String m_MachineName = "";

            internal TOptionProtectZone() { }
            public int Status { get { return CKrnlAPI.SWOP_getStatus(); } }
            public int TimeRemain { get { return CKrnlAPI.SWOP_getTimeRemain(); } }
            public String PassSeed { get { return CKrnlAPI.SWOP_getPassSeed(20); } }
            public String Model { get { return CKrnlAPI.SWOP_getModel(20, false); } }
            public String LocalModel { get { return CKrnlAPI.SWOP_getModel(20, true); } }
            public String Machine
            {
                get
                {
                    // The machine name is cached once non-empty; an empty answer is not cached, so
                    // the kernel is asked again on the next read. LocalMachine is not cached at
                    // all.
                    if (m_MachineName.Length == 0)
                        m_MachineName = CKrnlAPI.SWOP_getMachine(20, false);
                    return m_MachineName;
                }
            }
            public String LocalMachine { get { return CKrnlAPI.SWOP_getMachine(20, true); } }
            public String SerialNo { get { return CKrnlAPI.SWOP_getSerialNo(20); } }
            public int putPassKey(String PassKey)
            {
                return CKrnlAPI.SWOP_putPassKey(PassKey);
            }
            public EOptionStatus isOptionEnabled(int nOptionID)
            {
                // The kernel's integer is cast to EOptionStatus without a range check, so values
                // outside 0..4 come through as unnamed enum values.
                return (EOptionStatus)CKrnlAPI.SWOP_isOptionEnabled(nOptionID);
            }
            public int TryLeftTime(int nOptionID)
            {
                return CKrnlAPI.SWOP_getOptionTryLeftTime(nOptionID);
            }
            public int isFunctionEnabled(int nFunctionID)
            {
                return CKrnlAPI.SWOP_isFunctionEnabled(nFunctionID);
            }
            public int getEnabledAxes()
            {
                return CKrnlAPI.SWOP_getEnabledAxes();
            }
            public int getModeGroupCoordNumber()
            {
                return CKrnlAPI.getModeGroupCoordNumber(1);
            }

            public int getOptionNumber()
            {
                return CKrnlAPI.SWOP_getNumOfOption();
            }

            public int getWorkPieceNumber()
            {
                return CKrnlAPI.SWOP_getWorkPieceNumber();
            }
        }

        public class THardwareZone
        {
            private String m_MainBoardPlatformName = "";
            internal THardwareZone() { }

            public string MainBoardPlatformName
            {
                get
                {
                    return getPlatformName();
                }
            }

            private string getPlatformName()
            {
                // Same caching rule as the option zone's machine name: stored once non-empty,
                // re-queried while empty.
                if (m_MainBoardPlatformName.Length == 0)
                    m_MainBoardPlatformName = CKrnlAPI.HW_GetPlatformName(80);
                return m_MainBoardPlatformName;

            }

            /// <summary>
            /// Both temperatures are read from the kernel on every access.
            /// </summary>
            public int CPUTemperature
            {
                get
                { return CKrnlAPI.HW_GetCPUTemperature(); }
            }

            public int SystemTemperature
            {
                get
                { return CKrnlAPI.HW_GetSystemTemperature(); }
            }

            public void OnPanelBacklight()
            { CKrnlAPI.HW_OnPanelBacklight(); }

            public void OffPanelBacklight()
            { CKrnlAPI.HW_OffPanelBacklight(); }
        }

        public class TFirmwareZone
        {
            internal TFirmwareZone() { }

            /// <summary>
            /// How many Func supported by IO Encoder
            /// </summary>
            public int IOENCSupportFuncNum { get { return CKrnlAPI.NcGetIOENCSupportFuncNum(); } }
        }

        /// <summary>   A CNC external state zone.  </summary>
        public class TStateZone
        {
            /// <summary>
            /// A single relative-position zone shared by every reader of RelativePosition.
            /// </summary>
            private TRelativePositionZone m_RelativePosition = new TRelativePositionZone();

            internal TStateZone() { }
            /// <summary>   Gets the length.  </summary>
            public int Length { get { return CKrnlAPI.NcStateGetCapacity(); } }

            /// <summary>   Executes the dump action.    </summary>
            /// <param name="nFirst">       The first.      </param>
            /// <param name="nLengthToRead">  Length to read.    </param>
            /// <returns>   An array of Int32.  </returns>
            public int[] Dump(int nFirst, int nLengthToRead)
            {
                return CKrnlAPI.NcStateDump(nFirst, nLengthToRead);
            }

            /// <summary>   Mains program.   </summary>
            /// <returns>   A String.    </returns>
            public String MainProgram(int nCoordID)
            {
                return CKrnlAPI.MultiTCPNcGetMainProgramName(IntPtr.Zero, nCoordID);
            }

            /// <summary>   Currents exe program.    </summary>
            /// <returns>   A String.    </returns>
            public String CurrentExeProgram(int nCoordID)
            {
                return CKrnlAPI.MultiTCPNcGetExeProgramName(IntPtr.Zero, nCoordID);
            }

            /// <summary>   System main program.    </summary>
            /// <returns>   A String.    </returns>
            public String SysMainProgram(int nCoordID)
            {
                return CKrnlAPI.MultiTCPNcGetSysMainProgramName(IntPtr.Zero, nCoordID);
            }

            public int CurrentLineno
            {
                // Read from state index 10 on every access, as CncMode reads index 5 and CncStatus
                // index 4 below.
                get { return this[10]; }
            }

            /// <summary>   Currents execute block lineno. </summary>
            /// <returns>   A Int32.</returns>
            public int CurrentExecuteBlockLineno(int nCoordID)
            {
                // Unlike the other per-coordinate getters in this zone, this call takes no null
                // link argument.
                return CKrnlAPI.ExecuteBlockLineno(nCoordID);
            }

            public ECncMode CncMode
            {
                // The raw int is cast to ECncMode without checking, so 0..7 map to the named modes
                // and anything else appears as an unnamed value.
                get { return (ECncMode)this[5]; }
            }

            public ECncStatus CncStatus
            {
                get { return (ECncStatus)this[4]; }
            }

            public TRelativePositionZone RelativePosition { get { return m_RelativePosition; } }

            public int this[int index]
            {
                get { return CKrnlAPI.NcStateGetValue(index); }
            }

            /// <summary>   Polling a value.                </summary>
            /// <param name="nIndex">   Zero-based index.   </param>
            /// <returns>   An object.                      </returns>
            public int Polling(int nIndex)
            {
                // A missing buffered state value polls as 0.
                Object value = CBridgeAPI.FetchValueFromDeviceBuffer(EDevice_Type.STATE_VARIABLE, nIndex);
                if (value == null)
                    return 0;
                else return Convert.ToInt32(value);
            }
        }

        public class TRelativePositionZone
        {
            internal TRelativePositionZone() { }

            public int this[int index]
            {
                // Reads with the index offset by 141 in the state table, so RelativePosition[2]
                // reads state entry 143; writes go through a separate kernel call with the index
                // as given and a fixed 16.
                get { return CKrnlAPI.NcStateGetValue(141 + index); }
                set { CKrnlAPI.NcPutRelativePosition(index, value, 16); }
            }
        }

        public class TCncAlarmZone
        {
            internal TCncAlarmZone() { }

            /// <summary>   Gets the pending count.  </summary>
            public int PendingCount { get { return CKrnlAPI.NcGetPendingAlarmSize(); } }

            /// <summary>   Gets the history.    </summary>
            /// <returns>   The history.</returns>
            public TAlarmInfo[] GetHistory()
            {
                // Each alarm dump passes a fixed figure to the kernel and returns the array it
                // builds; the pending list passes 40 and both history calls pass 400.
                return CKrnlAPI.NcDumpAlarmHistory(400);
            }

            /// <summary>   Gets the pending.    </summary>
            /// <returns>   The pending.</returns>
            public TAlarmInfo[] GetPending()
            {
                return CKrnlAPI.NcDumpPendingAlarm(40);
            }

            public THistoryALMInfo[] GetHistoryDuration()
            {
                return CKrnlAPI.NcDumpAlarmHistoryDuration(400);
            }
        }

        // Will obsoleted
        public class TSWP
        {
            internal TSWP() { }

            /// <summary>
            /// Each operator action is forwarded to the kernel immediately; this class keeps no
            /// state of its own.
            /// </summary>
            public void CycleStart() { CKrnlAPI.CycleStart(); }
            public void FeedHold() { CKrnlAPI.Feedhold(); }
            /// <summary>
            /// Passes true to Reset, unlike Cnc.ResetCNC which passes false.
            /// </summary>
            public void ResetCnc() { CKrnlAPI.Reset(true); }
            public void Jog(int nAxisID, bool bPostive, bool bOn)
            {
                CKrnlAPI.Jog(nAxisID, bPostive, bOn);
            }
            public void MPG(bool bOn) { CKrnlAPI.MPG(bOn); }
            public void SetAxisPosition(int nAxisID)
            {
                CKrnlAPI.SetMachinePos(nAxisID);
            }
            public void SetManualControl(int nAxisID, bool bOn)
            {
                CKrnlAPI.SetManualControl(nAxisID, bOn);
            }
            public void SingleBlock(bool bOn) { CKrnlAPI.SingleBlock(bOn); }
            public int Mode
            {
                set
                {
                    // Mode is write-only and drops values outside 0..7 without error; 0..7 are the
                    // numbers ECncMode names, from CNCMODE_NULL to CNCMODE_HOME.
                    if ((value < 0) || (value > 7))
                        return;
                    CKrnlAPI.Mode(value);
                }
            }
            public void SetIncrementFeed(int nVal)
            {
                CKrnlAPI.IncrementFeed(nVal);
            }
            public void SetJogOverride(int nVal)
            {
                CKrnlAPI.JogOverride(nVal);
            }
            public void SetSpindleOverride(int nVal)
            {
                CKrnlAPI.SetSpindleOverride(nVal);
            }
            public void SetRapidTravelOverride(int nVal)
            {
                CKrnlAPI.SetRapidTravelOverride(nVal);
            }
        }



        /// <summary>
        /// No Cnc property returns this zone, so callers create it themselves; both counts are
        /// constants rather than kernel queries.
        /// </summary>
        public class TMCodeGroupTableZone
        {
            public int nGroupCount { get { return 10; } }	//	/* max group count */
            public int nMCodeCount { get { return 5; } }	//	/* max mcode count per group */
            public TMCodeGroupTable GetMCodeGroupTable()
            {
                return CKrnlAPI.NcGetMCodeGroupTable();
            }
            public bool SetMCodeGroupTable(TMCodeGroupTable lpBuffer)
            {
                return CKrnlAPI.NcSetMCodeGroupTable(lpBuffer);
            }
        }

        // The alias of TToolOffset and above 100 group Tool data
        public class TMillTool
        {
            /// <summary>
            /// Plain holder for one mill tool's offsets; TMillToolTable translates it to and from
            /// the kernel's TToolOffset.
            /// </summary>
            public double RadiusGeometry;	/* geometry's tool radius and radial del*/
            public double RadiusWear;		/* wear's tool radius and radial del*/
            public double LengthGeometry;	/* geometry's tool lengh  */
            public double LengthWear;		/* wear's tool lengh  and radial del*/
        }

        // The alias of TToolOffset and above 100 group Tool data
        public class TLatheTool
        {
            /// <summary>
            /// Lathe tools carry twelve length slots for geometry and for wear, each array
            /// allocated with the object so the table getter can fill it in place.
            /// </summary>
            public Int16 ToolNose;
            public double RadiusGeometry;	/* geometry's tool radius and radial del*/
            public double RadiusWear;		/* wear's tool radius and radial del*/
            public double ToolAngle;
            public double[] LengthGeometry = new double[12];	//            /* length geometry */
            public double[] LengthWear = new double[12];		//            /* length wear */
        }

        public class TToolTableZone
        {
            /// <summary>
            /// Both tables go through NcGetToolCompensation and NcPutToolCompensation by tool
            /// index, so Mill and Lathe read and write the same kernel entries.
            /// </summary>
            private TMillToolTable m_MillToolTable = new TMillToolTable();
            private TLatheToolTable m_LatheToolTable = new TLatheToolTable();

            internal TToolTableZone() { }

            public TMillToolTable Mill { get { return m_MillToolTable; } }

            public TLatheToolTable Lathe { get { return m_LatheToolTable; } }
        }

        public class TMillToolTable
        {
            internal TMillToolTable() { }

            /// <summary>
            /// Counts the enabled tools; the mill and lathe tables report the same figure from the
            /// same call.
            /// </summary>
            public int Length { get { return CKrnlAPI.MultiTCPNcGetEnabledToolNumber(IntPtr.Zero); } }

            public TMillTool this[int index]
            {
                get
                {
                    // Only slot 0 of the kernel's length arrays is read; the mill view ignores the
                    // other slots, nose and angle.
                    TToolOffset internalData = CKrnlAPI.NcGetToolCompensation(index);
                    TMillTool data = new TMillTool();
                    data.LengthGeometry = internalData.LengthGeometry.Value[0];
                    data.LengthWear = internalData.LengthWear.Value[0];
                    data.RadiusGeometry = internalData.RadiusGeometry;
                    data.RadiusWear = internalData.RadiusWear;
                    return data;
                }
                set
                {
                    // Builds a fresh TToolOffset with tool nose and angle set to 0 and only length
                    // slot 0 taken from the mill data, and passes the whole structure to the
                    // kernel.
                    TToolOffset ToolData = new TToolOffset();
                    TLengthGeometry RGData = new TLengthGeometry();
                    TLengthWear RWData = new TLengthWear();


                    RGData.Value[0] = value.LengthGeometry;
                    RWData.Value[0] = value.LengthWear;
                    ToolData.ToolNose = 0;
                    ToolData.ToolAngle = 0.0;
                    ToolData.LengthGeometry = RGData;
                    ToolData.LengthWear = RWData;
                    ToolData.RadiusGeometry = value.RadiusGeometry;
                    ToolData.RadiusWear = value.RadiusWear;
                    CKrnlAPI.NcPutToolCompensation(index, ToolData);
                }
            }

            /// <summary>
            /// Performs the same write as the indexer setter, then posts an operation-log entry
            /// with event ID 50.
            /// </summary>
            public void PutMillTool(TMillTool ToolData, int ToolNo, ToolCompenstation ToolComType)
            {
                TToolOffset ToolData2 = new TToolOffset();
                TLengthGeometry RGData = new TLengthGeometry();
                TLengthWear RWData = new TLengthWear();


                RGData.Value[0] = ToolData.LengthGeometry;
                RWData.Value[0] = ToolData.LengthWear;
                ToolData2.ToolNose = 0;
                ToolData2.ToolAngle = 0.0;
                ToolData2.LengthGeometry = RGData;
                ToolData2.LengthWear = RWData;
                ToolData2.RadiusGeometry = ToolData.RadiusGeometry;
                ToolData2.RadiusWear = ToolData.RadiusWear;
                CKrnlAPI.NcPutToolCompensation(ToolNo, ToolData2);

                //For Op Log
                ushort data = (ushort)((ToolNo << 8) | ((ushort)ToolComType));

                // The log data packs ToolNo into the high byte and the compensation type into the
                // low byte: tool 3 with MillRadiusWear (3) gives 0x0303. The ushort cast keeps
                // only the low 16 bits, so tool numbers above 255 lose their upper bits in the
                // log.
                Cnc.OPLogPost((ushort)50, data);
                //End - For Op Log
            }
        }

        public class TLatheToolTable
        {
            internal TLatheToolTable() { }

            public int Length { get { return CKrnlAPI.MultiTCPNcGetEnabledToolNumber(IntPtr.Zero); } }

            public TLatheTool this[int index]
            {
                get
                {
                    // Copies every lathe field, including all twelve geometry and wear length
                    // slots.
                    TLatheTool data = new TLatheTool();
                    TToolOffset internalData = CKrnlAPI.NcGetToolCompensation(index);
                    data.ToolNose = internalData.ToolNose;
                    data.ToolAngle = internalData.ToolAngle;
                    data.RadiusGeometry = internalData.RadiusGeometry;
                    data.RadiusWear = internalData.RadiusWear;
                    for (int i = 0; i < 12; i++)
                    {
                        data.LengthGeometry[i] = internalData.LengthGeometry.Value[i];
                        data.LengthWear[i] = internalData.LengthWear.Value[i];
                    }
                    return data;
                }
                // ToolAngle is copied in both directions along with the other fields.
                set
                {
                    TToolOffset ToolData = new TToolOffset();
                    TLengthGeometry RGData = new TLengthGeometry();
                    TLengthWear RWData = new TLengthWear();
                    // Writes all twelve slots back from the value's arrays; arrays shorter than 12
                    // throw IndexOutOfRangeException before anything reaches the kernel.
                    for (int i = 0; i < 12; i++)
                    {
                        RGData.Value[i] = value.LengthGeometry[i];
                        RWData.Value[i] = value.LengthWear[i];
                    }
                    ToolData.ToolNose = value.ToolNose;
                    ToolData.ToolAngle = value.ToolAngle;
                    ToolData.RadiusGeometry = value.RadiusGeometry;
                    ToolData.RadiusWear = value.RadiusWear;
                    ToolData.LengthGeometry = RGData;
                    ToolData.LengthWear = RWData;
                    CKrnlAPI.NcPutToolCompensation(index, ToolData);
                }
            }

            /// <summary>
            /// Same write as the indexer setter, keyed by ToolNo, followed by an operation-log
            /// entry with event ID 50; AxisNo affects only the log.
            /// </summary>
            public void PutLatheTool(TLatheTool ToolData, int ToolNo, int AxisNo, ToolCompenstation ToolComType)
            {
                TToolOffset ToolData2 = new TToolOffset();
                TLengthGeometry RGData = new TLengthGeometry();
                TLengthWear RWData = new TLengthWear();
                int i;
                for (i = 0; i < 12; i++)
                {
                    RGData.Value[i] = ToolData.LengthGeometry[i];
                    RWData.Value[i] = ToolData.LengthWear[i];
                }
                ToolData2.ToolNose = ToolData.ToolNose;
                ToolData2.ToolAngle = ToolData.ToolAngle;
                ToolData2.RadiusGeometry = ToolData.RadiusGeometry;
                ToolData2.RadiusWear = ToolData.RadiusWear;
                ToolData2.LengthGeometry = RGData;
                ToolData2.LengthWear = RWData;
                CKrnlAPI.NcPutToolCompensation(ToolNo, ToolData2);

                //For Op Log
                ushort data = (ushort)((ToolNo << 8) | (AxisNo << 4) | ((ushort)ToolComType));

                // Log data holds the tool number from bit 8, the axis in bits 4-7 and the type in
                // bits 0-3 when each fits: tool 2, axis 1 and LatheLengthWear (15) give 0x0200 |
                // 0x0010 | 0x000F = 0x021F.
                Cnc.OPLogPost((ushort)50, data);
                //End - For Op Log
            }
        }

        /// <summary>
        /// Compensation type codes placed in the low bits of the op-log data; mill codes run 2..5
        /// and lathe codes 10..15.
        /// </summary>
        public enum ToolCompenstation : ushort
        {
            None = 0,
            MillRadiusGeometry = 2,
            MillRadiusWear = 3,
            MillLengthGeometry = 4,
            MillLengthWear = 5,
            LatheToolNose = 10,
            LatheToolAngle = 11,
            LatheRadiusGeometry = 12,
            LatheRadiusWear = 13,
            LatheLengthGeometry = 14,
            LatheLengthWear = 15
        }

        public class TServoNetZone
        {
            internal TServoNetZone() { }

            public int ReadData(int node_id, int index, int sub_index, ref int value)
            {
                // Reads one value addressed by node, index and sub-index into value and returns
                // the kernel's status code.
                return CKrnlAPI.ServoReadData(node_id, index, sub_index, ref value);
            }

            public int WriteData(int node_id, int index, int sub_index, int value)
            {
                int result = CKrnlAPI.ServoWriteData(node_id, index, sub_index, value);
                return result;
            }

            public String GetDeviceInfo(int nAxisId, int nFunctionCode)
            {
                return CKrnlAPI.SSV_GetDeviceInfo(nAxisId, nFunctionCode);
            }


            public int GetProtocotlType()
            {
                int protocol = CKrnlAPI.GetProtocolType();
                return protocol;
            }

        }

        /// <summary>
        /// One operation-log entry as two 16-bit halves; OPLogPost packs them into a word and
        /// OPLogReader splits words back into entries.
        /// </summary>
        public struct TOPLog
        {
            public ushort ID;
            public ushort Data;

            public TOPLog(ushort id, ushort data)
            {
                ID = id;
                Data = data;
            }

            public byte Source                   // 4 bits for source flags
            {
                get
                {
                    // Source is the top four bits of ID: ID 0x9832 gives (0x9832 & 0xF000) >> 12 =
                    // 9.
                    return (byte)((ID & 0xF000) >> 12);
                }
            }

            public bool Warning             // if true, user needs to confirm. message should be emphasized
            {
                get
                {
                    // Warning tests bit 11 of ID: 0x9832 has it set, 0x9032 does not.
                    return ((ID & 0x0800) == 0 ? false : true);
                }
            }
        }

        /// <summary>
        /// Reads the operation log in chunks: a dump handle carries the position between ReadNext
        /// calls, the first call is flagged by _ReadCount being 0, and the estimate of what remains
        /// is refreshed by every read. Once the kernel answers -1 the reader returns null until
        /// Restart.
        /// </summary>
        public class OPLogReader
        {
            /// <summary>
            /// The kernel's position token for the dump, 0 before the first read.
            /// </summary>
            protected uint _DumpHandle;
            /// <summary>
            /// Set to -1 by a read that ends the dump or fails; the base estimate never yields -1
            /// because that answer is mapped to 0.
            /// </summary>
            protected int _EstimateRemainingCount;
            protected uint _ReadCount;

            public OPLogReader()
            {
                _ReadCount = 0;
                // The constructor calls a virtual method, so a derived override runs before the
                // derived constructor body.
                _EstimateRemainingCount = EstimateRemaininfCountOnly();
                _DumpHandle = 0;
            }

            public void Restart()
            {
                _ReadCount = 0;
                _EstimateRemainingCount = EstimateRemaininfCountOnly();
                _DumpHandle = 0;
            }

            public int EstimateTotalCount
            {
                get
                {
                    // With a remaining count of -1 only the entries already read count; otherwise
                    // read plus remaining, so 30 read and 70 remaining give 100.
                    if (_EstimateRemainingCount == -1)
                        return (int)_ReadCount;
                    else
                        return (int)(_EstimateRemainingCount + _ReadCount);
                }
            }

            public int ReadCount
            {
                get
                {
                    return (int)_ReadCount;
                }
            }

            public virtual TOPLog[] ReadNext(uint count)
            {
                // Returns null at once when a previous read ended the dump.
                if (_EstimateRemainingCount == -1)
                    return null;

                // The handle goes through a local and is stored back after the call.
                uint tempDumpHandle = _DumpHandle;
                uint[] raw = new uint[count];

                // count is in-out: it gives the buffer size going in and, as the code below relies
                // on, the number of entries read coming out. The last argument is 1 only on the
                // first read since construction or Restart.
                _EstimateRemainingCount = CKrnlAPI.OPLogDump(ref tempDumpHandle, raw, ref count,
                                                    (byte)((_ReadCount == 0) ? 1 : 0));
                _DumpHandle = tempDumpHandle;

                if (_EstimateRemainingCount == -1)
                    return null;

                _ReadCount += count;

                // Each raw word is split into ID (high 16 bits) and Data (low 16 bits): 0x00320305
                // gives ID 0x0032 and Data 0x0305, the reverse of OPLogPost.
                TOPLog[] result = new TOPLog[count];
                for (int i = 0; i < count; i++)
                {
                    result[i].ID = (ushort)((int)raw[i] >> 16);
                    result[i].Data = (ushort)((int)raw[i] & 0xffff);
                }
                return result;
            }

            protected virtual int EstimateRemaininfCountOnly()
            {
                // Asks the kernel for an estimate only, with a null buffer, zeroed handle and
                // count and the first-read flag set; -1 becomes 0 so a fresh reader is not stopped
                // before its first ReadNext.
                uint tempDumpHandle = (uint)0;
                uint nReadThreshold = (uint)0;
                int remainingEstimade = CKrnlAPI.OPLogDump(ref nReadThreshold, null, ref tempDumpHandle, (byte)1);

                if (remainingEstimade == -1)
                    return 0;
                else
                    return remainingEstimade;

            }
        }

        /// <summary>
        /// Plain holder for the event, start and end ID and argument pairs that Listener_Register
        /// and Listener_Unregister unpack.
        /// </summary>
        public class CEvt
        {
            public UInt16 nEvtID;
            public UInt16 nEvtArg;
            public UInt16 nStartID;
            public UInt16 nStartArg;
            public UInt16 nEndID;
            public UInt16 nEndArg;

            public CEvt()
            {
            }
        }

        [Serializable]
        public class TDNCZone
        {
            internal TDNCZone() { }

            public int GetBufferSize()
            {
                // Each DNC call forwards directly to the kernel's streaming functions; no
                // buffering or state is kept here.
                return CKrnlAPI.DNC_GetBufferSize();
            }

            public Boolean PutBlocks(String blocksdata)
            {
                return CKrnlAPI.DNC_PutBlocks(blocksdata);
            }

            public Boolean IsStreamEmpty()
            {
                return CKrnlAPI.DNC_IsStreamEmpty();
            }

            public void Reset()
            {
                CKrnlAPI.DNC_Reset();
            }

            public Boolean IsStreamReady()
            {
                return CKrnlAPI.DNC_IsStreamReady();
            }

            public int MaxCmdSizeInChar()
            {
                return CKrnlAPI.DNC_MaxCmdSizeInChar();
            }

        }

        public class ECam
        {
            /// <summary>
            /// The E-Cam need N number of data for calculation
            /// This NUM_Data is 'N'
            /// </summary>
            const int NUM_Data = 4;
            internal ECam() { }

            /// <summary>   
            /// The property to inform how many data is needed.
            /// </summary>
            public static int NumberOfData
            {
                get { return NUM_Data; }
            }

            /// <summary>   
            /// This function allows the user to read ECam ProfileError from
            /// CNC.
            /// </summary>
            /// <param name="nSlaveName">       Slave name</param>
            /// <param name="nOutLength">       Point count</param>
            /// <param name="MasterFeedrate">   Master Feedrate</param>
            /// <param name="InputData">        Input data</param>
            /// <param name="ErrInfo">          Type and index (Only available when return is false)</param>
            /// <param name="OutputData">       Output data</param>
            /// <returns>   True/False</returns>
            public static bool GetECamProfileParams(int nSlaveName, int nOutLength, double MasterFeedrate,
                                                    double[] InputData,
                                                    ref TECAMProfileErrorInfo ErrInfo,
                                                    ref double[] OutputData)
            {
                // NUM_Data goes to the kernel alongside InputData, and OutputData and ErrInfo are
                // passed by ref so the kernel call can fill them.
                return CKrnlAPI.NcGetECamProfilesParam(nSlaveName, nOutLength, MasterFeedrate,
                                                        InputData, NUM_Data, ref ErrInfo, ref OutputData);
            }
        }

        /// <summary>
        /// Static access to the synchronized device list: SynDevNum counts devices, GetID takes a
        /// position number, and the other lookups take a station ID.
        /// </summary>
        public class DriverDevice
        {
            public enum SlotType
            {
                FrintSlot = 0,      //device normal slot,
                ExpSlot1 = 161,     //expansion slot 1 on NC
                ExpSlot2 = 162,     //expansion slot 2 on NC
            }
            public enum SlotModualeType
            {
                PowerStage = 0,
                DriverBoard = 1,        //reserved board type for servo driver
                T8P16IOBoard = 2,       //reserved board type for normal 8xin 16xOut IO board
                HostControlBoard = 3,   //reserved board type for mainboard
                P2L48AxisStepBoard = 4, //reserved board type for P2L S48 axis stepper driver
                T32P32IOBoard = 5,      //reserved board type for normal 32xin 32xOut IO board
                MAX_COUNT = 6,
            }
            public static bool isReady
            {
                get { return CKrnlAPI.isDeviceInfoReady(); }
            }
            public static int SynDevNum
            {
                get { return CKrnlAPI.Syn_GetDevNum(); }
            }
            public static int GetID(int nNo)
            {
                return CKrnlAPI.Syn_GetDevID(nNo);
            }
            public static TCallenoDev GetInfo(int nStationID)
            {
                int nTypeTemp = -1;
                // GetInfo and GetType share one kernel call: GetInfo keeps the device record,
                // while GetType keeps only the type written into nTypeTemp, which stays -1 if the
                // kernel does not set it.
                TCallenoDev oTCallenoDev = CKrnlAPI.Syn_GetDev(nStationID, ref nTypeTemp);
                return oTCallenoDev;
            }
            public static int GetType(int nStationID)
            {
                int nTypeTemp = -1;
                CKrnlAPI.Syn_GetDev(nStationID, ref nTypeTemp);
                return nTypeTemp;
            }
            public static TDevModule GetModuleInfo(int nStationID, int nModNo)
            {
                return CKrnlAPI.Syn_GetDevModule(nStationID, nModNo);
            }
            public static TModuleUnit GetUnitInfo(int nStationID, int nModNo, int nUnitNo)
            {
                return CKrnlAPI.Syn_GetModuleUnit(nStationID, nModNo, nUnitNo);
            }
            public static Boolean OpenBootMode(int nStationID, ref Boolean bAlarm)
            {
                return CKrnlAPI.Syn_OpenBootMode(nStationID, ref bAlarm);
            }
            public static Boolean CloseBootMode(int nStationID, ref Boolean bAlarm)
            {
                return CKrnlAPI.Syn_CloseBootMode(nStationID, ref bAlarm);
            }
            public static Boolean ModuleBurnin(int nStationID, List<TUnitBurnin> units)
            {
                // The list is copied to an array for the kernel; a null list throws before the
                // call.
                return CKrnlAPI.Syn_ModuleBurnin(nStationID, units.ToArray());
            }
            public static int GetBurninProgress(int nStationID, ref bool bAlarm, ref Boolean bFinised)
            {
                return CKrnlAPI.Syn_GetBurninProgress(nStationID, ref bAlarm, ref bFinised);
            }
            
        }

        /// <summary>
        /// Values 0..7 follow declaration order and match the range TSWP.Mode accepts; MAX shares
        /// the value 7 with CNCMODE_HOME.
        /// </summary>
        public enum ECncMode
        {
            CNCMODE_NULL,
            CNCMODE_EDIT,
            CNCMODE_AUTO,
            CNCMODE_MDI,
            CNCMODE_JOG,
            CNCMODE_INCJOG,
            CNCMODE_MPG,
            CNCMODE_HOME,
            MAX = 7,
        }

        public enum ECncStatus
        {
            /// <summary>
            /// Values 0..6 in declaration order, obtained by casting state index 4 in
            /// TStateZone.CncStatus.
            /// </summary>
            CNCSTATUS_NOT_READY,
            CNCSTATUS_M_READY,
            CNCSTATUS_C_START,
            CNCSTATUS_FEEDHOLD,
            CNCSTATUS_B_STOP,
            CNCSTATUS_EXECUTE,
            CNCSTATUS_RECORD,
        }

        public enum EOptionStatus
        {
            /// <summary>
            /// Numeric values match the integers SWOP_isOptionEnabled returns, which
            /// isOptionEnabled casts directly.
            /// </summary>
            Disabled = 0,
            Enabled = 1,
            EnabledFail = 2,
            EnabledTry = 3,
            EnabledTryFail = 4,
        }
    }
}
