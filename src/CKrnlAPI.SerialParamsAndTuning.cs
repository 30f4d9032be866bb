/*
 * Wraps kernel commands for serial servo parameters, serial state-variable services and axis and
 * spindle tuning as static calls. Each method fills a zeroed input struct, sends it with a command
 * code through OcApi.MultiTCPKrnlAPI (given a link handle) or OcApi.KrnlAPI, and then checks two
 * results: the call's own return and the hr carried back in the reply. Either failure turns into a
 * fixed sentinel (-1, 0, false, FAIL) or a silent return, so callers cannot tell a transport
 * failure from one the kernel reported. The two dump methods and the state-variable value read
 * have the kernel write into an unmanaged buffer, whose header words are parsed here before the
 * buffer is freed. The state-variable calls share the handle returned by ServiceReg, and the
 * non-MultiTCP wrappers forward IntPtr.Zero as the link handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
	internal partial class CKrnlAPI
	{
		
		// OCK_CODE.SerialParamGetCapacity
		public static int MultiTCPSerialParam_GetCapacity(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID)
		{
			// default() zeroes every field, so any input field not set below goes to the kernel as
			// zero.
			In_OCK_SerialParamGetCapacity input = default(In_OCK_SerialParamGetCapacity);
			Out_OCK_SerialParamGetCapacity output = default(Out_OCK_SerialParamGetCapacity);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;

			// Both struct sizes come from Marshal.SizeOf, so the kernel is told the marshalled
			// length of each buffer it reads or fills.
			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialParamGetCapacity,
										  ref input,
										  Marshal.SizeOf(input),
										  ref output,
										  Marshal.SizeOf(output));
			// -1 stands for failure at either level, so callers must test for it before treating
			// the result as a capacity.
			if (FAILED(hr)) { return -1; }
			if (FAILED(output.hr)) { return -1; }

			return output.nCapacity;
		}

		// OCK_CODE.SerialParamGetValue
		public static int MultiTCPSerialParam_GetValue(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID, int nParamNo, ref int nValue)
		{
			// Same two-step pattern as GetCapacity, with the parameter number added to select a
			// single parameter.
			In_OCK_SerialParamGetValue input = default(In_OCK_SerialParamGetValue);
			Out_OCK_SerialParamGetValue output = default(Out_OCK_SerialParamGetValue);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;
			input.nNo = nParamNo;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialParamGetValue,
										  ref input,
										  Marshal.SizeOf(input),
										  ref output,
										  Marshal.SizeOf(output));
			// On either failure nValue is not written, so the caller's variable keeps whatever it
			// held before.
			if (FAILED(hr)) { return -1; }
			if (FAILED(output.hr)) { return -1; }

			nValue = output.nValue;

			// The value comes back through nValue and the return carries the reply's status, with
			// -1 reserved for a failed call.
			return output.nStatus;
		}

		// OCK_CODE.SerialParamPutValue
		public static int MultiTCPSerialParam_PutValue(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID, int nParamNo, int nValue)
		{
			In_OCK_SerialParamPutValue input = default(In_OCK_SerialParamPutValue);
			Out_OCK_SerialParamPutValue output = default(Out_OCK_SerialParamPutValue);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;
			input.nNo = nParamNo;
			input.nValue = nValue;
			// bRestore is the only thing that sets this apart from RestoreValue. Both methods send
			// the same SerialParamPutValue command.
			input.bRestore = false;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialParamPutValue,
										  ref input,
										  Marshal.SizeOf(input),
										  ref output,
										  Marshal.SizeOf(output));

			if (FAILED(hr)) { return -1; }
			if (FAILED(output.hr)) { return -1; }

			return output.nStatus;
		}

		// OCK_CODE.SerialParamPutValue
		public static int MultiTCPSerialParam_RestoreValue(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID, int nParamNo, int nValue)
		{
			In_OCK_SerialParamPutValue input = default(In_OCK_SerialParamPutValue);
			Out_OCK_SerialParamPutValue output = default(Out_OCK_SerialParamPutValue);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;
			input.nNo = nParamNo;
			input.nValue = nValue;
			// Setting bRestore to true marks this as a restore instead of an ordinary put, using
			// the same command code and structs as PutValue.
			input.bRestore = true;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialParamPutValue,
										  ref input,
										  Marshal.SizeOf(input),
										  ref output,
										  Marshal.SizeOf(output));

			if (FAILED(hr)) { return -1; }
			if (FAILED(output.hr)) { return -1; }

			return output.nStatus;
		}

		// OCK_CODE.SerialParamGetStatus
		public static int MultiTCPSerialParam_GetStatus(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID, int nParamNo)
		{
			// Reports the status of a single parameter. The -1 failure value shares the int return
			// with whatever status codes the kernel sends.
			In_OCK_SerialParamGetStatus input = default(In_OCK_SerialParamGetStatus);
			Out_OCK_SerialParamGetStatus output = default(Out_OCK_SerialParamGetStatus);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;
			input.nNo = nParamNo;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										   OCK_CODE.SerialParamGetStatus,
										   ref input,
										   Marshal.SizeOf(input),
										   ref output,
										   Marshal.SizeOf(output));
			if (FAILED(hr)) { return -1; }
			if (FAILED(output.hr)) { return -1; }

			return output.nStatus;
		}

		// OCK_CODE.SerialParamIsReady
		public static bool MultiTCPSerialParam_IsReady(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType)
		{
			// Only the axis type is set, so the query does not name a device.
			In_OCK_SerialParamIsReady input = default(In_OCK_SerialParamIsReady);
			Out_OCK_SerialParamIsReady output = default(Out_OCK_SerialParamIsReady);

			input.nType = (int)axisType;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										   OCK_CODE.SerialParamIsReady,
										   ref input,
										   Marshal.SizeOf(input),
										   ref output,
										   Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			// A failed call also gives false, so false can mean either not ready or that the query
			// did not go through.
			return Convert.ToBoolean(output.isReady);
		}

		// OCK_CODE.SerialParamReset
		public static void MultiTCPSerialParam_Reset(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID)
		{
			// Starts a parameter reset for one device. Failures return silently, so GetResetStatus
			// is the only way shown here to learn the outcome.
			In_OCK_SerialParamReset input = default(In_OCK_SerialParamReset);
			Out_OCK_SerialParamReset output = default(Out_OCK_SerialParamReset);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										   OCK_CODE.SerialParamReset,
										   ref input,
										   Marshal.SizeOf(input),
										   ref output,
										   Marshal.SizeOf(output));
			if (FAILED(hr)) { return; }
			if (FAILED(output.hr)) { return; }

			return;
		}

		// OCK_CODE.SerialParamGetResetStatus
		public static SerialServoEnum.EParamResetStatus MultiTCPSerialParam_GetResetStatus(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID)
		{
			In_OCK_SerialParamGetResetStatus input = default(In_OCK_SerialParamGetResetStatus);
			Out_OCK_SerialParamGetResetStatus output = default(Out_OCK_SerialParamGetResetStatus);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										   OCK_CODE.SerialParamGetResetStatus,
										   ref input,
										   Marshal.SizeOf(input),
										   ref output,
										   Marshal.SizeOf(output));
			// Transport and kernel failures both map to the FAIL member, which a genuine FAIL
			// status from the kernel also produces.
			if (FAILED(hr)) { return SerialServoEnum.EParamResetStatus.FAIL; }
			if (FAILED(output.hr)) { return SerialServoEnum.EParamResetStatus.FAIL; }

			// The raw nStatus is cast without a range check, so a number the enum does not define
			// passes through as an undefined enum value.
			return (SerialServoEnum.EParamResetStatus)output.nStatus;
		}

		// OCK_CODE.SerialParamReloadValue
		public static int MultiTCPSerialParam_ReloadValue(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID, int nParamNo)
		{
			// Reloads one parameter, selected by type, device and number. It returns the reply
			// status, or -1 on failure.
			In_OCK_SerialParamReloadValue input = default(In_OCK_SerialParamReloadValue);
			Out_OCK_SerialParamReloadValue output = default(Out_OCK_SerialParamReloadValue);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;
			input.nNo = nParamNo;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										   OCK_CODE.SerialParamReloadValue,
										   ref input,
										   Marshal.SizeOf(input),
										   ref output,
										   Marshal.SizeOf(output));
			if (FAILED(hr)) { return -1; }
			if (FAILED(output.hr)) { return -1; }

			return output.nStatus;
		}

		// OCK_CODE.SerialParamIsSupportParamReset
		public static bool MultiTCPSerialParam_IsSupportParamReset(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID)
		{
			// A false result covers both "not supported" and a failed call.
			In_OCK_SerialParamSupportParamReset input = default(In_OCK_SerialParamSupportParamReset);
			Out_OCK_SerialParamSupportParamReset output = default(Out_OCK_SerialParamSupportParamReset);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										   OCK_CODE.SerialParamIsSupportParamReset,
										   ref input,
										   Marshal.SizeOf(input),
										   ref output,
										   Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			return Convert.ToBoolean(output.isSupport);
		}

		// OCK_CODE.SerialParamIsAbsEncoder
		public static bool MultiTCPSerialParam_IsAbsEncoder(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID)
		{
			// The answer is taken from the reply's isAbsolute field. A failed call reads as not
			// absolute.
			In_OCK_SerialParamGetActiveEncoder input = default(In_OCK_SerialParamGetActiveEncoder);
			Out_OCK_SerialParamGetActiveEncoder output = default(Out_OCK_SerialParamGetActiveEncoder);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										   OCK_CODE.SerialParamIsAbsEncoder,
										   ref input,
										   Marshal.SizeOf(input),
										   ref output,
										   Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			return Convert.ToBoolean(output.isAbsolute);
		}

		// OCK_CODE.SerialParamDump
		public static int MultiTCPSerialParam_Dump(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType,
			int nDeviceID, int nLength, ref List<SerialServoStruct.TSerialParamSpec> tSerialParamSpe,
			ref int nHexFormat)
		{
			// There is no output struct here. The reply is written into a raw unmanaged buffer
			// that is parsed by hand below.
			In_OCK_SerialParamDump input = default(In_OCK_SerialParamDump);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;
			input.nLength = nLength;

			Int32 nIntSize = Marshal.SizeOf(typeof(Int32));
			// Buffer layout: three Int32 header words (result, parameter count, hex format)
			// followed by room for nLength spec records. With 4-byte ints, the records therefore
			// start at byte 12.
			int nBufferSize = nIntSize * 3 + (JMarshal.SizeOfSerialParamSpec * nLength);
			IntPtr intPtr = JMarshal.AllocHGlobal(nBufferSize);
			// A failed allocation returns -1 before any kernel call is made.
			if (intPtr == IntPtr.Zero) { return -1; }

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialParamDump,
										  ref input,
										  Marshal.SizeOf(input),
										  intPtr,
										  nBufferSize);
			// Every early exit frees the buffer first. Unmanaged memory is not collected, so
			// skipping the free would leak it.
			if (FAILED(hr)) { JMarshal.FreeHGlobal(intPtr); return -1; }

			int nWriteIndex = 0;
			// The first header word is the kernel's own result for the dump, checked like
			// output.hr in the other methods.
			hr = Marshal.ReadInt32(intPtr, nWriteIndex);                 // Ptr has mem move to nWritePos;
			if (FAILED(hr)) { JMarshal.FreeHGlobal(intPtr); return -1; }

			nWriteIndex += nIntSize;
			// The count returned to the caller comes from the header. Parsing below is driven by
			// nLength, not by this count.
			int nParamCount = Marshal.ReadInt32(intPtr, nWriteIndex);
			nWriteIndex += nIntSize;
			// The hex-format word is handed back to the caller through the ref parameter.
			nHexFormat = Marshal.ReadInt32(intPtr, nWriteIndex);
			nWriteIndex += nIntSize;
			// Records start right after the three header words. The address is built through
			// ToInt64, so it holds for any pointer size.
			JMarshal.PtrToSerialParamSpec(nLength,
				new IntPtr(intPtr.ToInt64()+nWriteIndex),
				ref tSerialParamSpe);

			// The buffer is released as soon as parsing returns, so nothing may hold on to the
			// pointer past this line.
			JMarshal.FreeHGlobal(intPtr);

			// Returns the kernel's parameter count, or -1 if allocation, the call or the header
			// result failed.
			return nParamCount;
		}

		// OCK_CODE.SerialParam_MemorySave
		public static bool MultiTCPSerialParam_MemorySave(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID)
		{
			// Returns the reply's isSupport field directly as the result, and false on either
			// failure.
			In_OCK_SerialParam_MemorySave input = default(In_OCK_SerialParam_MemorySave);
			Out_OCK_SerialParam_MemorySave output = default(Out_OCK_SerialParam_MemorySave);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialParam_MemorySave,
										  ref input,
										  Marshal.SizeOf(input),
										  ref output,
										  Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			return output.isSupport;
		}

		// OCK_CODE.SerialParam_SaveIsFinish
		public static SerialServoEnum.EParamSaveStatus MultiTCPSerialParam_SaveResult(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID)
		{
			// Sends the SerialParam_SaveIsFinish command. The reply's nResult is cast to
			// EParamSaveStatus, and failures map to FAIL.
			In_OCK_SerialParam_SaveResult input = default(In_OCK_SerialParam_SaveResult);
			Out_OCK_SerialParam_SaveResult output = default(Out_OCK_SerialParam_SaveResult);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialParam_SaveIsFinish,
										  ref input,
										  Marshal.SizeOf(input),
										  ref output,
										  Marshal.SizeOf(output));

			if (FAILED(hr)) { return SerialServoEnum.EParamSaveStatus.FAIL; }
			if (FAILED(output.hr)) { return SerialServoEnum.EParamSaveStatus.FAIL; }

			return (SerialServoEnum.EParamSaveStatus)output.nResult;
		}

		// OCK_CODE.SerialParamRestoreStart
		public static void MultiTCPSerialParam_RestoreStart(IntPtr lpLinkHandle)
		{
			// There is no input struct: a zero pointer and length 0 are sent, so the command is
			// not tied to any axis type or device.
			Out_OCK_SerialParamRestoreStart output = default(Out_OCK_SerialParamRestoreStart);

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialParamRestoreStart,
										  IntPtr.Zero,
										  0,
										  ref output,
										  Marshal.SizeOf(output));
			if (FAILED(hr)) { return; }
			if (FAILED(output.hr)) { return; }

			return;
		}

		// OCK_CODE.SerialParamRestoreEnd
		public static void MultiTCPSerialParam_RestoreEnd(IntPtr lpLinkHandle)
		{
			// Like RestoreStart, this sends no input and ignores failures silently.
			Out_OCK_SerialParamRestoreEnd output = default(Out_OCK_SerialParamRestoreEnd);

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialParamRestoreEnd,
										  IntPtr.Zero,
										  0,
										  ref output,
										  Marshal.SizeOf(output));
			if (FAILED(hr)) { return; }
			if (FAILED(output.hr)) { return; }

			return;
		}

		// OCK_CODE.SerialParamIsNeedSave
		public static bool MultiTCPSerialParam_IsNeedSave(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID)
		{
			// Returns the reply's isNeedMemorySave flag. A failed call reads as no save needed.
			In_OCK_SerialParamIsNeedSave input = default(In_OCK_SerialParamIsNeedSave);
			Out_OCK_SerialParamIsNeedSave output = default(Out_OCK_SerialParamIsNeedSave);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										   OCK_CODE.SerialParamIsNeedSave,
										   ref input,
										   Marshal.SizeOf(input),
										   ref output,
										   Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }


			return Convert.ToBoolean(output.isNeedMemorySave);
		} 

		// OCK_CODE.SerialStateVarServiceReg
		public static bool SerialStateVar_ServiceReg(SerialServoEnum.AxisType axisType, int nAxisID, ref int nHandle)
		{
			// The link-less wrappers pass IntPtr.Zero as the link handle, and nAxisID is forwarded
			// as the device ID.
			return MultiTCPSerialStateVar_ServiceReg(IntPtr.Zero, axisType, nAxisID, ref nHandle);
		}

		// OCK_CODE.SerialStateVarServiceUnReg
		public static bool SerialStateVar_ServiceUnReg(int nHandle)
		{
			return MultiTCPSerialStateVar_ServiceUnReg(IntPtr.Zero, nHandle);
		}

		// OCK_CODE.SerialStateVarGetCapacity
		public static int SerialStateVar_GetCapacity(int nHandle)
		{
			return MultiTCPSerialStateVar_GetCapacity(IntPtr.Zero, nHandle);
		}

		// OCK_CODE.SerialStateVarDump
		public static int SerialStateVar_Dump(int nHandle, int nLength,
			ref List<SerialServoStruct.TSerialStateVarSpec> tStateVarSpecList,
			ref int nHexFormat)
		{
			// Forwards to the link-handle version with a zero handle. The layout and return values
			// are the same as described there.
			return MultiTCPSerialStateVar_Dump(IntPtr.Zero, nHandle, nLength,
				ref tStateVarSpecList, ref nHexFormat);
		}

		// OCK_CODE.SerialStateVarGetValue
		public static int SerialStateVar_GetValue(int nHandle, int nLength, ref List<Int32> SerialStateVarList)
		{
			return MultiTCPSerialStateVar_GetValue(IntPtr.Zero, nHandle, nLength,
				ref SerialStateVarList);
		}

		// OCK_CODE.SerialStateVarServiceReg
		public static bool MultiTCPSerialStateVar_ServiceReg(IntPtr lpLinkHandle, SerialServoEnum.AxisType axisType, int nDeviceID, ref int nHandle)
		{
			// Registers a state-variable service for one device. The handle it returns is the key
			// for UnReg, GetCapacity, Dump and GetValue.
			In_OCK_SerialStateVarServiceReg input = default(In_OCK_SerialStateVarServiceReg);
			Out_OCK_SerialStateVarServiceReg output = default(Out_OCK_SerialStateVarServiceReg);

			input.nType = (int)axisType;
			input.nDeviceID = nDeviceID;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialStateVarServiceReg,
										  ref input,
										  Marshal.SizeOf(input),
										  ref output,
										  Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			// nHandle is written whenever both hr checks pass, even when isSuccess is false, so
			// callers should check the return before using it.
			nHandle = output.nHandle;

			return Convert.ToBoolean(output.isSuccess);
		}

		// OCK_CODE.SerialStateVarServiceUnReg
		public static bool MultiTCPSerialStateVar_ServiceUnReg(IntPtr lpLinkHandle, int nHandle)
		{
			In_OCK_SerialStateVarServiceUnReg input = default(In_OCK_SerialStateVarServiceUnReg);
			Out_OCK_SerialStateVarServiceUnReg output = default(Out_OCK_SerialStateVarServiceUnReg);

			// Only the handle is sent, so the service is identified purely by the value ServiceReg
			// gave out.
			input.nHandle = nHandle;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										   OCK_CODE.SerialStateVarServiceUnReg,
										   ref input,
										   Marshal.SizeOf(input),
										   ref output,
										   Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			return Convert.ToBoolean(output.isSuccess);
		}

		// OCK_CODE.SerialStateVarGetCapacity
		public static int MultiTCPSerialStateVar_GetCapacity(IntPtr lpLinkHandle, int nHandle)
		{
			In_OCK_SerialStateVarGetCapacity input = default(In_OCK_SerialStateVarGetCapacity);
			Out_OCK_SerialStateVarGetCapacity output = default(Out_OCK_SerialStateVarGetCapacity);

			input.nHandle = nHandle;

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialStateVarGetCapacity,
										  ref input,
										  Marshal.SizeOf(input),
										  ref output,
										  Marshal.SizeOf(output));

			// Unlike the parameter GetCapacity, this returns 0 on failure, so 0 means either no
			// state variables or a failed call.
			if (FAILED(hr)) { return 0; }
			if (FAILED(output.hr)) { return 0; }

			return output.nValue;
		}

		// OCK_CODE.SerialStateVarDump
		public static int MultiTCPSerialStateVar_Dump(IntPtr lpLinkHandle, int nHandle, int nLength,
			ref List<SerialServoStruct.TSerialStateVarSpec> tStateVarSpecList,
			ref int nHexFormat)
		{
			In_OCK_SerialStateVarDump input = default(In_OCK_SerialStateVarDump);

			input.nHandle = nHandle;
			input.nLength = nLength;

			int nIntSize = Marshal.SizeOf(typeof(Int32));
			// Same layout as the parameter dump: three Int32 header words, then nLength
			// state-variable spec records.
			int nBufferSize = nIntSize * 3 + (JMarshal.SizeOfSerialStateVarSpec * nLength);
			IntPtr intPtr = JMarshal.AllocHGlobal(nBufferSize);
			if (intPtr == IntPtr.Zero) { return -1; }

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialStateVarDump,
										  ref input,
										  Marshal.SizeOf(input),
										  intPtr,
										  nBufferSize);
			// Each failure path frees the buffer before returning -1.
			if (FAILED(hr)) { JMarshal.FreeHGlobal(intPtr); return -1; }

			int nWriteIndex = 0;
			hr = Marshal.ReadInt32(intPtr, nWriteIndex);			// Ptr has mem move to nWritePos;
			// A failure reported in the first header word also frees the buffer and returns -1.
			if (FAILED(hr)) { JMarshal.FreeHGlobal(intPtr); return -1; }

			nWriteIndex += nIntSize;
			int nParamCount = Marshal.ReadInt32(intPtr, nWriteIndex);
			nWriteIndex += nIntSize;
			nHexFormat = Marshal.ReadInt32(intPtr, nWriteIndex);
			nWriteIndex += nIntSize;
			// The record pointer is built through ToInt64 at byte 12 past the start, and nLength
			// sets how many records are parsed.
			JMarshal.PtrToSerialStateVarSpec(nLength,
				new IntPtr(intPtr.ToInt64()+nWriteIndex),
				ref tStateVarSpecList);

			JMarshal.FreeHGlobal(intPtr);

			return nParamCount;
		}

		// OCK_CODE.SerialStateVarGetValue
		public static int MultiTCPSerialStateVar_GetValue(IntPtr lpLinkHandle, int nHandle, int nLength,
			ref List<Int32> SerialStateVarList)
		{
			In_OCK_SerialStateVarGetValue input = default(In_OCK_SerialStateVarGetValue);

			input.nHandle = nHandle;
			input.nLength = nLength;

			int nIntSize = Marshal.SizeOf(typeof(Int32));
			// Layout: the result word, one state value, then nLength Int32 values. With nLength =
			// 5 that is 4 * (2 + 5) = 28 bytes.
			int nBufferSize = nIntSize * (2 + nLength);
			IntPtr intPtr = JMarshal.AllocHGlobal(nBufferSize);
			if (intPtr == IntPtr.Zero) { return -1; }

			int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle,
										  OCK_CODE.SerialStateVarGetValue,
										  ref input,
										  Marshal.SizeOf(input),
										  intPtr,
										  nBufferSize);
			if (FAILED(hr)) { JMarshal.FreeHGlobal(intPtr); return -1; }

			int nWriteIndex = 0;
			hr = Marshal.ReadInt32(intPtr, nWriteIndex);			// Ptr has mem move to nWritePos;
			if (FAILED(hr)) { JMarshal.FreeHGlobal(intPtr); return -1; }


			nWriteIndex += nIntSize;
			// The second header word is the method's return value, separate from the list of
			// values read below.
			int nStateVarValue = Marshal.ReadInt32(intPtr, nWriteIndex);

			// The offset is advanced before each read. With nLength = 5, reads fall at offsets 8,
			// 12, 16, 20 and 24, the last one ending exactly at byte 28.
			for (int i = 0; i < nLength; ++i)
			{
				nWriteIndex += nIntSize;
				// Values are appended without clearing the list, so earlier contents stay in
				// front. The list must not be null.
				SerialStateVarList.Add(Marshal.ReadInt32(intPtr, nWriteIndex));
			}
			JMarshal.FreeHGlobal(intPtr);

			// The buffer is freed only after all values have been copied into the managed list.
			return nStateVarValue;
		}

		// OCK_CODE.AxisTuningIsSupport
		public static bool AxisTuning_IsSupport(int nAxisID)
		{
			// The tuning calls use OcApi.KrnlAPI, which takes no link handle, and they address
			// axes and spindles by ID alone.
			In_OCK_AxisTuningIsSupport input = default(In_OCK_AxisTuningIsSupport);
			Out_OCK_AxisTuningIsSupport output = default(Out_OCK_AxisTuningIsSupport);

			input.nAxisID = nAxisID;

			int hr = OcApi.KrnlAPI(OCK_CODE.AxisTuningIsSupport, ref input, Marshal.SizeOf(input), ref output, Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			return Convert.ToBoolean(output.isSupport);
		}

		// OCK_CODE.AxisTuningSet1stLimit
		public static bool AxisTuning_Set1stLimit(int nAxisID)
		{
			In_OCK_AxisTuning1stLimit input = default(In_OCK_AxisTuning1stLimit);
			Out_OCK_AxisTuning1stLimit output = default(Out_OCK_AxisTuning1stLimit);

			input.nAxisID = nAxisID;

			int hr = OcApi.KrnlAPI(OCK_CODE.AxisTuningSet1stLimit, ref input, Marshal.SizeOf(input), ref output, Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			// Success is judged only by the two hr checks, and no reply field is read.
			return true;
		}

		// OCK_CODE.AxisTuningSet2ndLimit
		public static bool AxisTuning_Set2ndLimit(int nAxisID)
		{
			In_OCK_AxisTuning2ndLimit input = default(In_OCK_AxisTuning2ndLimit);
			Out_OCK_AxisTuning2ndLimit output = default(Out_OCK_AxisTuning2ndLimit);

			input.nAxisID = nAxisID;

			int hr = OcApi.KrnlAPI(OCK_CODE.AxisTuningSet2ndLimit, ref input, Marshal.SizeOf(input), ref output, Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			return true;
		}

		// OCK_CODE.AxisTuningLimitCheck
		public static int AxisTuning_LimitCheck(int nAxisID, ref double MinRange, ref double MaxRange)
		{
			In_OCK_AxisTuningLimitCheck input = default(In_OCK_AxisTuningLimitCheck);
			Out_OCK_AxisTuningLimitCheck output = default(Out_OCK_AxisTuningLimitCheck);

			input.nAxisID = nAxisID;

			// MinRange and MaxRange are written only when both checks pass, and -1 marks a failed
			// call.
			int hr = OcApi.KrnlAPI(OCK_CODE.AxisTuningLimitCheck, ref input, Marshal.SizeOf(input), ref output, Marshal.SizeOf(output));
			if (FAILED(hr)) { return -1; }
			if (FAILED(output.hr)) { return -1; }

			MinRange = output.MinRange;
			MaxRange = output.MaxRange;

			// The returned nLimitCheck is separate from the range values handed back through the
			// ref parameters.
			return output.nLimitCheck;
		}

		// OCK_CODE.AxisTuningGetDefault
		public static bool AxisTuning_GetDefault(int nAxisID, ref int nTuningMode, ref int nMachineType)
		{
			In_OCK_AxisTuningGetDefault input = default(In_OCK_AxisTuningGetDefault);
			Out_OCK_AxisTuningGetDefault output = default(Out_OCK_AxisTuningGetDefault);

			input.nAxisID = nAxisID;

			int hr = OcApi.KrnlAPI(OCK_CODE.AxisTuningGetDefault, ref input, Marshal.SizeOf(input), ref output, Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			// Both defaults are written only on success. On failure the caller's variables keep
			// their previous values.
			nTuningMode = output.nTuningMode;
			nMachineType = output.nMachineType;

			return true;
		}

		// OCK_CODE.AxisTuningSetData
		public static bool AxisTuning_SetData(int nAxisID, int nTuningMode, int nMachineType)
		{
			In_OCK_AxisTuningSetData input = default(In_OCK_AxisTuningSetData);
			Out_OCK_AxisTuningSetData output = default(Out_OCK_AxisTuningSetData);

			input.nAxisID = nAxisID;
			// The mode and machine type are sent as plain ints, with no checking on this side.
			input.nTuningMode = nTuningMode;
			input.nMachineType = nMachineType;

			int hr = OcApi.KrnlAPI(OCK_CODE.AxisTuningSetData, ref input, Marshal.SizeOf(input), ref output, Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			return true;
		}

		// OCK_CODE.AxisTuningStartCheck
		public static bool AxisTuning_StartCheck(int nAxisID)
		{
			In_OCK_AxisTuningStartCheck input = default(In_OCK_AxisTuningStartCheck);
			Out_OCK_AxisTuningStartCheck output = default(Out_OCK_AxisTuningStartCheck);

			input.nAxisID = nAxisID;

			int hr = OcApi.KrnlAPI(OCK_CODE.AxisTuningStartCheck, ref input, Marshal.SizeOf(input), ref output, Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			// Success here is the kernel's isStartPosOk flag, not just the absence of an error.
			return Convert.ToBoolean(output.isStartPosOk);
		}

		// OCK_CODE.AxisTuningStart
		public static bool AxisTuning_Start(int nAxisID)
		{
			In_OCK_AxisTuningStart input = default(In_OCK_AxisTuningStart);
			Out_OCK_AxisTuningStart output = default(Out_OCK_AxisTuningStart);

			input.nAxisID = nAxisID;

			// Returns true once both hr checks pass. No reply field confirms that tuning actually
			// began.
			int hr = OcApi.KrnlAPI(OCK_CODE.AxisTuningStart, ref input, Marshal.SizeOf(input), ref output, Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			return true;
		}

		// OCK_CODE.AxisTuningStop
		public static bool AxisTuning_Stop(int nAxisID)
		{
			In_OCK_AxisTuningStop input = default(In_OCK_AxisTuningStop);
			Out_OCK_AxisTuningStop output = default(Out_OCK_AxisTuningStop);

			input.nAxisID = nAxisID;

			// Like Start, this reports only that the command was accepted.
			int hr = OcApi.KrnlAPI(OCK_CODE.AxisTuningStop, ref input, Marshal.SizeOf(input), ref output, Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			return true;
		}

		// OCK_CODE.AxisTuningGetStatus
		public static int AxisTuning_GetStatus(int nAxisID, ref int nResult)
		{
			In_OCK_AxisTuningGetStatus input = default(In_OCK_AxisTuningGetStatus);
			Out_OCK_AxisTuningGetStatus output = default(Out_OCK_AxisTuningGetStatus);

			input.nAxisID = nAxisID;

			int hr = OcApi.KrnlAPI(OCK_CODE.AxisTuningGetStatus, ref input, Marshal.SizeOf(input), ref output, Marshal.SizeOf(output));
			if (FAILED(hr)) { return -1; }
			if (FAILED(output.hr)) { return -1; }

			// nResult is written only on success. The return is the reply's isFinish value as an
			// int, with -1 meaning the call failed.
			nResult = output.nResult;

			return output.isFinish;
		}

		// OCK_CODE.SpdTuningIsSupport
		public static bool SpdTuning_IsSupport(int nSpindleID)
		{
			In_OCK_SpdTuningIsSupport input = default(In_OCK_SpdTuningIsSupport);
			Out_OCK_SpdTuningIsSupport output = default(Out_OCK_SpdTuningIsSupport);

			input.nSpindleID = nSpindleID;

			// Same pattern as AxisTuning_IsSupport, keyed by spindle ID. A failed call reads as
			// not supported.
			int hr = OcApi.KrnlAPI(OCK_CODE.SpdTuningIsSupport, ref input, Marshal.SizeOf(input), ref output, Marshal.SizeOf(output));
			if (FAILED(hr)) { return false; }
			if (FAILED(output.hr)) { return false; }

			return Convert.ToBoolean(output.isSupport);
		}
	}
}
