/*
 * Wraps kernel commands as static methods on the partial CKrnlAPI class, covering PLC hold bits,
 * serial-device data acquisition, IOMap tables, device modules with boot mode and burn-in, and
 * laser motion. Most methods fill an input struct, send it to OcApi.MultiTCPKrnlAPI or
 * OcApi.KrnlAPI with an OCK_CODE command code, and turn the output struct into a plain return
 * value. Variable-length data goes through unmanaged memory from JMarshal in a fixed order:
 * allocate, call, decode, then free. Failure comes back as false, null, 0, -1 or a default struct,
 * depending on the method. The short Syn_ and isDeviceInfoReady wrappers forward to their MultiTCP
 * twins with IntPtr.Zero as the link handle.
 */
using System;
using System.Runtime.InteropServices;
using Calleno.OpenCNC.LaserStruct;

namespace Calleno.OpenCNC
{
    partial class CKrnlAPI
    {

        /// <summary>
        /// 強制Axis停止運行
        /// 
        /// <para>日期: 2016/01/27 初始版本</para>
        /// </summary>
        public static bool MultiTCP_PlcHoldBitReset(IntPtr lpLinkHandle)
        {
            // An int passed by ref with a byte count of 0 fills the input slot of the call, so the
            // command sends no input data and only the output struct matters.
            int nInBufferByte = 0;
            Out_OCK_PlcHoldBitReset sOutBuffer = new Out_OCK_PlcHoldBitReset();
            int RetVal = 0;
            RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcHoldBitReset, ref nInBufferByte, 0, ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            // There are two levels of failure: RetVal is the result of the call itself, and
            // sOutBuffer.hr is the result the kernel writes into the reply. Both must pass the
            // FAILED check before the method reports true.
            if (FAILED(RetVal)) { return false; }
            if (FAILED(sOutBuffer.hr)) { return false; }
            return true;
        }

