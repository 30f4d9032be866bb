/*
 * Gives a program static access to a remote CNC controller over a network link. Each operation
 * takes the caller's link handle and forwards it, with the call's arguments, to native bridge
 * wrappers (mostly CKrnlAPI), returning the result with little or no conversion. Related calls are
 * grouped into zone objects for PLC areas, variables, parameters, alarms, workpiece frames and
 * tool tables; RemoteCnc creates each zone once and exposes it through a static property. The
 * zones hold no connection state, so callers choose the link on every call. Operation-log entries
 * are packed as a 16-bit ID above 16-bit data; the tool-table writers post them after each change,
 * and OPLogReader unpacks them while paging through the remote log with a dump handle carried
 * between calls.
 */
using Calleno.OpenCNC.BridgeAPI;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace Calleno.OpenCNC
{
  /// <summary>
  /// Every member is static. Zones are reached only through the properties below, because each zone
  /// class has an internal constructor and cannot be created by outside callers.
  /// </summary>
  public class RemoteCnc
  {
    /// <summary>
    /// Each zone is built once, when the class is first used, and shared by every caller. No zone
    /// object keeps a handle or cached data, so one instance serves calls on any number of links.
    /// </summary>
    private static RemoteCnc.THardwareZone m_Hardware = new RemoteCnc.THardwareZone();
    private static RemoteCnc.TOptionProtectZone m_OptionProtect = new RemoteCnc.TOptionProtectZone();
    private static RemoteCnc.TUseTimeZone m_UseTime = new RemoteCnc.TUseTimeZone();
    private static RemoteCnc.TStateZone m_State = new RemoteCnc.TStateZone();
    private static RemoteCnc.TPLCZone m_PLC = new RemoteCnc.TPLCZone();
    private static RemoteCnc.TGlobalVariableZone m_GlobalVariable = new RemoteCnc.TGlobalVariableZone();
    private static RemoteCnc.TDebugVariableZone m_DebugVariable = new RemoteCnc.TDebugVariableZone();
    private static RemoteCnc.TSystemVariableZone m_SystemVariable = new RemoteCnc.TSystemVariableZone();
    private static RemoteCnc.TCoordStateVariableZone m_CoordStateVariable = new RemoteCnc.TCoordStateVariableZone();
    private static RemoteCnc.TRegistryVariableZone m_RegistryVariable = new RemoteCnc.TRegistryVariableZone();
    private static RemoteCnc.TSystemParameterZone m_SystemParameter = new RemoteCnc.TSystemParameterZone();
    private static RemoteCnc.TCncAlarmZone m_CncAlarm = new RemoteCnc.TCncAlarmZone();
    private static RemoteCnc.TWorkpieceFrameZone m_WorkpieceFrame = new RemoteCnc.TWorkpieceFrameZone();
    private static RemoteCnc.TToolTableZone m_ToolTable = new RemoteCnc.TToolTableZone();

    public static RemoteCnc.THardwareZone Hardware
    {
      get
      {
        return RemoteCnc.m_Hardware;
      }
    }

    public static RemoteCnc.TOptionProtectZone OptionProtect
    {
      get
      {
        return RemoteCnc.m_OptionProtect;
      }
    }

    public static RemoteCnc.TUseTimeZone UseTime
    {
      get
      {
        return RemoteCnc.m_UseTime;
      }
    }

    public static RemoteCnc.TStateZone State
    {
      get
      {
        return RemoteCnc.m_State;
      }
    }

    public static RemoteCnc.TPLCZone PLC
    {
      get
      {
        return RemoteCnc.m_PLC;
      }
    }

    public static RemoteCnc.TGlobalVariableZone GlobalVar
    {
      get
      {
        return RemoteCnc.m_GlobalVariable;
      }
    }

    public static RemoteCnc.TDebugVariableZone DebugVar
    {
      get
      {
        return RemoteCnc.m_DebugVariable;
      }
    }

    public static RemoteCnc.TSystemVariableZone SystemVar
    {
      get
      {
        return RemoteCnc.m_SystemVariable;
      }
    }

    public static RemoteCnc.TCoordStateVariableZone CoordStateVar
    {
      get
      {
        return RemoteCnc.m_CoordStateVariable;
      }
    }

    public static RemoteCnc.TRegistryVariableZone RegistryVar
    {
      get
      {
        return RemoteCnc.m_RegistryVariable;
      }
    }

    public static RemoteCnc.TSystemParameterZone Param
    {
      get
      {
        return RemoteCnc.m_SystemParameter;
      }
    }

    public static RemoteCnc.TCncAlarmZone Alarm
    {
      get
      {
        return RemoteCnc.m_CncAlarm;
      }
    }

    public static RemoteCnc.TWorkpieceFrameZone WorkpieceFrame
    {
      get
      {
        return RemoteCnc.m_WorkpieceFrame;
      }
    }

    public static RemoteCnc.TToolTableZone ToolTable
    {
      get
      {
        return RemoteCnc.m_ToolTable;
      }
    }

    /// <summary>
    /// The result is the by-ref flag, which starts as false. So false comes back whenever the
    /// remote call leaves the flag untouched, whatever status it returns.
    /// </summary>
    public static bool isConntected(IntPtr lpLinkHandle)
    {
      bool flag = false;
      int num = (int) RemoteOcApi.MultiTCPIsConnected(lpLinkHandle, ref flag);
      return flag;
    }

    public static string LookupCncDirs(IntPtr lpLinkHandle, string key)
    {
      return CKrnlAPI.MultiTCPNcGetDirs(lpLinkHandle, 256, key);
    }

    public static string GetCncDirFiles(IntPtr lpLinkHandle, string dir)
    {
      return CKrnlAPI.MultiTCPNcGetDirFiles(lpLinkHandle, 256, dir);
    }

    /// <summary>
    /// Any nonzero status yields null rather than a partial string. On status 0, the text written
    /// into the 256-character builder is returned, so callers must test for null before using the
    /// result.
    /// </summary>
    public static string RemoteLookup(IntPtr lpLinkHandle, string key)
    {
      StringBuilder stringBuilder = new StringBuilder(256);
      if ((int) RemoteOcApi.MultiTCPResMgr_RemoteLookup(lpLinkHandle, key, stringBuilder, stringBuilder.Capacity) != 0)
        return (string) null;
      return stringBuilder.ToString();
    }

    public static bool RemoteProgExecute(IntPtr lpLinkHandle, string szProgFullPath)
    {
      if (!CBridgeAPI.ProgExecute(lpLinkHandle, szProgFullPath))
        return false;
      return true;
    }

    public static TMyFileInfo[] GetCncDirFilesInfo(IntPtr lpLinkHandle, string dir)
    {
      return CKrnlAPI.MultiTCPNcGetDirFilesInfo(lpLinkHandle, 800, dir);
    }

    public static long GetCncFreeSpace(IntPtr lpLinkHandle)
    {
      return CKrnlAPI.MultiTCPNcGetFreeSpace(lpLinkHandle);
    }

    public static long GetDiskFreeSpace(IntPtr lpLinkHandle, string diskPath)
    {
      return CKrnlAPI.MultiTCPGetDiskFreeSpace(lpLinkHandle, 256, diskPath);
    }

    /// <summary>
    /// On a nonzero status this returns an empty string, not null as RemoteLookup does. On success
    /// only the data buffer comes back; the device-id buffer and the data length the call fills are
    /// discarded. Convert.ToString on a StringBuilder yields its current text.
    /// </summary>
    public static string GetCncCurBlock(IntPtr lpLinkHandle)
    {
      StringBuilder lpbDevId = new StringBuilder(128);
      StringBuilder lpbData = new StringBuilder(256);
      int bDataLen = 0;
      if ((int) OcUser.MultiTCPGetCncCurBlock(lpLinkHandle, lpbDevId, lpbDevId.Capacity, ref bDataLen, lpbData, lpbData.Capacity) != 0)
        return "";
      return Convert.ToString((object) lpbData);
    }

    /// <summary>
    /// Fills the caller's RemoteTime in place. No success indication reaches the caller from this
    /// method.
    /// </summary>
    public static void GetRemoteDate(IntPtr lpLinkHandle, ref RemoteTime rtDateTime)
    {
      CKrnlAPI.MultiTCPNcGetSystemDateTime(lpLinkHandle, ref rtDateTime);
    }

    /// <summary>
    /// SetRemoteDate and SetRemoteTime share one date-time setter. This one sends zero for hour,
    /// minute and second, and SetRemoteTime sends zero for year, month and day, so each supplies
    /// real values only for its own half.
    /// </summary>
    public static bool SetRemoteDate(IntPtr lpLinkHandle, int nYear, int nMonth, int nDay)
    {
      return CKrnlAPI.MultiTCPNcSetSystemDateTime(lpLinkHandle, nYear, nMonth, nDay, 0, 0, 0);
    }

    public static bool SetRemoteTime(IntPtr lpLinkHandle, int nHour, int nMinute, int nSecond)
    {
      return CKrnlAPI.MultiTCPNcSetSystemDateTime(lpLinkHandle, 0, 0, 0, nHour, nMinute, nSecond);
    }

    public static bool PutMakerConfigInfo(IntPtr lpLinkHandle, TMakerConfigInfo tTMakerConfigInfo)
    {
      return CKrnlAPI.MultiTCPNcPutMakerConfigInfo(lpLinkHandle, tTMakerConfigInfo);
    }

    public static bool GetMakerConfigInfo(IntPtr lpLinkHandle, ref TMakerConfigInfo tTMakerConfigInfo)
    {
      return CKrnlAPI.MultiTCPNcGetMakerConfigInfo(lpLinkHandle, ref tTMakerConfigInfo);
    }

    public static TVersionInfo[] GetVersionInfo(IntPtr lpLinkHandle)
    {
      return CKrnlAPI.MultiTCPNcGetVersionInfo(lpLinkHandle, 16);
    }

    /// <summary>
    /// An entry travels as one 32-bit word, with the event ID in the high 16 bits and the data in
    /// the low 16. For ID 3 and data 7 the word is 0x00030007 (196615). OPLogReader.ReadNext splits
    /// words back the same way.
    /// </summary>
    public static bool OPLogPost(IntPtr lpLinkHandle, Cnc.TOPLog log)
    {
      return CKrnlAPI.MultiTCPOPLogPost(lpLinkHandle, (uint) ((int) log.ID << 16 | (int) log.Data));
    }

    /// <summary>
    /// Same packing as the overload above, for callers that hold the two halves separately. Both
    /// tool-table writers post through this overload.
    /// </summary>
    public static bool OPLogPost(IntPtr lpLinkHandle, ushort eventID, ushort data)
    {
      return CKrnlAPI.MultiTCPOPLogPost(lpLinkHandle, (uint) ((int) eventID << 16 | (int) data));
    }

    public static bool OPLogFlush(IntPtr lpLinkHandle)
    {
      return CKrnlAPI.MultiTCPOPLogFlush(lpLinkHandle);
    }

    public static bool isDeviceInfoReady(IntPtr lpLinkHandle)
    {
      return CKrnlAPI.MultiTCPisDeviceInfoReady(lpLinkHandle);
    }

    /// <summary>
    /// The synchronous-device calls form a chain. This method gives how many devices exist,
    /// GetSynDeviceStationID maps a position nNo to a station ID, and that station ID is what the
    /// device, module and unit lookups take.
    /// </summary>
    public static void GetCountOfSynDevice(IntPtr lpLinkHandle, ref int nCount)
    {
      nCount = CKrnlAPI.MultiTCPSyn_GetDevNum(lpLinkHandle);
    }

    public static void GetSynDeviceStationID(IntPtr lpLinkHandle, int nNo, ref int nStationID)
    {
      nStationID = CKrnlAPI.MultiTCPSyn_GetDevID(lpLinkHandle, nNo);
    }

    public static void GetSynDeviceInfo(IntPtr lpLinkHandle, int nStationID, ref int nType, ref TCallenoDev TsyntecDevInfo)
    {
      TsyntecDevInfo = CKrnlAPI.MultiTCPSyn_GetDev(lpLinkHandle, nStationID, ref nType);
    }

    public static void GetSynModuleInfo(IntPtr lpLinkHandle, int nStationID, int nModuleNo, ref TDevModule TCallenoModuleInfo)
    {
      TCallenoModuleInfo = CKrnlAPI.MultiTCPSyn_GetDevModule(lpLinkHandle, nStationID, nModuleNo);
    }

    public static void GetSynUnitInfo(IntPtr lpLinkHandle, int nStationID, int nModuleNo, int nUnitNo, ref TModuleUnit TModuleUnitInfo)
    {
      TModuleUnitInfo = CKrnlAPI.MultiTCPSyn_GetModuleUnit(lpLinkHandle, nStationID, nModuleNo, nUnitNo);
    }

    /// <summary>
    /// bResult carries the call's success, and bAlarm is set through the by-ref argument handed to
    /// the remote call. CloseBootMode reports both values the same way.
    /// </summary>
    public static void OpenBootMode(IntPtr lpLinkHandle, int nStationID, ref bool bAlarm, ref bool bResult)
    {
      bResult = CKrnlAPI.MultiTCPSyn_OpenBootMode(lpLinkHandle, nStationID, ref bAlarm);
    }

    public static void CloseBootMode(IntPtr lpLinkHandle, int nStationID, ref bool bAlarm, ref bool bResult)
    {
      bResult = CKrnlAPI.MultiTCPSyn_CloseBootMode(lpLinkHandle, nStationID, ref bAlarm);
    }

    /// <summary>
    /// Unlike the boot-mode methods there is no separate result: bAlarm is the negation of the
    /// burn-in call's success, so true means the call reported failure. BurnInMonitor reports
    /// progress and completion for the same station.
    /// </summary>
    public static void FileBurnIn(IntPtr lpLinkHandle, int nStationID, TUnitBurnin[] units, ref bool bAlarm)
    {
      bAlarm = !CKrnlAPI.MultiTCPSyn_ModuleBurnin(lpLinkHandle, nStationID, units);
    }

    /// <summary>
    /// Progress comes back as the call's return value, while the alarm and finished flags come
    /// through the by-ref arguments.
    /// </summary>
    public static void BurnInMonitor(IntPtr lpLinkHandle, int nStationID, ref bool bAlarm, ref bool bFinished, ref int nProgress)
    {
      nProgress = CKrnlAPI.MultiTCPSyn_GetBurninProgress(lpLinkHandle, nStationID, ref bAlarm, ref bFinished);
    }

    /// <summary>
    /// In every serial-parameter method here, nStatus receives the remote call's integer status.
    /// The parameter value itself moves through nValue only on the get side.
    /// </summary>
    public static void PutSerialParamValue(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID, int nParamNo, int nValue, ref int nStatus)
    {
      nStatus = CKrnlAPI.MultiTCPSerialParam_PutValue(lpLinkHandle, axisType, nDeviceID, nParamNo, nValue);
    }

    public static void GetSerialParamValue(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID, int nParamNo, ref int nValue, ref int nStatus)
    {
      nStatus = CKrnlAPI.MultiTCPSerialParam_GetValue(lpLinkHandle, axisType, nDeviceID, nParamNo, ref nValue);
    }

    public static void ReloadSerialParamValue(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID, int nParamNo, ref int nStatus)
    {
      nStatus = CKrnlAPI.MultiTCPSerialParam_GetStatus(lpLinkHandle, axisType, nDeviceID, nParamNo);
    }

    public static void GetSerialParamStatus(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID, int nParamNo, ref int nStatus)
    {
      nStatus = CKrnlAPI.MultiTCPSerialParam_GetStatus(lpLinkHandle, axisType, nDeviceID, nParamNo);
    }

    /// <summary>
    /// Returns success as a bool, with the minimum and active periods written through the by-ref
    /// arguments. The same nType and nID pair identifies the device in all of the SerialDevice
    /// methods below.
    /// </summary>
    public static bool GetSampleTime(IntPtr lpLinkHandle, int nType, int nID, ref int nMinPeriod, ref int nActivePeriod)
    {
      return CKrnlAPI.MultiTCP_SerialDevice_GetSampleTime(lpLinkHandle, nType, nID, ref nMinPeriod, ref nActivePeriod);
    }

    public static bool SetSampleDivider(IntPtr lpLinkHandle, int nType, int nID, int nDivider)
    {
      return CKrnlAPI.MultiTCP_SerialDevice_SetSampleDivider(lpLinkHandle, nType, nID, nDivider);
    }

    /// <summary>
    /// nDAQch picks which channel of the device is configured. GetNumDAQChannel reports the channel
    /// count for the same nType and nID pair.
    /// </summary>
    public static bool PutDAQChSetting(IntPtr lpLinkHandle, int nType, int nID, int nDAQch, bool bEnable, int nSelectType, int nMapIndex, int nDataType)
    {
      return CKrnlAPI.MultiTCP_SerialDevice_PutDAQChSetting(lpLinkHandle, nType, nID, nDAQch, bEnable, nSelectType, nMapIndex, nDataType);
    }

    public static bool GetDAQChSetting(IntPtr lpLinkHandle, int nType, int nID, int nDAQCh, ref bool bEnable, ref int nMapIndex, ref int nDataType)
    {
      return CKrnlAPI.MultiTCP_SerialDevice_GetDAQChSetting(lpLinkHandle, nType, nID, nDAQCh, ref bEnable, ref nMapIndex, ref nDataType);
    }

    public static bool EnableDAQChannel(IntPtr lpLinkHandle, int nType, int nID, int nDAQCh, bool bEnable)
    {
      return CKrnlAPI.MultiTCP_SerialDevice_EnableDAQChannel(lpLinkHandle, nType, nID, nDAQCh, bEnable);
    }

    public static bool EnableSampleData(IntPtr lpLinkHandle, int nType, int nID, bool bEnable)
    {
      return CKrnlAPI.MultiTCP_SerialDevice_EnableSampleData(lpLinkHandle, nType, nID, bEnable);
    }

    public static bool EnableAuxiliarySignal(IntPtr lpLinkHandle, int nType, int nID, bool bEnable, int nAuxType)
    {
      return CKrnlAPI.MultiTCP_SerialDevice_EnableAuxiliarySignal(lpLinkHandle, nType, nID, bEnable, nAuxType);
    }

    public static void GetNumDAQChannel(IntPtr lpLinkHandle, int nType, int nID, ref int nNumDAQCh)
    {
      nNumDAQCh = CKrnlAPI.MultiTCP_SerialDevice_GetNumDAQChannel(lpLinkHandle, nType, nID);
    }

    public static bool AdjustVelChirpSignal(IntPtr lpLinkHandle, int nType, int nID, int nStartFreq, int nEndFreq, int nDuringTime, int nMagnitude)
    {
      return CKrnlAPI.MultiTCP_SerialDevice_AdjustVelChirpSignal(lpLinkHandle, nType, nID, nStartFreq, nEndFreq, nDuringTime, nMagnitude);
    }

    /// <summary>
    /// The user ID written back here is the key that every other Listener_ method takes. It ties
    /// registrations, dumps and keep-alives on this link to the listener created with nBufferSize.
    /// </summary>
    public static void Listener_Init(IntPtr lpLinkHandle, int nBufferSize, ref int nUserID)
    {
      nUserID = CKrnlAPI.MultiTCPListener_Init(lpLinkHandle, nBufferSize);
    }

    public static bool Listener_Deinit(IntPtr lpLinkHandle, int nUserID)
    {
      return CKrnlAPI.MultiTCPListener_Deinit(lpLinkHandle, nUserID);
    }

    /// <summary>
    /// The event's trigger, start and end IDs and their arguments are passed as separate fields,
    /// followed by the catch ID and argument. Listener_Unregister passes the identical field set.
    /// </summary>
    public static bool Listener_Register(IntPtr lpLinkHandle, int nUserID, Cnc.CEvt evt, uint nCatchID, ushort nCatchArg)
    {
      return CKrnlAPI.MultiTCPRegisterOscEvent(lpLinkHandle, nUserID, evt.nEvtID, evt.nEvtArg, evt.nStartID, evt.nStartArg, evt.nEndID, evt.nEndArg, nCatchID, nCatchArg);
    }

    public static bool Listener_Unregister(IntPtr lpLinkHandle, int nUserID, Cnc.CEvt evt, uint nCatchID, ushort nCatchArg)
    {
      return CKrnlAPI.MultiTCPUnRegisterOscEvent(lpLinkHandle, nUserID, evt.nEvtID, evt.nEvtArg, evt.nStartID, evt.nStartArg, evt.nEndID, evt.nEndArg, nCatchID, nCatchArg);
    }

    /// <summary>
    /// The list is passed by ref, so the remote wrapper may fill the caller's list or replace it.
    /// The integer result comes straight from the remote call.
    /// </summary>
    public static int Listener_DumpRecords(IntPtr lpLinkHandle, int nUserID, ref List<EventTriggerStruct.DataRecord> tList)
    {
      return CKrnlAPI.MultiTCPListener_DumpRecords(lpLinkHandle, nUserID, ref tList);
    }

    /// <summary>
    /// bData is an out parameter assigned by the call. nMaxReadBytes is the largest amount
    /// requested in one dump.
    /// </summary>
    public static bool Listener_DumpRawData(IntPtr lpLinkHandle, int nUserID, int nMaxReadBytes, out byte[] bData)
    {
      return CKrnlAPI.MultiTCPListener_DumpRawData(lpLinkHandle, nUserID, nMaxReadBytes, out bData);
    }

    public static bool Listener_KeepAlive(IntPtr lpLinkHandle, int nUserID)
    {
      return CKrnlAPI.MultiTCPOscilloscopeAlive(lpLinkHandle, nUserID);
    }

    public class THardwareZone
    {
      /// <summary>
      /// The internal constructor here, as in every zone class below, keeps creation inside the
      /// assembly. The instance callers normally use is the one in RemoteCnc's static field.
      /// </summary>
      internal THardwareZone()
      {
      }

      public string MainBoardPlatformName(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPHW_GetPlatformName(lpLinkHandle, 80);
      }
    }

    public class TOptionProtectZone
    {
      internal TOptionProtectZone()
      {
      }

      public string Model(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPSWOP_getModel(lpLinkHandle, 20, false);
      }

      public int getEnabledAxes(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPSWOP_getEnabledAxes(lpLinkHandle);
      }

      /// <summary>
      /// Declared static, unlike its siblings, so it is called on the type rather than through
      /// RemoteCnc.OptionProtect.
      /// </summary>
      public static int getWorkPieceNumber(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPSWOP_getWorkPieceNumber(lpLinkHandle);
      }

      public string Machine(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPSWOP_getMachine(lpLinkHandle, 20, false);
      }

      public string SerialNo(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPSWOP_getSerialNo(lpLinkHandle, 20);
      }

      public int getModeGroupCoordNumber(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPgetModeGroupCoordNumber(lpLinkHandle, 1);
      }

      public int getNumOfOption(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPSWOP_getNumOfOption(lpLinkHandle);
      }

      /// <summary>
      /// The raw integer from the remote call is cast straight to Cnc.EOptionStatus with no range
      /// check, so an unlisted code becomes an unnamed enum value.
      /// </summary>
      public Cnc.EOptionStatus isOptionEnabled(IntPtr lpLinkHandle, int nOptionID)
      {
        return (Cnc.EOptionStatus) CKrnlAPI.MultiTCPSWOP_isOptionEnabled(lpLinkHandle, nOptionID);
      }
    }

    public class TUseTimeZone
    {
      internal TUseTimeZone()
      {
      }

      public int Status(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPUT_getStatus(lpLinkHandle);
      }

      public int TimeStart(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPUT_getTimeStart(lpLinkHandle);
      }

      public int TimeSet(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPUT_getTimeSet(lpLinkHandle);
      }

      public int TimeRemain(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPUT_getTimeRemain(lpLinkHandle);
      }

      public string PassSeed(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPUT_getPassSeed(lpLinkHandle, 20);
      }

      /// <summary>
      /// szCncData is an out string filled by the call; the integer return is the call's status.
      /// </summary>
      public int RequestUTChannel(IntPtr lpLinkHandle, string szToken, out string szCncData)
      {
        return CKrnlAPI.MultiTCPUT_RequestUTChannel(lpLinkHandle, szToken, out szCncData);
      }

      public int GetUTChannelState(IntPtr lpLinkHandle, string szDeviceID)
      {
        return CKrnlAPI.MultiTCPUT_GetUTChannelState(lpLinkHandle, szDeviceID);
      }

      public int SetCncUseTime(IntPtr lpLinkHandle, string szPassWord)
      {
        return CKrnlAPI.MultiTCPUT_SetCncUseTime(lpLinkHandle, szPassWord);
      }
    }

    public class TStateZone
    {
      internal TStateZone()
      {
      }

      /// <summary>
      /// Length, Dump and GetValue all address one integer state table. Dump returns a block of
      /// nLengthToRead entries starting at nFirst, and GetValue returns a single entry.
      /// </summary>
      public int Length(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPNcStateGetCapacity(lpLinkHandle);
      }

      public int[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
      {
        return CKrnlAPI.MultiTCPNcStateDump(lpLinkHandle, nFirst, nLengthToRead);
      }

      public string CurrentMainProgram(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPNcGetMainProgramName(lpLinkHandle, 1);
      }

      public string CurrentProgram(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPNcGetExeProgramName(lpLinkHandle, 1);
      }

      public int GetValue(IntPtr lpLinkHandle, int index)
      {
        return CKrnlAPI.MultiTCPNcStateGetValue(lpLinkHandle, index);
      }

      /// <summary>
      /// This overload supplies coordinate ID 1. Callers that need another coordinate use the
      /// five-argument overload below.
      /// </summary>
      public bool AssignMainProgram(IntPtr lpLinkHandle, string ProgramName, int nSequenceNumber, int nLineNumber)
      {
        return this.AssignMainProgram(lpLinkHandle, ProgramName, 1, nSequenceNumber, nLineNumber);
      }

      public bool AssignMainProgram(IntPtr lpLinkHandle, string ProgramName, int nCoordID, int nSequenceNumber, int nLineNumber)
      {
        return CKrnlAPI.NcAssignMainProgram(lpLinkHandle, ProgramName, nCoordID, nSequenceNumber, nLineNumber);
      }

      public void NcPutRelativePosition(IntPtr lpLinkHandle, int index, int RelValue)
      {
        CKrnlAPI.MultiTCPNcPutRelativePosition(lpLinkHandle, index, RelValue, 16);
      }
    }

    [Serializable]
    public class TPLCZone
    {
      /// <summary>
      /// Each PLC area gets its own object, created along with the TPLCZone instance and returned
      /// by the matching property. Like the outer zones, these objects carry no link state.
      /// </summary>
      private RemoteCnc.TPlcIBitZone m_PlcIBit = new RemoteCnc.TPlcIBitZone();
      private RemoteCnc.TPlcOBitZone m_PlcOBit = new RemoteCnc.TPlcOBitZone();
      private RemoteCnc.TPlcCBitZone m_PlcCBit = new RemoteCnc.TPlcCBitZone();
      private RemoteCnc.TPlcSBitZone m_PlcSBit = new RemoteCnc.TPlcSBitZone();
      private RemoteCnc.TPlcABitZone m_PlcABit = new RemoteCnc.TPlcABitZone();
      private RemoteCnc.TPlcRRegisterZone m_PlcRRegister = new RemoteCnc.TPlcRRegisterZone();
      private RemoteCnc.TPlcTimerZone m_PlcTimer = new RemoteCnc.TPlcTimerZone();
      private RemoteCnc.TPlcCounterZone m_PlcCounter = new RemoteCnc.TPlcCounterZone();

      internal TPLCZone()
      {
      }

      public RemoteCnc.TPlcIBitZone IBit
      {
        get
        {
          return this.m_PlcIBit;
        }
      }

      public RemoteCnc.TPlcOBitZone OBit
      {
        get
        {
          return this.m_PlcOBit;
        }
      }

      public RemoteCnc.TPlcCBitZone CBit
      {
        get
        {
          return this.m_PlcCBit;
        }
      }

      public RemoteCnc.TPlcSBitZone SBit
      {
        get
        {
          return this.m_PlcSBit;
        }
      }

      public RemoteCnc.TPlcABitZone ABit
      {
        get
        {
          return this.m_PlcABit;
        }
      }

      public RemoteCnc.TPlcRRegisterZone RRegister
      {
        get
        {
          return this.m_PlcRRegister;
        }
      }

      public RemoteCnc.TPlcTimerZone Timer
      {
        get
        {
          return this.m_PlcTimer;
        }
      }

      public RemoteCnc.TPlcCounterZone Counter
      {
        get
        {
          return this.m_PlcCounter;
        }
      }
    }

    [Serializable]
    public class TPlcIBitZone
    {
      internal TPlcIBitZone()
      {
      }

      /// <summary>
      /// Every Length in the PLC zones requests the whole capacity record from the remote and keeps
      /// one field of it, so reading several lengths costs one capacity query each.
      /// </summary>
      public int Length(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).IBits;
      }

      public byte[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
      {
        return CKrnlAPI.MultiTCPLgcDumpIBits(lpLinkHandle, nFirst, nLengthToRead);
      }

      public byte GetValue(IntPtr lpLinkHandle, int index)
      {
        return CKrnlAPI.MultiTCPLgcGetIBit(lpLinkHandle, index);
      }

      /// <summary>
      /// Returns the remote write status. Only the I, C and S bit areas and the R registers have a
      /// PutValue here; O bits, A bits, timers and counters can only be read through these classes.
      /// </summary>
      public int PutValue(IntPtr lpLinkHandle, int index, byte newVal)
      {
        return CKrnlAPI.MultiTCPLgcPutIBit(lpLinkHandle, index, newVal);
      }
    }

    [Serializable]
    public class TPlcOBitZone
    {
      internal TPlcOBitZone()
      {
      }

      public int Length(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).OBits;
      }

      public byte[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
      {
        return CKrnlAPI.MultiTCPLgcDumpOBits(lpLinkHandle, nFirst, nLengthToRead);
      }

      public byte GetValue(IntPtr lpLinkHandle, int index)
      {
        return CKrnlAPI.MultiTCPLgcGetOBit(lpLinkHandle, index);
      }
    }

    [Serializable]
    public class TPlcCBitZone
    {
      internal TPlcCBitZone()
      {
      }

      public int Length(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).CBits;
      }

      public byte[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
      {
        return CKrnlAPI.MultiTCPLgcDumpCBits(lpLinkHandle, nFirst, nLengthToRead);
      }

      public byte GetValue(IntPtr lpLinkHandle, int index)
      {
        return CKrnlAPI.MultiTCPLgcGetCBit(lpLinkHandle, index);
      }

      public int PutValue(IntPtr lpLinkHandle, int index, byte newVal)
      {
        return CKrnlAPI.MultiTCPLgcPutCBit(lpLinkHandle, index, newVal);
      }
    }

    [Serializable]
    public class TPlcSBitZone
    {
      internal TPlcSBitZone()
      {
      }

      public int Length(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).SBits;
      }

      public byte[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
      {
        return CKrnlAPI.MultiTCPLgcDumpSBits(lpLinkHandle, nFirst, nLengthToRead);
      }

      public byte GetValue(IntPtr lpLinkHandle, int index)
      {
        return CKrnlAPI.MultiTCPLgcGetSBit(lpLinkHandle, index);
      }

      public int PutValue(IntPtr lpLinkHandle, int index, byte newVal)
      {
        return CKrnlAPI.MultiTCPLgcPutSBit(lpLinkHandle, index, newVal);
      }
    }

    [Serializable]
    public class TPlcABitZone
    {
      internal TPlcABitZone()
      {
      }

      public int Length(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).ABits;
      }

      public byte[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
      {
        return CKrnlAPI.MultiTCPLgcDumpABits(lpLinkHandle, nFirst, nLengthToRead);
      }

      public byte GetValue(IntPtr lpLinkHandle, int index)
      {
        return CKrnlAPI.MultiTCPLgcGetABit(lpLinkHandle, index);
      }
    }

    [Serializable]
    public class TPlcRRegisterZone
    {
      internal TPlcRRegisterZone()
      {
      }

      public int Length(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).RRegister;
      }

      /// <summary>
      /// Loads text through RemoteOcApi, with nNo as the register number, rather than through the
      /// integer register calls the other members use.
      /// </summary>
      public string GetString(IntPtr lpLinkHandle, int nNo)
      {
        return RemoteOcApi.MultiTCPCncLoadStringExt(lpLinkHandle, 2, nNo);
      }

      public int[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
      {
        return CKrnlAPI.MultiTCPLgcDumpRRegister(lpLinkHandle, nFirst, nLengthToRead);
      }

      public int GetValue(IntPtr lpLinkHandle, int index)
      {
        return CKrnlAPI.MultiTCPLgcGetRRegister(lpLinkHandle, index);
      }

      public int PutValue(IntPtr lpLinkHandle, int index, int newVal)
      {
        return CKrnlAPI.MultiTCPLgcPutRRegister(lpLinkHandle, index, newVal);
      }
    }

    [Serializable]
    public class TPlcTimerZone
    {
      internal TPlcTimerZone()
      {
      }

      public int Length(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).Timer;
      }

      public TPlcTimer[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
      {
        return CKrnlAPI.MultiTCPLgcDumpTimer(lpLinkHandle, nFirst, nLengthToRead);
      }

      public TPlcTimer GetValue(IntPtr lpLinkHandle, int index)
      {
        return CKrnlAPI.MultiTCPLgcGetTimer(lpLinkHandle, index);
      }
    }

    [Serializable]
    public class TPlcCounterZone
    {
      internal TPlcCounterZone()
      {
      }

      public int Length(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPLgcGetCapacity(lpLinkHandle).Counter;
      }

      public TPlcCounter[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
      {
        return CKrnlAPI.MultiTCPLgcDumpCounter(lpLinkHandle, nFirst, nLengthToRead);
      }

      public TPlcCounter GetValue(IntPtr lpLinkHandle, int index)
      {
        return CKrnlAPI.MultiTCPLgcGetCounter(lpLinkHandle, index);
      }
    }

    public class TGlobalVariableZone
    {
      internal TGlobalVariableZone()
      {
      }

      public int Length(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPNcGlobalGetCapacity(lpLinkHandle);
      }

      /// <summary>
      /// Values move as object, so callers cast what GetValue returns, and PutValue hands whatever
      /// object it receives to the remote layer. Dump returns the same boxed form for a range.
      /// </summary>
      public object GetValue(IntPtr lpLinkHandle, int nNo)
      {
        return CKrnlAPI.MultiTCPNcGlobalGetValue(lpLinkHandle, nNo);
      }

      public void PutValue(IntPtr lpLinkHandle, int nNo, object newVal)
      {
        CKrnlAPI.MultiTCPNcGlobalPutValue(lpLinkHandle, nNo, newVal);
      }

      public object[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
      {
        return CKrnlAPI.MultiTCPNcGlobalDump(lpLinkHandle, nFirst, nLengthToRead);
      }
    }

    public class TSystemVariableZone
    {
      internal TSystemVariableZone()
      {
      }

      /// <summary>
      /// Each member takes an ID ahead of the variable number and forwards to the
      /// coordinate-variable calls, so ID selects which set is read or written.
      /// </summary>
      public object[] Dump(IntPtr lpLinkHandle, int ID, int nFirst, int nLengthToRead)
      {
        return CKrnlAPI.MultiTCPNcCoordVarDump(lpLinkHandle, ID, nFirst, nLengthToRead);
      }

      public object GetValue(IntPtr lpLinkHandle, int ID, int nNo)
      {
        return CKrnlAPI.MultiTCPNcCoordVarGetValue(lpLinkHandle, ID, nNo);
      }

      public void PutValue(IntPtr lpLinkHandle, int ID, int nNo, object newVal)
      {
        CKrnlAPI.MultiTCPNcCoordVarPutValue(lpLinkHandle, ID, nNo, newVal);
      }
    }

    public class TCoordStateVariableZone
    {
      internal TCoordStateVariableZone()
      {
      }

      /// <summary>
      /// This zone offers only a read, and values come back boxed as object, as with the system
      /// variables.
      /// </summary>
      public object GetValue(IntPtr lpLinkHandle, int ID, int nNo)
      {
        return CKrnlAPI.MultiTCPNcCoordStateGetValue(lpLinkHandle, ID, nNo);
      }
    }

    public class TRegistryVariableZone
    {
      internal TRegistryVariableZone()
      {
      }

      public int RegistryVersion(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPRegistryGetVersion(lpLinkHandle);
      }

      public int GetValue(IntPtr lpLinkHandle, int index)
      {
        return CKrnlAPI.MultiTCPRegistryGetValue(lpLinkHandle, index);
      }

      public int PutValue(IntPtr lpLinkHandle, int index, int newVal)
      {
        return CKrnlAPI.MultiTCPRegistryPutValue(lpLinkHandle, index, newVal);
      }
    }

    [Serializable]
    public class TDebugVariableZone
    {
      internal TDebugVariableZone()
      {
      }

      public int Length(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPNcDebugGetCapacity(lpLinkHandle);
      }

      public int[] Dump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
      {
        return CKrnlAPI.MultiTCPNcDebugDump(lpLinkHandle, nFirst, nLengthToRead);
      }
    }

    public class TSystemParameterZone
    {
      internal TSystemParameterZone()
      {
      }

      /// <summary>
      /// Returns the parameter descriptions as a whole array, while GetValue and PutValue work on
      /// one parameter by index.
      /// </summary>
      public TParamSpec[] GetSchema(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPParamDump(lpLinkHandle);
      }

      /// <summary>
      /// The status the read returns is not kept. The value comes from the by-ref slot initialised
      /// to 0, so 0 is returned whenever the call writes nothing into it.
      /// </summary>
      public int GetValue(IntPtr lpLinkHandle, int index)
      {
        int nVal = 0;
        CKrnlAPI.MultiTCPParamGetValue(lpLinkHandle, index, ref nVal);
        return nVal;
      }

      public int PutValue(IntPtr lpLinkHandle, int index, int newVal)
      {
        return CKrnlAPI.MultiTCPParamPutValue(lpLinkHandle, index, newVal);
      }
    }

    public class TCncAlarmZone
    {
      internal TCncAlarmZone()
      {
      }

      public int PendingCount(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPNcGetPendingAlarmSize(lpLinkHandle);
      }

      public TAlarmInfo[] GetHistory(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPNcDumpAlarmHistory(lpLinkHandle, 400);
      }

      public TAlarmInfo[] GetPending(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPNcDumpPendingAlarm(lpLinkHandle, 40);
      }

      /// <summary>
      /// Returns THistoryALMInfo records rather than TAlarmInfo, read through a separate remote
      /// call from the one GetHistory uses.
      /// </summary>
      public THistoryALMInfo[] GetHistoryDuration(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPNcDumpAlarmHistoryDuration(lpLinkHandle, 400);
      }
    }

    public class TWorkpieceFrameZone
    {
      internal TWorkpieceFrameZone()
      {
      }

      /// <summary>
      /// Number 0 selects the external frame, read through its own call with no number. Any other
      /// nNo goes to the numbered frame call; for example, nNo 2 reads frame 2. PutWorkpieceFrame
      /// routes writes the same way, so reads and writes for a number always hit the same frame.
      /// </summary>
      public TWorkpieceFrame GetWorkpieceFrame(IntPtr lpLinkHandle, int nNo)
      {
        if (nNo == 0)
          return CKrnlAPI.MultiTCPNcGetExternWorkpieceZero(lpLinkHandle);
        return CKrnlAPI.MultiTCPNcGetWorkpieceZero(lpLinkHandle, nNo);
      }

      public void PutWorkpieceFrame(IntPtr lpLinkHandle, int nNo, TWorkpieceFrame newVal)
      {
        if (nNo == 0)
          CKrnlAPI.MultiTCPNcPutExternWorkpieceZero(lpLinkHandle, newVal);
        else
          CKrnlAPI.MultiTCPNcPutWorkpieceZero(lpLinkHandle, nNo, newVal);
      }
    }

    public class TToolTableZone
    {
      /// <summary>
      /// The mill and lathe views share the remote tool-count and tool-compensation calls and
      /// differ only in how much of each offset record they map.
      /// </summary>
      private RemoteCnc.TMillToolTable m_MillToolTable = new RemoteCnc.TMillToolTable();
      private RemoteCnc.TLatheToolTable m_LatheToolTable = new RemoteCnc.TLatheToolTable();

      internal TToolTableZone()
      {
      }

      public RemoteCnc.TMillToolTable Mill
      {
        get
        {
          return this.m_MillToolTable;
        }
      }

      public RemoteCnc.TLatheToolTable Lathe
      {
        get
        {
          return this.m_LatheToolTable;
        }
      }
    }

    public class TMillToolTable
    {
      internal TMillToolTable()
      {
      }

      public int Length
      {
        get
        {
          return CKrnlAPI.MultiTCPNcGetEnabledToolNumber(IntPtr.Zero);
        }
      }

      /// <summary>
      /// Returns the tool count for the given link, using the same remote call as the Length
      /// property.
      /// </summary>
      public int GetLength(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPNcGetEnabledToolNumber(lpLinkHandle);
      }

      /// <summary>
      /// A mill tool uses only slot 0 of the geometry and wear length arrays, plus the two radius
      /// values. The nose and angle in the remote record are not copied.
      /// </summary>
      public Cnc.TMillTool GetMillTool(IntPtr lpLinkHandle, int index)
      {
        TToolOffset compensation = CKrnlAPI.MultiTCPNcGetToolCompensation(lpLinkHandle, index);
        Cnc.TMillTool tMillTool = new Cnc.TMillTool();
        tMillTool.LengthGeometry = compensation.LengthGeometry.Value[0];
        tMillTool.LengthWear = compensation.LengthWear.Value[0];
        tMillTool.RadiusGeometry = compensation.RadiusGeometry;
        tMillTool.RadiusWear = compensation.RadiusWear;
        return tMillTool;
      }

      /// <summary>
      /// Builds a complete offset record from mill data. Slot 0 of each length array gets the
      /// tool's value, the other slots keep whatever the freshly created TLengthGeometry and
      /// TLengthWear hold, and nose and angle are set to zero. Writing a mill tool therefore also
      /// replaces any lathe-style nose, angle or extra length slots stored for that tool number.
      /// </summary>
      public void PutMillTool(IntPtr lpLinkHandle, Cnc.TMillTool ToolData, int ToolNo, Cnc.ToolCompenstation ToolComType)
      {
        TToolOffset tToolOffset = new TToolOffset();
        TLengthGeometry tLengthGeometry = new TLengthGeometry();
        TLengthWear tLengthWear = new TLengthWear();
        tLengthGeometry.Value[0] = ToolData.LengthGeometry;
        tLengthWear.Value[0] = ToolData.LengthWear;
        tToolOffset.ToolNose = 0;
        tToolOffset.ToolAngle = 0.0;
        tToolOffset.LengthGeometry = tLengthGeometry;
        tToolOffset.LengthWear = tLengthWear;
        tToolOffset.RadiusGeometry = ToolData.RadiusGeometry;
        tToolOffset.RadiusWear = ToolData.RadiusWear;
        CKrnlAPI.MultiTCPNcPutToolCompensation(lpLinkHandle, ToolNo, tToolOffset);
        // The log word puts the tool number from bit 8 up and the compensation type in the low
        // bits. Tool 5 with type 2 gives 0x0502 (1282). The final ushort cast keeps 16 bits, so
        // only the low 8 bits of ToolNo survive, and a type value of 256 or more overlaps the tool
        // field.
        ushort log = (ushort) ((uint) (ushort) ToolNo << 8 | (uint) (ushort) ToolComType);
        // Event 50 is also the ID that PutLatheTool posts after its write, so both tool writers
        // log under one event and differ only in the data word.
        int num = RemoteCnc.OPLogPost(lpLinkHandle, (ushort) 50, log) ? 1 : 0;
      }
    }

    public class TLatheToolTable
    {
      internal TLatheToolTable()
      {
      }

      public int Length
      {
        get
        {
          return CKrnlAPI.MultiTCPNcGetEnabledToolNumber(IntPtr.Zero);
        }
      }

      public int GetLength(IntPtr lpLinkHandle)
      {
        return CKrnlAPI.MultiTCPNcGetEnabledToolNumber(lpLinkHandle);
      }

      /// <summary>
      /// Copies nose, angle, both radii and all 12 length slots. The loop indexes 0 to 11 on both
      /// sides, so the remote arrays and the TLatheTool arrays must each hold at least 12 entries,
      /// or IndexOutOfRangeException is thrown.
      /// </summary>
      public Cnc.TLatheTool GetLatheTool(IntPtr lpLinkHandle, int index)
      {
        Cnc.TLatheTool tLatheTool = new Cnc.TLatheTool();
        TToolOffset compensation = CKrnlAPI.MultiTCPNcGetToolCompensation(lpLinkHandle, index);
        tLatheTool.ToolNose = compensation.ToolNose;
        tLatheTool.ToolAngle = compensation.ToolAngle;
        tLatheTool.RadiusGeometry = compensation.RadiusGeometry;
        tLatheTool.RadiusWear = compensation.RadiusWear;
        for (int index1 = 0; index1 < 12; ++index1)
        {
          tLatheTool.LengthGeometry[index1] = compensation.LengthGeometry.Value[index1];
          tLatheTool.LengthWear[index1] = compensation.LengthWear.Value[index1];
        }
        return tLatheTool;
      }

      /// <summary>
      /// Mirrors GetLatheTool field for field. A tool read and written back unchanged therefore
      /// sends the same nose, angle, radius and 12 length values.
      /// </summary>
      public void PutLatheTool(IntPtr lpLinkHandle, Cnc.TLatheTool ToolData, int ToolNo, int AxisNo, Cnc.ToolCompenstation ToolComType)
      {
        TToolOffset tToolOffset = new TToolOffset();
        TLengthGeometry tLengthGeometry = new TLengthGeometry();
        TLengthWear tLengthWear = new TLengthWear();
        for (int index = 0; index < 12; ++index)
        {
          tLengthGeometry.Value[index] = ToolData.LengthGeometry[index];
          tLengthWear.Value[index] = ToolData.LengthWear[index];
        }
        tToolOffset.ToolNose = ToolData.ToolNose;
        tToolOffset.ToolAngle = ToolData.ToolAngle;
        tToolOffset.RadiusGeometry = ToolData.RadiusGeometry;
        tToolOffset.RadiusWear = ToolData.RadiusWear;
        tToolOffset.LengthGeometry = tLengthGeometry;
        tToolOffset.LengthWear = tLengthWear;
        CKrnlAPI.MultiTCPNcPutToolCompensation(lpLinkHandle, ToolNo, tToolOffset);
        // Packs the tool number into bits 8 to 15, the axis number into bits 4 to 7 and the
        // compensation type into bits 0 to 3. Tool 5, axis 2 and type 1 give 0x0521 (1313). The
        // parts are ORed without masking, so an axis or type of 16 or more runs into the
        // neighbouring field.
        ushort log = (ushort) ((uint) (ushort) ToolNo << 8 | (uint) (ushort) ((uint) (ushort) AxisNo << 4) | (uint) (ushort) ToolComType);
        int num = RemoteCnc.OPLogPost(lpLinkHandle, (ushort) 50, log) ? 1 : 0;
      }
    }

    /// <summary>
    /// Pages through the remote operation log. The read position lives in the inherited
    /// _DumpHandle, which the remote call advances and ReadNext stores back after each call. The
    /// inherited _ReadCount counts entries delivered so far and decides whether a call is sent as a
    /// first read.
    /// </summary>
    public class OPLogReader : Cnc.OPLogReader
    {
      private IntPtr _lpLinkHandle;

      public OPLogReader(IntPtr lpLinkHandle)
      {
        // Must be assigned before the estimate below, because EstimateRemaininfCountOnly sends its
        // probe through this field.
        this._lpLinkHandle = lpLinkHandle;
        this._ReadCount = 0U;
        // The estimate uses a throwaway handle of its own, so the real read position is untouched
        // and still starts at the 0 set on the next line.
        this._EstimateRemainingCount = this.EstimateRemaininfCountOnly();
        this._DumpHandle = 0U;
      }

      public override Cnc.TOPLog[] ReadNext(uint count)
      {
        // A stored -1 makes this and every later call return null without another remote call,
        // since nothing in this class resets the field. The constructor's estimate cannot produce
        // -1, so only a ReadNext reply can set it.
        if (this._EstimateRemainingCount == -1)
          return (Cnc.TOPLog[]) null;
        // A local copy goes by ref into the dump and is written back afterwards, carrying the read
        // position into the next ReadNext.
        uint _DumpHandle = this._DumpHandle;
        uint[] lpdwLogs = new uint[(int) count];
        // count goes in as the buffer size and comes back as the number of entries actually
        // returned. The last argument is 1 only while _ReadCount is 0 and 0 afterwards; if a first
        // call returns no entries, _ReadCount stays 0 and the next call sends 1 again. The return
        // value replaces the remaining-count estimate.
        this._EstimateRemainingCount = CKrnlAPI.MultiTCPOPLogDump(this._lpLinkHandle, ref _DumpHandle, lpdwLogs, ref count, this._ReadCount == 0U ? (byte) 1 : (byte) 0);
        this._DumpHandle = _DumpHandle;
        if (this._EstimateRemainingCount == -1)
          return (Cnc.TOPLog[]) null;
        // _ReadCount grows by the returned count, not the requested one: asking for 100 and
        // getting 30 adds 30.
        this._ReadCount += count;
        // The result is sized to the returned count, so a short read gives a shorter array and the
        // unused tail of lpdwLogs is dropped.
        Cnc.TOPLog[] tOpLogArray = new Cnc.TOPLog[(int) count];
        for (int index = 0; (long) index < (long) count; ++index)
        {
          // Each word splits into ID and data the way OPLogPost packed it. The cast to int can
          // make the value negative, but the ushort casts drop the sign bits the shift brings in,
          // so 0xFFFF0001 still gives ID 65535 and data 1.
          int num = (int) lpdwLogs[index];
          tOpLogArray[index].ID = (ushort) (num >> 16);
          tOpLogArray[index].Data = (ushort) (num & (int) ushort.MaxValue);
        }
        return tOpLogArray;
      }

      /// <summary>
      /// Probes with a null buffer, a zero count, a fresh handle of 0 and the first-read flag 1, so
      /// the reader's own position is never touched. A -1 reply is turned into 0, which keeps a new
      /// reader from starting in the stopped state.
      /// </summary>
      protected override int EstimateRemaininfCountOnly()
      {
        uint lpdwArgs = 0;
        uint _DumpHandle = 0;
        int num = CKrnlAPI.MultiTCPOPLogDump(this._lpLinkHandle, ref _DumpHandle, (uint[]) null, ref lpdwArgs, (byte) 1);
        if (num != -1)
          return num;
        return 0;
      }
    }
  }
}
