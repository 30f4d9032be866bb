/*
 * Forwards serial-device data-acquisition, I/O map table and friction-adjust requests from managed
 * code to the kernel, and builds zeroed default tool-offset and M-code group records. Each
 * SerialDevice and IOMap wrapper delegates to a MultiTCP_ counterpart with IntPtr.Zero as the
 * leading argument and every other parameter passed through unchanged. The friction-adjust methods
 * fill a request struct, call OcApi.KrnlAPI with an OCK_CODE and byte sizes from Marshal.SizeOf,
 * and report failure when FAILED(hr) is true or the reply's hr field equals 1. The two data-fetch
 * methods instead allocate an unmanaged reply buffer, parse it through JMarshal and free it before
 * returning.
 */
using System;
using System.Runtime.InteropServices;

using Calleno.OpenCNC;

namespace Calleno.OpenCNC
{
    internal partial class CKrnlAPI
    {
        #region SerialDevice API

        /// <summary>
        /// nSelectType goes to the kernel here, but the matching getter below has no nSelectType
        /// output, so this pair cannot read that setting back.
        /// </summary>
        public static bool SerialDevice_PutDAQChSetting(int nType, int nID, int nDAQch, bool bEnable, int nSelectType, int nMapIndex, int nDataType)
        {
            return MultiTCP_SerialDevice_PutDAQChSetting(IntPtr.Zero, nType, nID, nDAQch, bEnable, nSelectType, nMapIndex, nDataType);
        }

        public static bool SerialDevice_GetDAQChSetting(int nType, int nID, int nDAQCh, ref bool bEnable, ref int nMapIndex, ref int nDataType)
        {
            return MultiTCP_SerialDevice_GetDAQChSetting(IntPtr.Zero, nType, nID, nDAQCh, ref bEnable, ref nMapIndex, ref nDataType);
        }

        public static bool SerialDevice_EnableDAQChannel(int nType, int nID, int nDAQCh, bool bEnable)
        {
            return MultiTCP_SerialDevice_EnableDAQChannel(IntPtr.Zero, nType, nID, nDAQCh, bEnable);
        }

        public static bool SerialDevice_EnableSampleData(int nType, int nID, bool bEnable)
        {
            return MultiTCP_SerialDevice_EnableSampleData(IntPtr.Zero, nType, nID, bEnable);
        }

        public static bool SerialDevice_EnableAuxiliarySignal(int nType, int nID, bool bEnable, int nAuxType)
        {
            return MultiTCP_SerialDevice_EnableAuxiliarySignal(IntPtr.Zero, nType, nID, bEnable, nAuxType);
        }

        /// <summary>
        /// Returns the count as a plain int with no separate success flag, unlike the bool wrappers
        /// around it.
        /// </summary>
        public static int SerialDevice_GetNumDAQChannel(int nType, int nID)
        {
            return MultiTCP_SerialDevice_GetNumDAQChannel(IntPtr.Zero, nType, nID);
        }

        public static bool SerialDevice_AdjustVelChirpSignal(int nType, int nID, int nStartFreq, int nEndFreq, int nDuringTime, int nMagnitude)
        {
            return MultiTCP_SerialDevice_AdjustVelChirpSignal(IntPtr.Zero, nType, nID, nStartFreq, nEndFreq, nDuringTime, nMagnitude);
        }
        #endregion

        #region IOMap API

        public static bool IOMap_GetHint(ref int nHintID)
        {
            return MultiTCP_IOMap_GetHint(IntPtr.Zero, ref nHintID);
        }

        public static bool IOMap_GetTableLength(ref int nLength_I, ref int nLength_O, ref bool bFileGood)
        {
            return MultiTCP_IOMap_GetTableLength(IntPtr.Zero, ref nLength_I, ref nLength_O, ref bFileGood);
        }

        /// <summary>
        /// The arrays go by ref, so the MultiTCP_ call may hand back different arrays; their
        /// element counts travel as the separate nLength_I and nLength_O arguments.
        /// </summary>
        public static bool IOMap_LoadTable(int nLength_I, int nLength_O, ref TMapTable[] MapTable_I, ref TMapTable[] MapTable_O)
        {
            return MultiTCP_IOMap_LoadTable(IntPtr.Zero, nLength_I, nLength_O, ref MapTable_I, ref MapTable_O);
        }

        public static bool IOMap_RestoreDefaultTable(ref int nMsgID)
        {
            return MultiTCP_IOMap_RestoreDefaultTable(IntPtr.Zero, ref nMsgID);
        }

