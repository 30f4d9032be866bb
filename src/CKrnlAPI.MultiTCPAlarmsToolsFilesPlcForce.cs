/*
 * Sends single requests over a link handle to the CNC kernel and converts the replies. The
 * requests cover registry values, alarm lists, workpiece zero frames, tool compensation, M-code
 * group tables, operation logs, directory and disk queries, relative position, and PLC input and
 * output bit forcing. Each public static method builds an input block and makes exactly one
 * OcApi.MultiTCPKrnlAPI call with an OCK_CODE and the byte sizes of both blocks; the input block
 * is a managed struct passed by ref, a zero int with size 0 when there is no input, or an
 * unmanaged buffer filled by JMarshal. The method then tests the call result with FAILED. A fixed
 * reply struct has its hr field tested next; an unmanaged reply buffer is decoded by a JMarshal
 * converter, whose return code is tested instead. Failures are not thrown: they become 0, false,
 * an empty string, null or a Default… object, and each unmanaged buffer is released on every
 * normal return path after it is allocated.
 */
using System;

namespace Calleno.OpenCNC
{
    partial class CKrnlAPI
    {

        /// <summary>
        /// Reads the registry entry numbered nNo. Returns the reply's nValue, or 0 when either the
        /// call or the reply hr fails, so a stored 0 and a failure give the same result.
        /// </summary>
        public static int MultiTCPRegistryGetValue(IntPtr lpLinkHandle, int nNo)
        {
            In_OCK_RegistryGetValueParams lpInputStruct = new In_OCK_RegistryGetValueParams();
            Out_OCK_RegistryGetValueParams lpOutStruct = new Out_OCK_RegistryGetValueParams();
            lpInputStruct.nNo = nNo;
            // Both sizes come from Marshal.SizeOf on the structs being passed, so the kernel is
            // told the marshalled lengths of the input block and the reply block.
            int retht = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.CncRegistryGetValue, ref lpInputStruct, System.Runtime.InteropServices.Marshal.SizeOf(lpInputStruct), ref lpOutStruct, System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            // This first check covers the transport call itself; when it fails, the reply struct
            // is not read at all.
            if (FAILED(retht))
            {
                return 0;
            }

            // hr is the status the kernel wrote into the reply. A call that succeeds can still
            // carry a failed hr, and nValue is ignored in that case.
            if (FAILED(lpOutStruct.hr))
            {
                return 0;
            }
            return lpOutStruct.nValue;
        }
        /// <summary>
        /// Takes no input: a zero int is passed by ref with size 0 to stand for the empty input
        /// block. Returns nValue, or 0 on either kind of failure.
        /// </summary>
        public static int MultiTCPRegistryGetVersion(IntPtr lpLinkHandle)
        {
            int inMarshalStructSize = 0;
            Out_OCK_RegistryGetVersionParams lpOutStruct = new Out_OCK_RegistryGetVersionParams();

            int retht = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.RegistryGetVersion, ref inMarshalStructSize, 0, ref lpOutStruct, System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return 0;
            }

            if (FAILED(lpOutStruct.hr))
            {
                return 0;
            }
            return lpOutStruct.nValue;
        }
        /// <summary>
        /// Fetches up to nCapacity pending alarms. The reply lands in an unmanaged buffer that
        /// JMarshal sizes for nCapacity entries, and the same nCapacity is sent as nLengthToRead,
        /// so the request and the room for the answer stay in step. Returns null on allocation,
        /// call or decode failure.
        /// </summary>
        public static TAlarmInfo[] MultiTCPNcDumpPendingAlarm(IntPtr lpLinkHandle, int nCapacity)
        {
            IntPtr lpAlarmInfoArray;
            lpAlarmInfoArray = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_AlarmInfoArray(nCapacity));
            // When allocation gives IntPtr.Zero, the method returns before any request is sent, so
            // there is nothing to free.
            if (lpAlarmInfoArray == IntPtr.Zero) return null;

            In_OCK_NcDumpPendingAlarmParams inMarshalStruct = new In_OCK_NcDumpPendingAlarmParams();
            inMarshalStruct.nLengthToRead = nCapacity;

