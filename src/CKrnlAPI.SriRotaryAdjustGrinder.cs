/*
 * Wraps kernel operations as static calls: spindle-axis tuning, serial remote-interface ports and
 * stations (configuration, state, firmware update), rotary-axis parameters, monitoring and tuning,
 * spindle positioning home offsets, and grinder tuning. Each method fills an input block, passes
 * it with an operation code and the byte sizes to OcApi.KrnlAPI, and reports failure if either the
 * call's return code or the hr status that the kernel writes into the reply fails the FAILED test.
 * Fixed layouts travel as marshalled structs passed by ref. Layouts holding several records or
 * arrays are built or parsed by byte offset in unmanaged memory from JMarshal.AllocHGlobal, which
 * each such method frees on every exit after a successful allocation. The methods keep no shared
 * state between calls. Rot_ParamDump depends on Rot_ParamGetCapacity to size its buffer and result
 * array.
 */
using System;
using System.Runtime.InteropServices;

using TParamSpec = Calleno.OpenCNC.TParamSpec;

namespace Calleno.OpenCNC
{
    partial class CKrnlAPI
    {

        /// <summary>
        /// Asks the kernel to stop the tuning run on the given axis ID. Returns false if the call
        /// itself fails, or if the call succeeds but the hr in the reply fails. Both checks are
        /// needed because a successful call can still carry an error status for the operation.
        /// </summary>
        public static bool SPLCA_TuningStop(int nSPLCAxisID)
        {
            In_OCK_SPLCA_TuningStop inTuningStopParam = new In_OCK_SPLCA_TuningStop();
            Out_OCK_SPLCA_TuningStop outTuningStopParam = new Out_OCK_SPLCA_TuningStop();

            inTuningStopParam.nID = nSPLCAxisID;

            // Each buffer goes with its marshalled byte size from Marshal.SizeOf of the struct
            // instance, so the kernel receives the exact size of the input and output layouts for
            // this operation code.
            int retVal = OcApi.KrnlAPI(
                    OCK_CODE.SPLCA_TuningStop,
                    ref inTuningStopParam,
                    Marshal.SizeOf(inTuningStopParam),
                    ref outTuningStopParam,
                    Marshal.SizeOf(outTuningStopParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outTuningStopParam.hr))
                return false;

            return true;
        }

        /// <summary>
        /// Returns the reply's isFinish value and copies the reply's nResult into the caller's ref.
        /// Returns -1 if either check fails, and then leaves nResult unchanged, so callers should
        /// test for -1 before reading nResult.
        /// </summary>
        public static int SPLCA_TuningGetStatus(int nSPLCAxisID, ref int nResult)
        {
            In_OCK_SPLCA_TuningGetStatus inTuningGetStatusParam = new In_OCK_SPLCA_TuningGetStatus();
            Out_OCK_SPLCA_TuningGetStatus outTuningGetStatusParam = new Out_OCK_SPLCA_TuningGetStatus();

            inTuningGetStatusParam.nID = nSPLCAxisID;

            int val = OcApi.KrnlAPI(
                    OCK_CODE.SPLCA_TuningGetStatus,
                    ref inTuningGetStatusParam,
                    Marshal.SizeOf(inTuningGetStatusParam),
                    ref outTuningGetStatusParam,
                    Marshal.SizeOf(outTuningGetStatusParam));

            if (FAILED(val))
                return -1;

            if (FAILED(outTuningGetStatusParam.hr))
                return -1;

            // nResult is written only after both status checks have passed.
            nResult = outTuningGetStatusParam.nResult;
            return outTuningGetStatusParam.isFinish;
        }

        /// <summary>
        /// Passes isServoOn unchanged into the isWatchMode field. No range check is made here, so
        /// any int reaches the kernel as given.
        /// </summary>
        public static bool SPLCA_TuningSetWatchMode(int nSPLCAxisID, int isServoOn)
        {
            In_OCK_SPLCA_TuningSetWatchMode inTuningSetWatchModeParam = new In_OCK_SPLCA_TuningSetWatchMode();
            Out_OCK_SPLCA_TuningSetWatchMode outTuningSetWatchModeParam = new Out_OCK_SPLCA_TuningSetWatchMode();

            inTuningSetWatchModeParam.nID = nSPLCAxisID;
            inTuningSetWatchModeParam.isWatchMode = isServoOn;

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_TuningSetWatchMode,
                ref inTuningSetWatchModeParam,
                Marshal.SizeOf(inTuningSetWatchModeParam),
                ref outTuningSetWatchModeParam,
                Marshal.SizeOf(outTuningSetWatchModeParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outTuningSetWatchModeParam.hr))
                return false;