        /// <summary>
        /// The arrays go by value here, and the outcome comes back in two places: the bool return
        /// of the call and bSaveSuccess, with nMsgID and szErr as extra detail.
        /// </summary>
        public static bool IOMap_SaveTable(
            int nLength_I,
            int nLength_O,
            TMapTable[] MapTable_I,
            TMapTable[] MapTable_O,
            ref bool bSaveSuccess,
            ref int nMsgID,
            ref string szErr
            )
        {
            return MultiTCP_IOMap_SaveTable(IntPtr.Zero, nLength_I, nLength_O, MapTable_I, MapTable_O, ref bSaveSuccess, ref nMsgID, ref szErr);
        }

        #endregion        

        #region Freiction Adjust API
        /// <summary>
        /// Reads one axis's control parameters; tCtrlParam is assigned only after both checks pass,
        /// so on a false result it keeps whatever the caller passed in.
        /// </summary>
        public static bool FrictionAdjust_GetCtrlParam(int nAxisID, ref TMotorParam tCtrlParam)
        {
            In_OCK_FrictionAdjust_GetCtrlParam tInput;
            tInput = new In_OCK_FrictionAdjust_GetCtrlParam();
            Out_OCK_FrictionAdjust_GetCtrlParam tOutput;
            tOutput = new Out_OCK_FrictionAdjust_GetCtrlParam();
            tInput.nAxisID = nAxisID;

            // Both structs go by ref with their marshalled sizes, so the kernel's reply lands
            // directly in tOutput.
            int hr = OcApi.KrnlAPI(OCK_CODE.FrictionAdjust_GetCtrlParam, ref tInput, Marshal.SizeOf(tInput),
                                                                  ref tOutput, Marshal.SizeOf(tOutput));
            // Failure has two layers: FAILED(hr) covers the call itself, and tOutput.hr == 1
            // covers a rejection carried inside the reply. Only the value 1 counts as a rejection
            // in these checks.
            if (FAILED(hr))
            {
                return false;
            }
            if (tOutput.hr == 1)
            {
                return false;
            }

            tCtrlParam = tOutput.tCtrlParam;
            return true;
        }

