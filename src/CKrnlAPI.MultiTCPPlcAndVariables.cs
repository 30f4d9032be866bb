/*
 * Exposes controller data (axis and coordinate state, maker settings, the work-record flag, PLC
 * bit areas, registers, timers and counters, NC global and coordinate variables, and a registry
 * value) as typed static methods over one TCP link handle supplied by the caller. Each method
 * fills an input struct, or a dummy zero int when the command takes no input, and calls
 * OcApi.MultiTCPKrnlAPI with an OCK_CODE command plus the byte sizes of input and output. Most
 * results pass two checks: the call's own return code, then the hr field the controller writes
 * into the output struct. Variable-size and variant data travel through unmanaged blocks from
 * JMarshal that are allocated before the call, converted into managed values after it, and freed
 * before returning. Failed reads come back as null, false or zero-filled values. Writes report a
 * status code, a bool or nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    internal partial class CKrnlAPI
    {
        #region OCK API For TCP
        // Multiple TCP API [Begin]
        public static object MultiTCPAxisStateGetValue(IntPtr lpLinkHandle, int nAxisID, int nNo)
        {
            // The kernel writes one variant into this unmanaged block, so it is sized for exactly
            // one variant and must exist before the call; a zero pointer means allocation failed,
            // and null is returned without calling the kernel.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_TOcVariant());
            if (lpMem == IntPtr.Zero) return null;

            In_OCK_AxisStateGetValue InParam = new In_OCK_AxisStateGetValue();
            InParam.nAxisID = nAxisID;
            InParam.nNo = nNo;

            // The output goes to the raw block rather than to a ref struct, because the variant
            // must be decoded by PtrToOCK_TOcVariant before it can become a managed value.
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.AxisStateGetValue, ref InParam, Marshal.SizeOf(InParam), lpMem, JMarshal.SizeOfOCK_TOcVariant());
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }

            // The placeholder is passed by ref so the conversion can set it; on a failed
            // conversion null is returned instead of the placeholder.
            object retValue = new object();
            hRtn = JMarshal.PtrToOCK_TOcVariant(lpMem, ref retValue);
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }
            // The block is freed only after conversion, because PtrToOCK_TOcVariant reads from it;
            // each earlier exit frees it as well.
            JMarshal.FreeHGlobal(lpMem);

            return retValue;
        }

        /// <summary>
        /// 設定Syntec Maker的固定參數
        /// </summary>
        /// <returns>成功回傳 true，失敗回傳 false。</returns>
        public static bool MultiTCPNcPutMakerConfigInfo(IntPtr lpLinkHandle, TMakerConfigInfo tTMakerConfigInfo)
        {
            // The caller's struct is copied whole into the input, and the output struct carries
            // only the controller's hr.
            In_OCK_NcPutMakerConfigInfo InParam = new In_OCK_NcPutMakerConfigInfo();
            Out_OCK_NcPutMakerConfigInfo OutParam = new Out_OCK_NcPutMakerConfigInfo();

            InParam.tMakerConfigInfo = tTMakerConfigInfo;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcPutMakerConfigInfo, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));

            // True needs both checks: the transport call must succeed and the controller's hr must
            // not report failure.
            if (FAILED(hRtn)) return false;
            if (FAILED(OutParam.hr)) return false;
            return true;
        }

        /// <summary>
        /// 取得Syntec Maker的固定參數
        /// </summary>
        /// <returns>成功回傳 true，失敗回傳 false。</returns>
        public static bool MultiTCPNcGetMakerConfigInfo(IntPtr lpLinkHandle, ref TMakerConfigInfo tTMakerConfigInfo)
        {
            // The command takes no input, so a dummy int goes by ref with a size of 0, and only
            // the output struct is filled.
            int InParam = 0;
            Out_OCK_NcGetMakerConfigInfo OutParam = new Out_OCK_NcGetMakerConfigInfo();

            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetMakerConfigInfo, ref InParam, 0, ref OutParam, Marshal.SizeOf(OutParam));

            if (FAILED(hRtn)) return false;
            if (FAILED(OutParam.hr)) return false;
            // The ref argument is assigned only on success, so after a false return the caller's
            // struct keeps whatever it held before.
            tTMakerConfigInfo = OutParam.tMakerConfigInfo;
            return true;
        }

        /// <summary>
        /// 設定路徑規劃模式。
        /// </summary>
        /// <param name="bFlag">是否檢查路徑規劃。</param>
        /// <returns>成功回傳 true，失敗回傳 false。</returns>
        public static bool MultiTCPNcPutWorkRecordFlag(IntPtr lpLinkHandle, bool bFlag)
        {
            In_OCK_NcPutWorkRecordFlag InParam = new In_OCK_NcPutWorkRecordFlag();
            Out_OCK_NcPutWorkRecordFlag OutParam = new Out_OCK_NcPutWorkRecordFlag();

            // Convert.ToInt32 turns true into 1 and false into 0, the integer form the input
            // struct holds.
            InParam.nRecordFlag = Convert.ToInt32(bFlag);
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcPutWorkRecordFlag, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) return false;
            if (FAILED(OutParam.hr)) return false;
            return true;
        }

        /// <summary>
        /// 取得路徑規劃模式。
        /// </summary>
        /// <returns>是否檢查路徑規劃。失敗則回傳False。</returns>
        public static bool MultiTCPNcGetWorkRecordFlag(IntPtr lpLinkHandle)
        {
            int InParam = 0;
            Out_OCK_NcGetWorkRecordFlag OutParam = new Out_OCK_NcGetWorkRecordFlag();
            // As in the other no-input commands, the dummy int is sent with size 0.
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetWorkRecordFlag, ref InParam, 0, ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) return false;
            if (FAILED(OutParam.hr)) return false;
            // Convert.ToBoolean is true for any nonzero flag; since failure also returns false,
            // false cannot tell an off flag from a failed call.
            return Convert.ToBoolean(OutParam.nRecordFlag);
        }

        /// <summary>
        /// 透過TCP/IP介面讀取底層部分的位元狀態。
        /// </summary>
        /// <param name="OCK_CODE">欲執行的指令代碼。</param>
        /// <param name="nFirst">欲讀取的起始位元位置。</param>
        /// <param name="nLengthToRead">欲讀取的位元長度。</param>
        /// <returns>回傳時是一個 byte array，失敗則回傳 null。</returns>
        public static byte[] MultiTCPLgcDumpBits(int OCK_CODE, IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            // The int parameter named OCK_CODE hides the OCK_CODE constants inside this method, so
            // the command sent is whatever the caller passes; the wrappers below each fix one bit
            // area. For nFirst 16 and nLengthToRead 8, the request asks for 8 bits starting at bit
            // 16.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_ByteArray(nLengthToRead));
            if (lpMem == IntPtr.Zero) return null;

            In_OCK_LgcDumpBitsParams InParam = new In_OCK_LgcDumpBitsParams();
            InParam.nFirst = nFirst;
            InParam.nLengthToRead = nLengthToRead;
            // The output size passed here uses the same helper and length as the allocation, so
            // the kernel is told the true size of the block it writes into.
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE, ref InParam, Marshal.SizeOf(InParam), lpMem, JMarshal.SizeOfOCK_ByteArray(nLengthToRead));
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }

            byte[] pszRetValue = null;
            // The conversion is given the same nLengthToRead, so the returned array matches the
            // requested count; on failure the block is freed and null returned.
            hRtn = JMarshal.PtrToOCK_ByteArray(lpMem, ref pszRetValue, nLengthToRead);
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }
            JMarshal.FreeHGlobal(lpMem);
            return pszRetValue;
        }
        /// <summary>
        /// Each of these wrappers fixes the command for one bit area and otherwise behaves like
        /// MultiTCPLgcDumpBits, including null on allocation, call or conversion failure.
        /// </summary>
        public static byte[] MultiTCPLgcDumpIBits(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            return MultiTCPLgcDumpBits(OCK_CODE.PlcDumpIBits, lpLinkHandle, nFirst, nLengthToRead);
        }
        public static byte[] MultiTCPLgcDumpOBits(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            return MultiTCPLgcDumpBits(OCK_CODE.PlcDumpOBits, lpLinkHandle, nFirst, nLengthToRead);
        }
        public static byte[] MultiTCPLgcDumpCBits(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            return MultiTCPLgcDumpBits(OCK_CODE.PlcDumpCBits, lpLinkHandle, nFirst, nLengthToRead);
        }
        public static byte[] MultiTCPLgcDumpSBits(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            return MultiTCPLgcDumpBits(OCK_CODE.PlcDumpSBits, lpLinkHandle, nFirst, nLengthToRead);
        }
        public static byte[] MultiTCPLgcDumpABits(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            return MultiTCPLgcDumpBits(OCK_CODE.PlcDumpABits, lpLinkHandle, nFirst, nLengthToRead);
        }
        public static int[] MultiTCPLgcDumpRRegister(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            // Allocation and call use the same size helper with identical arguments, so the size
            // the kernel is told equals the block actually allocated.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(2, nLengthToRead));
            if (lpMem == IntPtr.Zero) return null;

            In_OCK_LgcDumpRRegisterParams InParam = new In_OCK_LgcDumpRRegisterParams();
            InParam.nFirst = nFirst;
            InParam.nLengthToRead = nLengthToRead;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcDumpRRegister, ref InParam, Marshal.SizeOf(InParam), lpMem, JMarshal.SizeOfOCK_IntArrayOut(2, nLengthToRead));
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }

            int[] pszRetValue = null;
            // Only nLengthToRead is passed to the conversion, so the returned int array has the
            // requested count of register values.
            hRtn = JMarshal.PtrToOCK_IntArrayOut(lpMem, ref pszRetValue, nLengthToRead);
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }
            JMarshal.FreeHGlobal(lpMem);
            return pszRetValue;
        }
        public static TPlcTimer[] MultiTCPLgcDumpTimer(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            // The block is sized for nLengthToRead timer records by its own helper; the same call
            // appears again in the kernel call so the two sizes stay equal.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_PlcTimerArray(nLengthToRead));
            if (lpMem == IntPtr.Zero) return null;

            In_OCK_LgcDumpTimerParams InParam = new In_OCK_LgcDumpTimerParams();
            InParam.nFirst = nFirst;
            InParam.nLengthToRead = nLengthToRead;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcDumpTimer, ref InParam, Marshal.SizeOf(InParam), lpMem, JMarshal.SizeOfOCK_PlcTimerArray(nLengthToRead));
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }

            TPlcTimer[] pszRetValue = null;
            // The records are converted out of unmanaged memory before the block is freed, and any
            // failure yields null rather than a partial array.
            hRtn = JMarshal.PtrToOCK_PlcTimerArray(lpMem, ref pszRetValue, nLengthToRead);
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }
            JMarshal.FreeHGlobal(lpMem);
            return pszRetValue;
        }
        public static TPlcCounter[] MultiTCPLgcDumpCounter(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            // Counters follow the same pattern as timers: allocate for nLengthToRead records,
            // call, convert, free, with null on any failure.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_PlcCounterArray(nLengthToRead));
            if (lpMem == IntPtr.Zero) return null;

            In_OCK_LgcDumpCounterParams InParam = new In_OCK_LgcDumpCounterParams();
            InParam.nFirst = nFirst;
            InParam.nLengthToRead = nLengthToRead;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcDumpCounter, ref InParam, Marshal.SizeOf(InParam), lpMem, JMarshal.SizeOfOCK_PlcCounterArray(nLengthToRead));
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }

            TPlcCounter[] pszRetValue = null;
            hRtn = JMarshal.PtrToOCK_PlcCounterArray(lpMem, ref pszRetValue, nLengthToRead);
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }
            JMarshal.FreeHGlobal(lpMem);
            return pszRetValue;
        }
        /// <summary>
        /// Single-bit reads use fixed-size structs and no unmanaged block; a failure returns 0,
        /// which looks the same as a bit that reads 0.
        /// </summary>
        public static byte MultiTCPLgcGetIBit(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetIBitParams InParam = new In_OCK_LgcGetIBitParams();
            Out_OCK_LgcGetIBitParams OutParam = new Out_OCK_LgcGetIBitParams();

            InParam.nNo = nIndex;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetIBit, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));

            if (FAILED(hRtn)) return (byte)0;
            if (FAILED(OutParam.hr)) return (byte)0;
            return OutParam.Value;
        }
        /// <summary>
        /// Returns the transport code when the call fails, otherwise the controller's hr, so
        /// callers should test the result with FAILED rather than read it as a value.
        /// </summary>
        public static int MultiTCPLgcPutIBit(IntPtr lpLinkHandle, int nIndex, byte newValue)
        {
            In_OCK_LgcPutIBitParams InParam = new In_OCK_LgcPutIBitParams();
            Out_OCK_LgcPutIBitParams OutParam = new Out_OCK_LgcPutIBitParams();

            InParam.nNo = nIndex;
            InParam.newVal = newValue;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcPutIBit, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) return hRtn;
            return OutParam.hr;
        }
        /// <summary>
        /// Delegates to MultiTCPLgcPutBits with the input-bit command; the other bit areas have no
        /// bulk put wrapper here.
        /// </summary>
        public static int MultiTCPLgcPutIBits(IntPtr lpLinkHandle, int nFirst, int nLengthToPut, byte[] IBits)
        {
            return MultiTCPLgcPutBits(OCK_CODE.PlcPutIBits, lpLinkHandle, nFirst, nLengthToPut, IBits);
        }
        /// <summary>
        /// As in the dump method, the int parameter named OCK_CODE hides the constants, so the
        /// command comes from the caller.
        /// </summary>
        public static int MultiTCPLgcPutBits(int OCK_CODE, IntPtr lpLinkHandle, int nFirst, int nLengthToPut, byte[] Bits)
        {
            // Here the unmanaged block is the input, sized for nLengthToPut bits by the same
            // helper the dump uses; allocation failure returns -1 without calling the kernel.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_ByteArray(nLengthToPut));
            if (lpMem == IntPtr.Zero) return -1;

            // OCK_LgcPutBitsToPtr is given nFirst, nLengthToPut and Bits to fill the block before
            // it is sent as the input.
            JMarshal.OCK_LgcPutBitsToPtr(nFirst, nLengthToPut, Bits, lpMem);
            Out_OCK_LgcPutBitsParams OutParam = new Out_OCK_LgcPutBitsParams();

            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE, lpMem, JMarshal.SizeOfOCK_ByteArray(nLengthToPut), ref OutParam, Marshal.SizeOf(OutParam));
            // The block is freed right after the call and before the status checks, since nothing
            // reads it afterwards.
            JMarshal.FreeHGlobal(lpMem);

            // A transport failure is reported as -1 here rather than as hRtn, unlike the
            // single-bit put methods.
            if (FAILED(hRtn)) return -1;
            return OutParam.hr;
        }
        /// <summary>
        /// A failed read returns 0, the same as a cleared output bit.
        /// </summary>
        public static byte MultiTCPLgcGetOBit(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetOBitParams InParam = new In_OCK_LgcGetOBitParams();
            Out_OCK_LgcGetOBitParams OutParam = new Out_OCK_LgcGetOBitParams();

            InParam.nNo = nIndex;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetOBit, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));

            if (FAILED(hRtn)) return (byte)0;
            if (FAILED(OutParam.hr)) return (byte)0;
            return OutParam.Value;
        }
        /// <summary>
        /// Same pattern as the other single-bit reads: 0 on either failure, otherwise the
        /// controller's value.
        /// </summary>
        public static Byte MultiTCPLgcGetCBit(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetCBitParams InParam = new In_OCK_LgcGetCBitParams();
            Out_OCK_LgcGetCBitParams OutParam = new Out_OCK_LgcGetCBitParams();

            InParam.nNo = nIndex;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetCBit, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));

            if (FAILED(hRtn)) return 0;
            if (FAILED(OutParam.hr)) return 0;
            return OutParam.Value;
        }
        /// <summary>
        /// Returns hRtn on transport failure, otherwise the controller's hr.
        /// </summary>
        public static int MultiTCPLgcPutCBit(IntPtr lpLinkHandle, int nIndex, Byte newValue)
        {
            In_OCK_LgcPutCBitParams InParam = new In_OCK_LgcPutCBitParams();
            Out_OCK_LgcPutCBitParams OutParam = new Out_OCK_LgcPutCBitParams();

            InParam.nNo = nIndex;
            InParam.newVal = newValue;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcPutCBit, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) return hRtn;
            return OutParam.hr;
        }
        /// <summary>
        /// A failed read gives 0, so a zero result does not prove the bit is clear.
        /// </summary>
        public static Byte MultiTCPLgcGetSBit(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetSBitParams InParam = new In_OCK_LgcGetSBitParams();
            Out_OCK_LgcGetSBitParams OutParam = new Out_OCK_LgcGetSBitParams();

            InParam.nNo = nIndex;

            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetSBit, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) return 0;
            if (FAILED(OutParam.hr)) return 0;
            return OutParam.Value;
        }
        /// <summary>
        /// The status comes from the transport first and then from the controller's hr, as in the
        /// other bit puts.
        /// </summary>
        public static int MultiTCPLgcPutSBit(IntPtr lpLinkHandle, int nIndex, Byte newValue)
        {
            In_OCK_LgcPutSBitParams InParam = new In_OCK_LgcPutSBitParams();
            Out_OCK_LgcPutSBitParams OutParam = new Out_OCK_LgcPutSBitParams();

            InParam.nNo = nIndex;
            InParam.newVal = newValue;

            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcPutSBit, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) return hRtn;
            return OutParam.hr;
        }
        /// <summary>
        /// Read-only in this file: no single-bit put for this area is provided here.
        /// </summary>
        public static Byte MultiTCPLgcGetABit(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetABitParams InParam = new In_OCK_LgcGetABitParams();
            Out_OCK_LgcGetABitParams OutParam = new Out_OCK_LgcGetABitParams();

            InParam.nNo = nIndex;

            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetABit, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) return 0;
            if (FAILED(OutParam.hr)) return 0;
            return OutParam.Value;
        }
        /// <summary>
        /// A failed read returns 0, which cannot be told apart from a register that holds 0.
        /// </summary>
        public static int MultiTCPLgcGetRRegister(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetRRegisterParams InParam = new In_OCK_LgcGetRRegisterParams();
            Out_OCK_LgcGetRRegisterParams OutParam = new Out_OCK_LgcGetRRegisterParams();

            InParam.nNo = nIndex;

            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetRRegister, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) return 0;
            if (FAILED(OutParam.hr)) return 0;
            return OutParam.nValue;
        }
        /// <summary>
        /// Writes one int register; the result is hRtn on transport failure, otherwise the
        /// controller's hr.
        /// </summary>
        public static int MultiTCPLgcPutRRegister(IntPtr lpLinkHandle, int nIndex, int newValue)
        {
            In_OCK_LgcPutRRegisterParams InParam = new In_OCK_LgcPutRRegisterParams();
            Out_OCK_LgcPutRRegisterParams OutParam = new Out_OCK_LgcPutRRegisterParams();

            InParam.nNo = nIndex;
            InParam.newVal = newValue;

            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcPutRRegister, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) return hRtn;
            return OutParam.hr;
        }
        /// <summary>
        /// On failure a timer with every field zero is returned instead of null, since the result
        /// is a struct.
        /// </summary>
        public static TPlcTimer MultiTCPLgcGetTimer(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetTimerParams InParam = new In_OCK_LgcGetTimerParams();
            Out_OCK_LgcGetTimerParams OutParam = new Out_OCK_LgcGetTimerParams();

            InParam.nNo = nIndex;

            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetTimer, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) return new TPlcTimer { Elapse = 0, Setting = 0, State = 0, Type = 0 };
            if (FAILED(OutParam.hr)) return new TPlcTimer { Elapse = 0, Setting = 0, State = 0, Type = 0 };
            return OutParam.Value;
        }
        /// <summary>
        /// On failure the four-argument constructor builds a counter of all zeros; a zero counter
        /// can therefore mean a failed read.
        /// </summary>
        public static TPlcCounter MultiTCPLgcGetCounter(IntPtr lpLinkHandle, int nIndex)
        {
            In_OCK_LgcGetCounterParams InParam = new In_OCK_LgcGetCounterParams();
            Out_OCK_LgcGetCounterParams OutParam = new Out_OCK_LgcGetCounterParams();

            InParam.nNo = nIndex;

            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetCounter, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) { return new TPlcCounter(0, 0, 0, 0); }
            if (FAILED(OutParam.hr)) { return new TPlcCounter(0, 0, 0, 0); }
            return OutParam.Value;
        }
        /// <summary>
        /// The command takes no input, so the dummy int is sent with size 0.
        /// </summary>
        public static TPlcCapacity MultiTCPLgcGetCapacity(IntPtr lpLinkHandle)
        {
            int InParam = 0;
            Out_OCK_LgcGetCapacityParams OutParam = new Out_OCK_LgcGetCapacityParams();
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetCapacity, ref InParam, 0, ref OutParam, Marshal.SizeOf(OutParam));
            // On either failure all eight capacities are zero, so a zero capacity read is a sign
            // the call did not succeed.
            if (FAILED(hRtn)) return new TPlcCapacity { ABits = 0, CBits = 0, Counter = 0, IBits = 0, OBits = 0, RRegister = 0, SBits = 0, Timer = 0 };
            if (FAILED(OutParam.hr)) return new TPlcCapacity { ABits = 0, CBits = 0, Counter = 0, IBits = 0, OBits = 0, RRegister = 0, SBits = 0, Timer = 0 };
            return OutParam.Value;
        }
        /// <summary>
        /// The coordinate ID, sequence number and line number go into one input struct; the method
        /// is void, so the caller gets no result.
        /// </summary>
        public static void MultiTCPNcPutBreakPoint(IntPtr lpLinkHandle, int nCoordID, int nBreakSeqNo, int nBreakLineNo)
        {
            In_OCK_NcPutBreakPoint InParam = new In_OCK_NcPutBreakPoint();
            Out_OCK_NcPutBreakPoint OutParam = new Out_OCK_NcPutBreakPoint();

            InParam.nCoordID = nCoordID;
            InParam.nBreakLineNo = nBreakLineNo;
            InParam.nBreakSeqNo = nBreakSeqNo;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcPutBreakPoint, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) { return; }
            if (FAILED(OutParam.hr)) { }
        }


        /// <summary>
        /// 取得NC全域變數
        /// </summary>
        public static object[] MultiTCPNcGlobalDump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            // The block holds nLengthToRead variants; each is decoded into a boxed object by the
            // array conversion.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_TOcVariantArray(nLengthToRead));
            if (lpMem == IntPtr.Zero) return null;

            In_OCK_NcGlobalDumpParams InParam = new In_OCK_NcGlobalDumpParams();
            InParam.nFirst = nFirst;
            InParam.nLengthToRead = nLengthToRead;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGlobalDump, ref InParam, Marshal.SizeOf(InParam), lpMem, JMarshal.SizeOfOCK_TOcVariantArray(nLengthToRead));
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }

            object[] pszRetValue = null;
            // On a failed conversion the block is freed and null returned, so callers never
            // receive a partly filled array.
            hRtn = JMarshal.PtrToOCK_TOcVariantArray(lpMem, ref pszRetValue, nLengthToRead);
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }
            JMarshal.FreeHGlobal(lpMem);

            return pszRetValue;
        }
        /// <summary>
        /// 取得混合類型的全域變數
        /// </summary>
        public static object MultiTCPNcGlobalGetValue(IntPtr lpLinkHandle, int nNo)
        {
            // Reads one global variable by nNo into a single-variant block, with null on
            // allocation, call or conversion failure.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_TOcVariant());
            if (lpMem == IntPtr.Zero) return null;

            In_OCK_NcGlobalGetValueParams InParam = new In_OCK_NcGlobalGetValueParams();
            InParam.nNo = nNo;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGlobalGetValue, ref InParam, Marshal.SizeOf(InParam), lpMem, JMarshal.SizeOfOCK_TOcVariant());
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }

            object retValue = new object();
            hRtn = JMarshal.PtrToOCK_TOcVariant(lpMem, ref retValue);
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }
            JMarshal.FreeHGlobal(lpMem);

            return retValue;
        }
        /// <summary>
        /// 設定混合類型的全域變數
        /// </summary>
        public static void MultiTCPNcGlobalPutValue(IntPtr lpLinkHandle, int nNo, Object Value)
        {
            // The block is sized for one variant and carries both the index and the value as
            // input; allocation failure returns with nothing sent.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_TOcVariant());
            if (lpMem == IntPtr.Zero) return;

            Out_OCK_NcGlobalPutValueParams OutParam = new Out_OCK_NcGlobalPutValueParams();
            // OCK_TOcVariantToPtr receives nNo, the value by ref and the block to fill, so it must
            // run before the block is sent.
            JMarshal.OCK_TOcVariantToPtr(nNo, ref Value, lpMem);
            // The raw block is the input here, while the output struct holds only the controller's
            // hr.
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGlobalPutValue, lpMem, JMarshal.SizeOfOCK_TOcVariant(), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return; }
            // Failures are not reported to the caller; each path only frees the block and returns.
            if (FAILED(OutParam.hr)) { JMarshal.FreeHGlobal(lpMem); return; }

            JMarshal.FreeHGlobal(lpMem);
        }
        /// <summary>
        /// 取得NC檔全域變數容量
        /// </summary>
        public static int MultiTCPNcGlobalGetCapacity(IntPtr lpLinkHandle)
        {
            // A failed call returns 0, which the caller cannot tell from an empty variable area.
            int InParam = 0;
            Out_OCK_NcGlobalGetCapacityParams OutParam = new Out_OCK_NcGlobalGetCapacityParams();
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGlobalGetCapacity, ref InParam, 0, ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) return 0;
            if (FAILED(OutParam.hr)) return 0;
            return OutParam.nValue;
        }

        /// <summary>
        ///取得混合類型的參數陣列
        /// </summary>
        public static object[] MultiTCPNcCoordVarDump(IntPtr lpLinkHandle, int nCoordID, int nFirst, int nLengthToRead)
        {
            // Like the global dump, but the input also carries the coordinate ID, so the same
            // nFirst can read different data per coordinate.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_TOcVariantArray(nLengthToRead));
            if (lpMem == IntPtr.Zero) return null;

            In_OCK_NcCoordVarDumpParams InParam = new In_OCK_NcCoordVarDumpParams();
            InParam.CoordID = nCoordID;
            InParam.nFirst = nFirst;
            InParam.nLengthToRead = nLengthToRead;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcCoordVarDump, ref InParam, Marshal.SizeOf(InParam), lpMem, JMarshal.SizeOfOCK_TOcVariantArray(nLengthToRead));
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }

            object[] pszRetValue = null;
            hRtn = JMarshal.PtrToOCK_TOcVariantArray(lpMem, ref pszRetValue, nLengthToRead);
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }
            JMarshal.FreeHGlobal(lpMem);

            return pszRetValue;
        }

        /// <summary>
        ///取得混合類型的參數
        /// </summary>
        public static object MultiTCPNcCoordVarGetValue(IntPtr lpLinkHandle, int nCoordID, int nNo)
        {
            // Reads one coordinate variable as a variant; null means allocation, call or
            // conversion failed.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_TOcVariant());
            if (lpMem == IntPtr.Zero) return null;

            In_OCK_NcCoordVarGetValueParams InParam = new In_OCK_NcCoordVarGetValueParams();
            InParam.CoordID = nCoordID;
            InParam.nNo = nNo;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcCoordVarGetValue, ref InParam, Marshal.SizeOf(InParam), lpMem, JMarshal.SizeOfOCK_TOcVariant());
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }

            object retValue = new object();
            hRtn = JMarshal.PtrToOCK_TOcVariant(lpMem, ref retValue);
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }
            JMarshal.FreeHGlobal(lpMem);

            return retValue;
        }
        /// <summary>
        ///設定混合類型的參數
        /// </summary>
        public static void MultiTCPNcCoordVarPutValue(IntPtr lpLinkHandle, int nCoordID, int nNo, Object value)
        {
            // The whole input struct, not just a variant, is built in unmanaged memory, so its
            // size comes from its own helper rather than from the variant size used by the global
            // put.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfIn_OCK_NcCoordVarPutValueParams());
            if (lpMem == IntPtr.Zero) return;

            Out_OCK_NcCoordVarPutValueParams OutParam = new Out_OCK_NcCoordVarPutValueParams();
            // This fills the block with the coordinate ID, index and value before the call; the
            // call sends exactly the size allocated.
            JMarshal.In_OCK_NcCoordVarPutValueParamsToPtr(nCoordID, nNo, value, lpMem);
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcCoordVarPutValue, lpMem, JMarshal.SizeOfIn_OCK_NcCoordVarPutValueParams(), ref OutParam, Marshal.SizeOf(OutParam));
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return; }
            // Both failure paths only free the block, so the caller cannot see whether the write
            // was applied.
            if (FAILED(OutParam.hr)) { JMarshal.FreeHGlobal(lpMem); return; }

            JMarshal.FreeHGlobal(lpMem);
        }

        /// <summary>
        ///取得混合類型的座標狀態
        /// </summary>
        public static object MultiTCPNcCoordStateGetValue(IntPtr lpLinkHandle, int nCoordID, int nNo)
        {
            // Reads one coordinate state item as a variant, identified by coordinate ID and nNo,
            // with the same allocate, decode and free steps as the other variant reads.
            IntPtr lpMem = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_TOcVariant());
            if (lpMem == IntPtr.Zero) return null;

            In_OCK_NcCoordStateGetValueParams InParam = new In_OCK_NcCoordStateGetValueParams();
            InParam.CoordID = nCoordID;
            InParam.nNo = nNo;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcCoordStateGetValue, ref InParam, Marshal.SizeOf(InParam), lpMem, JMarshal.SizeOfOCK_TOcVariant());
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }

            object retValue = new object();
            hRtn = JMarshal.PtrToOCK_TOcVariant(lpMem, ref retValue);
            if (FAILED(hRtn)) { JMarshal.FreeHGlobal(lpMem); return null; }
            JMarshal.FreeHGlobal(lpMem);

            return retValue;
        }

        
        /// <summary>
        /// Writes one int value at index nNo with the registry put command through a fixed-size
        /// input struct.
        /// </summary>
        public static int MultiTCPRegistryPutValue(IntPtr lpLinkHandle, int nNo, int value)
        {
            In_OCK_RegistryPutValueParams InParam = new In_OCK_RegistryPutValueParams();
            Out_OCK_RegistryPutValueParams OutParam = new Out_OCK_RegistryPutValueParams();

            InParam.nNo = nNo;
            InParam.newVal = value;
            int hRtn = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.CncRegistryPutValue, ref InParam, Marshal.SizeOf(InParam), ref OutParam, Marshal.SizeOf(OutParam));
            // A transport failure gives the transport code, otherwise the controller's result.
            if (FAILED(hRtn)) return hRtn;
            return OutParam.hr;
        }

        // Multiple TCP API [End]
        #endregion
    }
}