            return true;
        }
        #region CallenoRemoteInterface Functions
        /// <summary>
        /// Reads one serial port's configuration and copies it field by field into the caller's
        /// struct. Integer codes become the interface enums, and the enabled flag becomes a bool.
        /// The struct is written only after both checks pass, and on failure it keeps its previous
        /// contents.
        /// </summary>
        public static bool SRI_ReadComPortConfig(int nComPortNo, ref CallenoRemoteInterfaceStruct.TComPortConfig ComportConfig)
        {
            In_OCK_SRI_ReadComPortConfigParams inParam = new In_OCK_SRI_ReadComPortConfigParams();
            Out_OCK_SRI_ReadComPortConfigParams outParam = new Out_OCK_SRI_ReadComPortConfigParams();

            inParam.nComPortNo = nComPortNo;

            int retVal = OcApi.KrnlAPI(
                    OCK_CODE.SRI_ReadCommConfig,
                    ref inParam,
                    Marshal.SizeOf(inParam),
                    ref outParam,
                    Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;
            else if (FAILED(outParam.hr))
                return false;

            // Convert.ToBoolean maps 0 to false and any nonzero value to true, so a kernel value
            // of 1 or 2 both give true.
            ComportConfig.bEnabled = System.Convert.ToBoolean(outParam.bEnabled);
            // The enum casts do no validation. An integer that matches no defined member still
            // becomes a value of that enum type and is stored as is.
            ComportConfig.ProtocolType = (CallenoRemoteInterfaceEnum.EProtocolType)outParam.nProtocolType;
            ComportConfig.BaudrateType = (CallenoRemoteInterfaceEnum.EBaudrateType)outParam.nBaudrate;
            ComportConfig.ControlMode = (CallenoRemoteInterfaceEnum.EControlMode)outParam.nControlMode;
            ComportConfig.nScanTime = outParam.nScanTime;
            ComportConfig.nTimeout = outParam.nTimeout;

            return true;
        }

        /// <summary>
        /// Sends the same six settings as SRI_ReadComPortConfig in the other direction. Enums are
        /// cast to int, and the bool is converted by Convert.ToInt32 to exactly 1 or 0. Only the
        /// success or failure status comes back.
        /// </summary>
        public static bool SRI_WriteComPortConfig(int nComPortNo, CallenoRemoteInterfaceStruct.TComPortConfig ComportConfig)
        {
            In_OCK_SRI_WriteComPortConfigParams inParam = new In_OCK_SRI_WriteComPortConfigParams();
            Out_OCK_SRI_WriteComPortConfigParams outParam = new Out_OCK_SRI_WriteComPortConfigParams();

            inParam.nComPortNo = nComPortNo;
            inParam.bEnabled = System.Convert.ToInt32(ComportConfig.bEnabled);
            inParam.nProtocolType = (int)ComportConfig.ProtocolType;
            inParam.nBaudrate = (int)ComportConfig.BaudrateType;
            inParam.nControlMode = (int)ComportConfig.ControlMode;
            inParam.nScanTime = ComportConfig.nScanTime;
            inParam.nTimeout = ComportConfig.nTimeout;

            int retVal = OcApi.KrnlAPI(
                    OCK_CODE.SRI_WriteCommConfig,
                    ref inParam,
                    Marshal.SizeOf(inParam),
                    ref outParam,
                    Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;
            else if (FAILED(outParam.hr))
                return false;

            return true;
        }

        /// <summary>
        /// Reads two station records for one station on one port: a setting record and an installed
        /// record. The reply has no fixed struct. It goes into an unmanaged buffer laid out as a
        /// 4-byte status followed by two consecutive records of JMarshal.SizeOfSriStationInfo bytes
        /// each, and the buffer is parsed by offset.
        /// </summary>
        public static bool SRI_ReadStationInfo(int nComPortNo, int nStationNo, ref CallenoRemoteInterfaceStruct.TStationInfo SettingStationInfo, ref CallenoRemoteInterfaceStruct.TStationInfo InstallStationInfo)
        {
            In_OCK_SRI_ReadStationInfoParams inParam = new In_OCK_SRI_ReadStationInfoParams();

            inParam.nComPortNo = nComPortNo;
            inParam.nStationNo = nStationNo;

            // Size is one int plus two records. For example, with 40-byte records the buffer is 4
            // + 40 * 2 = 84 bytes: the status is at offset 0, the setting record at offset 4 and
            // the installed record at offset 44.
            int OutParamLength = Marshal.SizeOf(typeof(int)) + JMarshal.SizeOfSriStationInfo * 2;
            // A zero pointer is treated as an allocation failure. The method returns before any
            // kernel call, so there is nothing to free.
            IntPtr ptrOutParam = JMarshal.AllocHGlobal(OutParamLength);
            if(ptrOutParam == IntPtr.Zero)
                return false;

            int retVal = OcApi.KrnlAPI(
                    OCK_CODE.SRI_ReadStationInfo,
                    ref inParam,
                    Marshal.SizeOf(inParam),
                    ptrOutParam,
                    OutParamLength);

            // Every exit after the allocation frees the buffer first. Any new early return added
            // below must free it too.
            if (FAILED(retVal))
            {
                JMarshal.FreeHGlobal(ptrOutParam);
                return false;
            }

            // The kernel's own status sits in the first int of the reply buffer. retVal is reused
            // for it, so a failed inner status also returns false before either record is parsed.
            retVal = Marshal.ReadInt32(ptrOutParam);
            if (FAILED(retVal))
            {
                JMarshal.FreeHGlobal(ptrOutParam);
                return false;
            }

            // The first record starts just past the leading HRESULT. The second starts one
            // SizeOfSriStationInfo further on.
            JMarshal.PtrToSriStationInfo(new IntPtr(ptrOutParam.ToInt64() + Marshal.SizeOf(typeof(int))), ref SettingStationInfo);
            JMarshal.PtrToSriStationInfo(new IntPtr(ptrOutParam.ToInt64() + Marshal.SizeOf(typeof(int)) + JMarshal.SizeOfSriStationInfo), ref InstallStationInfo);
            // The buffer is freed only after both records have been copied into the caller's
            // structs.
            JMarshal.FreeHGlobal(ptrOutParam);
            return true;
        }

        /// <summary>
        /// Builds the request by hand in unmanaged memory: the port number at offset 0, the station
        /// number at offset 4, and one station record serialised by JMarshal.SriStationInfoToPtr at
        /// offset 8. Only the setting record is sent. The reply is a fixed struct, and its hr is
        /// checked in the usual way.
        /// </summary>
        public static bool SRI_WriteStationInfo(int nComPortNo, int nStationNo, CallenoRemoteInterfaceStruct.TStationInfo SettingStationInfo)
        {
            // Two ints plus one record, which matches the three writes below. For example, a
            // 40-byte record gives a 48-byte request.
            int InParamLength = Marshal.SizeOf(typeof(int)) * 2 + JMarshal.SizeOfSriStationInfo;
            IntPtr ptrInParam = JMarshal.AllocHGlobal(InParamLength);
            if(ptrInParam == IntPtr.Zero)
                return false;
            Out_OCK_SRI_WriteStationInfoParams outParam = new Out_OCK_SRI_WriteStationInfoParams();

            Marshal.WriteInt32(ptrInParam, nComPortNo);
            // This WriteInt32 overload writes at a byte offset, so nStationNo lands directly after
            // nComPortNo.
            Marshal.WriteInt32(ptrInParam, Marshal.SizeOf(typeof(int)), nStationNo);
            JMarshal.SriStationInfoToPtr(SettingStationInfo, new IntPtr(ptrInParam.ToInt64() + Marshal.SizeOf(typeof(int))*2));

            int retVal = OcApi.KrnlAPI(
                    OCK_CODE.SRI_WriteStationInfo,
                    ptrInParam,
                    InParamLength,
                    ref outParam,
                    Marshal.SizeOf(outParam));

            // Each of the three exits frees the request buffer before returning.
            if (FAILED(retVal))
            {
                JMarshal.FreeHGlobal(ptrInParam);
                return false;
            }
            else if (FAILED(outParam.hr))
            {
                JMarshal.FreeHGlobal(ptrInParam);
                return false;
            }
            JMarshal.FreeHGlobal(ptrInParam);
            return true;
        }

        /// <summary>
        /// Sends no input: the dummy int gives the ref parameter a target, and the length of 0
        /// passes no bytes. Asks the kernel to save the station information. nRepeatRbit is written
        /// only when the call succeeds but the kernel's hr fails. After a full success or a failed
        /// call, the caller's value stays as it was.
        /// </summary>
        public static bool SRI_SaveStationInfo(ref int nRepeatRbit)
        {
            int inParam = 0;
            Out_OCK_SRI_SaveStationInfoParams outParam = new Out_OCK_SRI_SaveStationInfoParams();

            int retVal = OcApi.KrnlAPI(
                    OCK_CODE.SRI_SaveStationInfo,
                    ref inParam,
                    0,
                    ref outParam,
                    Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;
            else if (FAILED(outParam.hr))
            {
                // This failure path is the only place that copies nRepeatRbit out of the reply.
                nRepeatRbit = outParam.nRepeatRbit;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads 16 module status bytes for one station into a new array on the caller's struct.
        /// The unmanaged reply is a 4-byte status followed by the 16 bytes. The status is checked
        /// before any byte is copied, so on failure the existing moduleStatusArray is left in
        /// place.
        /// </summary>
        public static bool SRI_ReadStationState(int nComPortNo, int nStationNo, ref CallenoRemoteInterfaceStruct.TStationState State)
        {
            In_OCK_SRI_ReadStationStateParams inParam = new In_OCK_SRI_ReadStationStateParams();

            inParam.nComPortNo = nComPortNo;
            inParam.nStationNo = nStationNo;

            // 4 + 1 * 16 = 20 bytes in all.
            int OutParamLength = Marshal.SizeOf(typeof(int)) + Marshal.SizeOf(typeof(byte))*16;
            IntPtr ptrOutParam = JMarshal.AllocHGlobal(OutParamLength);
            if(ptrOutParam == IntPtr.Zero)
                return false;

            int retVal = OcApi.KrnlAPI(
                    OCK_CODE.SRI_ReadStationState,
                    ref inParam,
                    Marshal.SizeOf(inParam),
                    ptrOutParam,
                    OutParamLength);

            if (FAILED(retVal))
            {
                JMarshal.FreeHGlobal(ptrOutParam);
                return false;
            }
            // The inner status is read from offset 0 of the reply buffer and replaces the call's
            // return code in retVal.
            retVal = Marshal.ReadInt32(ptrOutParam);
            if (FAILED(retVal))
            {
                JMarshal.FreeHGlobal(ptrOutParam);
                return false;
            }

            // Fills the 16 module status bytes into a new array.
            State.moduleStatusArray = new byte[16];
            // Byte i is read at offset 4 + i. Byte 0 comes from offset 4 and byte 15 from offset
            // 19, which is the last byte of the 20-byte buffer.
            for (int i = 0; i < 16; i++)
                State.moduleStatusArray[i] = Marshal.ReadByte(ptrOutParam, Marshal.SizeOf(typeof(int)) + Marshal.SizeOf(typeof(byte)) * i);

            JMarshal.FreeHGlobal(ptrOutParam);
            return true;	
        }

        /// <summary>
        /// Builds a request of JMarshal.SizeOfSriUpdateFirmwareParamIn bytes. It holds the port and
        /// the station as ints, then 16 ints of module selection flags, then the file name's UTF-16
        /// chars in the space that remains. Only the status of the start request comes back.
        /// SRI_UpdateFirmwareProgress, which takes no port or station, reads a percent and a state
        /// value.
        /// </summary>
        public static bool SRI_UpdateFirmware(int nComPortNo, int nStationNo, bool[]bModuleSelected, string szFilename)
        {
            Out_OCK_SRI_UpdateFirmwareParams outParam = new Out_OCK_SRI_UpdateFirmwareParams();

            int InParamLength = JMarshal.SizeOfSriUpdateFirmwareParamIn;
            IntPtr ptrInParam = JMarshal.AllocHGlobal(InParamLength);
            if(ptrInParam == IntPtr.Zero)
                return false;

            Marshal.WriteInt32(ptrInParam, nComPortNo);
            Marshal.WriteInt32(ptrInParam, Marshal.SizeOf(typeof(int)), nStationNo);
            // Offset now points past the two leading ints, at byte 8.
            int Offset = Marshal.SizeOf(typeof(int)) * 2;

            // bModuleSelected must hold at least 16 entries, because indexes 0 to 15 are read.
            // Each true is written as 1 and each false as 0. After the loop Offset is 8 + 16 * 4 =
            // 72.
            for (int i = 0; i < 16; i++)
            {
                Marshal.WriteInt32(ptrInParam, Offset, System.Convert.ToInt32(bModuleSelected[i]));
                Offset += Marshal.SizeOf(typeof(int));
            }

            // The name must fit in the bytes left after Offset, counted in 2-byte chars. For
            // example, a 584-byte block leaves 512 bytes, so up to 256 chars are accepted. A
            // longer name frees the buffer and returns false. A null name skips both this check
            // and the copy.
            if (szFilename != null && szFilename.Length > (InParamLength - Offset) / sizeof(char))
            {
                JMarshal.FreeHGlobal(ptrInParam);
                return false;
            }
            if (szFilename != null)
                Marshal.Copy(szFilename.ToCharArray(), 0, new IntPtr(ptrInParam.ToInt64() + Offset), szFilename.Length);

            // The full block length is sent, including any bytes past the copied name.
            int retVal = OcApi.KrnlAPI(
                OCK_CODE.SRI_UpdateFirmware,
                ptrInParam,
                InParamLength,
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
            {
                JMarshal.FreeHGlobal(ptrInParam);
                return false;
            }
            else if (FAILED(outParam.hr))
            {
                JMarshal.FreeHGlobal(ptrInParam);
                return false;
            }
            JMarshal.FreeHGlobal(ptrInParam);
            return true;	
        }

        /// <summary>
        /// Takes no input. On success it copies the reply's nPercent and nState into the caller's
        /// refs. If either check fails, both refs stay unchanged.
        /// </summary>
        public static bool SRI_UpdateFirmwareProgress(ref int nPercent, ref int nState)
        {
            int inParam = 0;
            Out_OCK_SRI_UpdateFirmwareProgressParams outParam = new Out_OCK_SRI_UpdateFirmwareProgressParams();

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.SRI_UpdateFirmwareProgress,
                ref inParam,
                0,
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;
            else if (FAILED(outParam.hr))
                return false;

            nPercent = outParam.nPercent;
            nState = outParam.nState;
            return true;	
        }

        /// <summary>
        /// Reads a port's running flag and its measured scan time. The running flag is converted
        /// from int with Convert.ToBoolean, so any nonzero value means true. Both fields are
        /// written only after both checks pass.
        /// </summary>
        public static bool SRI_ReadComPortDbState(int nComPortNo, ref CallenoRemoteInterfaceStruct.TComPortDbState ComportState)
        {
            In_OCK_SRI_ReadCommDbStateParams inParam = new In_OCK_SRI_ReadCommDbStateParams();
            Out_OCK_SRI_ReadCommDbStateParams outParam = new Out_OCK_SRI_ReadCommDbStateParams();

            inParam.nComPortNo = nComPortNo;

            int retVal = OcApi.KrnlAPI(
                    OCK_CODE.SRI_ReadCommDbState,
                    ref inParam,
                    Marshal.SizeOf(inParam),
                    ref outParam,
                    Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;
            else if (FAILED(outParam.hr))
                return false;

            ComportState.bRunning = System.Convert.ToBoolean(outParam.bRunning);
            ComportState.nRealScanTime = outParam.nRealScanTime;

            return true;	
        }

        /// <summary>
        /// Copies the ten fields of the reply's nested StationDbState, one by one, into the
        /// caller's struct after both checks pass. A field added to either struct is carried over
        /// only if it is also added to this list.
        /// </summary>
        public static bool SRI_ReadStationDbState(int nComPortNo, int nStationNo, ref CallenoRemoteInterfaceStruct.TStationDbState StationDbState)
        {
            In_OCK_SRI_ReadStationDbStateParams inParam = new In_OCK_SRI_ReadStationDbStateParams();
            Out_OCK_SRI_ReadStationDbStateParams outParam = new Out_OCK_SRI_ReadStationDbStateParams();

            inParam.nComPortNo = nComPortNo;
            inParam.nStationNo = nStationNo;

            int retVal = OcApi.KrnlAPI(
                    OCK_CODE.SRI_ReadStationDbState,
                    ref inParam,
                    Marshal.SizeOf(inParam),
                    ref outParam,
                    Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;
            else if (FAILED(outParam.hr))
                return false;

            StationDbState.Region = outParam.StationDbState.Region;
            StationDbState.bErrorFlag = outParam.StationDbState.bErrorFlag;
            StationDbState.bTimeoutFlag = outParam.StationDbState.bTimeoutFlag;
            StationDbState.bCRCErrorFlag = outParam.StationDbState.bCRCErrorFlag;
            StationDbState.bByteErrorFlag = outParam.StationDbState.bByteErrorFlag;
            StationDbState.nErrorCode = outParam.StationDbState.nErrorCode;
            StationDbState.ErrorCount = outParam.StationDbState.ErrorCount;
            StationDbState.TimeoutCount = outParam.StationDbState.TimeoutCount;
            StationDbState.CRCErrorCount = outParam.StationDbState.CRCErrorCount;
            StationDbState.ByteErrorCount = outParam.StationDbState.ByteErrorCount;

            return true;
        }

        /// <summary>
        /// Sends a request with no input and reports only whether it succeeded. Nothing in the
        /// reply is read beyond its hr.
        /// </summary>
        public static bool SRI_QueryModuleInfo()
        {
            int inParam = 0;
            Out_OCK_SRI_QueryModuleInfoParams outParam = new Out_OCK_SRI_QueryModuleInfoParams();

            int retVal = OcApi.KrnlAPI(
                    OCK_CODE.SRI_QueryModuleInfo,
                    ref inParam,
                    0,
                    ref outParam,
                    Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;
            else if (FAILED(outParam.hr))
                return false;

            return true;
        }
        #endregion

        #region Krnl Param Toll
        /// <summary>
        /// Returns the kernel's rotary parameter count, or 0 if either check fails. A return of 0
        /// therefore covers both an empty table and a failed call.
        /// </summary>
        public static int Rot_ParamGetCapacity()
        {
            int inParam = 0;
            Out_OCK_Rot_ParamGetCapacity outParam = new Out_OCK_Rot_ParamGetCapacity();

            int retVal = OcApi.KrnlAPI(
                    OCK_CODE.Rot_ParamGetCapacity,
                    ref inParam,
                    0,
                    ref outParam,
                    Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return 0;
            if (FAILED(outParam.hr))
                return 0;

            return outParam.nValue;
        }

        /// <summary>
        /// Returns every rotary parameter spec as an array, or null if the allocation, the call or
        /// the parse fails. The capacity from Rot_ParamGetCapacity is used three times: as the
        /// nLength sent to the kernel, to size the unmanaged reply buffer, and to size the managed
        /// result array. This keeps all three in agreement.
        /// </summary>
        public static TParamSpec[] Rot_ParamDump()
        {
            // If the capacity query fails it yields 0, and the dump is still requested with a
            // length of 0.
            int capacity = Rot_ParamGetCapacity();

            IntPtr ptrOutParam = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_ParamDumpParams(capacity));
            if (ptrOutParam == IntPtr.Zero)
                return null;

            In_OCK_Rot_ParamDump inParam = new In_OCK_Rot_ParamDump();
            inParam.nLength = capacity;

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_ParamDump,
                ref inParam,
                Marshal.SizeOf(inParam),
                ptrOutParam,
                JMarshal.SizeOfOut_OCK_ParamDumpParams(capacity));

            // Only the call's return code is tested here. The parse helper below returns its own
            // status, which replaces retVal and is tested next.
            if (FAILED(retVal))
            {
                JMarshal.FreeHGlobal(ptrOutParam);
                return null;
            }

            TParamSpec[] retVal_ = new TParamSpec[capacity];
            retVal = JMarshal.PtrToOut_OCK_ParamDumpParams(ptrOutParam, ref retVal_, capacity); //將直接讀取指標指向的值
            if (FAILED(retVal))
            {
                JMarshal.FreeHGlobal(ptrOutParam);
                return null;
            }

            // The unmanaged buffer is freed once its contents have been copied into retVal_, and
            // before the array is returned.
            JMarshal.FreeHGlobal(ptrOutParam);

            return retVal_;
        }

        /// <summary>
        /// Writes newVal to parameter number nNo. Neither value is range-checked here.
        /// </summary>
        public static bool Rot_ParamPutValue(int nNo, int newVal)
        {
            In_OCK_Rot_ParamPutValue inParam = new In_OCK_Rot_ParamPutValue();
            Out_OCK_Rot_ParamPutValue outParam = new Out_OCK_Rot_ParamPutValue();

            inParam.nNo = nNo;
            inParam.newVal = newVal;

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_ParamPutValue,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));
            
            if (FAILED(retVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            return true;
        }

        /// <summary>
        /// nValue is written only after both checks pass. On failure the caller's value is left
        /// unchanged.
        /// </summary>
        public static bool Rot_ParamGetValue(int nNo, ref int nValue)
        {
            In_OCK_Rot_ParamGetValue inParam = new In_OCK_Rot_ParamGetValue();
            Out_OCK_Rot_ParamGetValue outParam = new Out_OCK_Rot_ParamGetValue();

            inParam.nNo = nNo;

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_ParamGetValue,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            nValue = outParam.nValue;
            return true;
        }

        /// <summary>
        /// Rejects a name longer than SIZE_DEF.STR chars before any call is made. filename must not
        /// be null, because its Length is read first.
        /// </summary>
        public static bool Rot_ParamImport(string filename)
        {
            if (filename.Length > SIZE_DEF.STR)
                return false;

            In_OCK_Rot_ParamImport inParam = new In_OCK_Rot_ParamImport();
            Out_OCK_Rot_ParamImport outParam = new Out_OCK_Rot_ParamImport();

            // The string goes into the struct field, and the struct's declaration fixes how it is
            // marshalled and its size.
            inParam.filename = filename;

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_ParamImport,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            return true;
        }

        /// <summary>
        /// Uses the same length check and call sequence as Rot_ParamImport, but with the export
        /// operation code. filename must likewise be non-null.
        /// </summary>
        public static bool Rot_ParamExport(string filename)
        {
            if (filename.Length > SIZE_DEF.STR)
                return false;

            In_OCK_Rot_ParamExport inParam = new In_OCK_Rot_ParamExport();
            Out_OCK_Rot_ParamExport outParam = new Out_OCK_Rot_ParamExport();

            inParam.filename = filename;

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_ParamExport,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            return true;
        }
        #endregion
        #region Krnl Monitor Tool
        /// <summary>
        /// After both checks pass, copies the reply's whole TRotMonitor Value for axis ID into
        /// retVal in one struct assignment. On failure retVal is untouched.
        /// </summary>
        public static bool Rot_GetMonitorData(int ID, ref TRotMonitor retVal)
        {
            In_OCK_Rot_GetMonitorData inParam = new In_OCK_Rot_GetMonitorData();
            Out_OCK_Rot_GetMonitorData outParam = new Out_OCK_Rot_GetMonitorData();

            inParam.nID = ID;

            int nRetVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_GetMonitorData,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(nRetVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            retVal = outParam.Value;

            return true;
        }
        /// <summary>
        /// Takes no input. Returns the reply's nSize, or 0 if either check fails.
        /// </summary>
        public static int Rot_GetNumOfMaxAxis()
        {
            int inParam = 0;
            Out_OCK_Rot_GetNumOfMaxAxis outParam = new Out_OCK_Rot_GetNumOfMaxAxis();

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_GetNumOfMaxAxis,
                ref inParam,
                0,
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return 0;

            if (FAILED(outParam.hr))
                return 0;

            return outParam.nSize;
        }

        /// <summary>
        /// Passes IntPtr.Zero with a length of 0 as the input. The other no-input calls instead
        /// pass a ref to a dummy int. Returns the reply's nChTypeArray, or null if either check
        /// fails.
        /// </summary>
        public static int[] Rot_GetTypeOfChArray()
        {
            Out_OCK_Rot_GetTypeOfChArray outParam = new Out_OCK_Rot_GetTypeOfChArray();

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_GetTypeOfChArray,
                System.IntPtr.Zero,
                0,
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return null;

            if (FAILED(outParam.hr))
                return null;

            return outParam.nChTypeArray;
        }
        /// <summary>
        /// A nonzero isSupport becomes true. A failed call also returns false, so false does not
        /// tell "not supported" apart from "query failed".
        /// </summary>
        public static bool Rot_TuningIsSupport(int nRotID)
        {
            In_OCK_Rot_TuningIsSupport inParam = new In_OCK_Rot_TuningIsSupport();
            Out_OCK_Rot_TuningIsSupport outParam = new Out_OCK_Rot_TuningIsSupport();

            inParam.nID = nRotID;

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_TuningIsSupport,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            return Convert.ToBoolean(outParam.isSupport);
        }

        /// <summary>
        /// Copies the default tuning mode and machine type into the caller's refs, only after both
        /// checks pass.
        /// </summary>
        public static bool Rot_TuningGetDefault( int nRotID, ref int nTuningMode, ref int nMachineType)
        {
            In_OCK_Rot_TuningGetDefault inParam = new In_OCK_Rot_TuningGetDefault();
            Out_OCK_Rot_TuningGetDefault outParam = new Out_OCK_Rot_TuningGetDefault();

            inParam.nID = nRotID;

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_TuningGetDefault,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            nTuningMode = outParam.nTuningMode;
            nMachineType = outParam.nMachineType;

            return true;
        }

        /// <summary>
        /// Sends the tuning mode and machine type for one rotary axis unchanged. No range checks
        /// are made here.
        /// </summary>
        public static bool Rot_TuningSetData(int nRotID, int nTuningMode, int nMachineType)
        {
            In_OCK_Rot_TuningSetData inParam = new In_OCK_Rot_TuningSetData();
            Out_OCK_Rot_TuningSetData outParam = new Out_OCK_Rot_TuningSetData();

            inParam.nID = nRotID;
            inParam.nTuningMode = nTuningMode;
            inParam.nMachineType = nMachineType;

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_TuningSetData,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            return true;
        }

        /// <summary>
        /// Starts tuning on one rotary axis. Progress is read with Rot_TuningGetStatus and the run
        /// is ended with Rot_TuningStop, both keyed by the same nRotID.
        /// </summary>
        public static bool Rot_TuningStart(int nRotID)
        {
            In_OCK_Rot_TuningStart inParam = new In_OCK_Rot_TuningStart();
            Out_OCK_Rot_TuningStart outParam = new Out_OCK_Rot_TuningStart();

            inParam.nID = nRotID;
            
            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_TuningStart,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            return true;
        }

        public static bool Rot_TuningStop(int nRotID)
        {
            In_OCK_Rot_TuningStop inParam = new In_OCK_Rot_TuningStop();
            Out_OCK_Rot_TuningStop outParam = new Out_OCK_Rot_TuningStop();

            inParam.nID = nRotID;

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_TuningStop,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            return true;
        }

        /// <summary>
        /// Same contract as SPLCA_TuningGetStatus, but for a rotary axis. Returns isFinish and
        /// writes nResult on success, or returns -1 and leaves nResult unchanged on failure.
        /// </summary>
        public static int Rot_TuningGetStatus(int nRotID, ref int nResult)
        {
            In_OCK_Rot_TuningGetStatus inParam = new In_OCK_Rot_TuningGetStatus();
            Out_OCK_Rot_TuningGetStatus outParam = new Out_OCK_Rot_TuningGetStatus();

            inParam.nID = nRotID;

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_TuningGetStatus,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return -1;

            if (FAILED(outParam.hr))
                return -1;

            nResult = outParam.nResult;
            return outParam.isFinish;
        }

        /// <summary>
        /// Passes isServoOn unchanged as isWatchMode for the rotary axis. The int is not converted
        /// or checked.
        /// </summary>
        public static bool Rot_TuningSetWatchMode(int nRotID, int isServoOn)
        {
            In_OCK_Rot_TuningSetWatchMode inParam = new In_OCK_Rot_TuningSetWatchMode();
            Out_OCK_Rot_TuningSetWatchMode outParam = new Out_OCK_Rot_TuningSetWatchMode();

            inParam.nID = nRotID;
            inParam.isWatchMode = isServoOn;

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Rot_TuningSetWatchMode,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            return true;
        }
        #endregion
        #region 定角功能與位置回授功能
        /// <summary>
        /// For Grind  
        /// 開機前利用此函數設定主軸極性(定角)
        /// </summary>
        /// <param name="nSpdID">參數範圍為1~Nsp </param>
        /// <param name="nPosition"> 任何數值，但是通常設定為STP_CON_CMP裡面的值</param>
        public static bool Adjust_SetSpdPosingHomeOffset(int nSpdID, int nPosition)
        {
            // Both values go to the kernel unchanged. The nSpdID range is not checked here.
            In_OCK_Adjust_SetSpdPosingHomeOffset inParam = new In_OCK_Adjust_SetSpdPosingHomeOffset();
            Out_OCK_Adjust_SetSpdPosingHomeOffset outParam = new Out_OCK_Adjust_SetSpdPosingHomeOffset();

            inParam.nSpdID = nSpdID;
            inParam.nPosition = nPosition;


            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Adjust_SetSpdPosingHomeOffset,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            return true;
        }

        /// <summary>
        /// For Grind  
        /// 開機後取得 SPD_POS_HOME_OFST 此值函數設定主軸極性(定角)
        /// </summary>
        /// <param name="nSpdID">參數範圍為1~Nsp</param>
        public static int Adjust_GetSpdPosingHomeOffset(int nSpdID)
        {
            // Returns the reply's nPosition, or -1 if either check fails.
            In_OCK_Adjust_GetSpdPosingHomeOffset inParam = new In_OCK_Adjust_GetSpdPosingHomeOffset();
            Out_OCK_Adjust_GetSpdPosingHomeOffset outParam = new Out_OCK_Adjust_GetSpdPosingHomeOffset();

            inParam.nSpdID = nSpdID;


            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Adjust_GetSpdPosingHomeOffset,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return -1;

            if (FAILED(outParam.hr))
                return -1;

            return outParam.nPosition;
        }

        /// <summary>
        /// For Grind  
        /// 開機後取得此值，並將此函數設定主軸極性(定角)寫入參數表
        /// </summary>
        /// <param name="nSpdID">參數範圍為1~Nsp</param>
        public static bool Adjust_SaveSpdPosingHomeOffset(int nSpdID)
        {
            // Sends only the spindle ID. Whatever value the kernel holds for that spindle is the
            // one saved.
            In_OCK_Adjust_SaveSpdPosingHomeOffset inParam = new In_OCK_Adjust_SaveSpdPosingHomeOffset();
            Out_OCK_Adjust_SaveSpdPosingHomeOffset outParam = new Out_OCK_Adjust_SaveSpdPosingHomeOffset();

            inParam.nSpdID = nSpdID;


            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Adjust_SaveSpdPosingHomeOffset,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            if (FAILED(retVal))
                return false;

            if (FAILED(outParam.hr))
                return false;

            return true;
        }

        /// <summary>
        /// For Grind  
        /// 取得此轉速下，Encoder回授的相對位置
        /// </summary>
        /// <param name="nSpdID">參數範圍為1~Nsp</param>
        public static int Adjust_GetSpdEncFeedbackPos(int nSpdID)
        {
            // Sends only the spindle ID. On success the position comes from the reply's nPosition.
            In_OCK_Adjust_GetSpdEncFeedbackPos inParam = new In_OCK_Adjust_GetSpdEncFeedbackPos();
            Out_OCK_Adjust_GetSpdEncFeedbackPos outParam = new Out_OCK_Adjust_GetSpdEncFeedbackPos();

            inParam.nSpdID = nSpdID;


            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Adjust_GetSpdEncFeedbackPos,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            // On failure this returns the raw status code rather than a sentinel. When only the
            // inner hr fails, it returns that hr.
            if (FAILED(retVal))
                return retVal;

            if (FAILED(outParam.hr))
                return outParam.hr;

            return outParam.nPosition;
        }
        
        #endregion
        
        #region Tuning

            /// <summary>
            /// for Grinder
            /// </summary>
        public static bool Grinder_DoTune(int nTunningState, int nSpindleID, int nEncoderType, int nEncoderID, int nSpeed)
        {
            // The five arguments go into In_OCK_Grinder_DoTuneAngle, whose field names differ from
            // the parameter names: nSpindleID is stored as nSpdID and nSpeed as SpdSpeed.
            In_OCK_Grinder_DoTuneAngle inParam = new In_OCK_Grinder_DoTuneAngle();
            Out_OCK_Grinder_DoTuneAngle outParam = new Out_OCK_Grinder_DoTuneAngle();

            inParam.nTunningState = nTunningState;
            inParam.nSpdID = nSpindleID;
            inParam.nEncoderType = nEncoderType;
            inParam.nEncoderID = nEncoderID;
            inParam.SpdSpeed = nSpeed;            

            int retVal = OcApi.KrnlAPI(
                OCK_CODE.Grinder_DoTune,
                ref inParam,
                Marshal.SizeOf(inParam),
                ref outParam,
                Marshal.SizeOf(outParam));

            // Short-circuit evaluation means outParam.hr is tested only when the call itself
            // succeeded. Either failure returns false.
            if (FAILED(retVal) || FAILED(outParam.hr))
            {
                return false;
            }

            return true;
        }

        #endregion
    }


}