            // The output size passed here must equal the allocation above; both come from
            // SizeOfOCK_AlarmInfoArray(nCapacity).
            int retht = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcDumpPendingAlarm, ref inMarshalStruct, System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), lpAlarmInfoArray, JMarshal.SizeOfOCK_AlarmInfoArray(nCapacity));

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpAlarmInfoArray);
                return null;
            }

            // This reply has no hr test. PtrToOCK_AlarmInfoArray decodes nCapacity entries from
            // the buffer into this array by ref, and its return code decides success.
            TAlarmInfo[] returnAlarmInfoListInstance = null;
            retht = JMarshal.PtrToOCK_AlarmInfoArray(lpAlarmInfoArray, ref returnAlarmInfoListInstance, nCapacity);

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpAlarmInfoArray);
                return null;
            }
            // The buffer is freed only after decoding, because the converter reads straight from
            // it.
            JMarshal.FreeHGlobal(lpAlarmInfoArray);
            return returnAlarmInfoListInstance;
        }
        /// <summary>
        /// Same flow as MultiTCPNcDumpPendingAlarm, but with the alarm-history request code.
        /// Entries decode to the same TAlarmInfo type with the same capacity rules, and any failure
        /// returns null.
        /// </summary>
        public static TAlarmInfo[] MultiTCPNcDumpAlarmHistory(IntPtr lpLinkHandle,  int nCapacity)
        {
            IntPtr lpAlarmInfoArray;
            lpAlarmInfoArray = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_AlarmInfoArray(nCapacity));
            if (lpAlarmInfoArray == IntPtr.Zero) return null;
            In_OCK_NcDumpAlarmHistoryParams inMarshalStruct = new In_OCK_NcDumpAlarmHistoryParams();
            inMarshalStruct.nLengthToRead = nCapacity;

            int retht = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcDumpAlarmHistory, ref inMarshalStruct, System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), lpAlarmInfoArray, JMarshal.SizeOfOCK_AlarmInfoArray(nCapacity));

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpAlarmInfoArray);
                return null;
            }

            TAlarmInfo[] returnAlarmInfoListInstance = null;
            retht = JMarshal.PtrToOCK_AlarmInfoArray(lpAlarmInfoArray, ref returnAlarmInfoListInstance, nCapacity);
            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpAlarmInfoArray);
                return null;
            }
            JMarshal.FreeHGlobal(lpAlarmInfoArray);
            return returnAlarmInfoListInstance;
        }
        /// <summary>
        /// Returns nValue from the pending-alarm size request, or 0 when the call or the reply hr
        /// fails.
        /// </summary>
        public static int MultiTCPNcGetPendingAlarmSize(IntPtr lpLinkHandle)
        {
            int inMarshalStructSize = 0;
            Out_OCK_NcGetPendingAlarmSizeParams lpOutStruct = new Out_OCK_NcGetPendingAlarmSizeParams();
            int retht = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetPendingAlarmSize, ref inMarshalStructSize, 0, ref lpOutStruct, System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));
            if (FAILED(retht))
            {
                return 0;
            }

            if (FAILED(lpOutStruct.hr))
            {
                return 0;
            }

            return lpOutStruct.nValue;
        }
        /// <summary>
        /// Follows the alarm dumps, but the buffer size, the request code and the decoder all use
        /// the THistoryALMInfo layout. nLengthToRead bounds the request, the allocation and the
        /// decode count together.
        /// </summary>
        public static THistoryALMInfo[] MultiTCPNcDumpAlarmHistoryDuration(IntPtr lpLinkHandle, int nLengthToRead)
        {
            IntPtr lpAlarmInfoArray;
            lpAlarmInfoArray = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_HistoryALMInfoArray(nLengthToRead));
            if (lpAlarmInfoArray == IntPtr.Zero) return null;

            In_OCK_NcDumpAlarmHistoryDuration inMarshalStruct = new In_OCK_NcDumpAlarmHistoryDuration();
            inMarshalStruct.nLengthToRead = nLengthToRead;

            // The output size is computed again with the same argument as the allocation, so the
            // kernel never sees a larger size than the buffer has.
            int retht = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcDumpAlarmHistoryDuration, ref inMarshalStruct, System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), lpAlarmInfoArray, JMarshal.SizeOfOCK_HistoryALMInfoArray(nLengthToRead));

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpAlarmInfoArray);
                return null;
            }

            THistoryALMInfo[] returnAlarmInfoListInstance = null;
            retht = JMarshal.PtrToOCK_HistoryALMInfoArray(lpAlarmInfoArray, ref returnAlarmInfoListInstance, nLengthToRead);

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpAlarmInfoArray);
                return null;
            }
            JMarshal.FreeHGlobal(lpAlarmInfoArray);
            return returnAlarmInfoListInstance;
        }
        /// <summary>
        /// Writes frame newValue into workpiece zero slot nNo. JMarshal packs nNo and the frame
        /// into an unmanaged block, so the overload of MultiTCPKrnlAPI that takes an IntPtr input
        /// is used. Nothing is returned, so callers get no sign of failure.
        /// </summary>
        public static void MultiTCPNcPutWorkpieceZero(IntPtr lpLinkHandle, int nNo, TWorkpieceFrame newValue)
        {
            IntPtr lpInStruct;
            lpInStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfIn_OCK_NcPutWorkpieceZeroParams());
            // An allocation failure ends the method silently, before anything is sent.
            if (lpInStruct == IntPtr.Zero) return;
            Out_OCK_NcPutWorkpieceZeroParams lpOutStruct = new Out_OCK_NcPutWorkpieceZeroParams();
            // This must run before the call, because the kernel reads this buffer as the input
            // block.
            JMarshal.In_OCK_NcPutWorkpieceZeroParamsToPtr(nNo, newValue, lpInStruct);

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcPutWorkpieceZero, lpInStruct,
                JMarshal.SizeOfIn_OCK_NcPutWorkpieceZeroParams(), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpInStruct);
                return;
            }

            // The input buffer is released on this path too, so each exit after a successful
            // allocation frees it exactly once.
            if (FAILED(lpOutStruct.hr))
            {
                JMarshal.FreeHGlobal(lpInStruct);
                return;
            }
            JMarshal.FreeHGlobal(lpInStruct);
        }
        /// <summary>
        /// Writes the extern workpiece zero. The single frame is wrapped in a one-element array
        /// because WorkpieceFrameToPtr takes an array and a count. The count of 1 matches the
        /// SizeOfWorkpieceFrame allocation and the size given to the call.
        /// </summary>
        public static void MultiTCPNcPutExternWorkpieceZero(IntPtr lpLinkHandle, TWorkpieceFrame newValue)
        {
            IntPtr lpInStruct;
            lpInStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfWorkpieceFrame);
            if (lpInStruct == IntPtr.Zero) return;
            Out_OCK_NcPutExternWorkpieceZeroParams lpOutStruct = new Out_OCK_NcPutExternWorkpieceZeroParams();
            TWorkpieceFrame[] workpieceFrames = new TWorkpieceFrame[1];
            workpieceFrames[0] = newValue;
            JMarshal.WorkpieceFrameToPtr(workpieceFrames, lpInStruct, 1);

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcPutExternWorkpieceZero, lpInStruct,
                JMarshal.SizeOfWorkpieceFrame, ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpInStruct);
                return;
            }

            if (FAILED(lpOutStruct.hr))
            {
                JMarshal.FreeHGlobal(lpInStruct);
                return;
            }
            JMarshal.FreeHGlobal(lpInStruct);

        }
        /// <summary>
        /// Reads one workpiece zero frame: nFirst = nNo and nLengthToRead = 1 ask for a single
        /// entry starting at slot nNo. Returns null on allocation, call or decode failure.
        /// </summary>
        public static TWorkpieceFrame MultiTCPNcGetWorkpieceZero(IntPtr lpLinkHandle, int nNo)
        {
            IntPtr lpOutStruct;
            lpOutStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_NcGetWorkpieceZeroParams());
            if (lpOutStruct == IntPtr.Zero) return null;
            In_OCK_NcGetWorkpieceZeroParams inMarshalStruct = new In_OCK_NcGetWorkpieceZeroParams();
            inMarshalStruct.nFirst = nNo;
            inMarshalStruct.nLengthToRead = 1;
            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcGetWorkpieceZero, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), lpOutStruct,
                JMarshal.SizeOfOut_OCK_NcGetWorkpieceZeroParams());

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpOutStruct);
                return null;
            }

            TWorkpieceFrame[] returnFrameListInstance = null;
            // The decoder is given a count of 1 to match nLengthToRead, and element 0 of the
            // decoded array is the requested frame.
            retht = JMarshal.PtrToOut_OCK_NcGetWorkpieceZeroParams(lpOutStruct, ref returnFrameListInstance, 1);
            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpOutStruct);
                return null;
            }
            JMarshal.FreeHGlobal(lpOutStruct);
            return returnFrameListInstance[0];
        }

        /// <summary>
        /// Reads the extern workpiece zero, with no input block (a zero placeholder of size 0).
        /// Unlike MultiTCPNcGetWorkpieceZero, the decoder fills a single frame rather than an
        /// array.
        /// </summary>
        public static TWorkpieceFrame MultiTCPNcGetExternWorkpieceZero(IntPtr lpLinkHandle)
        {
            IntPtr lpOutStruct;
            lpOutStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_NcGetExternWorkpieceZeroParams());
            if (lpOutStruct == IntPtr.Zero) return null;
            int inMarshalStructSize = 0;

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcGetExternWorkpieceZero, ref inMarshalStructSize,
                0, lpOutStruct,
                JMarshal.SizeOfOut_OCK_NcGetExternWorkpieceZeroParams());

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpOutStruct);
                return null;
            }

            // A new frame is created so the converter has an instance to fill by ref; it is
            // returned only if decoding succeeds.
            TWorkpieceFrame returnFrameListInstance = new TWorkpieceFrame();
            retht = JMarshal.PtrToOut_OCK_NcGetExternWorkpieceZeroParams(lpOutStruct, ref returnFrameListInstance);
            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpOutStruct);
                return null;
            }
            JMarshal.FreeHGlobal(lpOutStruct);
            return returnFrameListInstance;
        }
        /// <summary>
        /// Returns nValue from the workpiece table size request, or 0 when the call or the reply hr
        /// fails.
        /// </summary>
        public static int MultiTCPNcGetWorkpieceTableSize(IntPtr lpLinkHandle)
        {
            int inMarshalStructSize = 0;
            Out_OCK_NcGetWorkpieceTableSizeParams lpOutStruct = new Out_OCK_NcGetWorkpieceTableSizeParams();
            int retht = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetWorkpieceTableSize, ref inMarshalStructSize, 0, ref lpOutStruct, System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));
            if (FAILED(retht))
            {
                return 0;
            }

            if (FAILED(lpOutStruct.hr))
            {
                return 0;
            }
            return lpOutStruct.nValue;
        }
        /// <summary>
        /// Same no-input pattern for the enabled tool number: nValue on success, 0 on either
        /// failure.
        /// </summary>
        public static int MultiTCPNcGetEnabledToolNumber(IntPtr lpLinkHandle)
        {
            int inMarshalStructSize = 0;
            Out_OCK_NcGetEnabledToolNumberParams lpOutStruct = new Out_OCK_NcGetEnabledToolNumberParams();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcGetEnabledToolNumber, ref inMarshalStructSize,
                0, ref lpOutStruct, System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return 0;
            }

            if (FAILED(lpOutStruct.hr))
            {
                return 0;
            }
            return lpOutStruct.nValue;
        }
        /// <summary>
        /// Same no-input pattern for the loader axes number: nValue on success, 0 on either
        /// failure.
        /// </summary>
        public static int MultiTCPGetLoaderAxesNumber(IntPtr lpLinkHandle)
        {
            int inMarshalStructSize = 0;
            Out_OCK_GetLoaderAxesNumberParams lpOutStruct = new Out_OCK_GetLoaderAxesNumberParams();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.GetLoaderAxesNumber, ref inMarshalStructSize,
                0, ref lpOutStruct, System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return 0;
            }

            if (FAILED(lpOutStruct.hr))
            {
                return 0;
            }
            return lpOutStruct.nValue;
        }
        /// <summary>
        /// Reads the compensation of tool nToolNo, which is sent as nFirst. The reply goes to an
        /// unmanaged buffer sized by SizeOfOCK_ToolOffsetArray. Each failure path, including a
        /// failed allocation, returns DefaultToolOffset() and not the partly filled returnInstance.
        /// </summary>
        public static TToolOffset MultiTCPNcGetToolCompensation(IntPtr lpLinkHandle, int nToolNo)
        {
            // This instance is filled by ref from the reply buffer and is returned only when
            // decoding succeeds.
            TToolOffset returnInstance = new TToolOffset();
            IntPtr lpOutStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_ToolOffsetArray());
            if (lpOutStruct == IntPtr.Zero) return DefaultToolOffset();

            In_OCK_NcGetToolCompensationParams inMarshalStruct = new In_OCK_NcGetToolCompensationParams();
            inMarshalStruct.nFirst = nToolNo;
            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcGetToolCompensation, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), lpOutStruct,
                JMarshal.SizeOfOCK_ToolOffsetArray());

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpOutStruct);
                return DefaultToolOffset();
            }

            retht = JMarshal.PtrToOCK_ToolOffsetArray(lpOutStruct, ref returnInstance);
            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpOutStruct);
                return DefaultToolOffset();
            }
            JMarshal.FreeHGlobal(lpOutStruct);
            return returnInstance;
        }
        /// <summary>
        /// Writes lpBuffer as the compensation of tool nToolNo. OCK_ToolOffsetArrayToPtr packs the
        /// tool number and the offsets into an unmanaged input block of the same size as the read
        /// buffer in MultiTCPNcGetToolCompensation. Nothing is returned, so errors are not
        /// reported.
        /// </summary>
        public static void MultiTCPNcPutToolCompensation(IntPtr lpLinkHandle, int nToolNo, TToolOffset lpBuffer)
        {
            IntPtr lpInStruct;
            lpInStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_ToolOffsetArray());
            if (lpInStruct == IntPtr.Zero) return;
            Out_OCK_NcPutToolCompensationParams lpOutStruct = new Out_OCK_NcPutToolCompensationParams();
            JMarshal.OCK_ToolOffsetArrayToPtr(nToolNo, lpBuffer, lpInStruct);

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcPutToolCompensation, lpInStruct,
                JMarshal.SizeOfOCK_ToolOffsetArray(), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpInStruct);
                return;
            }

            if (FAILED(lpOutStruct.hr))
            {
                JMarshal.FreeHGlobal(lpInStruct);
                return;
            }
            JMarshal.FreeHGlobal(lpInStruct);
        }
        /// <summary>
        /// Reads the M-code group table; the request has no input block. Allocation, call and
        /// decode failures all return DefaultMCodeGroupTable().
        /// </summary>
        public static TMCodeGroupTable MultiTCPNcGetMCodeGroupTable(IntPtr lpLinkHandle)
        {

            TMCodeGroupTable returnInstance = new TMCodeGroupTable();
            int inMarshalStructSize = 0;
            IntPtr lpOutStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_MCodeGroupTableArray());
            if (lpOutStruct == IntPtr.Zero) return DefaultMCodeGroupTable();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcGetMCodeGroupTable, ref inMarshalStructSize,
                0, lpOutStruct, JMarshal.SizeOfOCK_MCodeGroupTableArray());

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpOutStruct);
                return DefaultMCodeGroupTable();
            }

            retht = JMarshal.PtrToOCK_MCodeGroupTableArray(lpOutStruct, ref returnInstance);
            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpOutStruct);
                return DefaultMCodeGroupTable();
            }
            JMarshal.FreeHGlobal(lpOutStruct);
            return returnInstance;
        }
        /// <summary>
        /// Sends lpBuffer as the new M-code group table. Returns true only when both the call and
        /// the reply hr succeed, and false when allocation fails as well.
        /// </summary>
        public static bool MultiTCPNcSetMCodeGroupTable(IntPtr lpLinkHandle, TMCodeGroupTable lpBuffer)
        {
            IntPtr lpInStruct;
            lpInStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_MCodeGroupTableArray());
            if (lpInStruct == IntPtr.Zero) return false;
            Out_OCK_NcSetMCodeGroupTable lpOutStruct = new Out_OCK_NcSetMCodeGroupTable();
            // The table is copied into the unmanaged block before the call, so later changes to
            // lpBuffer do not affect this request.
            JMarshal.OCK_MCodeGroupTableArrayToPtr(lpBuffer, lpInStruct);

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcSetMCodeGroupTable, lpInStruct,
                JMarshal.SizeOfOCK_MCodeGroupTableArray(), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpInStruct);
                return false;
            }

            if (FAILED(lpOutStruct.hr))
            {
                JMarshal.FreeHGlobal(lpInStruct);
                return false;
            }
            JMarshal.FreeHGlobal(lpInStruct);
            return true;
        }
        /// <summary>
        /// Sends nCount in the input struct and returns the reply's lpKey string unchanged. Returns
        /// an empty string when the call or the reply hr fails.
        /// </summary>
        public static string MultiTCPGetDesKey(IntPtr lpLinkHandle, int nCount)
        {
            In_OCK_GetDesKey inMarshalStruct = new In_OCK_GetDesKey();
            Out_OCK_GetDesKey lpOutStruct = new Out_OCK_GetDesKey();
            inMarshalStruct.nCount = nCount;

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcGetDesKey, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return "";
            }

            if (FAILED(lpOutStruct.hr))
            {
                return "";
            }
            return lpOutStruct.lpKey;
        }
        /// <summary>
        /// Asks for the coordinate count of mode group nID. Returns the reply's nNumber, or 0 on
        /// failure, so 0 alone cannot show whether the request worked.
        /// </summary>
        public static int MultiTCPgetModeGroupCoordNumber(IntPtr lpLinkHandle, int nID)
        {
            In_OCK_NcGetModeGroupCoordNum inMarshalStruct = new In_OCK_NcGetModeGroupCoordNum();
            Out_OCK_NcGetModeGroupCoordNum lpOutStruct = new Out_OCK_NcGetModeGroupCoordNum();
            inMarshalStruct.nID = nID;

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcGetModeGroupCoordNum, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return 0;
            }

            if (FAILED(lpOutStruct.hr))
            {
                return 0;
            }
            return lpOutStruct.nNumber;
        }

        /// <summary>
        /// Posts one 32-bit log value as nLogData. Returns true only if both the call and the reply
        /// hr succeed.
        /// </summary>
        public static bool MultiTCPOPLogPost(IntPtr lpLinkHandle, uint log)
        {
            In_OCK_OPLogPostParams inMarshalStruct = new In_OCK_OPLogPostParams();
            Out_OCK_OPLogPostParams lpOutStruct = new Out_OCK_OPLogPostParams();
            inMarshalStruct.nLogData = log;

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.OPLogPost, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return false;
            }

            if (FAILED(lpOutStruct.hr))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Flush request with no input block (zero placeholder, size 0). Success is reported as a
        /// bool from the same two checks.
        /// </summary>
        public static bool MultiTCPOPLogFlush(IntPtr lpLinkHandle)
        {
            int inMarshalStructSize = 0;
            Out_OCK_OPLogFlush lpOutStruct = new Out_OCK_OPLogFlush();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.OPLogFlush, ref inMarshalStructSize,
                0, ref lpOutStruct, System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return false;
            }

            if (FAILED(lpOutStruct.hr))
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Reads operation log data. hDumpHandle and nLogDataCount are sent in the request and
        /// overwritten from the reply, and bStart is passed through unchanged. Returns the nWrite
        /// count reported by the decoder; on any failure it returns 0 and resets both ref values to
        /// 0.
        /// </summary>
        public static int MultiTCPOPLogDump(IntPtr lpLinkHandle, ref uint hDumpHandle, uint[] lpLogData,
           ref uint nLogDataCount, byte bStart)
        {
            In_OCK_OPLogDump inMarshalStruct = new In_OCK_OPLogDump();
            // The reply buffer is sized from nLogDataCount as the caller passed it, before the
            // reply overwrites that value.
            IntPtr lpOutStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_OPLogDump(nLogDataCount));
            if (lpOutStruct == IntPtr.Zero)
            {
                // Even an allocation failure resets the handle and the count, so the caller never
                // gets back the values it passed in after a failure.
                hDumpHandle = 0;
                nLogDataCount = 0;
                return 0;
            }
            inMarshalStruct.hDumpHandle = hDumpHandle;
            inMarshalStruct.nLogDataCount = nLogDataCount;
            inMarshalStruct.bStart = bStart;

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.OPLogDump, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), lpOutStruct,
                JMarshal.SizeOfOut_OCK_OPLogDump(nLogDataCount));

            if (FAILED(retht))
            {
                hDumpHandle = 0;
                nLogDataCount = 0;
                JMarshal.FreeHGlobal(lpOutStruct);
                return 0;
            }
            int nWrite = 0;
            // The decoder writes hDumpHandle, nLogDataCount and nWrite through ref. lpLogData is
            // passed by ref here, but it is a by-value parameter of this method, so only writes
            // into the caller's existing array reach the caller.
            retht = JMarshal.PrtToOut_OCK_OPLogDump(
                lpOutStruct, ref hDumpHandle, ref nLogDataCount, ref nWrite,
                ref lpLogData);

            if (FAILED(retht))
            {
                hDumpHandle = 0;
                nLogDataCount = 0;
                JMarshal.FreeHGlobal(lpOutStruct);
                return 0;
            }
            JMarshal.FreeHGlobal(lpOutStruct);

            return nWrite;

        }
        /// <summary>
        /// Requests directory names for key. The result is the reply's lpBuffer string as received.
        /// key must not be null, since its Length is read first.
        /// </summary>
        public static string MultiTCPNcGetDirs(IntPtr lpLinkHandle, int nLength, string key)
        {

            // A key longer than SIZE_DEF.STRING is rejected here with an empty string, before any
            // struct is built or any request is sent.
            if (key.Length > SIZE_DEF.STRING)
            {
                return "";
            }
            In_OCK_NcGetDirs inMarshalStruct = new In_OCK_NcGetDirs();
            Out_OCK_NcGetDirs lpOutStruct = new Out_OCK_NcGetDirs();
            // nLength is copied into the request as given; this method does not check it.
            inMarshalStruct.nLength = nLength;
            inMarshalStruct.lpszName = key;

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcGetDirs, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return "";
            }

            if (FAILED(lpOutStruct.hr))
            {
                return "";
            }
            return lpOutStruct.lpBuffer;
        }
        /// <summary>
        /// Same length check and flow as MultiTCPNcGetDirs, for the files of dir. Returns the
        /// reply's lpBuffer string, or an empty string on rejection or failure.
        /// </summary>
        public static string MultiTCPNcGetDirFiles(IntPtr lpLinkHandle, int nLength, string dir)
        {

            if (dir.Length > SIZE_DEF.STRING)
            {
                return "";
            }
            In_OCK_NcGetDirFiles inMarshalStruct = new In_OCK_NcGetDirFiles();
            Out_OCK_NcGetDirFiles lpOutStruct = new Out_OCK_NcGetDirFiles();

            inMarshalStruct.lpDir = dir;
            inMarshalStruct.nLength = nLength;

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcGetDirFiles, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return "";
            }

            if (FAILED(lpOutStruct.hr))
            {
                return "";
            }

            return lpOutStruct.lpBuffer;
        }
        /// <summary>
        /// Structured form of the file listing. The reply goes to an unmanaged buffer sized for
        /// nLength entries and is decoded to TMyFileInfo objects. A dir that is too long, or a
        /// failed allocation, call or decode, returns null.
        /// </summary>
        public static TMyFileInfo[] MultiTCPNcGetDirFilesInfo(IntPtr lpLinkHandle, int nLength, string dir)
        {
            TMyFileInfo[] returnInstance = null;

            // The length check comes before the allocation, so a rejected dir never allocates a
            // buffer.
            if (dir.Length > SIZE_DEF.STRING)
            {
                return null;
            }

            In_OCK_NcGetDirFilesInfo inMarshalStruct = new In_OCK_NcGetDirFilesInfo();
            IntPtr lpOutStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_NcGetDirFilesInfo(nLength));
            if (lpOutStruct == IntPtr.Zero) return null;
            inMarshalStruct.nLength = nLength;
            inMarshalStruct.lpDir = dir;


            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcGetDirFilesInfo, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), lpOutStruct,
                JMarshal.SizeOfOut_OCK_NcGetDirFilesInfo(nLength));

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpOutStruct);
                return null;
            }

            // nLength is passed to the decoder so that it reads the same number of entries the
            // buffer was sized for.
            retht = JMarshal.PtrToOut_OCK_NcGetDirFilesInfo(lpOutStruct, nLength, ref returnInstance);

            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpOutStruct);
                return null;
            }
            JMarshal.FreeHGlobal(lpOutStruct);
            return returnInstance;
        }
        /// <summary>
        /// Returns FreeBytesAvailable from the reply as a 64-bit value, or 0 when the call or the
        /// reply hr fails.
        /// </summary>
        public static Int64 MultiTCPNcGetFreeSpace(IntPtr lpLinkHandle)
        {

            int inMarshalStructSize = 0;
            Out_OCK_NcGetFreeSpace lpOutStruct = new Out_OCK_NcGetFreeSpace();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcGetFreeSpace, ref inMarshalStructSize,
                0, ref lpOutStruct, System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return 0;
            }

            if (FAILED(lpOutStruct.hr))
            {
                return 0;
            }
            return lpOutStruct.FreeBytesAvailable;
        }

        /// <summary>
        /// Puts nLength and diskPath into the input struct as given and returns the reply's
        /// FreeBytesAvailable. Returns 0 when the call or the reply hr fails.
        /// </summary>
        public static Int64 MultiTCPGetDiskFreeSpace(IntPtr lpLinkHandle, int nLength, string diskPath)
        {
            In_OCK_GetDiskFreeSpace inMarshalStruct = new In_OCK_GetDiskFreeSpace();
            inMarshalStruct.nLength = nLength;
            inMarshalStruct.lpszDiskPath = diskPath;
            Out_OCK_GetDiskFreeSpace lpOutStruct = new Out_OCK_GetDiskFreeSpace();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.GetDiskFreeSpace, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return 0;
            }

            if (FAILED(lpOutStruct.hr))
            {
                return 0;
            }
            return lpOutStruct.FreeBytesAvailable;
        }
        /// <summary>
        /// Sets one element of the relative position. A zeroed array of nLength ints is built with
        /// only values[index] set, and 1 &lt;&lt; index is packed alongside it with just that
        /// element's bit set. For example, index 2 and value 500 give mask 4 (binary 100) and
        /// values {0, 0, 500, 0, …}.
        /// </summary>
        public static void MultiTCPNcPutRelativePosition(IntPtr lpLinkHandle, int index, int value, int nLength)
        {
            IntPtr lpInStruct;
            lpInStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfIn_OCK_NcPutRelativePosition);
            if (lpInStruct == IntPtr.Zero) return;

            Out_OCK_NcPutRelativePositionParams lpOutStruct = new Out_OCK_NcPutRelativePositionParams();
            // index must lie in 0..nLength-1 or this indexing throws. C# masks an int shift count
            // to five bits, so 1 << index gives a distinct bit only for index below 32.
            int[] values = new int[nLength];
            values[index] = value;
            JMarshal.In_OCK_NcPutRelativePositionToPtr(1 << index, nLength, values, lpInStruct);
            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.NcPutRelativePosition, lpInStruct,
                JMarshal.SizeOfIn_OCK_NcPutRelativePosition, ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            // Whatever the call result, the buffer is freed and the method returns nothing.
            if (FAILED(retht))
            {
                JMarshal.FreeHGlobal(lpInStruct);
                return;
            }
            JMarshal.FreeHGlobal(lpInStruct);
        }
        /// <summary>
        /// Sends bEnabled to the PLC force I/O enable request. Returns true only if both the call
        /// and the reply hr succeed.
        /// </summary>
        public static bool MultiTCP_PlcSetForceIOEnable(IntPtr lpLinkHandle, bool bEnabled)
        {
            In_OCK_PlcSetForceIOEnable inMarshalStruct = new In_OCK_PlcSetForceIOEnable();
            inMarshalStruct.bEnabled = bEnabled;
            Out_OCK_PlcSetForceIOEnable lpOutStruct = new Out_OCK_PlcSetForceIOEnable();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.PlcSetForceIOEnable, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return false;
            }
            if (FAILED(lpOutStruct.hr))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Forces input bit nNo to value, with bHold sent in the same request.
        /// MultiTCP_PlcReleaseHoldIBit takes the same bit number. Returns true only if both checks
        /// succeed.
        /// </summary>
        public static bool MultiTCP_PlcForceIBit(IntPtr lpLinkHandle, int nNo, byte value, bool bHold)
        {
            In_OCK_PlcForceIBit inMarshalStruct = new In_OCK_PlcForceIBit();
            inMarshalStruct.nNo = nNo;
            inMarshalStruct.newValue = value;
            inMarshalStruct.bHold = bHold;
            Out_OCK_PlcForceIBit lpOutStruct = new Out_OCK_PlcForceIBit();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.PlcForceIBit, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return false;
            }
            if (FAILED(lpOutStruct.hr))
            {
                return false;
            }
            return true;

        }
        /// <summary>
        /// Output-bit counterpart of MultiTCP_PlcForceIBit, with the same fields, checks and bool
        /// result.
        /// </summary>
        public static bool MultiTCP_PlcForceOBit(IntPtr lpLinkHandle, int nNo, byte value, bool bHold)
        {
            In_OCK_PlcForceOBit inMarshalStruct = new In_OCK_PlcForceOBit();
            inMarshalStruct.nNo = nNo;
            inMarshalStruct.newValue = value;
            inMarshalStruct.bHold = bHold;
            Out_OCK_PlcForceOBit lpOutStruct = new Out_OCK_PlcForceOBit();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.PlcForceOBit, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return false;
            }
            if (FAILED(lpOutStruct.hr))
            {
                return false;
            }
            return true;

        }
        /// <summary>
        /// Forces nLengthToPut input bits starting at nFirst from values, all in one request.
        /// JMarshal packs nFirst, the values and bHold into one unmanaged block whose size grows
        /// with nLengthToPut.
        /// </summary>
        public static bool MultiTCP_PlcForceIBitArray(IntPtr lpLinkHandle, int nFirst, int nLengthToPut, byte[] values, bool bHold)
        {
            IntPtr lpInStruct;
            lpInStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_PlcForceBitArrayToPtr(nLengthToPut));
            if (lpInStruct == IntPtr.Zero) return false;
            JMarshal.OCK_PlcForceBitArrayToPtr(nFirst, nLengthToPut, values, bHold, lpInStruct);
            // The size is computed again with the same argument so the length given to the call
            // matches the allocated block.
            int inStructSize = JMarshal.SizeOfOCK_PlcForceBitArrayToPtr(nLengthToPut);
            Out_OCK_PlcForceIBitArray lpOutStruct = new Out_OCK_PlcForceIBitArray();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.PlcForceIBitArray, lpInStruct,
                inStructSize, ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));
            // The input buffer is freed right after the call and before the results are checked,
            // so the later return paths have nothing left to release.
            JMarshal.FreeHGlobal(lpInStruct);

            if (FAILED(retht))
            {
                return false;
            }

            if (FAILED(lpOutStruct.hr))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Output-bit counterpart of MultiTCP_PlcForceIBitArray, with the same packing and the same
        /// early free; only the request code and the reply type differ.
        /// </summary>
        public static bool MultiTCP_PlcForceOBitArray(IntPtr lpLinkHandle, int nFirst, int nLengthToPut, byte[] values, bool bHold)
        {
            IntPtr lpInStruct;
            lpInStruct = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_PlcForceBitArrayToPtr(nLengthToPut));
            if (lpInStruct == IntPtr.Zero) return false;
            JMarshal.OCK_PlcForceBitArrayToPtr(nFirst, nLengthToPut, values, bHold, lpInStruct);
            int inStructSize = JMarshal.SizeOfOCK_PlcForceBitArrayToPtr(nLengthToPut);
            Out_OCK_PlcForceOBitArray lpOutStruct = new Out_OCK_PlcForceOBitArray();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.PlcForceOBitArray, lpInStruct,
                inStructSize, ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));
            JMarshal.FreeHGlobal(lpInStruct);

            if (FAILED(retht))
            {
                return false;
            }

            if (FAILED(lpOutStruct.hr))
            {
                return false;
            }
            return true;

        }
        /// <summary>
        /// Releases the hold on input bit nNo, using the same bit number as MultiTCP_PlcForceIBit.
        /// Returns true only if both the call and the reply hr succeed.
        /// </summary>
        public static bool MultiTCP_PlcReleaseHoldIBit(IntPtr lpLinkHandle, int nNo)
        {
            In_OCK_PlcReleaseHoldIBit inMarshalStruct = new In_OCK_PlcReleaseHoldIBit();
            inMarshalStruct.nNo = nNo;
            Out_OCK_PlcReleaseHoldIBit lpOutStruct = new Out_OCK_PlcReleaseHoldIBit();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.PlcReleaseHoldIBit, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return false;
            }
            if (FAILED(lpOutStruct.hr))
            {
                return false;
            }
            return true;

        }
        /// <summary>
        /// Output-bit counterpart of MultiTCP_PlcReleaseHoldIBit, with the same nNo field, checks
        /// and bool result.
        /// </summary>
        public static bool MultiTCP_PlcReleaseHoldOBit(IntPtr lpLinkHandle, int nNo)
        {
            In_OCK_PlcReleaseHoldOBit inMarshalStruct = new In_OCK_PlcReleaseHoldOBit();
            inMarshalStruct.nNo = nNo;
            Out_OCK_PlcReleaseHoldOBit lpOutStruct = new Out_OCK_PlcReleaseHoldOBit();

            int retht = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle, OCK_CODE.PlcReleaseHoldOBit, ref inMarshalStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(inMarshalStruct), ref lpOutStruct,
                System.Runtime.InteropServices.Marshal.SizeOf(lpOutStruct));

            if (FAILED(retht))
            {
                return false;
            }
            if (FAILED(lpOutStruct.hr))
            {
                return false;
            }
            return true;

        }
    }
}