        /// <summary>
        /// Same request/check pattern as the getter above, but nothing comes back beyond success or
        /// failure.
        /// </summary>
        public static bool FrictionAdjust_SetCtrlParam(int nAxisID, TMotorParam tCtrlParam)
        {
            In_OCK_FrictionAdjust_SetCtrlParam tInput;
            tInput = new In_OCK_FrictionAdjust_SetCtrlParam();
            Out_OCK_FrictionAdjust_SetCtrlParam tOutput;
            tOutput = new Out_OCK_FrictionAdjust_SetCtrlParam();
            tInput.nAxisID = nAxisID;
            tInput.tCtrlParam = tCtrlParam;

            int hr = OcApi.KrnlAPI(OCK_CODE.FrictionAdjust_SetCtrlParam, ref tInput, Marshal.SizeOf(tInput),
                                                                  ref tOutput, Marshal.SizeOf(tOutput));
            if (FAILED(hr))
            {
                return false;
            }
            if (tOutput.hr == 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends both axis IDs together with the arc radius and feed rate in a single request.
        /// </summary>
        public static bool FrictionAdjust_SetArcCuttingInfo(int nFirstAxisID, int nSecondAxisID, double Radius, double FeedRate)
        {
            In_OCK_FrictionAdjust_SetArcCuttingInfo tInput;
            tInput = new In_OCK_FrictionAdjust_SetArcCuttingInfo();
            Out_OCK_FrictionAdjust_SetArcCuttingInfo tOutput;
            tOutput = new Out_OCK_FrictionAdjust_SetArcCuttingInfo();
            tInput.nFirstAxisID = nFirstAxisID;
            tInput.nSecondAxisID = nSecondAxisID;
            tInput.Radius = Radius;
            tInput.FeedRate = FeedRate;

            int hr = OcApi.KrnlAPI(OCK_CODE.FrictionAdjust_SetArcCuttingInfo, ref tInput, Marshal.SizeOf(tInput),
                                                                  ref tOutput, Marshal.SizeOf(tOutput));
            if (FAILED(hr))
            {
                return false;
            }
            if (tOutput.hr == 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns -1 when either check fails, and otherwise the kernel's nStatus.
        /// </summary>
        public static int FrictionAdjust_CheckDataStatus()
        {
            int tInput;
            tInput = 0; //manual write
            Out_OCK_FrictionAdjust_CheckDataStatus tOutput;
            tOutput = new Out_OCK_FrictionAdjust_CheckDataStatus();

            // tInput goes by ref with a declared size of 0, so the request carries no input bytes;
            // the int only fills the ref parameter.
            int hr = OcApi.KrnlAPI(OCK_CODE.FrictionAdjust_CheckDataStatus, ref tInput, 0,
                                                                  ref tOutput, Marshal.SizeOf(tOutput));
            if (FAILED(hr))
            {
                return -1;
            }
            if (tOutput.hr == 1)
            {
                return -1;
            }

            return tOutput.nStatus;
        }

        /// <summary>
        /// Fetches up to nDataLength display values for one axis into a new array. Data is null and
        /// the result false when allocation, the call or the reply's result code fails.
        /// </summary>
        public static bool FrictionAdjust_GetDisplayData(int nDataLength, int nAxisIndex, ref int nReturnDataLength, out double[] Data)
        {
            In_OCK_FrictionAdjust_GetDisplayData tInput;
            tInput = new In_OCK_FrictionAdjust_GetDisplayData();
            // The buffer size is derived from nDataLength, and the same size expression is passed
            // to KrnlAPI below; the two must stay identical.
            IntPtr tOutputPointer = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_FrictionAdjust_GetData(nDataLength));

            tInput.nDataLength = nDataLength;
            tInput.nAxisIndex = nAxisIndex;
            // Data is set before any early return because an out parameter must be assigned on
            // every path.
            Data = null;

            if (tOutputPointer == IntPtr.Zero)
            {
                return false;
            }

            int hr = OcApi.KrnlAPI(
                OCK_CODE.FrictionAdjust_GetDisplayData, ref tInput, Marshal.SizeOf(tInput),
                tOutputPointer, JMarshal.SizeOfOut_OCK_FrictionAdjust_GetData(nDataLength));

            // Every exit after the allocation frees tOutputPointer, including both failure
            // branches.
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(tOutputPointer);
                return false;
            }

            int nDataNum = 0;
            int nResultcode = 0;
            // Reads the reply header. nReturnDataLength is written even when the result code then
            // turns the outcome into false.
            JMarshal.PtrToOut_OCK_FrictionAdjust_GetData(tOutputPointer, ref nResultcode, ref nReturnDataLength, ref nDataNum);

            if (nResultcode == 1)
            {
                JMarshal.FreeHGlobal(tOutputPointer);
                return false;
            }

            // The array is built from the same unmanaged buffer, so this must run before
            // FreeHGlobal.
            JMarshal.ParseGetDataToArry(tOutputPointer, nReturnDataLength, nDataNum, out Data);

            JMarshal.FreeHGlobal(tOutputPointer);
            return true;
        }

        /// <summary>
        /// Same buffer handling as FrictionAdjust_GetDisplayData, with nDataType added to the
        /// request.
        /// </summary>
        public static bool FrictionAdjust_GetRawData(int nDataLength, int nAxisIndex, int nDataType, ref int nReturnDataLength, out double[] Data)
        {
            In_OCK_FrictionAdjust_GetRawData tInput;
            tInput = new In_OCK_FrictionAdjust_GetRawData();
            IntPtr tOutputPointer = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_FrictionAdjust_GetData(nDataLength));

            tInput.nDataLength = nDataLength;
            tInput.nAxisIndex = nAxisIndex;
            tInput.nDataType = nDataType;
            Data = null;

            if (tOutputPointer == IntPtr.Zero)
            {
                return false;
            }

            int hr = OcApi.KrnlAPI(
                OCK_CODE.FrictionAdjust_GetRawData, ref tInput, Marshal.SizeOf(tInput),
                tOutputPointer, JMarshal.SizeOfOut_OCK_FrictionAdjust_GetData(nDataLength));

            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(tOutputPointer);
                return false;
            }

            int nDataNum = 0;
            int nResultcode = 0;
            JMarshal.PtrToOut_OCK_FrictionAdjust_GetData(tOutputPointer, ref nResultcode, ref nReturnDataLength, ref nDataNum);

            if (nResultcode == 1)
            {
                JMarshal.FreeHGlobal(tOutputPointer);
                return false;
            }

            JMarshal.ParseGetDataToArry(tOutputPointer, nReturnDataLength, nDataNum, out Data);

            JMarshal.FreeHGlobal(tOutputPointer);
            return true;
        }

