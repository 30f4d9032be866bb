/*
 * Wraps a controller kernel API as static calls. Each method uses one of three patterns. Most
 * forward to the matching MultiTCP-prefixed method with IntPtr.Zero as the first argument. The
 * rest fill In_/Out_ structs, pass them to OcApi.KrnlAPI with an OCK_CODE and their marshaled
 * sizes, and check both the call result and stOut.hr with FAILED. A few instead pack unmanaged
 * buffers through JMarshal and free them on every exit. String inputs are length-checked against
 * SIZE_DEF limits first. Failure is reported only as a fallback value (0, "", false, null or -1)
 * or not at all, and no state is shared between calls.
 */
using System;

using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    internal partial class CKrnlAPI
    {
        /// <summary>
        /// S_OK is the one status FAILED treats as success. S_FALSE and ERROR_INVALID_PARAMETER
        /// appear only as cases in FAILED, and both map to failure like any other nonzero code.
        /// </summary>
        const int S_OK = 0;
        const int S_FALSE = 1;
        /// <summary>
        /// The -1 fallback is used by the two remote-unlock methods, whose real results include 0
        /// and 1, so 0 could not mark failure there.
        /// </summary>
        const int ERROR_DefaultValue = -1;
        internal const int ERROR_Memory = 1;
        const int ERROR_INVALID_PARAMETER = 87;
        const int MAX_SIGNAL = 2;
        const int SINGAL_RAISE = 0xff;
        const int SINGAL_DOWN = 0;

        /// <summary>
        /// Reduces a status code to a bool in which only 0 means success. For example, FAILED(1)
        /// and FAILED(87) are true, and so is FAILED(-5) through default. A kernel reply of S_FALSE
        /// therefore sends every wrapper down its failure path. The wrappers apply it both to the
        /// KrnlAPI return value and to the hr field of the output struct.
        /// </summary>
        static bool FAILED(int hr)
        {
            // The S_FALSE and ERROR_INVALID_PARAMETER cases return the same value as default; only
            // the S_OK case changes the result.
            switch (hr)
            {
                case S_OK:
                    return false;
                case S_FALSE:
                    return true;
                case ERROR_INVALID_PARAMETER:
                    return true;
                default:
                    return true;
            }
        }

        //Registry/預約暫存器
        public static int ParamGetCapacity()
        {
            // Every MultiTCP-prefixed call in this class passes IntPtr.Zero as its first argument.
            // These forwarders add no checks of their own, so results and failure behaviour are
            // whatever the MultiTCP method gives.
            return MultiTCPParamGetCapacity(IntPtr.Zero);
        }

        public static TParamSpec[] ParamDump()
        {
            // The whole parameter table comes back as a TParamSpec array in one call.
            return MultiTCPParamDump(IntPtr.Zero);
        }

        public static void ParamPutValue(int nNo, int nValue)
        {
            // Returns nothing, so the caller gets no status back from the write.
            MultiTCPParamPutValue(IntPtr.Zero, nNo, nValue);
        }

        public static void ParamGetValue(int nNo, ref int nValue)
        {
            // The value comes back through the ref argument rather than a return value, unlike
            // RegistryGetValue.
            MultiTCPParamGetValue(IntPtr.Zero, nNo, ref  nValue);
        }

        // OLD OCK: NC狀態
        public static int[] NcStateDump(int nFirst, int nLengthToRead)
        {
            // nFirst and nLengthToRead are passed through unchanged; this wrapper does not compare
            // them with NcStateGetCapacity.
            return MultiTCPNcStateDump(IntPtr.Zero, nFirst, nLengthToRead);
        }

        // OLD OCK: NC除錯
        public static int[] NcDebugDump(int nFirst, int nLengthToRead)
        {
            // Same window arguments as NcStateDump, sent to the debug area instead;
            // NcDebugGetCapacity is its separate size query.
            return MultiTCPNcDebugDump(IntPtr.Zero, nFirst, nLengthToRead);
        }

        public static int NcStateGetValue(int nIndex)
        {
            // Reads a single state entry by index instead of a window.
            return MultiTCPNcStateGetValue(IntPtr.Zero, nIndex);
        }

        public static int NcStateGetCapacity()
        {
            return MultiTCPNcStateGetCapacity(IntPtr.Zero);
        }

        public static int NcDebugGetCapacity()
        {
            return MultiTCPNcDebugGetCapacity(IntPtr.Zero);
        }

        // OLD OCK: PLC I 位元
        public static byte[] LgcDumpIBits(int nFirst, int nLengthToRead)
        {
            // The I, O, C, S and A bit dumps share one signature and return type (byte[]); only
            // the MultiTCP method they call differs.
            return MultiTCPLgcDumpIBits(IntPtr.Zero, nFirst, nLengthToRead);
        }

        // OLD OCK: PLC O  位元
        public static byte[] LgcDumpOBits(int nFirst, int nLengthToRead)
        {
            return MultiTCPLgcDumpOBits(IntPtr.Zero, nFirst, nLengthToRead);
        }

        // OLD OCK: PLC C  位元
        public static byte[] LgcDumpCBits(int nFirst, int nLengthToRead)
        {

                // Same pattern as the other bit dumps, for the C area.
                return MultiTCPLgcDumpCBits(IntPtr.Zero, nFirst, nLengthToRead);
        }

        // OLD OCK: PLC S  位元
        public static byte[] LgcDumpSBits(int nFirst, int nLengthToRead)
        {
            return MultiTCPLgcDumpSBits(IntPtr.Zero, nFirst, nLengthToRead);
        }

        // OLD OCK: PLC A  位元
        public static byte[] LgcDumpABits(int nFirst, int nLengthToRead)
        {
            return MultiTCPLgcDumpABits(IntPtr.Zero, nFirst, nLengthToRead);
        }

        // OLD OCK: PLC R  暫存器
        public static int[] LgcDumpRRegister(int nFirst, int nLengthToRead)
        {
            // R registers come back as int[] rather than the byte[] of the bit areas.
            return MultiTCPLgcDumpRRegister(IntPtr.Zero, nFirst, nLengthToRead);
        }

        // OLD OCK: PLC 計時器
        public static TPlcTimer[] LgcDumpTimer(int nFirst, int nLengthToRead)
        {
            // Timers and counters come back as arrays of TPlcTimer and TPlcCounter structs rather
            // than plain numbers.
            return MultiTCPLgcDumpTimer(IntPtr.Zero, nFirst, nLengthToRead);
        }

        // OLD OCK: PLC 計數器
        public static TPlcCounter[] LgcDumpCounter(int nFirst, int nLengthToRead)
        {
            return MultiTCPLgcDumpCounter(IntPtr.Zero, nFirst, nLengthToRead);
        }

        // OLD OCK: PLC I 位元
        public static byte LgcGetIBit(int nIndex)
        {
            // The single-item getters return one element, typed to match the dump of the same
            // area.
            return MultiTCPLgcGetIBit(IntPtr.Zero, nIndex);
        }

        //Put plc iBit
        public static void LgcPutIBit(int nIndex, byte newValue)
        {
            // Of the bit areas, only I, C and S have write wrappers in this class; O and A can
            // only be read through it.
            MultiTCPLgcPutIBit(IntPtr.Zero, nIndex, newValue);
        }

        public static int LgcPutIBits(int nFirst, int nLengthToPut, byte[] IBits)
        {
            // The int result of the MultiTCP call is passed through unchanged. Nothing here checks
            // that IBits holds at least nLengthToPut entries.
            return MultiTCPLgcPutIBits(IntPtr.Zero, nFirst, nLengthToPut, IBits);
        }

        // OLD OCK: PLC O  位元
        public static byte LgcGetOBit(int nIndex)
        {
            return MultiTCPLgcGetOBit(IntPtr.Zero, nIndex);
        }

        // OLD OCK: PLC C  位元
        public static byte LgcGetCBit(int nIndex)
        {
            return MultiTCPLgcGetCBit(IntPtr.Zero, nIndex);
        }

        public static void LgcPutCBit(int nIndex, byte newValue)
        {
            // Writes one C bit with the same shape as LgcPutIBit; there is no status return.
            MultiTCPLgcPutCBit(IntPtr.Zero, nIndex, newValue);
        }

        // OLD OCK: PLC S  位元
        public static byte LgcGetSBit(int nIndex)
        {
            return MultiTCPLgcGetSBit(IntPtr.Zero, nIndex);
        }

        // OLD OCK: PLC S  位元
        public static void LgcPutSBit(int nIndex, byte newValue)
        {
            // Writes one S bit; like the other single-bit writes it returns nothing.
            MultiTCPLgcPutSBit(IntPtr.Zero, nIndex, newValue);
        }

        // OLD OCK: PLC A  位元
        public static byte LgcGetABit(int nIndex)
        {
            return MultiTCPLgcGetABit(IntPtr.Zero, nIndex);
        }

        // OLD OCK: PLC R  暫存器
        public static int LgcGetRRegister(int nIndex)
        {
            return MultiTCPLgcGetRRegister(IntPtr.Zero, nIndex);
        }
        //Put Reg
        public static void LgcPutRRegister(int nIndex, int newValue)
        {
            // The R-register write takes an int, matching the int[] returned by LgcDumpRRegister.
            MultiTCPLgcPutRRegister(IntPtr.Zero, nIndex, newValue);
        }
        // OLD OCK: PLC 計時器
        public static TPlcTimer LgcGetTimer(int nIndex)
        {
            return MultiTCPLgcGetTimer(IntPtr.Zero, nIndex);
        }

        // OLD OCK: PLC 計數
        public static TPlcCounter LgcGetCounter(int nIndex)
        {
            return MultiTCPLgcGetCounter(IntPtr.Zero, nIndex);
        }

        // OLD OCK: PLC 容量
        public static TPlcCapacity LgcGetCapacity()
        {
            // The PLC capacity comes back as one TPlcCapacity struct rather than as separate
            // counts.
            return MultiTCPLgcGetCapacity(IntPtr.Zero);
        }

        //OCS Global Variable
        public static object[] NcGlobalDump(int nFirst, int nLengthToRead)
        {
            // Global variables come back as object[], so element types are set by the MultiTCP
            // method and callers must cast each element.
            return MultiTCPNcGlobalDump(IntPtr.Zero, nFirst, nLengthToRead);
        }

        public static object NcGlobalGetValue(int nNo)
        {
            return MultiTCPNcGlobalGetValue(IntPtr.Zero, nNo);
        }

        public static void NcGlobalPutValue(int nNo, Object Value)
        {
            // The value is passed as Object with no type check in this wrapper.
            MultiTCPNcGlobalPutValue(IntPtr.Zero, nNo, Value);
        }

        public static int NcGlobalGetCapacity()
        {
            return MultiTCPNcGlobalGetCapacity(IntPtr.Zero);
        }

        /// <summary>
        /// Builds a request holding only nCoordID and sends it as NcGetExecuteBlockLineNo. It
        /// returns stOut.nLineNo only when both nRes and stOut.hr are 0; either failure yields 0,
        /// the same value as a real line number of 0.
        /// </summary>
        public static int ExecuteBlockLineno(int nCoordID)
        {
            In_OCK_NcGetExecuteBlockLineNoParams stIn;
            stIn = new In_OCK_NcGetExecuteBlockLineNoParams();
            stIn.nCoordID = nCoordID;

            Out_OCK_NcGetExecuteBlockLineNoParams stOut;
            stOut = new Out_OCK_NcGetExecuteBlockLineNoParams();

            // Marshal.SizeOf gives the unmanaged size of each struct, which is the byte count
            // KrnlAPI is told for the in and out buffers.
            int nRes = OcApi.KrnlAPI(OCK_CODE.NcGetExecuteBlockLineNo,
                     ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return 0;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return 0;
            }

            // Reached only after both checks pass; nLineNo is never read on a failure path.
            return stOut.nLineNo;
        }

        public static TAlarmInfo[] NcDumpPendingAlarm(int nCapacity)
        {
            // nCapacity is passed straight through as the size of the alarm list to request.
            return MultiTCPNcDumpPendingAlarm(IntPtr.Zero, nCapacity);
        }

        public static TAlarmInfo[] NcDumpAlarmHistory(int nCapacity)
        {
            return MultiTCPNcDumpAlarmHistory(IntPtr.Zero, nCapacity);
        }

        /// <summary>
        /// Takes a read length rather than a capacity and returns THistoryALMInfo entries instead
        /// of TAlarmInfo.
        /// </summary>
        public static THistoryALMInfo[] NcDumpAlarmHistoryDuration(int nLengthToRead)
        {
            return MultiTCPNcDumpAlarmHistoryDuration(IntPtr.Zero, nLengthToRead);
        }

        public static object[] NcCoordVarDump(int nCoordID, int nFirst, int nLengthToRead)
        {
            // Same first/length window as the other dumps, qualified by a coordinate ID.
            return MultiTCPNcCoordVarDump(IntPtr.Zero, nCoordID, nFirst, nLengthToRead);
        }

        public static void NcExecuteBlocks(string blocks)
        {

            // A blocks string longer than SIZE_DEF.ExeBlocks returns before anything is sent, and
            // the caller cannot tell this from success. A string exactly at the limit passes, and
            // a null blocks throws NullReferenceException here.
            if (blocks.Length > SIZE_DEF.ExeBlocks)
            {
                return;
            }

            In_OCK_NcExecuteBlocksParams stIn;
            stIn = new In_OCK_NcExecuteBlocksParams();

            Out_OCK_NcExecuteBlocksParams stOut;
            stOut = new Out_OCK_NcExecuteBlocksParams();

            // The text is assigned to a string field of the input struct and is marshaled with it.
            stIn.lpszBlocks = blocks;

            // The failure branches and the success path all end in a plain return, so the caller
            // never learns whether the blocks ran.
            int nRes = OcApi.KrnlAPI(OCK_CODE.NcExecuteBlocks,
                     ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }
            return;
        }

        public static void NcPutWorkpieceZero(int nNo, TWorkpieceFrame newValue)
        {
            // Writes one workpiece frame by table number; NcGetWorkpieceTableSize gives the table
            // size a caller can check nNo against.
            MultiTCPNcPutWorkpieceZero(IntPtr.Zero, nNo, newValue);
        }

        public static void NcPutExternWorkpieceZero(TWorkpieceFrame newValue)
        {
            MultiTCPNcPutExternWorkpieceZero(IntPtr.Zero, newValue);
        }

        /// <summary>
        /// The answer comes solely from status. It is true only when KrnlAPI returns 0 and stOut.hr
        /// is 0. A command that reports 1 or any other code reads as "not writable", and so does a
        /// failed call, because no output field other than hr is read.
        /// </summary>
        public static bool NcCoordSystemIsWritable(int nType, int nWorkpieceIndex)
        {
            In_OCK_NcIsCoordSystemFrameWritable stIn;
            stIn = new In_OCK_NcIsCoordSystemFrameWritable();
            // nType is stored in nCSFrameType and nWorkpieceIndex in nWorkPieceNo, the field names
            // the kernel request uses.
            stIn.nCSFrameType = nType;
            stIn.nWorkPieceNo = nWorkpieceIndex;

            Out_OCK_NcIsCoordSystemFrameWritable stOut;
            stOut = new Out_OCK_NcIsCoordSystemFrameWritable();

            int nRes = OcApi.KrnlAPI(OCK_CODE.NcIsCoordSystemFrameWritable,
                     ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return false;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return false;
            }
            return true;
        }


        public static TWorkpieceFrame NcGetWorkpieceZero(int nNo)
        {
            // Reads the frame written by NcPutWorkpieceZero for the same nNo.
            return MultiTCPNcGetWorkpieceZero(IntPtr.Zero, nNo);
        }

        public static TWorkpieceFrame NcGetExternWorkpieceZero()
        {
            // The extern frame has no index, matching NcPutExternWorkpieceZero.
            return MultiTCPNcGetExternWorkpieceZero(IntPtr.Zero);
        }

        public static int NcGetWorkpieceTableSize()
        {
            return MultiTCPNcGetWorkpieceTableSize(IntPtr.Zero);

        }

        public static object NcCoordVarGetValue(int nCoordID, int nNo)
        {
            // Coordinate variables are read and written as object, so the type of each slot is
            // decided by the MultiTCP method.
            return MultiTCPNcCoordVarGetValue(IntPtr.Zero, nCoordID, nNo);
        }

        public static void NcCoordVarPutValue(int nCoordID, int nNo, Object value)
        {
            MultiTCPNcCoordVarPutValue(IntPtr.Zero, nCoordID, nNo, value);
        }

        public static object NcCoordStateGetValue(int nCoordID, int nNo)
        {
            // Coordinate state is read-only through this class; it has no put counterpart here.
            return MultiTCPNcCoordStateGetValue(IntPtr.Zero, nCoordID, nNo);
        }

        public static object NcAxisStateGetValue(int nAxisID, int nNo)
        {
            // Forwards to MultiTCPAxisStateGetValue, which lacks the Nc prefix of the wrapper's
            // own name.
            return MultiTCPAxisStateGetValue(IntPtr.Zero, nAxisID, nNo);
        }

        public static void RegistryPutValue(int nNo, int value)
        {
            // Registry values are plain ints, written by number.
            MultiTCPRegistryPutValue(IntPtr.Zero, nNo, value);
        }

        public static int RegistryGetValue(int nNo)
        {
            // Unlike ParamGetValue, the value is the return value rather than a ref argument.
            return MultiTCPRegistryGetValue(IntPtr.Zero, nNo);
        }

        // 刀具補償表
        public static TToolOffset NcGetToolCompensation(int nToolNo)
        {
            // Returns the whole TToolOffset for one tool number.
            return MultiTCPNcGetToolCompensation(IntPtr.Zero, nToolNo);
        }

        // 刀具補償表
        public static void NcPutToolCompensation(int nToolNo, TToolOffset lpBuffer)
        {
            MultiTCPNcPutToolCompensation(IntPtr.Zero, nToolNo, lpBuffer);
        }

        //M-Code分群表
        public static bool NcSetMCodeGroupTable(TMCodeGroupTable lpBuffer)
        {
            // The bool result of the MultiTCP call is passed through unchanged.
            return MultiTCPNcSetMCodeGroupTable(IntPtr.Zero, lpBuffer);
        }

        //M-Code分群表
        public static TMCodeGroupTable NcGetMCodeGroupTable()
        {
            return MultiTCPNcGetMCodeGroupTable(IntPtr.Zero);
        }

        // 解譯巨集
        public static string ParseMacro(string source, int nCapacity, int NShift)
        {
            // A source longer than SIZE_DEF.ParseBuffer returns "" without calling the kernel, the
            // same value a failed parse gives; a null source throws here.
            if (source.Length > SIZE_DEF.ParseBuffer)
            {
                return "";
            }

            In_OCK_ParseMacroParams stIn;
            stIn = new In_OCK_ParseMacroParams();
            Out_OCK_ParseMacroParams stOut;
            stOut = new Out_OCK_ParseMacroParams();

            stIn.lpszVal = source;
            // nCapacity travels in the request's nLength field and NShift is passed unchanged.
            // Neither is range-checked in this method.
            stIn.nLength = nCapacity;
            stIn.NShift = NShift;


            // On success the result is stOut.lpBuffer. An empty parse result cannot be told apart
            // from the "" returned on failure.
            int nRes = OcApi.KrnlAPI(OCK_CODE.ParseMacro,
                     ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return "";
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return "";
            }

            //no error
            return stOut.lpBuffer;

        }


        /// <summary>
        /// Writes one relative-position entry. It builds an nLength-long int array that is zero
        /// except at index, plus a mask with only bit index set, which marks the entry being
        /// written. For example, index 2, value 500 and nLength 4 give the array {0,0,500,0} and
        /// the mask 1 &lt;&lt; 2 = 4.
        /// </summary>
        public static void NcPutRelativePosition(int index, int value, int nLength)
        {

            // This request is packed into unmanaged memory through JMarshal instead of a ref
            // struct. A zero pointer means the allocation failed, and the method returns before
            // anything else is created.
            IntPtr pParams = JMarshal.AllocHGlobal(JMarshal.SizeOfIn_OCK_NcPutRelativePosition);
            if (pParams == IntPtr.Zero)
            {
                return;
            }

            Out_OCK_NcPutRelativePositionParams stOut;
            stOut = new Out_OCK_NcPutRelativePositionParams();


            // index must lie in 0..nLength-1 or the array write throws IndexOutOfRangeException.
            // The mask is distinct only for index 0 to 31, because C# uses just the low five bits
            // of an int shift count.
            int[] lpValues = new int[nLength];
            lpValues[index] = value;
            JMarshal.In_OCK_NcPutRelativePositionToPtr(1 << index, nLength, lpValues, pParams);



            // The packed block is sent with its JMarshal size, while the output still goes through
            // a ref struct sized by Marshal.SizeOf.
            int nRes = OcApi.KrnlAPI(OCK_CODE.NcPutRelativePosition,
                    pParams, JMarshal.SizeOfIn_OCK_NcPutRelativePosition, ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                // pParams is freed on each of the three exits after the call; any new exit path
                // added here must free it as well.
                JMarshal.FreeHGlobal(pParams);
                return;
            }

            //check suntrol command
            if (FAILED(stOut.hr))
            {

                JMarshal.FreeHGlobal(pParams);
                return;
            }

            JMarshal.FreeHGlobal(pParams);

            return;
        }


        public static void ParamImport(string filename)
        {

            // A filename longer than SIZE_DEF.STR returns silently, and the void return means the
            // caller gets no import status either way.
            if (filename.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_ParamImportParams stIn;
            stIn = new In_OCK_ParamImportParams();

            Out_OCK_ParamImportParams stOut;
            stOut = new Out_OCK_ParamImportParams();

            stIn.lpszFilename = filename;

            int nRes = OcApi.KrnlAPI(OCK_CODE.ParamImport,
                     ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }
            return;
        }


        // 參數匯出
        public static void ParamExport(string filename)
        {

            // Same guard and silent-return pattern as ParamImport, sent as ParamExport.
            if (filename.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_ParamExportParams stIn;
            stIn = new In_OCK_ParamExportParams();

            Out_OCK_ParamExportParams stOut;
            stOut = new Out_OCK_ParamExportParams();

            stIn.lpszFilename = filename;

            int nRes = OcApi.KrnlAPI(OCK_CODE.ParamExport,
                     ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }
            return;
        }



        // 預約暫存器匯入
        public static void RegistryImport(string filename)
        {

            // Registry import follows the same SIZE_DEF.STR guard and silent-return pattern as the
            // parameter import.
            if (filename.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_RegistryImportParams stIn;
            stIn = new In_OCK_RegistryImportParams();

            Out_OCK_RegistryImportParams stOut;
            stOut = new Out_OCK_RegistryImportParams();

            stIn.lpszFilename = filename;

            int nRes = OcApi.KrnlAPI(OCK_CODE.RegistryImport,
                     ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }
            return;
        }

        //預約暫存器匯出
        public static void RegistryExport(string filename)
        {

            // Same guard as RegistryImport, sent as RegistryExport; failures are not reported.
            if (filename.Length > SIZE_DEF.STR)
            {
                return;
            }


            In_OCK_RegistryExportParams stIn;
            stIn = new In_OCK_RegistryExportParams();

            Out_OCK_RegistryExportParams stOut;
            stOut = new Out_OCK_RegistryExportParams();

            stIn.lpszFilename = filename;

            int nRes = OcApi.KrnlAPI(OCK_CODE.RegistryExport,
                     ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }
            return;
        }




        public static int NcGetPendingAlarmSize()
        {
            // Gives the pending-alarm count, which a caller can use as the nCapacity for
            // NcDumpPendingAlarm.
            return MultiTCPNcGetPendingAlarmSize(IntPtr.Zero);
        }

        public static void NcClearHint()
        {
            // There is no input payload: a dummy int is passed with a declared size of 0, so only
            // the output struct carries data, and that data is just hr.
            int nIn = new int();
            Out_OCK_NcClearHintParams stOut;
            stOut = new Out_OCK_NcClearHintParams();

            int nRes = OcApi.KrnlAPI(OCK_CODE.NcClearHint,
                     ref nIn, 0, ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }
            return;
        }


        public static void NcClearHistory()
        {
            // Same zero-size input pattern as NcClearHint. The outcome of the clear is not
            // returned.
            int nIn = new int();
            Out_OCK_NcClearHistoryParams stOut;
            stOut = new Out_OCK_NcClearHistoryParams();

            int nRes = OcApi.KrnlAPI(OCK_CODE.NcClearHistory,
                     ref nIn, 0, ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }
            return;
        }


        public static void NcSetCryptologyKey(string value)
        {

            // A key longer than SIZE_DEF.STR returns without being sent; a null value throws here.
            if (value.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_NcSetCryptologyKeyParams stIn;
            stIn = new In_OCK_NcSetCryptologyKeyParams();

            Out_OCK_NcSetCryptologyKeyParams stOut;
            stOut = new Out_OCK_NcSetCryptologyKeyParams();

            stIn.lpszKeyValue = value;

            int nRes = OcApi.KrnlAPI(OCK_CODE.NcSetCryptologyKey,
                     ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }
            return;
        }

        public static void NcPutPrecisionParameter(int nNo, TPrecisionRecord lpPR)
        {

            // JMarshal packs nNo and lpPR into one unmanaged block of SizeOfOCK_PrecisionRecord
            // bytes, so the record number travels inside the record buffer. An allocation failure
            // returns silently.
            IntPtr pParams = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_PrecisionRecord);
            if (pParams == IntPtr.Zero)
            {
                return;
            }


            Out_OCK_NcPutPrecisionParameter stOut;
            stOut = new Out_OCK_NcPutPrecisionParameter();

            //組合參數
            JMarshal.OCK_PrecisionRecordToPtr(nNo, lpPR, pParams);



            // The packed block is the input and its declared size is the record size, not a
            // separate request struct.
            int nRes = OcApi.KrnlAPI(OCK_CODE.NcPutPrecisionParameter,
                    pParams, JMarshal.SizeOfOCK_PrecisionRecord, ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                // The buffer is freed on each of the three exits after the call.
                JMarshal.FreeHGlobal(pParams);
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {

                JMarshal.FreeHGlobal(pParams);
                return;
            }

            JMarshal.FreeHGlobal(pParams);

            return ;
        }

        /// <summary>
        /// Reverses the put pattern: a ref struct carrying nNo is the input, and the unmanaged
        /// record buffer is the output. There is no Out struct with hr, so the only checks are the
        /// KrnlAPI result and the conversion status.
        /// </summary>
        public static TPrecisionRecord NcGetPrecisionParameter( int nNo)
        {

            IntPtr pParams = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_PrecisionRecord);
            if (pParams == IntPtr.Zero)
            {
                // null is returned on allocation failure, call failure or conversion failure, so
                // callers must check for null.
                return null;
            }

            In_OCK_NcGetPrecisionParameter stIn;
            stIn = new In_OCK_NcGetPrecisionParameter();

            stIn.nNo = nNo;

            int nRes = OcApi.KrnlAPI(OCK_CODE.NcGetPrecisionParameter,
                     ref stIn, Marshal.SizeOf(stIn), pParams, JMarshal.SizeOfOCK_PrecisionRecord);
            //check krnl api internal error
            if (FAILED(nRes))
            {
                JMarshal.FreeHGlobal(pParams);
                return null;
            }

            // availableRecord is filled by JMarshal through ref. Its int status goes through
            // FAILED, so any nonzero value discards the record.
            TPrecisionRecord availableRecord = null;
            nRes = JMarshal.PtrToOCK_PrecisionRecord(pParams, ref availableRecord);
            if (FAILED(nRes))
            {
                JMarshal.FreeHGlobal(pParams);
                return null;
            }


            // Freed on the success path, as on both failure paths above.
            JMarshal.FreeHGlobal(pParams);

            return availableRecord;
        }

        public static TVersionInfo[] NcGetVersionInfo(int nCapacity)
        {
            // nCapacity is passed straight through as the number of TVersionInfo entries to
            // request.
            return MultiTCPNcGetVersionInfo(IntPtr.Zero, nCapacity);
        }

        public static void UT_putUserID(string UserID)
        {
            // A UserID longer than SIZE_DEF.STR returns silently, and the void return hides
            // whether the kernel accepted it.
            if (UserID.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_UT_putUserIDParams stIn;
            stIn = new In_OCK_UT_putUserIDParams();
            Out_OCK_UT_putUserIDParams stOut;
            stOut = new Out_OCK_UT_putUserIDParams();

            stIn.lpUserID = UserID;

            int nRes = OcApi.KrnlAPI(OCK_CODE.UT_putUserID, ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }
            return;
        }

        public static int UT_putPassKey(string PassKey)
        {
            // The method returns stOut.nValue only after both checks pass. An over-long key, a
            // failed call and a failed command all yield 0, which cannot be told apart from a real
            // result of 0.
            if (PassKey.Length > SIZE_DEF.STR)
            {
                return 0;
            }

            In_OCK_UT_putPassKeyParams stIn;
            stIn = new In_OCK_UT_putPassKeyParams();
            Out_OCK_UT_putPassKeyParams stOut;
            stOut = new Out_OCK_UT_putPassKeyParams();

            stIn.lpPassKey = PassKey;

            int nRes = OcApi.KrnlAPI(OCK_CODE.UT_putPassKey, ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return 0;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return 0;
            }
            return stOut.nValue;
        }

        /// <summary>
        /// Set UnlockToolAPI InnerKey value.
        /// </summary>
        public static void UT_putInnerKey(string InnerKey)
        {
            // Same SIZE_DEF.STR guard and silent failure as UT_putUserID.
            if (InnerKey.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_UT_putInnerKeyParams stIn;
            stIn = new In_OCK_UT_putInnerKeyParams();
            Out_OCK_UT_putInnerKeyParams stOut;
            stOut = new Out_OCK_UT_putInnerKeyParams();

            stIn.lpInnerKey = InnerKey;

            int nRes = OcApi.KrnlAPI(OCK_CODE.UT_putInnerKey, ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }
            return;
        }

        public static string UT_getFactoryID(int nLength)
        {
            In_OCK_UT_getFactoryIDParams stIn;
            Out_OCK_UT_getFactoryIDParams stOut;
            stIn = new In_OCK_UT_getFactoryIDParams();
            stOut = new Out_OCK_UT_getFactoryIDParams();

            // nLength is sent in the request. The returned lpFactoryID is not length-checked here,
            // and "" stands for both failure cases.
            stIn.nLength = nLength;

            int nRes = OcApi.KrnlAPI(OCK_CODE.UT_getFactoryID, ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return "";
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return "";
            }
            return stOut.lpFactoryID;
        }

        /// <summary>
        /// Obtains the Accepted Remote Unlock state of the Factory 
        /// </summary>
        /// <returns>
        ///  1: NewID multi-TCP device connected to Factory 
        ///  0: No NewID multi-TCP device connected to Factory 
        /// -1: on Error
        ///</returns>
        public static int UT_getAcceptRemoteUnlockState()
        {
            In_OCK_UT_GetUTChannelState stIn;
            stIn = new In_OCK_UT_GetUTChannelState();

            Out_OCK_UT_GetUTChannelState stOut;
            stOut = new Out_OCK_UT_GetUTChannelState();
            stIn.szDeviceID = "";
            // Besides the two failure returns, the result is stOut.nStatus exactly as the kernel
            // sets it.
            int nRes = OcApi.KrnlAPI(OCK_CODE.UT_GetUTChannelState, ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error

            if (FAILED(nRes))
            {
                return ERROR_DefaultValue;
            }

            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return ERROR_DefaultValue;
            }

            return stOut.nStatus;
        }

        /// <summary>
        ///  Sets the "Accept Remote Unlock" mode for the Factory 
        /// </summary>
        /// <returns>
        ///  1: Command succeeded,and "Accept Remote Unlock" mode toggled ON successfully. 
        ///  0: Command succeeded,and "Accept Remote Unlock" mode toggled OFF successfully. 
        /// -1: on Error 
        ///</returns>
        public static int UT_AcceptRemoteUnlock()
        {
            // There is no input data: a dummy int is passed with size 0, and the request is sent
            // as OCK_CODE.UT_OpenUTChannel.
            int nMyInParam = 0;

            Out_OCK_UT_AcceptRemoteUnlock stOut;
            stOut = new Out_OCK_UT_AcceptRemoteUnlock();

            int nRes = OcApi.KrnlAPI(OCK_CODE.UT_OpenUTChannel, ref nMyInParam, 0, ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return ERROR_DefaultValue;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return ERROR_DefaultValue;
            }
            return stOut.nStatus;
        }

        public static void UT_putFactoryID(string FactoryID)
        {
            // The factory ID must not exceed SIZE_DEF.STR characters; longer input returns without
            // a call.
            if (FactoryID.Length > SIZE_DEF.STR)
            {
                return;
            }

            In_OCK_UT_putFactoryIDParams stIn;
            stIn = new In_OCK_UT_putFactoryIDParams();
            Out_OCK_UT_putFactoryIDParams stOut;
            stOut = new Out_OCK_UT_putFactoryIDParams();

            stIn.lpFactoryID = FactoryID;
            int nRes = OcApi.KrnlAPI(OCK_CODE.UT_putFactoryID, ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }
            return;
        }

        public static int UT_getStatus()
        {
            // The UT status and timer getters are plain forwarders, with no FAILED checks of their
            // own.
            return MultiTCPUT_getStatus(IntPtr.Zero);
        }

        public static int UT_getTimeStart()
        {
            return MultiTCPUT_getTimeStart(IntPtr.Zero);
        }

        public static int UT_getTimeSet()
        {
            return MultiTCPUT_getTimeSet(IntPtr.Zero);
        }

        public static int UT_getTimeRemain()
        {
            return MultiTCPUT_getTimeRemain(IntPtr.Zero);
        }
        /// <summary>
        /// Generates a "Pass Seed" based on internal time of the factory,
        /// and returns the "Pass Seed" in readable text format. This value is used when
        /// user ID's are separately issued for any given model. Therefore, the return
        /// value of this function, together with the specific Model String (+KEY) would
        /// be treated as the input for a User ID generation algorithm.
        /// </summary>
        /// <returns>
        /// Returns a "Pass Seed" in readable text format
        /// </returns>
        public static string UT_getPassSeed(int nCapacity)
        {
            return MultiTCPUT_getPassSeed(IntPtr.Zero, 20);
        }
        /// <summary>
        /// Obtains the platform name of the controller.
        /// </summary> 
        /// <returns>                                                        
        /// "Linux x.x.x.x_ARCH"
        /// "WinCE x.x.x.x_ARCH"
        /// 
        /// x.x.x.x is the platform version in x.x.x.x format
        /// ARCH is of "_ARCH" type, but may also be null
        /// empty string will be returned in case of errors</returns>
        public static string HW_GetPlatformName(int nLength)
        {
            // nLength is passed through as the size to request for the name.
            return MultiTCPHW_GetPlatformName(IntPtr.Zero, nLength);
        }

        /// <summary>
        /// Obtains the CPU temperature, if available, of the sytem.
        /// </summary> 
        /// <returns>CPU temperature in Celsius (or 0 when fail).</returns> 
        public static int HW_GetCPUTemperature()
        {
            // A dummy int is passed with size 0, so only the output struct carries data back.
            int nIn = new int();
            Out_OCK_HW_GetCPUTemperatureParams stOut;
            stOut = new Out_OCK_HW_GetCPUTemperatureParams();

            int nRes = OcApi.KrnlAPI(OCK_CODE.HW_GetCPUTemperature,
                    ref nIn, 0, ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return 0;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return 0;
            }

            return stOut.nValue;
        }

        /// <summary>
        /// Obtains the working temperature of the system (board).
        /// </summary>                                           
        /// <returns>the working temperature in Celsius on success and 0 on failure.</returns>
        public static int HW_GetSystemTemperature()
        {
            // Same zero-size input pattern as HW_GetCPUTemperature, sent with the system
            // temperature code.
            int nIn = new int();
            Out_OCK_HW_GetSystemTemperatureParams stOut;
            stOut = new Out_OCK_HW_GetSystemTemperatureParams();

            int nRes = OcApi.KrnlAPI(OCK_CODE.HW_GetSystemTemperature,
                    ref nIn, 0, ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return 0;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return 0;
            }

            return stOut.nValue;
        }

        public static void HW_OnPanelBacklight()
        {
            // The backlight calls send no input and return nothing, so neither the call result nor
            // hr reaches the caller.
            int nIn = new int();
            Out_OCK_HW_OnPanelBacklightParams stOut;
            stOut = new Out_OCK_HW_OnPanelBacklightParams();

            int nRes = OcApi.KrnlAPI(OCK_CODE.HW_OnPanelBacklight,
                    ref nIn, 0, ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }

            return;
        }

        public static void HW_OffPanelBacklight()
        {
            // Mirror of HW_OnPanelBacklight with the off code; it likewise reports nothing.
            int nIn = new int();
            Out_OCK_HW_OffPanelBacklightParams stOut;
            stOut = new Out_OCK_HW_OffPanelBacklightParams();

            int nRes = OcApi.KrnlAPI(OCK_CODE.HW_OffPanelBacklight,
                    ref nIn, 0, ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return;
            }

            return;
        }


        public static int SWOP_getStatus()
        {
            // stOut.nValue is returned after both checks pass, while a failure yields 0, the same
            // as a status value of 0.
            int nIn = new int();
            Out_OCK_SWOP_getStatusParams stOut;
            stOut = new Out_OCK_SWOP_getStatusParams();

            int nRes = OcApi.KrnlAPI(OCK_CODE.SWOP_getStatus,
                     ref nIn, 0, ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return 0;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return 0;
            }

            return stOut.nValue;
        }

        public static int SWOP_getTimeRemain()
        {
            // Same pattern as SWOP_getStatus; 0 on failure cannot be told apart from no time
            // remaining.
            int nIn = new int();
            Out_OCK_SWOP_getTimeRemainParams stOut;
            stOut = new Out_OCK_SWOP_getTimeRemainParams();

            int nRes = OcApi.KrnlAPI(OCK_CODE.SWOP_getTimeRemain,
                     ref nIn, 0, ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return 0;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return 0;
            }

            return stOut.nValue;
        }

        public static string SWOP_getPassSeed(int nLength)
        {
            In_OCK_SWOP_getPassSeedParams stIn;
            stIn = new In_OCK_SWOP_getPassSeedParams();
            Out_OCK_SWOP_getPassSeedParams stOut;
            stOut = new Out_OCK_SWOP_getPassSeedParams();

            // Unlike UT_getPassSeed, which forwards to a MultiTCP method, this sends nLength
            // through KrnlAPI itself and returns "" on either failure.
            stIn.nLength = nLength;
            int nRes = OcApi.KrnlAPI(OCK_CODE.SWOP_getPassSeed,
                     ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return "";
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return "";
            }

            return stOut.lpPassSeed;
        }

        public static string SWOP_getModel(int nLength, Boolean bLocal)
        {
            // bLocal is passed through unchanged together with the length.
            return MultiTCPSWOP_getModel(IntPtr.Zero, nLength, bLocal);
        }

        public static string SWOP_getSerialNo(int nLength)
        {
            return MultiTCPSWOP_getSerialNo(IntPtr.Zero, nLength);
        }

        public static int SWOP_putPassKey(string PassKey)
        {
            // Mirrors UT_putPassKey with the SWOP code: 0 for an over-long key or either failure,
            // otherwise stOut.nValue.
            if (PassKey.Length > SIZE_DEF.STR)
            {
                return 0;
            }

            In_OCK_SWOP_putPassKeyParams stIn;
            stIn = new In_OCK_SWOP_putPassKeyParams();

            Out_OCK_SWOP_putPassKeyParams stOut;
            stOut = new Out_OCK_SWOP_putPassKeyParams();

            stIn.lpPassKey = PassKey;

            int nRes = OcApi.KrnlAPI(OCK_CODE.SWOP_putPassKey,
                     ref stIn, Marshal.SizeOf(stIn), ref stOut, Marshal.SizeOf(stOut));
            //check krnl api internal error
            if (FAILED(nRes))
            {
                return 0;
            }
            //check suntrol command
            if (FAILED(stOut.hr))
            {
                return 0;
            }

            return stOut.nValue;
        }

        public static int SWOP_isOptionEnabled(int nOptionID)
        {
            // The int result is passed through as given rather than converted to bool.
            return MultiTCPSWOP_isOptionEnabled(IntPtr.Zero, nOptionID);
        }
    }
}