        /// <summary>
        /// PLC：取得PLC所有I點數值
        /// 
        /// <para>日期: 2010/12/20 初始版本</para>
        /// <para>日期: 2016/01/27 使用新的OcApi OCK_IntArrayOut</para>
        /// </summary>
        public static int[] MultiTCP_PlcGetHoldIBit(IntPtr lpLinkHandle, int nLengthToRead)
        {
            // Reads nLengthToRead values through an unmanaged reply buffer. The same
            // SizeOfOCK_IntArrayOut(2, nLengthToRead) expression sizes both the allocation and the
            // byte count given to the call, so change both together or the kernel may write past
            // the block. The method returns null if allocation, the call or the decode fails.
            In_OCK_PlcGetHoldIBit sInBuffer = new In_OCK_PlcGetHoldIBit();
            sInBuffer.nLengthToRead = nLengthToRead;
            IntPtr pCArrayOut = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(2, nLengthToRead));
            // When allocation fails there is nothing to free yet, so the method returns at once.
            if (pCArrayOut == IntPtr.Zero) { return null; }
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetHoldIBit, ref sInBuffer, Marshal.SizeOf(sInBuffer), pCArrayOut, JMarshal.SizeOfOCK_IntArrayOut(2, nLengthToRead));
            // Each early return after allocation frees pCArrayOut first. Any new exit path added
            // here must do the same.
            if (FAILED(RetVal)) { JMarshal.FreeHGlobal(pCArrayOut); return null; }
            int[] Result = null;
            // Result starts as null and PtrToOCK_IntArrayOut fills it with nLengthToRead elements.
            // Only its return code tells whether the decode worked, because this path never reads
            // an hr field.
            RetVal = JMarshal.PtrToOCK_IntArrayOut(pCArrayOut, ref Result, nLengthToRead);
            if (FAILED(RetVal)) { JMarshal.FreeHGlobal(pCArrayOut); return null; }
            // The block is freed only after decoding has copied the values into the managed Result
            // array.
            JMarshal.FreeHGlobal(pCArrayOut);
            return Result;
        }
        /// <summary>
        /// PLC：取得PLC所有Ohold點數值
        /// 
        /// <para>日期: 2010/12/20 初始版本</para>
        /// <para>日期: 2016/01/27 使用新的OcApi OCK_IntArrayOut</para>
        /// </summary>
        public static int[] MultiTCP_PlcGetHoldOBit(IntPtr lpLinkHandle, int nLengthToRead)
        {
            // Same flow as MultiTCP_PlcGetHoldIBit: allocate by the shared size expression, call,
            // decode nLengthToRead ints, and free on every path. Only the request struct and the
            // command code differ.
            In_OCK_PlcGetHoldOBit sInBuffer = new In_OCK_PlcGetHoldOBit();
            sInBuffer.nLengthToRead = nLengthToRead;
            IntPtr pCArrayOut = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(2, nLengthToRead));
            if (pCArrayOut == IntPtr.Zero) { return null; }
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.PlcGetHoldOBit, ref sInBuffer, Marshal.SizeOf(sInBuffer), pCArrayOut, JMarshal.SizeOfOCK_IntArrayOut(2, nLengthToRead));
            if (FAILED(RetVal)) { JMarshal.FreeHGlobal(pCArrayOut); return null; }
            int[] Result = null;
            RetVal = JMarshal.PtrToOCK_IntArrayOut(pCArrayOut, ref Result, nLengthToRead);
            if (FAILED(RetVal)) { JMarshal.FreeHGlobal(pCArrayOut); return null; }
            JMarshal.FreeHGlobal(pCArrayOut);
            return Result;
        }
        /// <summary>
        /// 診斷功能
        /// 
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_isSupportDAQ</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleFrequency</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleTime</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_SetSampleDivider</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_PutDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableSampleData</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableAuxiliarySignal</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetNumDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_AdjustVelChirpSignal</para>
        /// </summary>
        public static bool MultiTCP_SerialDevice_isSupportDAQ(IntPtr lpLinkHandle, int nType, int nID)
        {
            // Any failure is reported the same way as "not supported". A false result therefore
            // does not tell the caller whether the device answered at all.
            In_OCK_SD_IsSupportDAQ sInBuffer = new In_OCK_SD_IsSupportDAQ();
            Out_OCK_SD_IsSupportDAQ sOutBuffer = new Out_OCK_SD_IsSupportDAQ();
            sInBuffer.nType = nType;
            sInBuffer.nID = nID;
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SD_IsSupportDAQ, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return false; }
            // isSupport is an integer flag. Only 0 gives false; any other value, such as 1 or 2,
            // gives true.
            if (sOutBuffer.isSupport == 0) { return false; }
            return true;
        }
        /// <summary>
        /// 診斷功能
        /// 
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_isSupportDAQ</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleFrequency</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleTime</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_SetSampleDivider</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_PutDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableSampleData</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableAuxiliarySignal</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetNumDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_AdjustVelChirpSignal</para>
        /// </summary>
        public static int MultiTCP_SerialDevice_GetSampleFrequency(IntPtr lpLinkHandle, int nType, int nID)
        {
            // Returns 0 on failure, so a failed call looks the same as a device that reports a
            // sampling frequency of 0.
            In_OCK_SD_GetSampleFrequency sInBuffer = new In_OCK_SD_GetSampleFrequency();
            Out_OCK_SD_GetSampleFrequency sOutBuffer = new Out_OCK_SD_GetSampleFrequency();
            sInBuffer.nType = nType;
            sInBuffer.nID = nID;
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SD_GetSampleFrequency, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return 0; }
            return sOutBuffer.nSampleFreq;
        }
        /// <summary>
        /// 診斷功能
        /// 
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_isSupportDAQ</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleFrequency</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleTime</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_SetSampleDivider</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_PutDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableSampleData</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableAuxiliarySignal</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetNumDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_AdjustVelChirpSignal</para>
        /// </summary>
        public static bool MultiTCP_SerialDevice_GetSampleTime(IntPtr lpLinkHandle, int nType, int nID, ref int nMinPeriod, ref int nActivePeriod)
        {
            // Gets two periods in one request. nType and nID pick the device, the same way they do
            // in every SerialDevice method here.
            In_OCK_SD_GetSampleTime sInBuffer = new In_OCK_SD_GetSampleTime();
            Out_OCK_SD_GetSampleTime sOutBuffer = new Out_OCK_SD_GetSampleTime();
            sInBuffer.nType = nType;
            sInBuffer.nID = nID;
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SD_GetSampleTime, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            // Both outputs are cleared before the check. On failure the caller gets 0 and 0, never
            // values left over from an earlier call.
            nMinPeriod = 0; nActivePeriod = 0;
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return false; }
            nMinPeriod = sOutBuffer.nMinPeriod; nActivePeriod = sOutBuffer.nActivePeriod;
            return true;
        }
        /// <summary>
        /// 診斷功能
        /// 
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_isSupportDAQ</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleFrequency</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleTime</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_SetSampleDivider</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_PutDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableSampleData</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableAuxiliarySignal</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetNumDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_AdjustVelChirpSignal</para>
        /// </summary>
        public static bool MultiTCP_SerialDevice_SetSampleDivider(IntPtr lpLinkHandle, int nType, int nID, int nDivider)
        {
            // Forwards nDivider unchanged. No range check happens on this side, so 0 or a negative
            // value goes to the kernel as given.
            In_OCK_SD_SetSampleDivider sInBuffer = new In_OCK_SD_SetSampleDivider();
            Out_OCK_SD_SetSampleDivider sOutBuffer = new Out_OCK_SD_SetSampleDivider();
            sInBuffer.nType = nType;
            sInBuffer.nID = nID;
            sInBuffer.nDivider = nDivider;
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SD_SetSampleDivider, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return false; }
            return true;
        }
        /// <summary>
        /// 診斷功能
        /// 
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_isSupportDAQ</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleFrequency</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleTime</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_SetSampleDivider</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_PutDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableSampleData</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableAuxiliarySignal</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetNumDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_AdjustVelChirpSignal</para>
        /// </summary>
        public static bool MultiTCP_SerialDevice_PutDAQChSetting(IntPtr lpLinkHandle, int nType, int nID, int nDAQch, bool bEnable, int nSelectType, int nMapIndex, int nDataType)
        {
            // Writes the full setting of one DAQ channel in a single request: enable flag, select
            // type, map index and data type.
            In_OCK_SD_PutDAQChSetting sInBuffer = new In_OCK_SD_PutDAQChSetting();
            Out_OCK_SD_PutDAQChSetting sOutBuffer = new Out_OCK_SD_PutDAQChSetting();
            sInBuffer.nType = nType;
            sInBuffer.nID = nID;
            sInBuffer.nDAQch = nDAQch;
            // The request field is an int, so Convert.ToInt32 turns true into 1 and false into 0.
            sInBuffer.bEnable = Convert.ToInt32(bEnable);
            // nSelectType is sent here, but MultiTCP_SerialDevice_GetDAQChSetting does not return
            // it. A read back after a put does not show the select type.
            sInBuffer.nSelectType = nSelectType; sInBuffer.nMapIndex = nMapIndex; sInBuffer.nDataType = nDataType;
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SD_PutDAQChSetting, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return false; }
            return true;
        }
        /// <summary>
        /// 診斷功能
        /// 
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_isSupportDAQ</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleFrequency</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleTime</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_SetSampleDivider</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_PutDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableSampleData</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableAuxiliarySignal</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetNumDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_AdjustVelChirpSignal</para>
        /// </summary>
        public static bool MultiTCP_SerialDevice_GetDAQChSetting(IntPtr lpLinkHandle, int nType, int nID, int nDAQCh, ref bool bEnable, ref int nMapIndex, ref int nDataType)
        {
            // Reads back a channel's enable flag, map index and data type.
            In_OCK_SD_GetDAQChSetting sInBuffer = new In_OCK_SD_GetDAQChSetting();
            Out_OCK_SD_GetDAQChSetting sOutBuffer = new Out_OCK_SD_GetDAQChSetting();
            sInBuffer.nType = nType;
            sInBuffer.nID = nID;
            sInBuffer.nDAQCh = nDAQCh;
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SD_GetDAQChSetting, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            // On failure the method returns before any assignment. The three ref outputs keep
            // whatever the caller passed in, unlike MultiTCP_SerialDevice_GetSampleTime, which
            // clears its outputs.
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return false; }
            // Convert.ToBoolean maps 0 to false and any nonzero int to true.
            bEnable = Convert.ToBoolean(sOutBuffer.bEnable);
            nMapIndex = sOutBuffer.nMapIndex;
            nDataType = sOutBuffer.nDataType;
            return true;
        }
        /// <summary>
        /// 診斷功能
        /// 
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_isSupportDAQ</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleFrequency</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleTime</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_SetSampleDivider</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_PutDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableSampleData</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableAuxiliarySignal</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetNumDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_AdjustVelChirpSignal</para>
        /// </summary>
        public static bool MultiTCP_SerialDevice_EnableDAQChannel(IntPtr lpLinkHandle, int nType, int nID, int nDAQCh, bool bEnable)
        {
            // Switches one DAQ channel, picked by nDAQCh, on or off without touching its map index
            // or data type. The bool is sent as 1 or 0.
            In_OCK_SD_EnableDAQChannel sInBuffer = new In_OCK_SD_EnableDAQChannel();
            Out_OCK_SD_EnableDAQChannel sOutBuffer = new Out_OCK_SD_EnableDAQChannel();
            sInBuffer.nType = nType;
            sInBuffer.nID = nID;
            sInBuffer.nDAQCh = nDAQCh;
            sInBuffer.bEnable = Convert.ToInt32(bEnable);
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SD_EnableDAQChannel, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return false; }
            return true;
        }
        /// <summary>
        /// 診斷功能
        /// 
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_isSupportDAQ</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleFrequency</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleTime</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_SetSampleDivider</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_PutDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableSampleData</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableAuxiliarySignal</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetNumDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_AdjustVelChirpSignal</para>
        /// </summary>
        public static bool MultiTCP_SerialDevice_EnableSampleData(IntPtr lpLinkHandle, int nType, int nID, bool bEnable)
        {
            // Sends one enable flag, as 1 or 0, for sample data on the device picked by nType and
            // nID. Any failure becomes false.
            In_OCK_SD_EnableSampleData sInBuffer = new In_OCK_SD_EnableSampleData();
            Out_OCK_SD_EnableSampleData sOutBuffer = new Out_OCK_SD_EnableSampleData();
            sInBuffer.nType = nType;
            sInBuffer.nID = nID;
            sInBuffer.bEnable = Convert.ToInt32(bEnable);
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SD_EnableSampleData, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return false; }
            return true;
        }
        /// <summary>
        /// 診斷功能
        /// 
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_isSupportDAQ</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleFrequency</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleTime</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_SetSampleDivider</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_PutDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableSampleData</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableAuxiliarySignal</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetNumDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_AdjustVelChirpSignal</para>
        /// </summary>
        public static bool MultiTCP_SerialDevice_EnableAuxiliarySignal(IntPtr lpLinkHandle, int nType, int nID, bool bEnable, int nAuxType)
        {
            // Sends the enable flag as 1 or 0 together with nAuxType, which is passed through
            // unchanged.
            In_OCK_SD_EnableAuxiliarySignal sInBuffer = new In_OCK_SD_EnableAuxiliarySignal();
            Out_OCK_SD_EnableAuxiliarySignal sOutBuffer = new Out_OCK_SD_EnableAuxiliarySignal();
            sInBuffer.nType = nType;
            sInBuffer.nID = nID;
            sInBuffer.bEnable = Convert.ToInt32(bEnable);
            sInBuffer.nAuxType = nAuxType;
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SD_EnableAuxiliarySignal, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return false; }
            return true;
        }
        /// <summary>
        /// 診斷功能
        /// 
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_isSupportDAQ</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleFrequency</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleTime</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_SetSampleDivider</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_PutDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableSampleData</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableAuxiliarySignal</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetNumDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_AdjustVelChirpSignal</para>
        /// </summary>
        public static int MultiTCP_SerialDevice_GetNumDAQChannel(IntPtr lpLinkHandle, int nType, int nID)
        {
            // Returns 0 on failure, which looks the same as a device with no DAQ channels. Callers
            // that loop up to this count simply do no iterations.
            In_OCK_SD_GetNumDAQChannel sInBuffer = new In_OCK_SD_GetNumDAQChannel();
            Out_OCK_SD_GetNumDAQChannel sOutBuffer = new Out_OCK_SD_GetNumDAQChannel();
            sInBuffer.nType = nType;
            sInBuffer.nID = nID;
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SD_GetNumDAQChannel, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return 0; }
            return sOutBuffer.nNumDAQCh;
        }
        /// <summary>
        /// 診斷功能
        /// 
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_isSupportDAQ</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleFrequency</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetSampleTime</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_SetSampleDivider</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_PutDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetDAQChSetting</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableSampleData</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_EnableAuxiliarySignal</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_GetNumDAQChannel</para>
        /// <para>日期: 2016/07/18 1.2.7 新增Function MultiTCP_SerialDevice_AdjustVelChirpSignal</para>
        /// </summary>
        public static bool MultiTCP_SerialDevice_AdjustVelChirpSignal(IntPtr lpLinkHandle, int nType, int nID, int nStartFreq, int nEndFreq, int nDuringTime, int nMagnitude)
        {
            // The four chirp values are copied into the request without checks. For example,
            // nStartFreq larger than nEndFreq, or a nDuringTime of 0, reaches the kernel as given.
            In_OCK_SD_AdjustVelChirpSignal sInBuffer = new In_OCK_SD_AdjustVelChirpSignal();
            Out_OCK_SD_AdjustVelChirpSignal sOutBuffer = new Out_OCK_SD_AdjustVelChirpSignal();
            sInBuffer.nType = nType;
            sInBuffer.nID = nID;
            sInBuffer.nStartFreq = nStartFreq;
            sInBuffer.nEndFreq = nEndFreq;
            sInBuffer.nDuringTime = nDuringTime;
            sInBuffer.nMagnitude = nMagnitude;
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SD_AdjustVelChirpSignal, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return false; }
            return true;
        }
        /// <summary>
        /// IOMap：取得Hint
        /// </summary>
        public static bool MultiTCP_IOMap_GetHint(IntPtr lpLinkHandle, ref int nHintID)
        {
            // nHintID is written only on success. After a false result it still holds the caller's
            // value.
            int nInBufferByte = 0;
            Out_OCK_IOMap_GetHint sOutBuffer = new Out_OCK_IOMap_GetHint();
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.IOMap_GetHint, ref nInBufferByte, 0, ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return false; }
            nHintID = sOutBuffer.nHintID;
            return true;
        }
        /// <summary>
        /// IOMap：取得表格資訊
        /// </summary>
        public static bool MultiTCP_IOMap_GetTableLength(IntPtr lpLinkHandle, ref int nLength_I, ref int nLength_O, ref bool bFileGood)
        {
            // The nLength_I and nLength_O outputs match the parameters of MultiTCP_IOMap_LoadTable
            // and MultiTCP_IOMap_SaveTable, which size their unmanaged buffers from those counts.
            int nInBufferByte = 0;
            Out_OCK_IOMap_GetTableInfo sOutBuffer = new Out_OCK_IOMap_GetTableInfo();
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.IOMap_GetTableLength, ref nInBufferByte, 0, ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return false; }
            // The reply flag is an int: 0 means false and any other value means true. On failure
            // the method returns before this line, so all three outputs stay untouched.
            if (sOutBuffer.bFileGood == 0) { bFileGood = false; } else { bFileGood = true; }
            nLength_I = sOutBuffer.nLength_I; nLength_O = sOutBuffer.nLength_O;
            return true;
        }

        /// <summary>
        /// IOMap：讀取表格
        /// 
        /// <para>日期: 2016/01/27 重新改版</para>
        /// </summary>
        public static bool MultiTCP_IOMap_LoadTable(IntPtr lpLinkHandle, int nLength_I, int nLength_O, ref TMapTable[] MapTable_I, ref TMapTable[] MapTable_O)
        {
            In_OCK_IOMap_LoadTable sInBuffer = new In_OCK_IOMap_LoadTable();
            sInBuffer.nLength_I = nLength_I;
            sInBuffer.nLength_O = nLength_O;
            // If allocation fails, the method returns false and leaves both ref arrays unchanged.
            IntPtr pMapTableArray = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_MapTableArray(nLength_I, nLength_O));
            if (pMapTableArray == IntPtr.Zero) { return false; }
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.IOMap_LoadTable, ref sInBuffer, Marshal.SizeOf(sInBuffer), pMapTableArray, JMarshal.SizeOfOCK_MapTableArray(nLength_I, nLength_O));
            if (FAILED(RetVal)) { JMarshal.FreeHGlobal(pMapTableArray); return false; }
            // PtrToOCK_MapTableArray splits the block into MapTable_I and MapTable_O using the
            // same two lengths. Success rests on the call result and this decode; no hr field is
            // read on this path.
            RetVal = JMarshal.PtrToOCK_MapTableArray(pMapTableArray, nLength_I, nLength_O, ref MapTable_I, ref MapTable_O);
            if (FAILED(RetVal)) { JMarshal.FreeHGlobal(pMapTableArray); return false; }
            // The block is freed only after both tables have been copied into managed arrays.
            // Every failure path above also frees it.
            JMarshal.FreeHGlobal(pMapTableArray);
            return true;
        }

        /// <summary>
        /// IOMap：Restore初始table
        /// </summary>
        public static bool MultiTCP_IOMap_RestoreDefaultTable(IntPtr lpLinkHandle, ref int nMsgID)
        {
            // On success nMsgID receives the message ID from the kernel's reply. On failure it is
            // not written.
            int nInBufferByte = 0;
            Out_OCK_IOMap_RestoreDefaultTable sOutBuffer = new Out_OCK_IOMap_RestoreDefaultTable();
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.IOMap_RestoreDefaultTable, ref nInBufferByte, 0, ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal) || FAILED(sOutBuffer.hr)) { return false; }
            nMsgID = sOutBuffer.nMsgID;
            return true;
        }

        /// <summary>
        /// IOMap：要求Krnl把Table存回CC
        /// </summary>
        public static bool MultiTCP_IOMap_SaveTable(IntPtr lpLinkHandle, int nLength_I, int nLength_O, TMapTable[] MapTable_I, TMapTable[] MapTable_O, ref bool bSaveSuccess, ref int nMsgID, ref string szErr)
        {
            //alloc
            IntPtr pSaveTableArray = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_SaveTableArray(nLength_I, nLength_O));
            // Uses two unmanaged buffers: a request sized from both table lengths, and a reply of
            // fixed size from SizeOfOCK_SaveTableOutArray.
            if (pSaveTableArray == IntPtr.Zero) { return false; }
            IntPtr pSaveTableOut = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_SaveTableOutArray());
            if (pSaveTableOut == IntPtr.Zero) { return false; }

            //call
            JMarshal.In_OCK_SaveTableArrayToPtr(pSaveTableArray, nLength_I, nLength_O, MapTable_I, MapTable_O);
            // In_OCK_SaveTableArrayToPtr has already packed both tables into pSaveTableArray. The
            // byte counts passed here repeat the allocation sizes.
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.IOMap_SaveTable, pSaveTableArray, JMarshal.SizeOfOCK_SaveTableArray(nLength_I, nLength_O), pSaveTableOut, JMarshal.SizeOfOCK_SaveTableOutArray());
            if (FAILED(RetVal)) { JMarshal.FreeHGlobal(pSaveTableArray); JMarshal.FreeHGlobal(pSaveTableOut); return false; }
            // The kernel's verdict comes back through bSaveSuccess, nMsgID and szErr. The method's
            // own true result only means the call went through, so callers must also check
            // bSaveSuccess.
            JMarshal.PtrToOCK_SaveTableOutArray(pSaveTableOut, ref bSaveSuccess, ref nMsgID, ref szErr);

            //free
            JMarshal.FreeHGlobal(pSaveTableArray);
            // Both buffers are freed on the success path, as they are on the call-failure path
            // above.
            JMarshal.FreeHGlobal(pSaveTableOut);
            return true;
        }


        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>
        public static bool isDeviceInfoReady()
        {
            // Forwards to MultiTCPisDeviceInfoReady with IntPtr.Zero as the link handle.
            return MultiTCPisDeviceInfoReady(IntPtr.Zero);
        }

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>
        public static int Syn_GetDevNum()
        {
            // Forwards with IntPtr.Zero. A failed call gives -1, not 0.
            return MultiTCPSyn_GetDevNum(IntPtr.Zero);
        }

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>
        public static int Syn_GetDevID(int nNo)
        {
            // Forwards nNo with IntPtr.Zero as the link handle and returns -1 on failure.
            return MultiTCPSyn_GetDevID(IntPtr.Zero, nNo);
        }

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>
        public static TCallenoDev Syn_GetDev(int nStationID, ref int nType)
		{
            // Forwards with IntPtr.Zero. nType is written only when the call succeeds.
            return MultiTCPSyn_GetDev(IntPtr.Zero, nStationID, ref nType);
		}

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>		
        public static TDevModule Syn_GetDevModule(int nStationID, int nModuleNo)
		{
            // Forwards with IntPtr.Zero. A failed call gives a default TDevModule.
            return MultiTCPSyn_GetDevModule(IntPtr.Zero, nStationID, nModuleNo);
		}

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>		
        public static TModuleUnit Syn_GetModuleUnit(int nStationID, int nModuleNo, int nUnitNo)
		{
            // Forwards with IntPtr.Zero. A failed call gives a default TModuleUnit.
            return MultiTCPSyn_GetModuleUnit(IntPtr.Zero, nStationID, nModuleNo, nUnitNo);
		}

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>		
        public static bool Syn_OpenBootMode(int nStationID, ref bool bAlarm)
		{
            // Forwards with IntPtr.Zero. false covers both a failed call and a device that is not
            // ready.
            return MultiTCPSyn_OpenBootMode(IntPtr.Zero, nStationID, ref bAlarm);
		}

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>		
        public static bool Syn_CloseBootMode(int nStationID, ref bool bAlarm)
		{
            // Forwards with IntPtr.Zero, with the same result rules as Syn_OpenBootMode.
            return MultiTCPSyn_CloseBootMode(IntPtr.Zero, nStationID, ref bAlarm);
		}

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>		
        public static bool Syn_ModuleBurnin(int nStationID, TUnitBurnin[] units)
		{
            // Forwards the units array unchanged to the burn-in call.
            return MultiTCPSyn_ModuleBurnin(IntPtr.Zero, nStationID, units);
		}

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>		
        public static int Syn_GetBurninProgress(int nStationID, ref bool bAlarm, ref bool bFinished)
        {
            // Forwards with IntPtr.Zero. -1 means the call failed, not a progress value.
            return MultiTCPSyn_GetBurninProgress(IntPtr.Zero, nStationID, ref bAlarm, ref bFinished);
        }


        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>
        public static bool MultiTCPisDeviceInfoReady(IntPtr lpLinkHandle)
        {
            // Only RetVal is checked; this reply has no hr check. A failed call and a kernel
            // answer of "not ready" both return false.
            int nInBufferByte = 0;
            Out_OCK_isDeviceInfoReady sOutBuffer = new Out_OCK_isDeviceInfoReady();
            int RetVal = 0;
            RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.Dev_isInfoReady, ref nInBufferByte, 0, ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal)) { return false; }
            return sOutBuffer.bReady;
        }

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>
        public static int MultiTCPSyn_GetDevNum(IntPtr lpLinkHandle)
        {
            // The reply sends its count in nCount.
            int nInBufferByte = 0;
            Out_OCK_Syn_GetDevNum sOutBuffer = new Out_OCK_Syn_GetDevNum();
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.Dev_Calleno_GetDevNum, ref nInBufferByte, 0, ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            // -1 keeps a failed call apart from a valid count of 0.
            if (FAILED(RetVal)) { return -1; }
            return sOutBuffer.nCount;
        }

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>
        public static int MultiTCPSyn_GetDevID(IntPtr lpLinkHandle, int nNo)
        {
            // Returns the nStationID the kernel gives for nNo, or -1 on failure. That station ID
            // is the kind of value the methods below take as nStationID.
            In_OCK_Syn_GetDevID sInBuffer = new In_OCK_Syn_GetDevID();
            sInBuffer.nNo = nNo;
            Out_OCK_Syn_GetDevID sOutBuffer = new Out_OCK_Syn_GetDevID();
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.Dev_Calleno_GetDevID, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal)) { return -1; }
            return sOutBuffer.nStationID;
        }

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>
        public static TCallenoDev MultiTCPSyn_GetDev(IntPtr lpLinkHandle, int nStationID, ref int nType)
		{
            In_OCK_Syn_GetDev sInBuffer = new In_OCK_Syn_GetDev();
            sInBuffer.nStationID = nStationID;
            Out_OCK_Syn_GetDev sOutBuffer = new Out_OCK_Syn_GetDev();
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.Dev_Calleno_GetDev, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
			// A failed call returns a default-constructed TCallenoDev and leaves nType untouched,
			// so callers cannot tell failure apart from an empty device record.
			if(FAILED(RetVal)){ return new TCallenoDev(); }
            nType = sOutBuffer.nType;
            return sOutBuffer.info;
		}

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>		
        public static TDevModule MultiTCPSyn_GetDevModule(IntPtr lpLinkHandle, int nStationID, int nModuleNo)
		{
            // A device module is addressed by station ID plus module number. Failure gives a
            // default TDevModule, which callers cannot tell apart from an empty record.
            In_OCK_Syn_GetDevModule sInBuffer = new In_OCK_Syn_GetDevModule();
            sInBuffer.nStationID = nStationID;
            sInBuffer.nModuleNo = nModuleNo;
            Out_OCK_Syn_GetDevModule sOutBuffer = new Out_OCK_Syn_GetDevModule();
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.Dev_Calleno_GetDevModule, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
			if(FAILED(RetVal)){ return new TDevModule(); }
            return sOutBuffer.info;
		}

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>		
        public static TModuleUnit MultiTCPSyn_GetModuleUnit(IntPtr lpLinkHandle, int nStationID, int nModuleNo, int nUnitNo)
		{
            // Addresses a unit by station, module and unit number. Failure gives a default
            // TModuleUnit.
            In_OCK_Syn_GetModuleUnit sInBuffer = new In_OCK_Syn_GetModuleUnit();
            sInBuffer.nStationID = nStationID;
            // The request field is named nModNo but receives nModuleNo unchanged.
            sInBuffer.nModNo = nModuleNo;
            sInBuffer.nUnitNo = nUnitNo;
            Out_OCK_Syn_GetModuleUnit sOutBuffer = new Out_OCK_Syn_GetModuleUnit();
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.Dev_Calleno_GetModuleUnit, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
			if(FAILED(RetVal)){ return new TModuleUnit(); }
            return sOutBuffer.info;
		}

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>		
        public static bool MultiTCPSyn_OpenBootMode(IntPtr lpLinkHandle, int nStationID, ref bool bAlarm)
		{
            // Asks the station to enter boot mode. The result is the kernel's bReady flag, so
            // false means either the call failed or the station is not ready.
            In_OCK_Syn_OpenBootMode sInBuffer = new In_OCK_Syn_OpenBootMode();
            sInBuffer.nStationID = nStationID;
            Out_OCK_Syn_OpenBootMode sOutBuffer = new Out_OCK_Syn_OpenBootMode();
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.Dev_Calleno_OpenBootMode, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal)) { return false; }
            // bAlarm is written only when the call succeeds. After a failed call it keeps the
            // caller's value.
            bAlarm = sOutBuffer.bAlarm;
            return sOutBuffer.bReady;
		}

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>		
        public static bool MultiTCPSyn_CloseBootMode(IntPtr lpLinkHandle, int nStationID, ref bool bAlarm)
		{
            // Mirrors MultiTCPSyn_OpenBootMode with a different command: bAlarm is set only on
            // success, and the return value is bReady.
            In_OCK_Syn_CloseBootMode sInBuffer = new In_OCK_Syn_CloseBootMode();
            sInBuffer.nStationID = nStationID;
            Out_OCK_Syn_CloseBootMode sOutBuffer = new Out_OCK_Syn_CloseBootMode();
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.Dev_Calleno_CloseBootMode, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal)) { return false; }
            bAlarm = sOutBuffer.bAlarm;
            return sOutBuffer.bReady;
		}

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>		
        public static bool MultiTCPSyn_ModuleBurnin(IntPtr lpLinkHandle, int nStationID, TUnitBurnin[] units)
		{
            //alloc required memory
            IntPtr pInBuffer = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_ModuleBurnin(units.Length));
            // units.Length is read before any check, so a null units array throws
            // NullReferenceException here. The buffer size grows with the number of units.
            if (pInBuffer == IntPtr.Zero) { return false; }
            // OCK_ModuleBurninToPtr packs the station ID and every unit into the unmanaged request
            // before the call.
            JMarshal.OCK_ModuleBurninToPtr(nStationID, units, pInBuffer);

            //prepare output buffer
            Out_OCK_Syn_ModlueBurnIn sOutBuffer = new Out_OCK_Syn_ModlueBurnIn();

            //call
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.Dev_Calleno_FileBurnin, pInBuffer, JMarshal.SizeOfOCK_ModuleBurnin(units.Length), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));

            //free
            JMarshal.FreeHGlobal(pInBuffer);
            // The buffer is freed right after the call and before the result checks, so both false
            // paths below leave nothing allocated. A successful call still returns false when the
            // reply raises bAlarm.
            if (FAILED(RetVal)) { return false; }
            if (sOutBuffer.bAlarm) { return false; }
            return true;
		}

        /// <summary>
        /// krnlAPI :: 設備模組
        /// </summary>		
        public static int MultiTCPSyn_GetBurninProgress(IntPtr lpLinkHandle, int nStationID, ref bool bAlarm, ref bool bFinished)
		{
            // Polls burn-in progress for one station. It returns nProgress and sets bAlarm and
            // bFinished on success, or returns -1 with both flags untouched on failure.
            In_OCK_Syn_BurnInMonitor sInBuffer = new In_OCK_Syn_BurnInMonitor();
            sInBuffer.nStationID = nStationID;
            Out_OCK_Syn_BurnInMonitor sOutBuffer = new Out_OCK_Syn_BurnInMonitor();
            int RetVal = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.Dev_Calleno_GetBurninProgress, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
			if(FAILED(RetVal)){ return -1; }
            bAlarm = sOutBuffer.bAlarm; bFinished = sOutBuffer.bFinished;
            return sOutBuffer.nProgress;
		}



        /// <summary>
        /// Unlike the MultiTCP methods, this goes through OcApi.KrnlAPI with no link handle. It
        /// reports true only when both the call result and sOutBuffer.hr pass.
        /// </summary>
        public static bool ReloadDistortionTable()
        {
            Out_OCK_LASER_ReloadDistortionTable sOutBuffer = new Out_OCK_LASER_ReloadDistortionTable();
            int RetVal = 0;
            // This overload takes no link handle and no input buffer.
            RetVal = OcApi.KrnlAPI(OCK_CODE.LASER_ReloadDistortionTable, IntPtr.Zero, 0, ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal))
            {
                return false;
            }
            if (FAILED(sOutBuffer.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends AxisID as nAxisID through KrnlAPI. Success needs both the call result and the
        /// reply's hr.
        /// </summary>
        public static bool SetHomePosition(int AxisID)
        {
            In_OCK_LASER_SetHomePosition sInBuffer = new In_OCK_LASER_SetHomePosition();
            Out_OCK_LASER_SetHomePosition sOutBuffer = new Out_OCK_LASER_SetHomePosition();
            sInBuffer.nAxisID = AxisID;
            int RetVal = 0;
            RetVal = OcApi.KrnlAPI(OCK_CODE.LASER_SetHomePosition, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal))
            {
                return false;
            }
            if (FAILED(sOutBuffer.hr))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Puts EnergyNode into the request as given and sends it with LASER_ExecuteBlock. The call
        /// result and hr must both pass for true.
        /// </summary>
        public static bool ExecuteBlock(TEnergyNode EnergyNode)
        {
            In_OCK_LASER_ExecuteBlock sInBuffer = new In_OCK_LASER_ExecuteBlock();
            Out_OCK_LASER_ExecuteBlock sOutBuffer = new Out_OCK_LASER_ExecuteBlock();
            sInBuffer.EnergyNode = EnergyNode;
            int RetVal = 0;
            RetVal = OcApi.KrnlAPI(OCK_CODE.LASER_ExecuteBlock, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal))
            {
                return false;
            }
            if (FAILED(sOutBuffer.hr))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the reply's bFull field as the int result. The request struct is sent without
        /// setting any of its fields.
        /// </summary>
        public static int isBufferFull()
        {
            In_OCK_LASER_IsBufferFull sInBuffer = new In_OCK_LASER_IsBufferFull();
            Out_OCK_LASER_IsBufferFull sOutBuffer = new Out_OCK_LASER_IsBufferFull();
            int RetVal = 0;
            RetVal = OcApi.KrnlAPI(OCK_CODE.LASER_IsBufferFull, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            return sOutBuffer.bFull;
        }

        /// <summary>
        /// Sends three positions and returns the three angles from the reply, or null if either the
        /// call result or hr fails.
        /// </summary>
        public static double[] DoInverseTransform(double xPos, double yPos, double zPos)
        {
            In_OCK_LASER_DoInverseTransform sInBuffer = new In_OCK_LASER_DoInverseTransform();
            Out_OCK_LASER_DoInverseTransform sOutBuffer = new Out_OCK_LASER_DoInverseTransform();
            sInBuffer.xPos = xPos;
            sInBuffer.yPos = yPos;
            sInBuffer.zPos = zPos;
            int RetVal = OcApi.KrnlAPI(OCK_CODE.LASER_DoInverseTransform, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal))
            {
                return null;
            }
            if (FAILED(sOutBuffer.hr))
            {
                return null;
            }
            // The order is fixed: index 0 is xAngle, 1 is yAngle and 2 is zAngle. For example,
            // Output[2] holds the angle for the z axis.
            double[] Output = new double[3];
            Output[0] = sOutBuffer.xAngle;
            Output[1] = sOutBuffer.yAngle;
            Output[2] = sOutBuffer.zAngle;

            return Output;
        }

        /// <summary>
        /// 設定G軸參數值
        /// 
        /// <para>日期: 2016/03/09 初始版本</para>
        /// </summary>
        public static bool LASER_GAxisParamPutValue(int nAxisID, int nNo, int newVal)
        {
            // Writes newVal to parameter nNo of axis nAxisID through KrnlAPI, and reports false if
            // either the call result or the reply's hr fails.
            In_OCK_LASER_GAxisParamPutValue sInBuffer = new In_OCK_LASER_GAxisParamPutValue();
            Out_OCK_LASER_GAxisParamPutValue sOutBuffer = new Out_OCK_LASER_GAxisParamPutValue();

            //assign value
            sInBuffer.nAxisID = nAxisID;
            sInBuffer.nNo = nNo;
            sInBuffer.newVal = newVal;

            //execute
            int RetVal = 0;
            RetVal = OcApi.KrnlAPI(OCK_CODE.LASER_GAxisParamPutValue, ref sInBuffer, Marshal.SizeOf(sInBuffer), ref sOutBuffer, Marshal.SizeOf(sOutBuffer));
            if (FAILED(RetVal)) { return false; }
            if (FAILED(sOutBuffer.hr)) { return false; }
            return true;
        }
    }
}