        /// <summary>
        /// Both indexes are assigned only on success; on failure the caller's values stay
        /// unchanged.
        /// </summary>
        public static bool FrictionAdjust_GetRawDataIndex(ref int nStartIndex, ref int nEndIndex)
        {
            int tInput;
            tInput = 0; //manual write
            Out_OCK_FrictionAdjust_GetRawDataIndex tOutput;
            tOutput = new Out_OCK_FrictionAdjust_GetRawDataIndex();

            int hr = OcApi.KrnlAPI(OCK_CODE.FrictionAdjust_GetRawDataIndex, ref tInput, 0,
                                                                  ref tOutput, Marshal.SizeOf(tOutput));
            if (FAILED(hr))
            {
                return false;
            }
            if (tOutput.hr == 1)
            {
                return false;
            }

            nStartIndex = tOutput.nStartIndex;
            nEndIndex = tOutput.nEndIndex;

            return true;
        }

        /// <summary>
        /// Sends no input data and returns only success or failure.
        /// </summary>
        public static bool FrictionAdjust_Clear()
        {
            int tInput;
            tInput = 0; //manual write
            Out_OCK_FrictionAdjust_Clear tOutput;
            tOutput = new Out_OCK_FrictionAdjust_Clear();

            int hr = OcApi.KrnlAPI(OCK_CODE.FrictionAdjust_Clear, ref tInput, 0,
                                                                  ref tOutput, Marshal.SizeOf(tOutput));
            if (FAILED(hr))
            {
                return false;
            }
            if (tOutput.hr == 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Forwards the compensation method code as given.
        /// </summary>
        public static bool FrictionAdjust_SetFricCompMethod(int nCompMethod)
        {
            In_OCK_FrictionAdjust_SetFricCompMethod tInput;
            tInput = new In_OCK_FrictionAdjust_SetFricCompMethod();
            Out_OCK_FrictionAdjust_SetFricCompMethod tOutput;
            tOutput = new Out_OCK_FrictionAdjust_SetFricCompMethod();

            tInput.nCompMethod = nCompMethod;

            int hr = OcApi.KrnlAPI(OCK_CODE.FrictionAdjust_SetFricCompMethod, ref tInput, Marshal.SizeOf(tInput),
                                                                  ref tOutput, Marshal.SizeOf(tOutput));
            if (FAILED(hr))
            {
                return false;
            }
            if (tOutput.hr == 1)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region TCodeManager

        /// <summary>
        /// Returns a tool offset with every field zeroed. The loop writes indices 0 through 11, so
        /// each Value array must already hold at least 12 elements or an IndexOutOfRangeException
        /// follows.
        /// </summary>
        private static TToolOffset DefaultToolOffset()
        {
            TToolOffset tToolOffset;
            tToolOffset = new TToolOffset();

            TLengthGeometry LengthGeometry = new TLengthGeometry();
            TLengthWear LengthWear = new TLengthWear();
            for (int i = 0; i < 12; i++)
            {
                LengthGeometry.Value[i] = 0d;
                LengthWear.Value[i] = 0d;
            }

            tToolOffset.ToolNose = 0;
            tToolOffset.RadiusGeometry = 0.0;
            tToolOffset.RadiusWear = 0.0;
            tToolOffset.LengthGeometry = LengthGeometry;
            tToolOffset.LengthWear = LengthWear;
            tToolOffset.ToolAngle = 0.0;

            return tToolOffset;
        }

        /// <summary>
        /// Builds a table of 10 M-code groups, each with nNum 0 and five M-code slots set to 0, and
        /// an overall nNum of 0.
        /// </summary>
        private static TMCodeGroupTable DefaultMCodeGroupTable()
        {
            int TABLE_SIZE = 10;
            int MAX_MCODE_CNT = 5;

            TMCodeGroupTable MCodeGroupTable;
            MCodeGroupTable = new TMCodeGroupTable();

            TMCodeTable MCodeTable = new TMCodeTable();

            MCodeGroupTable.nNum = 0;
            MCodeGroupTable.Table = MCodeTable;

            // Every slot gets a fresh TMCodeGroup first, so the zeroing loop below has an object
            // to write through; MCodeGroup must hold at least 10 entries.
            for (int i = 0; i < TABLE_SIZE; i++)
            {
                TMCodeGroup MCodeGroup = new TMCodeGroup();
                MCodeGroupTable.Table.MCodeGroup[i] = MCodeGroup;
            }

            for (int i = 0; i < TABLE_SIZE; i++)
            {
                // Writes nMCode indices 0 through 4, so each group's nMCode must hold at least 5
                // elements.
                for (int j = 0; j < MAX_MCODE_CNT; j++)
                {
                    MCodeGroupTable.Table.MCodeGroup[i].nNum = 0;
                    MCodeGroupTable.Table.MCodeGroup[i].nMCode[j] = 0;
                }
            }

            return MCodeGroupTable;
        }
        #endregion
    }
}
