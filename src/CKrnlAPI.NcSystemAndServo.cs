/*
 * Wraps calls into the CNC kernel so callers can read and set system, part-counter, OS, directory,
 * PLC forced-I/O, axis-state, servo and serial-parameter data through static methods of CKrnlAPI.
 * Fixed-size requests fill an In_ struct, call OcApi.KrnlAPI with an OCK_CODE and the
 * Marshal.SizeOf sizes of both structs, then check the call's status and the status the kernel
 * wrote into the reply before reading any reply field. Variable-length requests build their
 * packets in unmanaged buffers through JMarshal and free them on each exit path. Many methods only
 * forward to a MultiTCP-prefixed counterpart with IntPtr.Zero as the first argument. No state is
 * kept between calls; each call builds its own packets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Net.Sockets;

using Calleno.OpenCNC.SerialServoStruct;
using Calleno.OpenCNC.SerialServoEnum;


namespace Calleno.OpenCNC
{
    partial class CKrnlAPI
    {
        /// <summary>
        /// Asks the kernel whether the function numbered nFunctionID is enabled and returns
        /// bIsEnabled from the reply. Either failure check returns 0, the same value a disabled
        /// function reports, so a 0 result does not by itself tell a failed query from a disabled
        /// function.
        /// </summary>
        public static int SWOP_isFunctionEnabled(int nFunctionID)
        {
            // Create the request packet
            //
            In_OCK_SWOP_isFunctionEnabledParams InParams = new In_OCK_SWOP_isFunctionEnabledParams();
            // The reply struct is created empty and passed by ref, so the kernel's answer is only
            // read from it after the call returns.
            Out_OCK_SWOP_isFunctionEnabledParams OutParams = new Out_OCK_SWOP_isFunctionEnabledParams();

            // nFunctionID is the only field the request sets; every other field keeps its default.
            InParams.nFunctionID = nFunctionID;

            // Make API call
            //
            Int32 hr;
            // Each struct goes with its Marshal.SizeOf size, which is the unmanaged size of its
            // marshalled layout rather than the managed object size.
            hr = OcApi.KrnlAPI(
                OCK_CODE.SWOP_isFunctionEnabled,
                ref InParams, Marshal.SizeOf(InParams),
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            // The first check covers the KrnlAPI call itself. When it fails, OutParams is not read
            // at all and the failure value is returned at once.
            if (FAILED(hr))
            {
                return 0;
            }

            // The second check covers the status the kernel put in the reply. A call that went
            // through can still carry a failure here, and then bIsEnabled is not used.
            if (FAILED(OutParams.hr))
            {
                return 0;
            }

            // Return values
            return OutParams.bIsEnabled;
        }	// SWOP_IsFunctionEnabled

        /// <summary>
        /// Reads a key name from the kernel with the NcGetKeyName opcode. No input is needed, and
        /// either failure check returns an empty string instead of the reply's KeyName.
        /// </summary>
        public static string NcGetEnvKeyName()   //2024/08/26 加解密功能使用的KeyName
        {
            // Create the request packet
            //
            Int32 InParams = 0;  //不使用
            Out_OCK_NcGetEnvKeyName OutParams = new Out_OCK_NcGetEnvKeyName();

            // Make API call
            //
            Int32 hr;
            // The zero input size here, paired with a full-sized reply, is the pattern every
            // parameterless getter in this file follows.
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetKeyName,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return "";
            }

            // When the kernel reports a failure the KeyName field is ignored, even if it holds
            // text.
            if (FAILED(OutParams.hr))
            {
                return "";
            }

            // Return values
            return OutParams.KeyName;
        }

        //
        // NcSwGetNumOfOption
        // NcSwGetWorkPieceNumber
        // NcSwGetOptionTryLeftTime
        // NcSwGetEnabledAxes

        public static int SWOP_getNumOfOption()
        {
            // The SWOP_ getters from here down pass IntPtr.Zero as the first argument to their
            // MultiTCP counterpart and return its result unchanged, failure values included.
            return MultiTCPSWOP_getNumOfOption(IntPtr.Zero);
        }	// NcSwGetNumOfOption

        public static int SWOP_getWorkPieceNumber()
        {
            return MultiTCPSWOP_getWorkPieceNumber(IntPtr.Zero);
        }	// NcSwGetWorkPieceNumber

        public static int SWOP_getOptionTryLeftTime(int nOptionID)
        {
            // nOptionID is passed through as given; no range check is done here.
            return MultiTCPSWOP_getOptionTryLeftTime(IntPtr.Zero, nOptionID);
        }   // NcSwGetOptionTryLeftTime

        public static int SWOP_getEnabledAxes()
        {
            return MultiTCPSWOP_getEnabledAxes(IntPtr.Zero);
        }	// NcSwGetEnabledAxes

        public static string SWOP_getMachine(int nLength, bool bLocal)
        {
            // nLength and bLocal reach MultiTCPSWOP_getMachine untouched, so any limit on the
            // returned string length is applied there.
            return MultiTCPSWOP_getMachine(IntPtr.Zero, nLength, bLocal);
        }	// NcRegGetMachine

        public static int RegistryGetVersion()
        {
            // Returns whatever MultiTCPRegistryGetVersion returns, with no conversion.
            return MultiTCPRegistryGetVersion(IntPtr.Zero);
        }   // NcGetVersion


        // NcSetMachinePosition
        // NcRestorePrecisionParamDefault
        // NcSetCheckRegister
        // NcCheckRegisterMaxCount
        // NcPutPartCountNumber
        // NcPutRequiredPartCountNumber
        // NcPutTotalPartCountNumber
        // NcGetPartCountNumber
        // NcGetRequiredPartCountNumber
        // NcGetTotalPartCountNumber
        // NcGetDesKey
        // NcGetOSInfo
        // NcGetDirs
        // NcGetDirFiles
        // NcGetDirFilesInfo
        // NcGetFreeSpace
        // GetDiskFreeSpace
        // GetAxisLoad
        // CalRobotConfigration
        // PlcSetForceIOEnable
        // PlcForceIBit
        // PlcForceOBit
        // PlcForceIBitArray
        // PlcForceOBitArray
        // PlcReleaseHoldIBit
        // PlcReleaseHoldOBit
        // PlcHoldBitReset
        // PlcGetHoldIBit
        // PlcGetHoldOBit
        // NcGetECamProfilesParam
        // NcGetSupportFuncNum
        // NcClearAccCycleTime
        // NcRecordModeStart
        // NcIsRecordModeEnabled
        // NcPutMakerConfigInfo
        // NcGetMakerConfigInfo
        // NcPutWorkRecordFlag
        // NcGetWorkRecordFlag
        // GetPitchCompSpace
        // GetPitchCompHomeIndex
        // GetSearchOriginStatus
        // GetFricCompMethod
        // IsDrvSupportTFF
        // TFFGlitchCompLStatus
        // GetMotorInerita
        // GetRatedTorque
        // GetStaticFricPos
        // GetStaticFricNeg
        // ServoReadData
        // ServoWriteData
        // SSV_GetDeviceInfo
        // SSV_IsCncAxisReady
        // GetProtocolType
        // AxisParam_GetTypeOfChArray
        //
        // SerialParam_GetCapacity
        // SerialParam_GetValue
        // SerialParam_PutValue
        // SerialParam_RestoreValue
        // SerialParam_GetStatus
        // SerialParam_IsReady
        // SerialParam_Reset
        // SerialParam_GetResetStatus
        // SerialParam_ReloadValue
        // SerialParam_IsSupportParamReset
        // SerialParam_IsAbsEncoder
        // SerialParam_Dump
        // SerialParam_MemorySave
        // SerialParam_SaveResult
        // SerialParam_RestoreStart
        // SerialParam_RestoreEnd
        // SerialParam_IsNeedSave

        //
        // Misc functions
        //


        //
        // NcSetMachinePosition
        //
        public static void NcSetMachinePosition(int nAxisID, long nPosition)
        {
            // Create the request packet
            //
            In_OCK_NcSetMachinePositionParams InParams = new In_OCK_NcSetMachinePositionParams();
            // Sends an axis ID and a 64-bit position (long) to the kernel. The method returns
            // void, so a caller gets no sign of whether either check failed.
            Out_OCK_NcSetMachinePositionParams OutParams = new Out_OCK_NcSetMachinePositionParams();

            // nAxisID picks the axis; no range check is done before sending.
            InParams.nAxisID    = nAxisID;
            // nPosition is carried as long, so the full 64-bit value reaches the request without
            // narrowing.
            InParams.nPosition  = nPosition;

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcSetMachinePosition,
                ref InParams, Marshal.SizeOf(InParams),
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            // On a failed call the method leaves at once, so OutParams is never examined.
            if (FAILED(hr))
            {
                return;
            }

            if (FAILED(OutParams.hr))
            {
            }

            // Return values
            return;
        }	// NcSetMachinePosition



        //
        // NcRestorePrecisionParamDefault
        //
        public static void NcRestorePrecisionParamDefault()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            // Asks the kernel to restore the precision parameters to their defaults. No input is
            // sent, and the result is not passed back to the caller.
            Out_OCK_NcRestorePrecisionParamDefault OutParams = new Out_OCK_NcRestorePrecisionParamDefault();

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcRestorePrecisionParamDefault,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                // A failed call ends the method quietly, the same way success does.
                return;
            }

            if (FAILED(OutParams.hr))
            {
            }

            // Return values
            return;
        }	// NcRestorePrecisionParamDefault


        //
        // NcSetCheckRegister
        //
        public static void NcSetCheckRegister(int[] CheckedRegister, int nLength)
        {
            // Create the request packet
            //
            IntPtr unmanagedPointer = JMarshal.AllocHGlobal(
                                                    JMarshal.SizeOfOCK_IntArrayIn(nLength));
            // If the unmanaged buffer cannot be allocated, the method returns without contacting
            // the kernel and the caller is not told.
            if (unmanagedPointer == IntPtr.Zero)
            {
                return;
            }
            
            // The reply struct is fixed-size and goes by ref, while the request goes through the
            // unmanaged buffer because its size depends on nLength.
            Out_OCK_NcSetCheckRegister OutParams = new Out_OCK_NcSetCheckRegister();

            // The same nLength sizes the buffer above and drives this copy, and it is passed again
            // as the request size below. All three must agree, or the size the kernel is given
            // will not match what was written.
            JMarshal.OCK_IntArrayInToPtr(CheckedRegister, nLength, unmanagedPointer);

            // Make API call
            //
            Int32 hr;
            // The buffer pointer is passed directly rather than by ref. Its size is recomputed
            // from nLength, so it equals the allocation.
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcSetCheckRegister,
                unmanagedPointer, JMarshal.SizeOfOCK_IntArrayIn(nLength),
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                // Unmanaged memory from AllocHGlobal is not reclaimed by the garbage collector, so
                // each exit path frees the buffer before returning.
                JMarshal.FreeHGlobal(unmanagedPointer);
                return;
            }

            if (FAILED(OutParams.hr))
            {
                // Freed here as well, because a kernel-reported failure still leaves the buffer
                // allocated.
                JMarshal.FreeHGlobal(unmanagedPointer);
                return;
            }

            // On the success path the buffer is freed last. The kernel has already returned, so
            // nothing reads it afterwards.
            JMarshal.FreeHGlobal(unmanagedPointer);

            // Return values
            return;
        }	// NcSetCheckRegister


        //
        // NcCheckRegisterMaxCount
        //
        public static int NcCheckRegisterMaxCount()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            // Reads nMaxCount from the reply. Either failure check returns 0 instead.
            Out_OCK_NcCheckRegisterMaxCount OutParams = new Out_OCK_NcCheckRegisterMaxCount();

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcCheckRegisterMaxCount,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(OutParams.hr))
            {
                return 0;
            }

            // Return values
            return OutParams.nMaxCount;
        }	// NcCheckRegisterMaxCount


        //
        // NcPutPartCountNumber
        //
        public static bool NcPutPartCountNumber(int nPartCountNumber)
        {
            // Create the request packet
            //
            In_OCK_NcPutPartCountNumber InParams = new In_OCK_NcPutPartCountNumber();
            // The three Put...PartCountNumber methods share one shape: a single newVal field, true
            // only when both status checks pass, and false otherwise.
            Out_OCK_NcPutPartCountNumber OutParams = new Out_OCK_NcPutPartCountNumber();

            // The count is sent as given; negative or out-of-range values are not filtered here.
            InParams.newVal = nPartCountNumber;

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcPutPartCountNumber,
                ref InParams, Marshal.SizeOf(InParams),
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            // A failed call returns false without looking at OutParams.
            if (FAILED(hr))
            {
                return false;
            }

            if (FAILED(OutParams.hr))
            {
                return false;
            }

            // Return values
            return true;
        }	// NcPutPartCountNumber

        //
        // NcPutRequiredPartCountNumber
        //
        public static bool NcPutRequiredPartCountNumber(int nRequiredPartCountNumber)
        {
            // Create the request packet
            //
            In_OCK_NcPutRequiredPartCountNumber InParams = new In_OCK_NcPutRequiredPartCountNumber();
            // Same request shape as NcPutPartCountNumber, but with its own opcode and struct
            // types.
            Out_OCK_NcPutRequiredPartCountNumber OutParams = new Out_OCK_NcPutRequiredPartCountNumber();

            // newVal carries the required count that the kernel is asked to store.
            InParams.newVal = nRequiredPartCountNumber;

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcPutRequiredPartCountNumber,
                ref InParams, Marshal.SizeOf(InParams),
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return false;
            }

            // A kernel-side failure also returns false, so the caller cannot tell which of the two
            // checks failed.
            if (FAILED(OutParams.hr))
            {
                return false;
            }

            // Return values
            return true;
        }	// NcPutRequiredPartCountNumber

        //
        // NcPutTotalPartCountNumber
        //
        public static bool NcPutTotalPartCountNumber(int nTotalPartCountNumber)
        {
            // Create the request packet
            //
            In_OCK_NcPutTotalPartCountNumber InParams = new In_OCK_NcPutTotalPartCountNumber();
            // Same pattern again, with the total-count opcode.
            Out_OCK_NcPutTotalPartCountNumber OutParams = new Out_OCK_NcPutTotalPartCountNumber();

            // The total count goes in newVal exactly as the caller passed it.
            InParams.newVal = nTotalPartCountNumber;

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcPutTotalPartCountNumber,
                ref InParams, Marshal.SizeOf(InParams),
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return false;
            }

            if (FAILED(OutParams.hr))
            {
                return false;
            }

            // Return values
            return true;
        }	// NcPutTotalPartCountNumber


        //
        // NcGetPartCountNumber
        //
        public static int NcGetPartCountNumber()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            // The three Get...PartCountNumber methods return -1 on failure rather than 0. This
            // keeps a real count of 0 distinct from a failed read.
            Out_OCK_NcGetPartCountNumber OutParams = new Out_OCK_NcGetPartCountNumber();

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetPartCountNumber,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                // Example: if the kernel call fails, the caller gets -1; if it succeeds with
                // nCount 0, the caller gets 0.
                return -1;
            }

            if (FAILED(OutParams.hr))
            {
                // A failure reported inside the reply also gives -1, and nCount is not returned.
                return -1;
            }

            // Return values
            return OutParams.nCount;
        }	// NcGetPartCountNumber


        //
        // NcGetRequiredPartCountNumber
        //
        public static int NcGetRequiredPartCountNumber()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            // Same shape as NcGetPartCountNumber but with the required-count opcode. It also
            // returns -1 on failure.
            Out_OCK_NcGetRequiredPartCountNumber OutParams = new Out_OCK_NcGetRequiredPartCountNumber();

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetRequiredPartCountNumber,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return -1;
            }

            if (FAILED(OutParams.hr))
            {
                // -1 here likewise marks a failed read, never a stored value.
                return -1;
            }

            // Return values
            return OutParams.nCount;
        }	// NcGetRequiredPartCountNumber


        //
        // NcGetTotalPartCountNumber
        //
        public static int NcGetTotalPartCountNumber()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            // Total-count reader. It uses the same -1 failure value as the other two getters.
            Out_OCK_NcGetTotalPartCountNumber OutParams = new Out_OCK_NcGetTotalPartCountNumber();

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetTotalPartCountNumber,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return -1;
            }

            if (FAILED(OutParams.hr))
            {
                // The reply's nCount is returned only when the kernel status succeeds.
                return -1;
            }

            // Return values
            return OutParams.nCount;
        }	// NcGetTotalPartCountNumber


        //
        // NcGetDesKey
        //
        public static string GetDesKey(int nCount)
        {
            // nCount is passed through to MultiTCPGetDesKey, and its string result is returned
            // unchanged.
            return MultiTCPGetDesKey(IntPtr.Zero, nCount);
        }	// NcGetDesKey

        public static int getModeGroupCoordNumber(int nID)
        {
            // nID is forwarded as is, and the int result is returned as is.
            return MultiTCPgetModeGroupCoordNumber(IntPtr.Zero, nID);
        }

        //
        // NcGetOSInfo
        //
        public static bool NcGetOSInfo(int nLength, out int MajorVersion, out int MinorVersion, out string OSName)
        {
            // Create the request packet
            //
            In_OCK_NcGetOSInfo InParams = new In_OCK_NcGetOSInfo();
            // Unlike most getters here, this one returns bool and hands its data back through out
            // parameters.
            Out_OCK_NcGetOSInfo OutParams = new Out_OCK_NcGetOSInfo();

            // The caller's nLength travels in the request as nNameLength. The name itself comes
            // back in the reply's lpName.
            InParams.nNameLength = nLength;

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetOSInfo,
                ref InParams, Marshal.SizeOf(InParams),
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            // Because they are out parameters, C# requires MajorVersion, MinorVersion and OSName
            // to be assigned on every return path, so each failure branch sets them explicitly.
            if (FAILED(hr))
            {
                // Failure leaves zeros and an empty name, and false tells the caller not to use
                // them.
                MajorVersion    = 0;
                MinorVersion    = 0;
                OSName          = "";
                return false;
            }

            if (FAILED(OutParams.hr))
            {
                // The kernel-status failure path sets the same defaults as the call-failure path.
                MajorVersion = 0;
                MinorVersion = 0;
                OSName = "";
                return false;
            }

            // Return values
            MajorVersion    = OutParams.dwMajorVersion;
            // The version numbers are copied from the reply's dwMajorVersion and dwMinorVersion
            // fields.
            MinorVersion    = OutParams.dwMinorVersion;
            // OSName takes lpName exactly as the reply marshalled it.
            OSName          = OutParams.lpName;

            // true means both checks passed and all three outputs hold reply data.
            return true;
        }	// NcGetOSInfo


        //
        // NcGetDirs
        //
        public static string NcGetDirs(int nLength, string key)
        {
            // nLength and key are forwarded unchanged to MultiTCPNcGetDirs.
            return MultiTCPNcGetDirs(IntPtr.Zero, nLength, key);
        }	// NcGetDirs

        //
        // NcGetDirFiles
        //
        public static string NcGetDirFiles(int nLength, string dir)
        {
            // dir names the directory whose entries MultiTCPNcGetDirFiles is asked for. nLength is
            // passed along with it.
            return MultiTCPNcGetDirFiles(IntPtr.Zero, nLength, dir);
        }	// NcGetDirFiles


        //
        // NcGetDirFilesInfo
        //
        public static TMyFileInfo[] NcGetDirFilesInfo(int nLength, string dir)
        {
            // Returns the TMyFileInfo array built by MultiTCPNcGetDirFilesInfo, or whatever it
            // returns on failure.
            return MultiTCPNcGetDirFilesInfo(IntPtr.Zero, nLength, dir);
        }	// NcGetDirFilesInfo


        //
        // NcGetFreeSpace
        //
        public static Int64 NcGetFreeSpace()
        {
            // Takes no parameters and returns the Int64 result of the forwarded call.
            return MultiTCPNcGetFreeSpace(IntPtr.Zero);
        }	// NcGetFreeSpace


        //
        // GetDiskFreeSpac
        //
        public static Int64 GetDiskFreeSpace(string diskPath)
        {
            // A fixed 256 is passed in the slot where the directory wrappers above pass the
            // caller's nLength, and diskPath follows it.
            return MultiTCPGetDiskFreeSpace(IntPtr.Zero, 256, diskPath);
        }   // GetDiskFreeSpac


        //
        // GetAxisLoad
        //
        public static int GetAxisLoad(int nAxisID)
        {
            // Create the request packet
            //
            In_OCK_NcGetAxisLoad InParams = new In_OCK_NcGetAxisLoad();
            // Reads a value for one axis, chosen by nAxisID, from the NcGetAxisLoad reply.
            Out_OCK_NcGetAxisLoad OutParams = new Out_OCK_NcGetAxisLoad();

            InParams.nAxisID = nAxisID;

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetAxisLoad,
                ref InParams, Marshal.SizeOf(InParams),
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            // Only the KrnlAPI call status is checked here. When it fails the method returns 0;
            // otherwise nValue is returned as the reply holds it.
            if (FAILED(hr))
            {
                return 0;
            }

            return OutParams.nValue;
        }	// GetAxisLoad


        //
        // CalRobotConfigration
        //
        public static int CalRobotConfigration(double[] Input, out double[] Output, int bIKMode, int nID, int nLength, out int AlarmID)
        {
            // Both outputs are set before anything can fail, so every return leaves Output null
            // and AlarmID -1 unless the reply decoding below assigns them.
            Output      = null;
            AlarmID     = -1;

            // Allocate unmanaged pointer
            // Store In_OCK_CalRobotConfigration to unmanaged buffer
            IntPtr unmanagedInPtr = JMarshal.AllocHGlobal(
                                                    JMarshal.SizeOfIn_OCK_CalRobotConfigration(nLength));
            // Returning -1 on a failed input allocation happens before any kernel call.
            if (unmanagedInPtr == IntPtr.Zero)
            {
                return -1;
            }

            IntPtr unmanagedOutPtr = JMarshal.AllocHGlobal(
                                                    JMarshal.SizeOfOut_OCK_CalRobotConfigration(nLength));
            // If the second allocation fails, the first buffer is freed before returning -1, so no
            // unmanaged memory is left behind.
            if (unmanagedOutPtr == IntPtr.Zero)
            {
                JMarshal.FreeHGlobal(unmanagedInPtr);
                return -1;
            }

            // Packs bIKMode, nID, nLength and the Input values into the input buffer, which was
            // sized for nLength.
            JMarshal.In_OCK_CalRobotConfigrationToPtr(
                                                    bIKMode, nID, nLength, Input,
                                                    unmanagedInPtr);


            // Make API call
            //
            Int32 hr;
            // Both sizes are recomputed from the same nLength used for the allocations, so they
            // match the buffers the kernel is given.
            hr = OcApi.KrnlAPI(
                OCK_CODE.CalRobotConfigration,
                unmanagedInPtr,
                JMarshal.SizeOfIn_OCK_CalRobotConfigration(nLength),
                unmanagedOutPtr,
                JMarshal.SizeOfOut_OCK_CalRobotConfigration(nLength)
            );

            // On a failed call both buffers are freed and the failure hr itself is returned. A
            // caller can therefore tell an allocation failure (-1) from a kernel failure code.
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(unmanagedInPtr);
                JMarshal.FreeHGlobal(unmanagedOutPtr);
                return hr;
            }

            // Decoding must happen before the buffers are freed, since it reads the reply from
            // unmanaged memory into the managed Output and AlarmID. Its status becomes the
            // method's result.
            hr = JMarshal.PtrToOut_OCK_CalRobotConfigration(
                                                unmanagedOutPtr, ref Output, ref AlarmID,
                                                nLength);

            // Both buffers are released after decoding on the normal path too. Each allocation
            // made by this method is freed exactly once on every path after it.
            JMarshal.FreeHGlobal(unmanagedInPtr);
            JMarshal.FreeHGlobal(unmanagedOutPtr);

            // The returned value is the decoder's status, not the earlier KrnlAPI status.
            return hr;
        }	// CalRobotConfigration


        //
        // PlcSetForceIOEnable
        //
        public static bool PlcSetForceIOEnable(bool bEnabled)
        {
            // The PLC force methods below pass IntPtr.Zero first and return the forwarded bool
            // unchanged.
            return MultiTCP_PlcSetForceIOEnable(IntPtr.Zero, bEnabled);
        }	// PlcSetForceIOEnable

        //
        // PlcForceIBit
        //
        public static bool PlcForceIBit(int nNo, byte value, bool bHold)
        {
            // nNo selects the input bit and value is its byte value. bHold is passed along with
            // them.
            return MultiTCP_PlcForceIBit(IntPtr.Zero, nNo, value, bHold);
        }	// PlcForceIBit

        //
        // PlcForceOBit
        //
        public static bool PlcForceOBit(int nNo, byte value, bool bHold)
        {
            // Mirrors PlcForceIBit for an output bit, with the same three arguments.
            return MultiTCP_PlcForceOBit(IntPtr.Zero, nNo, value, bHold);
        }	// PlcForceOBit

        //
        // PlcForceIBitArray
        //
        public static bool PlcForceIBitArray(int nFirst, int nLengthToPut, byte[] values, bool bHold)
        {
            // nFirst and nLengthToPut define the range written from values. Any check of their
            // lengths against the array is left to the forwarded call.
            return MultiTCP_PlcForceIBitArray(IntPtr.Zero, nFirst, nLengthToPut, values, bHold);
        }	// PlcForceIBitArray

        //
        // PlcForceOBitArray
        //
        public static bool PlcForceOBitArray(int nFirst, int nLengthToPut, byte[] values, bool bHold)
        {
            // Output-bit counterpart of PlcForceIBitArray, with the same argument order.
            return MultiTCP_PlcForceOBitArray(IntPtr.Zero, nFirst, nLengthToPut, values, bHold);
        }	// PlcForceOBitArray

        //
        // PlcReleaseHoldIBit
        //
        public static bool PlcReleaseHoldIBit(int nNo)
        {
            // Releases the hold on one input bit, nNo.
            return MultiTCP_PlcReleaseHoldIBit(IntPtr.Zero, nNo);
        }	// PlcReleaseHoldIBit

        //
        // PlcReleaseHoldOBit
        //
        public static bool PlcReleaseHoldOBit(int nNo)
        {
            // Releases the hold on one output bit, nNo.
            return MultiTCP_PlcReleaseHoldOBit(IntPtr.Zero, nNo);
        }	// PlcReleaseHoldOBit

        //
        // PlcHoldBitReset
        //
        public static bool PlcHoldBitReset()
        {
            // Takes no bit number and forwards with only the first argument.
            return MultiTCP_PlcHoldBitReset(IntPtr.Zero);
        }	// PlcHoldBitReset

        //
        // PlcGetHoldIBit
        //
        public static int[] PlcGetHoldIBit(int nLengthToRead)
        {
            // nLengthToRead is passed through, and the int array result is returned as is.
            return MultiTCP_PlcGetHoldIBit(IntPtr.Zero, nLengthToRead);
        }	// PlcGetHoldIBit

        //
        // PlcGetHoldOBit
        //
        public static int[] PlcGetHoldOBit(int nLengthToRead)
        {
            // Output-bit counterpart of PlcGetHoldIBit.
            return MultiTCP_PlcGetHoldOBit(IntPtr.Zero, nLengthToRead);
        }	// PlcGetHoldOBit


        //
        // NcGetECamProfilesParam
        //
        public static bool NcGetECamProfilesParam(int nSlaveName, int nOutLength, double MasterFeedrate, double[] InputData, int nNumOfData, ref TECAMProfileErrorInfo ErrInfo, ref double[] OutputData)
        {
            // InputData must split evenly into nNumOfData sets. For example, 12 values with
            // nNumOfData 3 pass, giving 4 per set; 10 values with 3 leave remainder 1 and return
            // false before anything is allocated. An nNumOfData of 0 throws DivideByZeroException
            // here, and a null InputData throws NullReferenceException.
            if (((InputData.Length) % nNumOfData) != 0)
            {
                return false;
            }

            // Create the request packet
            //
            int nI_Length = InputData.Length / nNumOfData;

            // The input size uses the per-set length nI_Length, while the output size uses the
            // caller's nOutLength. Both are multiplied out by nNumOfData inside the sizing
            // helpers.
            int nIn_size    = JMarshal.SIZEOFECamProfilesParamsIn(nI_Length, nNumOfData);
            int nOut_size   = JMarshal.SIZEOFECamProfilesParamsOut(nOutLength, nNumOfData);

            // Both buffers are allocated up front, and each later exit frees both.
            IntPtr unmanagedInPtr = JMarshal.AllocHGlobal(nIn_size);
            IntPtr unmanagedOutPtr = JMarshal.AllocHGlobal(nOut_size);

            // The packer receives the whole InputData and nNumOfData rather than nI_Length,
            // together with the slave name, output length and master feedrate.
            JMarshal.In_OCK_NcGetECamProfilesParamsToPtr(
                                            nSlaveName, nOutLength, MasterFeedrate,
                                            InputData, nNumOfData,
                                            unmanagedInPtr);

            // The same nIn_size and nOut_size that sized the allocations are the sizes given to
            // the kernel.
            int hr = OcApi.KrnlAPI(OCK_CODE.NcGetECamProfiles,
                                            unmanagedInPtr, nIn_size,
                                            unmanagedOutPtr, nOut_size);

            // A failed call frees both buffers and returns false, leaving ErrInfo and OutputData
            // as the caller passed them.
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(unmanagedInPtr);
                JMarshal.FreeHGlobal(unmanagedOutPtr);
                return false;
            }

            // Decodes the reply into ErrInfo and OutputData through ref, then its status is
            // checked the same way as a call status.
            hr = JMarshal.PtrToOut_OCK_NcGetECamProfilesParams(
                                            unmanagedOutPtr, nOutLength, nNumOfData,
                                            ref ErrInfo, ref OutputData);
            // A decoding failure also frees both buffers and returns false.
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(unmanagedInPtr);
                JMarshal.FreeHGlobal(unmanagedOutPtr);
                return false;
            }

            // Freed only after decoding, because the decoder reads from unmanaged memory.
            JMarshal.FreeHGlobal(unmanagedInPtr);
            JMarshal.FreeHGlobal(unmanagedOutPtr);

            // true means both the call and the decoding succeeded.
            return true;
        }	// NcGetECamProfilesParam

        //
        // NcGetSRISupportFuncNum
        //
        public static int NcGetSRISupportFuncNum()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            // The seven ...SupportFuncNum getters that follow differ only in opcode. They share
            // the Out_OCK_NcGetSupportFuncNum reply and return its nNumOf_Support, or 0 on either
            // failure.
            Out_OCK_NcGetSupportFuncNum OutParams = new Out_OCK_NcGetSupportFuncNum();

            // Make API call
            //
            Int32 hr;
            // This one uses the NcGetSRISupportFuncNum opcode.
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetSRISupportFuncNum,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(OutParams.hr))
            {
                return 0;
            }

            // Return values
            return OutParams.nNumOf_Support;
        }	// NcGetSRISupportFuncNum

        //
        // NcGetDACSupportFuncNum
        //
        public static int NcGetDACSupportFuncNum()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            Out_OCK_NcGetSupportFuncNum OutParams = new Out_OCK_NcGetSupportFuncNum();

            // Make API call
            //
            Int32 hr;
            // Same reply struct as above, with the DAC opcode.
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetDACSupportFuncNum,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(OutParams.hr))
            {
                // 0 here cannot be told apart from a kernel that reports no supported functions.
                return 0;
            }

            // Return values
            return OutParams.nNumOf_Support;
        }	// NcGetDACSupportFuncNum

        //
        // NcGetENCSupportFuncNum
        //
        public static int NcGetENCSupportFuncNum()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            Out_OCK_NcGetSupportFuncNum OutParams = new Out_OCK_NcGetSupportFuncNum();

            // Make API call
            //
            Int32 hr;
            // ENC opcode; the rest of the body matches the SRI version.
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetENCSupportFuncNum,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(OutParams.hr))
            {
                return 0;
            }

            // Return values
            return OutParams.nNumOf_Support;
        }	// NcGetENCSupportFuncNum

        //
        // NcGetDDASupportFuncNum
        //
        public static int NcGetDDASupportFuncNum()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            Out_OCK_NcGetSupportFuncNum OutParams = new Out_OCK_NcGetSupportFuncNum();

            // Make API call
            //
            Int32 hr;
            // DDA opcode; same failure value of 0.
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetDDASupportFuncNum,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(OutParams.hr))
            {
                return 0;
            }

            // Return values
            return OutParams.nNumOf_Support;
        }	// NcGetDDASupportFuncNum

        //
        // NcGetHARDKEYSupportFuncNum
        //
        public static int NcGetHARDKEYSupportFuncNum()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            Out_OCK_NcGetSupportFuncNum OutParams = new Out_OCK_NcGetSupportFuncNum();

            // Make API call
            //
            Int32 hr;
            // HARDKEY opcode, read into the shared reply struct.
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetHARDKEYSupportFuncNum,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(OutParams.hr))
            {
                return 0;
            }

            // Return values
            return OutParams.nNumOf_Support;
        }	// NcGetHARDKEYSupportFuncNum

        //
        // NcGetLIOSupportFuncNum
        //
        public static int NcGetLIOSupportFuncNum()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            Out_OCK_NcGetSupportFuncNum OutParams = new Out_OCK_NcGetSupportFuncNum();

            // Make API call
            //
            Int32 hr;
            // LIO opcode; its result comes from the same nNumOf_Support field.
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetLIOSupportFuncNum,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(OutParams.hr))
            {
                return 0;
            }

            // Return values
            return OutParams.nNumOf_Support;
        }	// NcGetLIOSupportFuncNum

        //
        // NcGetRIOSupportFuncNum
        //
        public static int NcGetRIOSupportFuncNum()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            Out_OCK_NcGetSupportFuncNum OutParams = new Out_OCK_NcGetSupportFuncNum();

            // Make API call
            //
            Int32 hr;
            // RIO opcode, handled identically.
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetRIOSupportFuncNum,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(OutParams.hr))
            {
                return 0;
            }

            // Return values
            return OutParams.nNumOf_Support;
        }	// NcGetRIOSupportFuncNum

        //
        // NcGetIOENCSupportFuncNum
        //
        public static int NcGetIOENCSupportFuncNum()
        {
            // Create the request packet
            //
            Int32 InParams = 0;  // not use
            Out_OCK_NcGetSupportFuncNum OutParams = new Out_OCK_NcGetSupportFuncNum();

            // Make API call
            //
            Int32 hr;
            // IOENC opcode, the last of the seven.
            hr = OcApi.KrnlAPI(
                OCK_CODE.NcGetIOENCSupportFuncNum,
                ref InParams, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(OutParams.hr))
            {
                return 0;
            }

            // Return values
            return OutParams.nNumOf_Support;
        }	// NcGetIOENCSupportFuncNum


        //
        // NcClearAccCycleTime
        //
        public static bool NcClearAccCycleTime()
        {
            // Make API call
            //
            return MultiTCPNcClearAccCycleTime(IntPtr.Zero);

        }	// NcClearAccCycleTime


        //
        // NcRecordModeStart
        //
        public static bool NcRecordModeStart()
        {
            // Make API call
            //
            return MultiTCPNcRecordModeStart(IntPtr.Zero);
        }	// NcRecordModeStart

        //
        // NcIsRecordModeEnabled
        //
        public static bool NcIsRecordModeEnabled()
        {
            // Make API call
            //
            return MultiTCPNcIsRecordModeEnabled(IntPtr.Zero);
        }	// NcIsRecordModeEnabled

        //
        // NcPutMakerConfigInfo
        //
        public static bool NcPutMakerConfigInfo(TMakerConfigInfo tTMakerConfigInfo)
        {
            // Make API call
            return MultiTCPNcPutMakerConfigInfo(IntPtr.Zero, tTMakerConfigInfo);

        }	// NcPutMakerConfigInfo

        //
        // NcGetMakerConfigInfo
        //
        public static bool NcGetMakerConfigInfo(ref TMakerConfigInfo tTMakerConfigInfo)
        {
            // Make API call
            return MultiTCPNcGetMakerConfigInfo(IntPtr.Zero, ref tTMakerConfigInfo);

        }	// NcGetMakerConfigInfo


        //
        // NcPutWorkRecordFlag
        //
        public static bool NcPutWorkRecordFlag(bool bFlag)
        {
           
            // Make API call
            return MultiTCPNcPutWorkRecordFlag(IntPtr.Zero, bFlag);

        }	// NcPutWorkRecordFlag

        //
        // NcGetWorkRecordFlag
        //
        public static bool NcGetWorkRecordFlag()
        {
          
            // Make API call
            return MultiTCPNcGetWorkRecordFlag(IntPtr.Zero);

        }	// NcGetWorkRecordFlag


        //
        // Auto Tuning related
        //
        public static double GetPitchCompSpace(int nAxisID)
        {
            // The axis-state getters below read one AxisState item for nAxisID through
            // MultiTCPAxisStateGetValue and convert it with the Convert class to the return type.
            return (Convert.ToDouble(MultiTCPAxisStateGetValue(IntPtr.Zero, nAxisID, (int)AxisState.AX_VAR_PCOMP_SPACE)));
        }	// GetPitchCompSpace

        //
        // GetPitchCompHomeIndex
        //
        public static Int64 GetPitchCompHomeIndex(int nAxisID)
        {
            // Convert.ToInt32 bounds the result to the Int32 range even though the method returns
            // Int64, because the int is then widened.
            return (Convert.ToInt32(MultiTCPAxisStateGetValue(IntPtr.Zero, nAxisID, (int)AxisState.AX_VAR_PCOMP_HOMEIDX)));
        }   // GetPitchCompHomeIndex

        //
        // GetSearchOriginStatus
        //
        public static int GetSearchOriginStatus(int nAxisID)
        {
            // Reads the AX_VAR_HOME_STATUS item as an int.
            return (Convert.ToInt32(MultiTCPAxisStateGetValue(IntPtr.Zero, nAxisID, (int)AxisState.AX_VAR_HOME_STATUS)));
        }	// GetSearchOriginStatus

        //
        // GetFricCompMethod
        //
        public static int GetFricCompMethod(int nAxisID)
        {
            // Reads the friction-compensation method item as an int.
            return (Convert.ToInt32(MultiTCPAxisStateGetValue(IntPtr.Zero, nAxisID, (int)AxisState.AX_VAR_FricComp_Method)));
        }	// GetFricCompMethod

        //
        // IsDrvSupportTFF
        //
        public static int IsDrvSupportTFF(int nAxisID)
        {
            // Returns an int rather than bool, holding the converted value of the
            // AX_VAR_IsDrvSupportTFF item.
            return (Convert.ToInt32(MultiTCPAxisStateGetValue(IntPtr.Zero, nAxisID, (int)AxisState.AX_VAR_IsDrvSupportTFF)));
        }	// IsDrvSupportTFF

        //
        // TFFGlitchCompLStatus
        //
        public static bool TFFGlitchCompLStatus(int nAxisID)
        {
            // Convert.ToBoolean turns the raw value into bool; for numeric inputs any nonzero
            // value becomes true.
            return (Convert.ToBoolean(MultiTCPAxisStateGetValue(IntPtr.Zero, nAxisID, (int)AxisState.AX_VAR_TFFGlitchCompLStatus)));
        }   // TFFGlitchCompLStatus

        //
        // GetMotorInerita
        //
        public static double GetMotorInerita(int nAxisID)
        {
            // Reads the AX_VAR_MotorInerita item as a double.
            return (Convert.ToDouble(MultiTCPAxisStateGetValue(IntPtr.Zero, nAxisID, (int)AxisState.AX_VAR_MotorInerita)));
        }   // GetMotorInerita

        //
        // GetRatedTorque
        //
        public static double GetRatedTorque(int nAxisID)
        {
            // Reads the rated-torque item as a double.
            return (Convert.ToDouble(MultiTCPAxisStateGetValue(IntPtr.Zero, nAxisID, (int)AxisState.AX_VAR_RatedTorque)));
        }   // GetRatedTorque

        //
        // GetStaticFricPos
        //
        public static double GetStaticFricPos(int nAxisID)
        {
            // Positive-direction static friction item, as a double.
            return (Convert.ToDouble(MultiTCPAxisStateGetValue(IntPtr.Zero, nAxisID, (int)AxisState.AX_VAR_FricCoeff_StaticFricPos)));
        }   // GetStaticFricPos

        //
        // GetStaticFricNeg
        //
        public static double GetStaticFricNeg(int nAxisID)
        {
            // Negative-direction counterpart of GetStaticFricPos.
            return (Convert.ToDouble(MultiTCPAxisStateGetValue(IntPtr.Zero, nAxisID, (int)AxisState.AX_VAR_FricCoeff_StaticFricNeg)));
        }	// GetStaticFricNeg

        //
        // ServoReadData
        //
        public static int ServoReadData(int node_id, int index, int sub_index, ref int value)
        {
            // Create the request packet
            //
            In_OCK_ServoReadDataParams InParams = new In_OCK_ServoReadDataParams();
            // Reads one servo value, addressed by node, index and sub-index. The value comes back
            // through ref, and the reply's status is returned.
            Out_OCK_ServoReadDataParams OutParams = new Out_OCK_ServoReadDataParams();

            // node_id is stored in the request's nAxisId field.
            InParams.nAxisId    = node_id;
            InParams.nIndex     = index;
            InParams.nSubIndex  = sub_index;

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.ServoReadData,
                ref InParams, Marshal.SizeOf(InParams),
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                // On failure value is forced to 0 and 0 is returned, so a caller that reads value
                // without checking the result gets 0.
                value = 0;
                return 0;
            }

            if (FAILED(OutParams.hr))
            {
                // The kernel-status failure path resets value to 0 the same way.
                value = 0;
                return 0;
            }

            // Return values
            value = OutParams.nValue;
            // On success, value receives the reply's nValue and the reply's nStatus becomes the
            // result.
            return OutParams.nStatus;
        }	// ServoReadData

        //
        // ServoWriteData
        //
        public static int ServoWriteData(int node_id, int index, int sub_index, int value)
        {
            // Create the request packet
            //
            In_OCK_ServoWriteDataParams InParams = new In_OCK_ServoWriteDataParams();
            // Writes one servo value, addressed the same way as ServoReadData, and returns the
            // reply's status.
            Out_OCK_ServoWriteDataParams OutParams = new Out_OCK_ServoWriteDataParams();

            // As in ServoReadData, node_id travels in nAxisId.
            InParams.nAxisId    = node_id;
            InParams.nIndex     = index;
            InParams.nSubIndex  = sub_index;
            // value is the only field this request has that the read request lacks.
            InParams.nValue     = value;

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.ServoWriteData,
                ref InParams, Marshal.SizeOf(InParams),
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                // Both failure paths return 0 instead of a status from the reply.
                return 0;
            }

            if (FAILED(OutParams.hr))
            {
                return 0;
            }

            // Return values
            return OutParams.nStatus;
        }	// ServoWriteData



        //
        // SSV_GetDeviceInfo
        //
        public static string SSV_GetDeviceInfo(int nAxisId, int nFunctionCode)
        {
            // Create the request packet
            //
            In_OCK_SSV_GetDeviceInfoParams InParams = new In_OCK_SSV_GetDeviceInfoParams();
            // Requests a device-information string for one axis and function code. An empty string
            // is returned on either failure.
            Out_OCK_SSV_GetDeviceInfoParams OutParams = new Out_OCK_SSV_GetDeviceInfoParams();

            InParams.nAxisId        = nAxisId;
            // nFunctionCode is sent with the axis ID to pick which information is wanted.
            InParams.nFunctionCode  = nFunctionCode;

            // Make API call
            //
            Int32 hr;
            hr = OcApi.KrnlAPI(
                OCK_CODE.SSV_GetDeviceInfo,
                ref InParams, Marshal.SizeOf(InParams),
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            if (FAILED(hr))
            {
                // "" on a failed call; the reply's szDeviceInfo is not read.
                return "";
            }

            if (FAILED(OutParams.hr))
            {
                // A kernel-reported failure also yields "", so callers cannot tell the two
                // failures apart from the string.
                return "";
            }

            // Return values
            return OutParams.szDeviceInfo;
        }	// SSV_GetDeviceInfo



        //
        // SSV_IsCncAxisReady
        //
        public static bool SSV_isCncAxisReady()
        {
            // Create the request packet
            //
            Out_OCK_SerialServoIsConnect OutParams = new Out_OCK_SerialServoIsConnect();

            // Make API call
            //
            Int32 hr = OcApi.KrnlAPI(
                OCK_CODE.SSV_isCncAxisReady,
                IntPtr.Zero, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            // No request struct exists here: IntPtr.Zero with size 0 is passed as the input, and
            // only the reply is filled.
            if (FAILED(hr))
            {
                return false;
            }

            if (FAILED(OutParams.hr))
            {
                // Any failure gives false, the same answer as a reply saying the axis is not
                // ready.
                return false;
            }

            // Return values
            return Convert.ToBoolean(OutParams.isConnect);
        }	// SSV_IsCncAxisReady


        //
        // GetProtocolType
        //
        public static Int32 GetProtocolType()
        {
            // Create the request packet
            //
            Out_OCK_GetProtocolType OutParams = new Out_OCK_GetProtocolType();

            // Make API call
            //
            Int32 hr = OcApi.KrnlAPI(
                OCK_CODE.GetProtocolType,
                IntPtr.Zero, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            // Uses the same no-input form as SSV_isCncAxisReady. It returns nProtocolType from the
            // reply, or 0 on either failure.
            if (FAILED(hr))
            {
                return 0;
            }

            if (FAILED(OutParams.hr))
            {
                // A kernel-side failure returns 0 rather than the reply's protocol value.
                return 0;
            }

            // Return values
            return OutParams.nProtocolType;
        }	// GetProtocolType


        //
        // AxisParam_GetTypeOfChArray
        //
        public static Int32[] AxisParam_GetTypeOfChArray()
        {
            // Create the request packet
            //
            Out_OCK_AxisParamGetTypeOfChArray OutParams = new Out_OCK_AxisParamGetTypeOfChArray();

            // Make API call
            //
            Int32 hr = OcApi.KrnlAPI(
                OCK_CODE.AxisParamGetTypeOfChArray,
                IntPtr.Zero, 0,
                ref OutParams, Marshal.SizeOf(OutParams)
            );
            // Returns the reply's nChTypeArray directly, or null on either failure, so callers
            // must check for null before indexing.
            if (FAILED(hr))
            {
                return null;
            }

            if (FAILED(OutParams.hr))
            {
                // null from a kernel-reported failure looks the same as null from a failed call.
                return null;
            }

            // Return values
            return OutParams.nChTypeArray;
        }	// AxisParam_GetTypeOfChArray



        //
        // SerialParam_GetCapacity
        //
        public static int SerialParam_GetCapacity(
                                        Calleno.OpenCNC.SerialServoEnum.AxisType axisType,
                                        int nDeviceID)
        {
            // The SerialParam_ methods below forward axisType, nDeviceID and any parameter
            // arguments unchanged, with IntPtr.Zero first.
            return MultiTCPSerialParam_GetCapacity(IntPtr.Zero, axisType, nDeviceID);
        }	// SerialParam_GetCapacity

        //
        // SerialParam_GetValue
        //
        public static int SerialParam_GetValue(
                                        Calleno.OpenCNC.SerialServoEnum.AxisType axisType,
                                        int nDeviceID, int nParamNo, ref int nValue)
        {
            // nValue goes by ref, so the forwarded call's write to it reaches this method's
            // caller.
            return MultiTCPSerialParam_GetValue(IntPtr.Zero, axisType, nDeviceID, nParamNo, ref nValue);
        }	// SerialParam_GetValue

        //
        // SerialParam_PutValue
        //
        public static int SerialParam_PutValue(
                                        Calleno.OpenCNC.SerialServoEnum.AxisType axisType,
                                        int nDeviceID, int nParamNo, int nValue)
        {
            // Sends nValue for parameter nParamNo and returns the forwarded int unchanged.
            return MultiTCPSerialParam_PutValue(IntPtr.Zero, axisType, nDeviceID, nParamNo, nValue);
        }	// SerialParam_PutValue

        //
        // SerialParam_RestoreValue
        //
        public static int SerialParam_RestoreValue(
                                        Calleno.OpenCNC.SerialServoEnum.AxisType axisType,
                                        int nDeviceID, int nParamNo, int nValue)
        {
            // Same argument list as SerialParam_PutValue, forwarded to the restore counterpart.
            return MultiTCPSerialParam_RestoreValue(IntPtr.Zero, axisType, nDeviceID, nParamNo, nValue);
        }	// SerialParam_RestoreValue

        //
        // SerialParam_GetStatus
        //
        public static int SerialParam_GetStatus(
                                        Calleno.OpenCNC.SerialServoEnum.AxisType axisType,
                                        int nDeviceID, int nParamNo)
        {
            // Returns the int status of one parameter, nParamNo, on the chosen device.
            return MultiTCPSerialParam_GetStatus(IntPtr.Zero, axisType, nDeviceID, nParamNo);
        }	// SerialParam_GetStatus
            
        //
        // SerialParam_IsReady
        //
        public static bool SerialParam_IsReady(Calleno.OpenCNC.SerialServoEnum.AxisType axisType)
        {
            // Takes only axisType, with no device number.
            return MultiTCPSerialParam_IsReady(IntPtr.Zero, axisType);
        }	// SerialParam_IsReady

        //
        // SerialParam_Reset
        //
        public static void SerialParam_Reset(
                                        Calleno.OpenCNC.SerialServoEnum.AxisType axisType,
                                        int nDeviceID)
        {
            // Returns nothing, so this call itself gives the caller no result.
            MultiTCPSerialParam_Reset(IntPtr.Zero, axisType, nDeviceID);
        }	// SerialParam_Reset

        //
        // SerialParam_GetResetStatus
        //
        public static Calleno.OpenCNC.SerialServoEnum.EParamResetStatus
                                        SerialParam_GetResetStatus(
                                        Calleno.OpenCNC.SerialServoEnum.AxisType axisType,
                                        int nDeviceID)
        {
            // Returns the EParamResetStatus value produced by the forwarded call.
            return MultiTCPSerialParam_GetResetStatus(IntPtr.Zero, axisType, nDeviceID);
        }	// SerialParam_GetResetStatus

        //
        // SerialParam_ReloadValue
        //
        public static int SerialParam_ReloadValue(Calleno.OpenCNC.SerialServoEnum.AxisType axisType,
                                        int nDeviceID, int nParamNo)
        {
            // Reloads one parameter, nParamNo, and returns the forwarded int.
            return MultiTCPSerialParam_ReloadValue(IntPtr.Zero, axisType, nDeviceID, nParamNo);
        }	// SerialParam_ReloadValue

        //
        // SerialParam_IsSupportParamReset
        //
        public static bool SerialParam_IsSupportParamReset(
                                        Calleno.OpenCNC.SerialServoEnum.AxisType axisType, int nDeviceID)
        {
            // Forwards the bool result for the given axis type and device.
            return MultiTCPSerialParam_IsSupportParamReset(IntPtr.Zero, axisType, nDeviceID);
        }	// SerialParam_IsSupportParamReset

        //
        // SerialParam_IsAbsEncoder
        //
        public static bool SerialParam_IsAbsEncoder(
                                        Calleno.OpenCNC.SerialServoEnum.AxisType axisType, int nDeviceID)
        {
            // Forwards the bool result of MultiTCPSerialParam_IsAbsEncoder.
            return MultiTCPSerialParam_IsAbsEncoder(IntPtr.Zero, axisType, nDeviceID);
        }	// SerialParam_IsAbsEncoder

        //
        // SerialParam_Dump
        //
        public static int SerialParam_Dump(Calleno.OpenCNC.SerialServoEnum.AxisType axisType,
                int nDeviceID, int nLength, ref List<TSerialParamSpec> tSerialParamSpe, ref int nHexFormat)
        {
            // tSerialParamSpe and nHexFormat go by ref, so a list or format value the forwarded
            // call assigns replaces the caller's.
            return MultiTCPSerialParam_Dump(IntPtr.Zero, axisType, nDeviceID, nLength, ref tSerialParamSpe, ref nHexFormat);
        }	// SerialParam_Dump

        //
        // SerialParam_MemorySave
        //
        public static bool SerialParam_MemorySave(
                                        Calleno.OpenCNC.SerialServoEnum.AxisType axisType,
                                        int nDeviceID)
        {
            // Returns the bool from the forwarded memory-save call.
            return MultiTCPSerialParam_MemorySave(IntPtr.Zero, axisType, nDeviceID);
        }	// SerialParam_MemorySave

        //
        // SerialParam_SaveResult
        //
        public static Calleno.OpenCNC.SerialServoEnum.EParamSaveStatus
                                        SerialParam_SaveResult(
                                        Calleno.OpenCNC.SerialServoEnum.AxisType axisType,
                                        int nDeviceID)
        {
            // Returns the forwarded EParamSaveStatus value as is.
            return MultiTCPSerialParam_SaveResult(IntPtr.Zero, axisType, nDeviceID);
        }	// SerialParam_SaveResult

        //
        // SerialParam_RestoreStart
        //
        public static void SerialParam_RestoreStart()
        {
            // Takes no arguments beyond IntPtr.Zero and returns nothing.
            MultiTCPSerialParam_RestoreStart(IntPtr.Zero);
        }	// SerialParam_RestoreStart

        //
        // SerialParam_RestoreEnd
        //
        public static void SerialParam_RestoreEnd()
        {
            // Void like SerialParam_RestoreStart; no outcome reaches the caller.
            MultiTCPSerialParam_RestoreEnd(IntPtr.Zero);
        }	// SerialParam_RestoreEnd

        //
        // SerialParam_IsNeedSave
        //
        public static bool SerialParam_IsNeedSave(
                                        Calleno.OpenCNC.SerialServoEnum.AxisType axisType,
                                        int nDeviceID)
        {
            // Forwards axisType and nDeviceID and returns the bool result.
            return MultiTCPSerialParam_IsNeedSave(IntPtr.Zero, axisType, nDeviceID);
        }	// SerialParam_IsNeedSave
    }
}
