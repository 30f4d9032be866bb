/*
 * Wraps kernel calls for the DNC command size, operation-log and listener capture, and per-axis
 * parameter and tuning operations. Each wrapper fills an input struct and sends it with an
 * OCK_CODE through OcApi.KrnlAPI or OcApi.MultiTCPKrnlAPI. Both the call's own return code and the
 * hr inside the output struct count as failure points, and either one becomes 0, -1, false or
 * null. The unprefixed OPLog and Listener methods forward to their MultiTCP counterparts with
 * IntPtr.Zero as the link handle. A listener session begins with Listener_Init, whose user ID is
 * then passed to the register, alive, dump and deinit calls. Dump calls read variable-size output
 * into an unmanaged buffer, which the LOCAL helpers parse into DataRecord lists or byte arrays
 * before the buffer is freed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    partial class CKrnlAPI
    {
        /// <summary>
        /// Returns the kernel's reported command size, or 0 if the call or the kernel-side hr
        /// fails, so callers cannot tell a failure from a real size of 0.
        /// </summary>
        public static int DNC_MaxCmdSizeInChar()
        {
            // A placeholder input is passed by ref only to fill the signature; its size is given
            // as 0, so the kernel receives no input data.
            int in_hr = 0;
            Out_OCK_DNC_MaxCmdSizeInCharParams out_params =
                new Out_OCK_DNC_MaxCmdSizeInCharParams();

            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.DNC_MaxCmdSizeInChar,
                ref in_hr,
                0,
                ref out_params,
                size_out);

            if (FAILED(hr)) return 0;
            if (FAILED(out_params.hr)) return 0;

            return out_params.nSize;
        }

        /// <summary>
        /// Forwards to MultiTCPOPLogPost with IntPtr.Zero as the link handle, the same convention
        /// the listener wrappers below follow.
        /// </summary>
        public static Boolean OPLogPost(uint log)
        {
            return MultiTCPOPLogPost(IntPtr.Zero, log);
        }

        public static Boolean OPLogFlush()
        {
            return MultiTCPOPLogFlush(IntPtr.Zero);
        }

        /// <summary>
        /// Forwards to MultiTCPOPLogDump with IntPtr.Zero; the handle, the buffer and the count are
        /// passed through unchanged, so whatever the callee writes to them reaches the caller.
        /// </summary>
        public static int OPLogDump(ref uint hDumpHandle, 
            uint[] lpLogData,
            ref uint nLogDataCount,
            byte bStart)
        {
            return MultiTCPOPLogDump(IntPtr.Zero, ref hDumpHandle,
                lpLogData, ref nLogDataCount, bStart);               
        }


        /// <summary>
        /// Returns the listener user ID that the other Listener and oscilloscope calls need, or -1
        /// on failure (see MultiTCPListener_Init).
        /// </summary>
        public static int Listener_Init(int nBufferSize)
        {
            return MultiTCPListener_Init(IntPtr.Zero, nBufferSize);
        }

        public static Boolean Listener_Deinit(int nUserID)
        {
            return MultiTCPListener_Deinit(IntPtr.Zero, nUserID);
        }

        /// <summary>
        /// Returns the number of parsed records, which is 0 both on failure and on an empty dump.
        /// </summary>
        public static int Listener_DumpRecords(int nUserID, ref List<EventTriggerStruct.DataRecord> tList)
        {
            return MultiTCPListener_DumpRecords(IntPtr.Zero, nUserID, ref tList);
        }

        /// <summary>
        /// On failure bData is null, because the MultiTCP version assigns null before any other
        /// step.
        /// </summary>
        public static Boolean Listener_DumpRawData(int nUserID, int nBufferSize, out byte[] bData)
        {
            return MultiTCPListener_DumpRawData(IntPtr.Zero, nUserID, nBufferSize, out bData);
        }

        public static Boolean OscilloscopeAlive(int nUserID)
        {
            return MultiTCPOscilloscopeAlive(IntPtr.Zero, nUserID);
        }

        /// <summary>
        /// Forwards all eight event fields unchanged; nCatchID is the only 32-bit field, while the
        /// others are 16-bit.
        /// </summary>
        public static Boolean RegisterOscEvent(int nUserID,
            UInt16 nEventID,
            UInt16 nEventArg,
            UInt16 nStartID,
            UInt16 nStartArg,
            UInt16 nEndID,
            UInt16 nEndArg,
            UInt32 nCatchID,
            UInt16 nCatchArg)
        {
            return MultiTCPRegisterOscEvent(IntPtr.Zero, nUserID,
                nEventID, nEventArg, nStartID, nStartArg, nEndID, nEndArg, nCatchID, nCatchArg);
        }

        /// <summary>
        /// Takes the same argument set as RegisterOscEvent, so an unregister call has to repeat the
        /// exact values used at registration.
        /// </summary>
        public static Boolean UnRegisterOscEvent(int nUserID,
            UInt16 nEventID,
            UInt16 nEventArg,
            UInt16 nStartID,
            UInt16 nStartArg,
            UInt16 nEndID,
            UInt16 nEndArg,
            UInt32 nCatchID,
            UInt16 nCatchArg)
        {
            return MultiTCPUnRegisterOscEvent(IntPtr.Zero, nUserID,
                nEventID, nEventArg, nStartID, nStartArg, nEndID, nEndArg, nCatchID, nCatchArg);
        }


        #region MULTIPLE
        /// <summary>
        /// Opens a listener session on the given link, with nBufferSize sent to the kernel, and
        /// returns the kernel-assigned user ID; the output is an Out_OCK_OscInit.
        /// </summary>
        public static int MultiTCPListener_Init(IntPtr lpLinkHandle, int nBufferSize)
        {
            In_OCK_Listener_Init paraIn = new In_OCK_Listener_Init();
            Out_OCK_OscInit paraOut;

            paraOut = new Out_OCK_OscInit();

            paraIn.nBufferSize = nBufferSize;

            int iSizeIn = Marshal.SizeOf(paraIn);
            int iSizeOut = Marshal.SizeOf(paraOut);

            int hr = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle,
                OCK_CODE.OCK_Listener_Init,
                ref paraIn,
                iSizeIn,
                ref paraOut,
                iSizeOut);

            // -1 stands for failure here, so a valid user ID is expected to be non-negative; both
            // the transport result and the kernel's own hr are checked.
            if (FAILED(hr))
                return (-1);

            if (FAILED(paraOut.hr))
                return (-1);

            return paraOut.nUserID;
        }

        /// <summary>
        /// Ends the listener session for nUserID and returns true only if the transport result and
        /// the kernel hr both succeed.
        /// </summary>
        public static Boolean MultiTCPListener_Deinit(IntPtr lpLinkHandle, int nUserID)
        {
            In_OCK_Listener_UserID paraIn = new In_OCK_Listener_UserID();
            Out_OCK_Result paraOut;

            paraOut = new Out_OCK_Result();

            paraIn.nUserID = nUserID;

            int iSizeIn = Marshal.SizeOf(paraIn);
            int iSizeOut = Marshal.SizeOf(paraOut);

            int hr = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle,
                OCK_CODE.OCK_Listener_Deinit,
                ref paraIn,
                iSizeIn,
                ref paraOut,
                iSizeOut);

            if (FAILED(hr))
                return (false);

            if (FAILED(paraOut.hr))
                return (false);


            return (true);
        }

        /// <summary>
        /// Pulls up to a 1024-sized dump of trigger records and replaces tList with the parsed
        /// records. On any failure tList is left as the caller passed it and 0 is returned.
        /// </summary>
        public static int MultiTCPListener_DumpRecords(
            IntPtr lpLinkHandle,
            int nUserID,
            ref List<EventTriggerStruct.DataRecord> tList)
        {
            // The three values filled from the output header are RecordOffset, which acts as the
            // end offset of the record area, nDumpError, which is read but not used afterwards,
            // and nRecordStart, the offset of the first record.
            int RecordOffset = 0;
            UInt32 nDumpError = Convert.ToUInt32(EventTriggerEnum.EDumpError.DE_UNKNOWN);
            int nRecordStart = 0;

            In_OCK_DumpRecordsParams paraIn = new In_OCK_DumpRecordsParams();

            // The buffer is sized through JMarshal's layout helper, not Marshal.SizeOf, and the
            // same 1024 value must go into nBufferSize so that the kernel and the buffer agree.
            IntPtr pOutPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_ETMgr_DumpRecords(1024));
            paraIn.nUserID = nUserID;
            paraIn.nBufferSize = 1024;

            // The null check comes after paraIn is filled but before any use of the pointer; each
            // later exit path frees the buffer itself.
            if (pOutPtr == IntPtr.Zero)
                return 0;

            int hr = OcApi.MultiTCPKrnlAPI( lpLinkHandle,
                OCK_CODE.OCK_Listener_DumpData,
                ref paraIn,
                Marshal.SizeOf(paraIn),
                pOutPtr,
                JMarshal.SizeOfOut_OCK_ETMgr_DumpRecords(1024)    // Don't use MarshalSize to calculate the size.. use the transplated map
            );

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(pOutPtr);
                return 0;
            }


            // Reads the fixed header of the output buffer. A failure here means the header could
            // not be decoded, so the record area is not parsed.
            hr = JMarshal.PtrToOut_OCK_ETMgr_DumpRecords(
                pOutPtr, ref RecordOffset, ref nDumpError, ref nRecordStart);
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(pOutPtr);
                return 0;
            }

            int nOutSize = JMarshal.SizeOfOut_OCK_ETMgr_DumpRecords(1024);
            // Limits the parse to the allocated buffer: the end offset must lie within nOutSize
            // and the start must not be negative. If nRecordStart is at or past RecordOffset, the
            // loop in ParseDataAndSave runs zero times.
            if (nRecordStart < 0 || RecordOffset < 0 || RecordOffset > nOutSize)
            {
                JMarshal.FreeHGlobal(pOutPtr);
                return 0;
            }

            // RecordOffset is passed as the end bound (nLen) and nRecordStart as the start offset
            // (ofs), in that order.
            tList = ParseDataAndSave(pOutPtr, RecordOffset, nRecordStart);
            JMarshal.FreeHGlobal(pOutPtr);
            return (tList.Count);
        }

        /// <summary>
        /// Copies up to nMaxReadBytes of raw listener data into a new managed array. It returns
        /// false with bData null on allocation failure, kernel failure, header failure or bad
        /// lengths.
        /// </summary>
        public static Boolean MultiTCPListener_DumpRawData(IntPtr lpLinkHandle, int nUserID, int nMaxReadBytes, out byte[] bData)
        {
            In_OCK_DumpRecordsParams paraIn = new In_OCK_DumpRecordsParams();

            IntPtr pOutPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_ETMgr_DumpRawData(nMaxReadBytes));
            paraIn.nUserID = nUserID;
            paraIn.nBufferSize = nMaxReadBytes;
            // bData is set to null before the first return so that the out parameter is assigned
            // on every path.
            bData = null;

            if (pOutPtr == IntPtr.Zero)
                return false;

            int hr = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle,
                OCK_CODE.OCK_Listener_DumpRawData,
                ref paraIn,
                Marshal.SizeOf(paraIn),
                pOutPtr,
                JMarshal.SizeOfOut_OCK_ETMgr_DumpRawData(nMaxReadBytes)    // Don't use MarshalSize to calculate the size.. use the transplated map
            );

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(pOutPtr);
                return false;
            }

            int nLength = 0;
            int nNoRead = 0;
            int nHr = 0;

            // Extracts the kernel hr, the data length and the offset at which the data begins
            // (nNoRead). Only this embedded hr is checked, since the helper's own return value is
            // ignored.
            JMarshal.PtrToOut_OCK_ETMgr_DumpRawData(pOutPtr, ref nHr,ref nLength, ref nNoRead);
            if (FAILED(nHr))
            {
                JMarshal.FreeHGlobal(pOutPtr);
                return false;
            }

            int nOutSize = JMarshal.SizeOfOut_OCK_ETMgr_DumpRawData(nMaxReadBytes);
            // The data span [nNoRead, nNoRead + nLength) must fit in the buffer. Writing the test
            // as nOutSize - nNoRead avoids overflow in the sum. Example: nOutSize 1000 and nNoRead
            // 24 allow nLength up to 976, while 977 is rejected.
            if (nLength < 0 || nNoRead < 0 || nNoRead > nOutSize || nLength > nOutSize - nNoRead)
            {
                JMarshal.FreeHGlobal(pOutPtr);
                return false;
            }

            // The bytes are copied into managed memory before FreeHGlobal, because bData must not
            // point into the buffer that is about to be freed.
            ParseDataToArry(pOutPtr, nLength, nNoRead, out bData);
            JMarshal.FreeHGlobal(pOutPtr);
            return (true);
        }

        /// <summary>
        /// Sends OCK_Listener_Alive for nUserID and reports whether the kernel accepted it; a false
        /// result does not say whether the transport or the kernel hr failed.
        /// </summary>
        public static Boolean MultiTCPOscilloscopeAlive(IntPtr lpLinkHandle, int nUserID)
        {
            In_OCK_Listener_UserID paraIn = new In_OCK_Listener_UserID();
            Out_OCK_Result paraOut;

            paraOut = new Out_OCK_Result();

            paraIn.nUserID = nUserID;

            int iSizeOut = Marshal.SizeOf(paraOut);

            int hr = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle,
                OCK_CODE.OCK_Listener_Alive,
                ref paraIn,
                Marshal.SizeOf(paraIn),
                ref paraOut,
                iSizeOut);

            if (FAILED(hr))
                return (false);

            if (FAILED(paraOut.hr))
                return (false);


            return (true);
        }

        /// <summary>
        /// Registers one event for the listener session. The event ID and argument are followed by
        /// start, end and catch ID and argument pairs, copied field by field into
        /// In_OCK_Listener_Register.
        /// </summary>
        public static Boolean MultiTCPRegisterOscEvent(IntPtr lpLinkHandle,
            int nUserID,
            UInt16 nEventID,
            UInt16 nEventArg,
            UInt16 nStartID,
            UInt16 nStartArg,
            UInt16 nEndID,
            UInt16 nEndArg,
            UInt32 nCatchID,
            UInt16 nCatchArg)
        {
            In_OCK_Listener_Register paraIn = new In_OCK_Listener_Register();

            paraIn.nUserID = nUserID;
            paraIn.nEventID = nEventID;
            paraIn.nEventArg = nEventArg;

            paraIn.nStartID = nStartID;
            paraIn.nStartArg = nStartArg;

            paraIn.nEndID = nEndID;
            paraIn.nEndArg = nEndArg;

            // nCatchID is carried as 32 bits, unlike the other IDs, so it is not limited to the
            // 16-bit range.
            paraIn.nCatchID = nCatchID;
            paraIn.nCatchArg = nCatchArg;

            Out_OCK_Result paraOut;
            paraOut = new Out_OCK_Result();

            int hr = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle,
                OCK_CODE.OCK_Listener_RegisterEvent,
                ref paraIn,
                Marshal.SizeOf(paraIn),
                ref paraOut,
                Marshal.SizeOf(paraOut));

            if (FAILED(hr))
                return (false);

            if (FAILED(paraOut.hr))
                return (false);


            return (true);
        }

        /// <summary>
        /// Builds the same In_OCK_Listener_Register payload as the register call and differs only
        /// in sending OCK_Listener_UnregisterEvent.
        /// </summary>
        public static Boolean MultiTCPUnRegisterOscEvent(IntPtr lpLinkHandle,
            int nUserID,
            UInt16 nEventID,
            UInt16 nEventArg,
            UInt16 nStartID,
            UInt16 nStartArg,
            UInt16 nEndID,
            UInt16 nEndArg,
            UInt32 nCatchID,
            UInt16 nCatchArg)
        {
            In_OCK_Listener_Register paraIn = new In_OCK_Listener_Register();

            paraIn.nUserID = nUserID;
            paraIn.nEventID = nEventID;
            paraIn.nEventArg = nEventArg;

            paraIn.nStartID = nStartID;
            paraIn.nStartArg = nStartArg;

            paraIn.nEndID = nEndID;
            paraIn.nEndArg = nEndArg;

            paraIn.nCatchID = nCatchID;
            paraIn.nCatchArg = nCatchArg;

            Out_OCK_Result paraOut;
            paraOut = new Out_OCK_Result();

            int hr = OcApi.MultiTCPKrnlAPI(
                lpLinkHandle,
                OCK_CODE.OCK_Listener_UnregisterEvent,
                ref paraIn,
                Marshal.SizeOf(paraIn),
                ref paraOut,
                Marshal.SizeOf(paraOut));

            if (FAILED(hr))
                return (false);

            if (FAILED(paraOut.hr))
                return (false);


            return (true);
        }
        #endregion

        #region LOCAL
        /// <summary>
        /// Walks length-prefixed records from ofs up to the end offset nLen and joins the
        /// DataRecords that FetchRecord produces for each one.
        /// </summary>
        static List<EventTriggerStruct.DataRecord> ParseDataAndSave(IntPtr pRecordData,int nLen, int ofs)
        {
            List<EventTriggerStruct.DataRecord> tList =
                new List<EventTriggerStruct.DataRecord>();

            int BaseOffset = ofs;

            while (BaseOffset < nLen)
            {
                // The first 16 bits of each record hold its total length. Casting to ushort makes
                // it 0..65535, so a high bit set in the stored value cannot produce a negative
                // step.
                int Len = (ushort)Marshal.ReadInt16(pRecordData, BaseOffset);
                // The walk stops on a zero length, which would otherwise loop forever, or on a
                // record running past nLen. Example: nLen 100 and BaseOffset 60 accept a length of
                // up to 40, while 50 ends the walk.
                if (Len <= 0 || Len > nLen - BaseOffset)
                    break;
                tList.AddRange(FetchRecord(pRecordData, BaseOffset));
                // The walk advances by the stored length, not by what FetchRecord consumed, so a
                // record of an unknown type is skipped whole. Example: start 20 with lengths 40
                // and 40 reads records at 20 and 60, then stops at 100.
                BaseOffset += Len;
            }
            return (tList);
        }

        /// <summary>
        /// Decodes one record at ofs: its header gives the event ID, data type, argument and time
        /// tick, and the payload layout after the header depends on DataType. A record can yield
        /// zero, one or several DataRecords.
        /// </summary>
        static List<EventTriggerStruct.DataRecord> FetchRecord(IntPtr pRecordData, int ofs)
        {
            List<EventTriggerStruct.DataRecord> tList = new List<EventTriggerStruct.DataRecord>();

            EventTriggerStruct.DataHeader tHeader = new EventTriggerStruct.DataHeader();
            int dataOffset;
            int nCount;
            int nArraySize;

            EventTriggerStruct.PosInfo tPos = new EventTriggerStruct.PosInfo();

            JMarshal.PtrToDataHeader(pRecordData, ref tHeader, ofs);
            // The payload begins right after the header, whose size is taken from JMarshal rather
            // than from Marshal.SizeOf.
            dataOffset = ofs + JMarshal.SIZEOFDataHeader();

            switch ((EventTriggerEnum.EDataType) tHeader.DataType)
            {
                case EventTriggerEnum.EDataType.DT_SYSTIME:
                    // A system-time record carries no payload. DataArg becomes the ID, the time
                    // tick the timestamp, and the value is fixed at 0.
                    tList.Add(new EventTriggerStruct.DataRecord(tHeader.EventID, tHeader.DataType, tHeader.DataArg, ((ulong)tHeader.TimeTick.QuadPart), 0d));

                

                    break;

                case EventTriggerEnum.EDataType.DT_MACHINEPOS:
                case EventTriggerEnum.EDataType.DT_FEEDBACK:
                case EventTriggerEnum.EDataType.DT_DUALFEEDBACK:
                case EventTriggerEnum.EDataType.DT_ABSOLUTE_FEEDBACK:
                    {
                        // The position payload is a 32-bit count followed by that many fixed-size
                        // AxisPos entries. Example: with a count of 3 and an entry size of 16, the
                        // entries sit at dataOffset+4, +20 and +36.
                        nCount = Marshal.ReadInt32(pRecordData, dataOffset);
                        nArraySize = JMarshal.SIZEOFAxisPos();

                        int nTemp = dataOffset + sizeof(int);

                        // A record whose count is 0 or negative adds nothing to the list.
                        for (int i = 0; i < nCount; i++)
                        {
                            JMarshal.PtrToAxisPos(pRecordData, ref tPos, nTemp + i * nArraySize);
                            tList.Add(
                                new EventTriggerStruct.DataRecord(tHeader.EventID, tHeader.DataType, (ushort)tPos.nAxisID, tHeader.TimeTick.QuadPart, tPos.Pos));
                        }
                        break;
                    }

                case EventTriggerEnum.EDataType.DT_DEBUGVAR:
                case EventTriggerEnum.EDataType.DT_IBIT:
                case EventTriggerEnum.EDataType.DT_OBIT:
                case EventTriggerEnum.EDataType.DT_CBIT:
                case EventTriggerEnum.EDataType.DT_SBIT:
                case EventTriggerEnum.EDataType.DT_ABIT:
                case EventTriggerEnum.EDataType.DT_REGISTER:
                {

                    // These types share a payload of two 32-bit values, an ID and then a value.
                    // Both are widened to long, and the ID is then truncated to 16 bits.
                    long nAxisID = Marshal.ReadInt32(pRecordData, dataOffset);
                    long nData = Marshal.ReadInt32(pRecordData, dataOffset + Marshal.SizeOf(typeof(Int32)));

                    tList.Add(
                        new EventTriggerStruct.DataRecord(tHeader.EventID, tHeader.DataType, (ushort)nAxisID, tHeader.TimeTick.QuadPart, nData));
                    break;
                }

                case EventTriggerEnum.EDataType.DT_GLOBALVAR:
                    {
                        // A global-variable payload is a 32-bit ID followed by a single variant
                        // decoded by JMarshal.PtrToTOcVariant at the absolute address base +
                        // nTemp.
                        long nAxisID = Marshal.ReadInt32(pRecordData, dataOffset);

                        int nTemp = dataOffset + sizeof(int);
                        object[] tOcVariant = new object[1];
                        JMarshal.PtrToTOcVariant(
                            new System.IntPtr(pRecordData.ToInt64() + nTemp), tOcVariant, 1);
                        if (!(tOcVariant[0] is Vacant))
                        {
                            tList.Add(
                            new EventTriggerStruct.DataRecord(tHeader.EventID, tHeader.DataType, (ushort)nAxisID, tHeader.TimeTick.QuadPart, Convert.ToDouble(tOcVariant[0])));
                        }
                        break;
                    }

                case EventTriggerEnum.EDataType.DT_SYSTEMVAR:
                    {
                        long nChannelID = Marshal.ReadInt32(pRecordData, dataOffset);
                        // A system-variable payload is a 32-bit channel, a 32-bit axis and then a
                        // variant, so the variant begins 8 bytes into the payload.
                        int nAxisID = Marshal.ReadInt32(pRecordData, dataOffset + Marshal.SizeOf(typeof(Int32)));

                        int nTemp = dataOffset + (sizeof(int) * 2);
                        object[] tOcVariant = new object[1];
                        JMarshal.PtrToTOcVariant(new System.IntPtr(pRecordData.ToInt64() + nTemp), tOcVariant, 1);
                        if (!(tOcVariant[0] is Vacant))
                        {
                            const int kNumAxisPerIndex = 16;
                            // The channel and axis are packed into one ID with 16 slots per
                            // channel, then cast to 16 bits. Example: channel 2 and axis 3 give
                            // 2*16+3 = 35.
                            int nID = (int)(nChannelID * kNumAxisPerIndex + nAxisID);
                            tList.Add(
                            new EventTriggerStruct.DataRecord(tHeader.EventID, tHeader.DataType, (UInt16)nID, tHeader.TimeTick.QuadPart, Convert.ToDouble(tOcVariant[0])));
                        }
                        break;
                    }

                case EventTriggerEnum.EDataType.DT_SPINDLE_FEEDBACK_VEL:
                    {
                        // Spindle feedback velocity uses the count-plus-array layout, with AxisVel
                        // entries whose nID and nVelocity become the record ID and value.
                        nCount = Marshal.ReadInt32(pRecordData, dataOffset);
                        nArraySize = JMarshal.SIZEOFAxisVel();

                        int nTemp = dataOffset + sizeof(int);
                        EventTriggerStruct.AxisVel sAxisVel = new EventTriggerStruct.AxisVel();
                        for (int i = 0; i < nCount; i++)
                        {
                            JMarshal.PtrToAxisVel(pRecordData, ref sAxisVel, nTemp + i * nArraySize);
                            tList.Add(
                                new EventTriggerStruct.DataRecord(tHeader.EventID, tHeader.DataType, (UInt16)sAxisVel.nID, tHeader.TimeTick.QuadPart, sAxisVel.nVelocity));
                        }
                        break;
                    }

                case EventTriggerEnum.EDataType.DT_SERVOCMD:
                case EventTriggerEnum.EDataType.DT_SPINDLE_SERVOCMD_VEL:
                    {
                        // Servo command and spindle servo command velocity share the SrvCmd entry
                        // layout, so both record nCommand as the value.
                        nCount = Marshal.ReadInt32(pRecordData, dataOffset);
                        nArraySize = JMarshal.SIZEOFSrvCmd();

                        int nTemp = dataOffset + sizeof(int);
                        EventTriggerStruct.SrvCmd sSrvCmd = new EventTriggerStruct.SrvCmd();
                        for (int i = 0; i < nCount; i++)
                        {
                            JMarshal.PtrToSrvCmd(pRecordData, ref sSrvCmd, nTemp + i * nArraySize);
                            tList.Add(
                                new EventTriggerStruct.DataRecord(tHeader.EventID, tHeader.DataType, (ushort)sSrvCmd.nID, tHeader.TimeTick.QuadPart, sSrvCmd.nCommand));
                        }
                        break;
                    }

          
                // Unrecognised data types yield an empty list; the caller still steps past them
                // using the length prefix.
                default:
                    break;
            }
                return (tList);
        }

        /// <summary>
        /// Copies nLength bytes, one at a time, starting nOffset bytes into the unmanaged buffer;
        /// the caller has already checked that the range fits. A length of 0 gives an empty array.
        /// </summary>
        static void ParseDataToArry(IntPtr pRecordData,int nLength, int nOffset, out byte[] bData)
        {
            bData = new byte[nLength];
            int nLengthToByte = sizeof(byte);
            int nTemp = nOffset;

            for (int i=0;i < nLength; i++)
            {
                bData[i] = Marshal.ReadByte(pRecordData, nTemp);
                nTemp += nLengthToByte;
            }
        }
        #endregion

        #region OtherFunction
        /// <summary>
        /// Returns the parameter count for the given ID, or 0 on failure, and SPLCA_ParamDump uses
        /// it to size its buffer and its array.
        /// </summary>
        public static int SPLCA_ParamGetCapacity(int nID)
        {
            In_OCK_SPLCA_ParamGetCapacity in_params = new In_OCK_SPLCA_ParamGetCapacity();
            Out_OCK_SPLCA_ParamGetCapacity out_params = new Out_OCK_SPLCA_ParamGetCapacity();

            in_params.nID = nID;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_ParamGetCapacity,
                ref in_params,
                size_in,
                ref out_params,
                size_out);

            if (FAILED(hr)) return 0;
            if (FAILED(out_params.hr)) return 0;

            return out_params.nValue;
        }

        /// <summary>
        /// Reads all parameter specs for nID in two steps, first the capacity and then a dump sized
        /// to it. It returns null if the allocation, the kernel call or the decoding fails.
        /// </summary>
        public static TParamSpec[] SPLCA_ParamDump(int nID)
        {
            In_OCK_SPLCA_ParamDump in_params = new In_OCK_SPLCA_ParamDump();
            TParamSpec[] list;
            int nCapacity;
            IntPtr pOutPtr;

            // A failed capacity query comes back as 0, so the dump is then requested and decoded
            // with a length of 0.
            nCapacity = SPLCA_ParamGetCapacity(nID);
            pOutPtr = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_ParamDumpParams(nCapacity));
            if (pOutPtr == IntPtr.Zero)
                return null;

            in_params.nID = nID;
            in_params.nLength = nCapacity;
            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_ParamDump,
                ref in_params,
                Marshal.SizeOf(in_params),
                pOutPtr,
                JMarshal.SizeOfOut_OCK_ParamDumpParams(nCapacity));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(pOutPtr);
                return null;
            }

            // The array is created at full capacity before decoding, and
            // PtrToOut_OCK_ParamDumpParams fills it by ref with up to nCapacity entries.
            list = new TParamSpec[nCapacity];
            hr = JMarshal.PtrToOut_OCK_ParamDumpParams(pOutPtr, ref list, nCapacity);
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(pOutPtr);
                return null;
            }
            
            JMarshal.FreeHGlobal(pOutPtr);
            return (list);
        }


        /// <summary>
        /// Writes newVal to parameter nNo of nID and returns true only when both the transport and
        /// the kernel hr succeed.
        /// </summary>
        public static Boolean SPLCA_ParamPutValue(int nID, int nNo, int newVal)
        {
            In_OCK_SPLCA_ParamPutValue in_params = new In_OCK_SPLCA_ParamPutValue();
            Out_OCK_SPLCA_ParamPutValue out_params = new Out_OCK_SPLCA_ParamPutValue();

            in_params.nID = nID;
            in_params.nNo = nNo;
            in_params.newVal = newVal;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_ParamPutValue,
                ref in_params,
                size_in,
                ref out_params,
                size_out);


            if (FAILED(hr)) return false;
            if (FAILED(out_params.hr)) return false;

            return true;
        }

        /// <summary>
        /// nValue is written only on success; on failure it keeps the caller's value.
        /// </summary>
        public static Boolean SPLCA_ParamGetValue(int nID, int nNo, ref int nValue)
        {
            In_OCK_SPLCA_ParamGetValue in_params = new In_OCK_SPLCA_ParamGetValue();
            Out_OCK_SPLCA_ParamGetValue out_params = new Out_OCK_SPLCA_ParamGetValue();

            in_params.nID = nID;
            in_params.nNo = nNo;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_ParamGetValue,
                ref in_params,
                size_in,
                ref out_params,
                size_out);


            if (FAILED(hr)) return false;
            if (FAILED(out_params.hr)) return false;

            nValue = out_params.nValue;

            return true;
        }

        /// <summary>
        /// Asks the kernel to import parameters for nID from the named file, which is sent as a
        /// string inside the input struct.
        /// </summary>
        public static Boolean SPLCA_ParamImport(int nID, string filename)
        {
            // filename must not be null, since its Length is read first. Names longer than
            // SIZE_DEF.STR are refused before any kernel call, matching the fixed string size in
            // the struct.
            if (filename.Length > SIZE_DEF.STR)
                return false;

            In_OCK_SPLCA_ParamImport in_params = new In_OCK_SPLCA_ParamImport();
            Out_OCK_SPLCA_ParamImport out_params = new Out_OCK_SPLCA_ParamImport();

            in_params.nID = nID;
            in_params.filename = filename;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_ParamImport,
                ref in_params,
                size_in,
                ref out_params,
                size_out);

            if (FAILED(hr)) return false;
            if (FAILED(out_params.hr)) return false;

            return true;
        }

        /// <summary>
        /// Mirrors SPLCA_ParamImport with the export code, including the same length check on
        /// filename.
        /// </summary>
        public static Boolean SPLCA_ParamExport(int nID, string filename)
        {
            if (filename.Length > SIZE_DEF.STR)
                return false;

            In_OCK_SPLCA_ParamExport in_params = new In_OCK_SPLCA_ParamExport();
            Out_OCK_SPLCA_ParamExport out_params = new Out_OCK_SPLCA_ParamExport();

            in_params.nID = nID;
            in_params.filename = filename;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_ParamExport,
                ref in_params,
                size_in,
                ref out_params,
                size_out);

            if (FAILED(hr)) return false;
            if (FAILED(out_params.hr)) return false;

            return true;
        }

        /// <summary>
        /// Fetches the monitor data for ID into retVal, which stays unchanged if the call fails.
        /// </summary>
        public static Boolean SPLCA_GetMonitorData(
            int ID,
            ref TSPLCAMonitor retVal)
        {
            In_OCK_SPLCA_GetMonitorData in_params = new In_OCK_SPLCA_GetMonitorData();
            Out_OCK_SPLCA_GetMonitorData out_params
                = new Out_OCK_SPLCA_GetMonitorData();

            in_params.nID = ID;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_GetMonitorData,
                ref in_params,
                size_in,
                ref out_params,
                size_out);

            if (FAILED(hr)) return false;
            if (FAILED(out_params.hr)) return false;
            
            retVal = out_params.Value;
            return true;
        }

        /// <summary>
        /// Uses the same no-input pattern as DNC_MaxCmdSizeInChar; 0 means either failure or a
        /// reported size of 0.
        /// </summary>
        public static int SPLCA_GetNumOfMaxAxis()
        {
            int in_hr = 0;
            Out_OCK_SPLCA_GetNumOfMaxAxis out_params = 
                new Out_OCK_SPLCA_GetNumOfMaxAxis();

            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_GetNumOfMaxAxis,
                ref in_hr,
                0,
                ref out_params,
                size_out);

            if (FAILED(hr)) return 0;
            if (FAILED(out_params.hr)) return 0;

            return out_params.nSize;
        }

        /// <summary>
        /// Sends no input at all (IntPtr.Zero, size 0) and returns the channel-type array from the
        /// output struct, or null on failure.
        /// </summary>
        public static int[] SPLCA_GetTypeOfChArray()
        {
            Out_OCK_SPLCA_GetTypeOfChArray out_params = new Out_OCK_SPLCA_GetTypeOfChArray();

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_GetTypeOfChArray,
                IntPtr.Zero,
                0,
                ref out_params,
                Marshal.SizeOf(out_params));

            if (FAILED(hr)) return null;
            if (FAILED(out_params.hr)) return null;

            return out_params.nChTypeArray;
        }

        /// <summary>
        /// Returns false both on failure and when the kernel reports no support, since isSupport is
        /// converted only after both hr checks pass.
        /// </summary>
        public static Boolean SPLCA_TuningIsSupport(int nSPLCAxisID)
        {
            In_OCK_SPLCA_TuningIsSupport in_params = new In_OCK_SPLCA_TuningIsSupport();
            Out_OCK_SPLCA_TuningIsSupport out_params = new Out_OCK_SPLCA_TuningIsSupport(); 

            in_params.nID = nSPLCAxisID;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_TuningIsSupport,
                ref in_params,
                size_in,
                ref out_params,
                size_out);

            if (FAILED(hr)) return false;
            if (FAILED(out_params.hr)) return false;

            return Convert.ToBoolean(out_params.isSupport);
        }

        /// <summary>
        /// Issues the first-limit tuning step for the axis and returns only whether the call
        /// succeeded.
        /// </summary>
        public static Boolean SPLCA_TuningSet1stLimit(int nSPLCAxisID)
        {
            In_OCK_SPLCA_TuningSet1stLimit in_params = new In_OCK_SPLCA_TuningSet1stLimit();
            Out_OCK_SPLCA_TuningSet1stLimit out_params = new Out_OCK_SPLCA_TuningSet1stLimit();

            in_params.nID = nSPLCAxisID;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_TuningSet1stLimit,
                ref in_params,
                size_in,
                ref out_params,
                size_out);

            if (FAILED(hr)) return false;
            if (FAILED(out_params.hr)) return false;

            return true;
        }

        /// <summary>
        /// Same pattern as SPLCA_TuningSet1stLimit, but with the second-limit code.
        /// </summary>
        public static Boolean SPLCA_TuningSet2ndLimit(int nSPLCAxisID)
        {
            In_OCK_SPLCA_TuningSet2ndLimit in_params = new In_OCK_SPLCA_TuningSet2ndLimit();
            Out_OCK_SPLCA_TuningSet2ndLimit out_params = new Out_OCK_SPLCA_TuningSet2ndLimit();

            in_params.nID = nSPLCAxisID;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_TuningSet2ndLimit,
                ref in_params,
                size_in,
                ref out_params,
                size_out);

            if (FAILED(hr)) return false;
            if (FAILED(out_params.hr)) return false;

            return true;
        }

        /// <summary>
        /// Returns the kernel's nLimitCheck value, or -1 on failure. MinRange and MaxRange are
        /// updated only on success.
        /// </summary>
        public static int SPLCA_TuningLimitCheck(int nSPLCAxisID, 
            ref Double MinRange, ref Double MaxRange)
        {
            In_OCK_SPLCA_TuningLimitCheck in_params = new In_OCK_SPLCA_TuningLimitCheck();
            Out_OCK_SPLCA_TuningLimitCheck out_params = new Out_OCK_SPLCA_TuningLimitCheck();

            in_params.nID = nSPLCAxisID;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_TuningLimitCheck,
                ref in_params,
                size_in,
                ref out_params,
                size_out);

            if (FAILED(hr)){
                return -1;
            }

            if (FAILED(out_params.hr)){
                return -1;
            }

            // The ranges are written before the result is returned, so a caller that sees a
            // non-negative result can read them.
            MinRange = out_params.MinRange;
            MaxRange = out_params.MaxRange;
            return out_params.nLimitCheck;
        }

        /// <summary>
        /// Reads the default tuning mode and machine type for the axis; both ref parameters stay
        /// unchanged if either failure check fires.
        /// </summary>
        public static Boolean SPLCA_TuningGetDefault(int nSPLCAxisID, ref int nTuningMode, ref int nMachineType)
        {
            In_OCK_SPLCA_TuningGetDefault in_params = new In_OCK_SPLCA_TuningGetDefault();
            Out_OCK_SPLCA_TuningGetDefault out_params = new Out_OCK_SPLCA_TuningGetDefault();

            in_params.nID = nSPLCAxisID;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_TuningGetDefault,
                ref in_params,
                size_in,
                ref out_params,
                size_out);

            if (FAILED(hr)) 
            {
                return false;
            }
                
            if (FAILED(out_params.hr)) 
            {
                return false;
            }

            nTuningMode = out_params.nTuningMode;
            nMachineType = out_params.nMachineType;
            return true;
        }

        /// <summary>
        /// Sends the tuning mode and machine type for the axis, for example values obtained from
        /// SPLCA_TuningGetDefault, and returns only whether the call succeeded.
        /// </summary>
        public static Boolean SPLCA_TuningSetData(int nSPLCAxisID, int nTuningMode, int nMachineType)
        {
            In_OCK_SPLCA_TuningSetData in_params = new In_OCK_SPLCA_TuningSetData();
            Out_OCK_SPLCA_TuningSetData out_params = new Out_OCK_SPLCA_TuningSetData();

            in_params.nID = nSPLCAxisID;
            in_params.nTuningMode = nTuningMode;
            in_params.nMachineType = nMachineType;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_TuningSetData,
                ref in_params,
                size_in,
                ref out_params,
                size_out);

            if (FAILED(hr)) return false;
            if (FAILED(out_params.hr)) return false;

            return true;
        }

        /// <summary>
        /// The result merges failure with a bad start position: true only if both calls succeed and
        /// isStartPosOk converts to true.
        /// </summary>
        public static Boolean SPLCA_TuningStartCheck(int nSPLCAxisID)
        {
            In_OCK_SPLCA_TuningStartCheck in_params = new In_OCK_SPLCA_TuningStartCheck();
            Out_OCK_SPLCA_TuningStartCheck out_params = new Out_OCK_SPLCA_TuningStartCheck();

            in_params.nID = nSPLCAxisID;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_TuningStartCheck,
                ref in_params,
                size_in,
                ref out_params,
                size_out);

            if (FAILED(hr)) return false;
            if (FAILED(out_params.hr)) return false;

            return Convert.ToBoolean(out_params.isStartPosOk);
        }

        /// <summary>
        /// Starts tuning for the axis and returns true when both the transport and the kernel hr
        /// succeed.
        /// </summary>
        public static Boolean SPLCA_TuningStart(int nSPLCAxisID)
        {
            In_OCK_SPLCA_TuningStart in_params = new In_OCK_SPLCA_TuningStart();
            Out_OCK_SPLCA_TuningStart out_params = new Out_OCK_SPLCA_TuningStart();

            in_params.nID = nSPLCAxisID;

            int size_in = Marshal.SizeOf(in_params);
            int size_out = Marshal.SizeOf(out_params);

            int hr = OcApi.KrnlAPI(
                OCK_CODE.SPLCA_TuningStart,
                ref in_params,
                size_in,
                ref out_params,
                size_out);

            if (FAILED(hr)) return false;
            if (FAILED(out_params.hr)) return false;

            return true;
        }

        #endregion
    }
}
