/*
 * Wraps the CNC kernel's request/response API in typed C# calls. Each method fills an input struct
 * (or sends an int placeholder with size 0), calls OcApi.KrnlAPI on the local engine or
 * OcApi.MultiTCPKrnlAPI over a link handle with an OCK_CODE, then checks two results: the call's
 * own return and the hr field the engine writes into the output struct. Failures are turned into a
 * fixed fallback value (false, 0, -1, "" or null) rather than thrown. The dump and version methods
 * use an unmanaged buffer from JMarshal instead of an output struct, convert it to a managed
 * array, and free the buffer on every exit taken after allocation.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security.Permissions;

namespace Calleno.OpenCNC
{
	// grinder
	internal partial class CKrnlAPI
	{
        //Gets the calculated grinder result.
        public static bool Grinder_GetGrinderResult(ref int nReady, ref int nSpeed, ref double Magnitude, ref double Theta, ref double AlphaAngle, ref double BetaAngle, ref double GammaAngle)
        {
            // Local call with no link handle; nArg with an input size of 0 sends no input payload,
            // so only the output struct is exchanged.
            Out_OCK_Grinder_GetGrinderResult oCK_Grinder_GetGrinderResult = new Out_OCK_Grinder_GetGrinderResult();
            int nArg = 0;
            int hr = OcApi.KrnlAPI(OCK_CODE.Grinder_GetGrinderResult, ref nArg, 0, ref oCK_Grinder_GetGrinderResult, Marshal.SizeOf(oCK_Grinder_GetGrinderResult));
            // Both the transport result and the engine's own hr must pass; on either failure the
            // method returns false before touching any ref argument, so callers keep the values
            // they passed in.
            if (FAILED(hr) || FAILED(oCK_Grinder_GetGrinderResult.hr)) return false;

            // The seven outputs are copied field by field only after both checks succeed, so a
            // true return means all seven were refreshed together.
            nReady 		= oCK_Grinder_GetGrinderResult.nReady;
            nSpeed 		= oCK_Grinder_GetGrinderResult.SpdSpeed;
            Magnitude 	= oCK_Grinder_GetGrinderResult.Magnitude;
            Theta 		= oCK_Grinder_GetGrinderResult.Theta;
            AlphaAngle 	= oCK_Grinder_GetGrinderResult.AlphaAngle;
			BetaAngle 	= oCK_Grinder_GetGrinderResult.BetaAngle;
			// The struct field is GamaAngle; it feeds the GammaAngle argument.
			GammaAngle 	= oCK_Grinder_GetGrinderResult.GamaAngle;

            return true;
        }
	}

	// openocapi
	internal partial class CKrnlAPI
	{
        // Information and configuration functions
        public static string MultiTCPHW_GetPlatformName(IntPtr lpLinkHandle, int nLength)
        {
            In_OCK_HW_GetPlatformNameParams iArgs = new In_OCK_HW_GetPlatformNameParams();
            Out_OCK_HW_GetPlatformNameParams oArgs = new Out_OCK_HW_GetPlatformNameParams();
            // nLength goes to the engine inside the input struct as the length the caller allows
            // for the name; the string itself comes back in oArgs.lpBuffer.
            iArgs.nLength = nLength;

            int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.HW_GetPlatformName,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            // Both failure paths return an empty string, so a caller cannot tell a failed call
            // from an empty platform name.
            if (FAILED(hr)) return "";
            if (FAILED(oArgs.hr)) return "";

            return oArgs.lpBuffer;
        }
        // Multi-TCP server function set
        //Get current value of STATUS system time-measuring parameter.
        public static int MultiTCPUT_getStatus(IntPtr lpLinkHandle)
        {
            // This getter and the other parameterless getters below send an int with size 0, so
            // the engine receives no input data.
            int iArgs = 0;
            Out_OCK_UT_getStatusParams oArgs = new Out_OCK_UT_getStatusParams();

            int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.UT_getStatus,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));
            // 0 is returned on failure, which is indistinguishable from a real counter value of 0.
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            return oArgs.nValue;
        }
        //Get current value of TIME_START system time-measuring parameter.
        public static int MultiTCPUT_getTimeStart(IntPtr lpLinkHandle)
        {
            int iArgs = 0;
            Out_OCK_UT_getTimeStartParams oArgs = new Out_OCK_UT_getTimeStartParams();
            int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.UT_getTimeStart,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));
            // Same two-step check as the STATUS getter; 0 means either failure or a real zero.
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            return oArgs.nValue;
        }
        //Get current value of TIME_SET system time-measuring parameter.
        public static int MultiTCPUT_getTimeSet(IntPtr lpLinkHandle)
        {
            int iArgs = 0;
            Out_OCK_UT_getTimeSetParams oArgs = new Out_OCK_UT_getTimeSetParams();

            int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.UT_getTimeSet,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));
            // A zero result can be a real TIME_SET value or a failed call.
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            return oArgs.nValue;
        }
        //Get current value of TIME_REMAIN system time-measuring parameter.
        public static int MultiTCPUT_getTimeRemain(IntPtr lpLinkHandle)
        {
            int iArgs = 0;
            Out_OCK_UT_getTimeRemainParams oArgs = new Out_OCK_UT_getTimeRemainParams();
            int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.UT_getTimeRemain,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));
            // A zero result can be a real TIME_REMAIN value or a failed call.
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            return oArgs.nValue;
        }
        //Notify the CNC system that the OPTION_FEATURE_UNICOM option was activated.
        // It is used to switch from single channel WiFi mode, to multiple channel WiFi mode.
        // Both mode allow reading CNC information by using OpenCNC_API.
        //Return Value:
        //-1: the API failed to connect to the server.
        // 0: the device ID was rejected by the CNC because the device ID has not been 
        //    recorded, or has been used.
        // 1: the given device-ID was accpected, and the CNC was notified of the new channel 
        //    and would try to connect the specified channel (port).
        internal static int MultiTCPUT_RequestUTChannel(IntPtr lpLinkHandle, string szToken, out string szCncData)
        {
            // The out parameter is assigned before anything else so it holds "" on every failure
            // path and is only replaced after both checks pass.
            szCncData = "";
            In_OCK_UT_RequestUTChannel iArgs = new In_OCK_UT_RequestUTChannel();
            Out_OCK_UT_RequestUTChannel oArgs = new Out_OCK_UT_RequestUTChannel();
            // The token is the only input; it travels in the marshalled input struct.
            iArgs.szToken = szToken;

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.UT_RequestUTChannel,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            // Both a transport failure and an engine-reported hr failure map to -1, so -1 covers
            // more than a failed connection.
            if (FAILED(hr)) return -1;
            if (FAILED(oArgs.hr)) return -1;

            szCncData = oArgs.szCNCData;
            // On success nStatus is passed through as given, so 0 and 1 carry the meanings in the
            // comment above, and szCncData is filled only on this path.
            return oArgs.nStatus;
        }
        //Get CNC channel re-connect progress status。
        //Return Value:
        //-1: API failed
        // 0: Query phrase has not started.
        // 1: Still in querying phrase, the CNC didn't receive any device ID update message 
        //	because the device ID was registed by the other device.
        // 2: The CNC accept new device ID, and try to connect on the channel (port) which was 
        //	given by the API function MultiTCPUT_RequestUTChannel().
        // 3: The services on CNC required for Unicom OP are ready, and the CNC was trying to 
        //	connect to the device ID which was updated.
        //	You should start sending OpenCNC_API command to the specified device ID.
        // 4: All render for querying phrase was finished. This value could be used to detect 
        //	whether devices was registered successfully, or not. 
        //	It means the successful service migration.
        internal static int MultiTCPUT_GetUTChannelState(IntPtr lpLinkHandle, string szDeviceID)
        {
            In_OCK_UT_GetUTChannelState iArgs = new In_OCK_UT_GetUTChannelState();
            Out_OCK_UT_GetUTChannelState oArgs = new Out_OCK_UT_GetUTChannelState();
            // The device ID is sent so the engine reports progress for that ID; callers poll this
            // after MultiTCPUT_RequestUTChannel.
            iArgs.szDeviceID = szDeviceID;

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.UT_GetUTChannelState,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            // Either failure returns -1; any value the engine puts in nStatus, including ones
            // outside 0 to 4, is returned unchanged.
            if (FAILED(hr)) return -1;
            if (FAILED(oArgs.hr)) return -1;

            return oArgs.nStatus;
        }
        //Notify the CNC system to start calculation of cumulative utilization time.
        public static int MultiTCPUT_SetCncUseTime(IntPtr lpLinkHandle, string szPassWord)
        {
            In_OCK_UT_SetCncUseTime iAtgs = new In_OCK_UT_SetCncUseTime();
            Out_OCK_UT_SetCncUseTime oArgs = new Out_OCK_UT_SetCncUseTime();
            // The password is placed in the input struct; the engine's verdict comes back in
            // nResult.
            iAtgs.szPassWord = szPassWord;

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.UT_SetCncUsetime,
                ref iAtgs, Marshal.SizeOf(iAtgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            // -1 marks a failed call; nResult is returned as given, so its own values must not
            // collide with -1 for callers to tell them apart.
            if (FAILED(hr)) return -1;
            if (FAILED(oArgs.hr)) return -1;
            return oArgs.nResult;
        }


        // Get a random string from engine for password composing
        public static string MultiTCPUT_getPassSeed(IntPtr lpLinkHandle, int nCapacity)
        {
            In_OCK_UT_getPassSeedParams iArgs = new In_OCK_UT_getPassSeedParams();
            Out_OCK_UT_getPassSeedParams oArgs = new Out_OCK_UT_getPassSeedParams();
            // nCapacity is sent as nLength, the length the engine may fill; the seed string is
            // returned from oArgs.lpPassSeed.
            iArgs.nLength = nCapacity;

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.UT_getPassSeed,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            // An empty string means failure or an empty seed; callers composing a password should
            // treat "" as unusable.
            if (FAILED(hr)) return "";
            if (FAILED(oArgs.hr)) return "";
            return oArgs.lpPassSeed;
        }

        //Software Option
        // Obtain the CNC model
        public static string MultiTCPSWOP_getModel(IntPtr lpLinkHandle, int nLength, bool bLocal)
        {
            int hr;
            In_OCK_SWOP_getModelParams iArgs = new In_OCK_SWOP_getModelParams();
            Out_OCK_SWOP_getModelParams oArgs = new Out_OCK_SWOP_getModelParams();
            iArgs.nLength = nLength;

            // bLocal picks the local KrnlAPI call, which takes no link handle, so lpLinkHandle is
            // ignored in that branch.
            if (bLocal)
            {
                hr = OcApi.KrnlAPI(OCK_CODE.SWOP_getModel,
                    ref iArgs, Marshal.SizeOf(iArgs),
                    ref oArgs, Marshal.SizeOf(oArgs));
            }
            else
            {
                hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SWOP_getModel,
                    ref iArgs, Marshal.SizeOf(iArgs),
                    ref oArgs, Marshal.SizeOf(oArgs));
            }
            // Both branches share the same checks, so local and remote calls fail the same way
            // with an empty string.
            if (FAILED(hr)) return "";
            if (FAILED(oArgs.hr)) return "";
            return oArgs.lpModel;
        }
        // Obtain the number of option switches.
        public static int MultiTCPSWOP_getNumOfOption(IntPtr lpLinkHandle)
        {
            int iArgs = 0;
            Out_OCK_SWOP_getNumOfOptionParams oArgs = new Out_OCK_SWOP_getNumOfOptionParams();
            int hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SWOP_getNumOfOption,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));
            // 0 on failure, also a possible real option count.
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            return oArgs.nNumOfOption;
        }
        // Query whether the option is enabled.
        public static int MultiTCPSWOP_isOptionEnabled(IntPtr lpLinkHandle, int nOptionID)
        {
            // nOptionID selects which option switch the engine checks.
            In_OCK_SWOP_isOptionEnabledParams iArgs = new In_OCK_SWOP_isOptionEnabledParams();
            Out_OCK_SWOP_isOptionEnabledParams oArgs = new Out_OCK_SWOP_isOptionEnabledParams();
            iArgs.nOptionID = nOptionID;

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SWOP_isOptionEnabled,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            // bIsEnabled is returned as an int, not a bool; 0 means disabled or a failed call, and
            // any nonzero value is passed through.
            return oArgs.bIsEnabled;
        }
        // Obtain the available time of the option.
        public static int MultiTCPSWOP_getOptionTryLeftTime(IntPtr lpLinkHandle, int nOptionID)
        {
            In_OCK_SWOP_getOptionTryLeftTimeParams iArgs = new In_OCK_SWOP_getOptionTryLeftTimeParams();
            Out_OCK_SWOP_getOptionTryLeftTimeParams oArgs = new Out_OCK_SWOP_getOptionTryLeftTimeParams();
            // The option ID chooses whose remaining trial time is reported.
            iArgs.nOptionID = nOptionID;

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SWOP_getOptionTryLeftTime,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            // nLeftTime is returned unchanged; 0 can mean no time left or a failed call.
            return oArgs.nLeftTime;
        }

        //Get enabled axis number. Values are listed in OCAXES.
        public static int MultiTCPSWOP_getEnabledAxes(IntPtr lpLinkHandle)
        {
            int iArgs = 0;
            Out_OCK_SWOP_getEnabledAxesParams oArgs = new Out_OCK_SWOP_getEnabledAxesParams();
            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SWOP_getEnabledAxes,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));
            // Failure yields 0, the same as a mask with no enabled axes.
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            return oArgs.EnabledAxes;
        }

        //Get work piece number for OEM proprietary license binding.
        public static int MultiTCPSWOP_getWorkPieceNumber(IntPtr lpLinkHandle)
        {
            int iArgs = 0;
            Out_OCK_SWOP_getWorkPieceNumber oArgs = new Out_OCK_SWOP_getWorkPieceNumber();

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SWOP_getWorkPieceNumber,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));
            // 0 on failure; a real work piece number of 0 cannot be told apart.
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            return oArgs.nNumber;
        }

        // Get machine name.
        public static string MultiTCPSWOP_getMachine(IntPtr lpLinkHandle, int nLength, bool bLocal)
        {
            int hr;
            In_OCK_SWOP_getMachineParams iArgs = new In_OCK_SWOP_getMachineParams();
            Out_OCK_SWOP_getMachineParams oArgs = new Out_OCK_SWOP_getMachineParams();
            iArgs.nLength = nLength;

            // Same local/remote switch as MultiTCPSWOP_getModel; lpLinkHandle is unused when
            // bLocal is true.
            if (bLocal)
            {
                hr = OcApi.KrnlAPI(OCK_CODE.SWOP_getMachine,
                    ref iArgs, Marshal.SizeOf(iArgs),
                    ref oArgs, Marshal.SizeOf(oArgs));
            }
            else
            {
                hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SWOP_getMachine,
                    ref iArgs, Marshal.SizeOf(iArgs),
                    ref oArgs, Marshal.SizeOf(oArgs));
            }
            // An empty machine name signals failure from either branch.
            if (FAILED(hr)) return "";
            if (FAILED(oArgs.hr)) return "";
            return oArgs.lpMachine;
        }


        // Multi-TCP client function set
        // Version information
        //Get formatted version information
        public static TVersionInfo[] MultiTCPNcGetVersionInfo(IntPtr lpLinkHandle, int nCapacity)
        {
            TVersionInfo[] result;
            IntPtr lpVersionArray;
            int hr;
            // The buffer size comes from SizeOfOCK_CncVersion and does not depend on nCapacity;
            // nCapacity is only sent to the engine and used when converting.
            lpVersionArray = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_CncVersion());
            // A zero pointer from the allocator returns null before any engine call is made.
            if (lpVersionArray == System.IntPtr.Zero)
            {
                return null;
            }

            In_OCK_NcGetVersionInfo iArgs = new In_OCK_NcGetVersionInfo();
            iArgs.nLengthToRead = nCapacity;
            // This overload writes into the raw buffer instead of a ref struct, and the same size
            // used for allocation is passed as the output size.
            hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetVersionInfo,
                ref iArgs, Marshal.SizeOf(iArgs),
                lpVersionArray, JMarshal.SizeOfOCK_CncVersion());
            // Only the call result is checked here; no output struct hr is read, and the
            // conversion result below is checked separately.
            if (FAILED(hr))
            {
                // The buffer is freed on this early exit and the two below, so no path after
                // allocation leaks it.
                JMarshal.FreeHGlobal(lpVersionArray);
                return null;
            }
            result = null;
            // PtrToOCK_CncVersion fills result from the buffer for nCapacity entries; the buffer
            // must stay allocated until this returns.
            hr = JMarshal.PtrToOCK_CncVersion(lpVersionArray, ref result, nCapacity);
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(lpVersionArray);
                return null;
            }
            JMarshal.FreeHGlobal(lpVersionArray);
            return result;
        }

        // Get serial number
        public static string MultiTCPSWOP_getSerialNo(IntPtr lpLinkHandle, int nLength)
        {
            In_OCK_SWOP_getSerialNoParams iArgs = new In_OCK_SWOP_getSerialNoParams();
            Out_OCK_SWOP_getSerialNoParams oArgs = new Out_OCK_SWOP_getSerialNoParams();
            // nLength is the length the caller allows for the serial number string.
            iArgs.nLength = nLength;

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.SWOP_getSerialNo,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            // "" covers both a transport failure and an engine-reported failure.
            if (FAILED(hr)) return "";
            if (FAILED(oArgs.hr)) return "";
            return oArgs.lpSerialNo;
        }
        // OC_StateGetCapacity
        //Get the maximum state quantity. 
        public static int MultiTCPNcStateGetCapacity(IntPtr lpLinkHandle)
        {
            int iArgs = 0;
            Out_OCK_NcStateGetCapacityParams oArgs = new Out_OCK_NcStateGetCapacityParams();
            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcStateGetCapacity,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));
            // 0 on failure; callers sizing a dump from this get an empty range.
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            return oArgs.nValue;
        }
        // OC_StateDump
        // Dump the state values of CNC system.
        public static int[] MultiTCPNcStateDump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            int[] result;
            int hr;
            IntPtr lpArray;

            // The buffer size is computed by SizeOfOCK_IntArrayOut from nLengthToRead, and the
            // identical expression is passed as the output size so the engine and the buffer
            // agree.
            lpArray = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(2, nLengthToRead));
            if (lpArray == System.IntPtr.Zero)
            {
                return null;
            }
            In_OCK_NcStateDumpParams iArgs = new In_OCK_NcStateDumpParams();
            // nFirst and nLengthToRead choose the slice of state values to read; they go to the
            // engine unchanged, with no range check here.
            iArgs.nFirst = nFirst;
            iArgs.nLengthToRead = nLengthToRead;
            hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcStateDump,
                ref iArgs, Marshal.SizeOf(iArgs),
                lpArray, JMarshal.SizeOfOCK_IntArrayOut(2, nLengthToRead));
            // Only the call result is checked; conversion below returns its own hr.
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(lpArray);
                return null;
            }
            result = null;
            // PtrToOCK_IntArrayOut builds result from the buffer for nLengthToRead entries; result
            // starts null and is set by that call.
            hr = JMarshal.PtrToOCK_IntArrayOut(lpArray, ref result, nLengthToRead);
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(lpArray);
                return null;
            }
            // The buffer is freed on success too, after conversion has filled result.
            JMarshal.FreeHGlobal(lpArray);
            return result;
        }

        // NC program management
        // F51B
        //put the main program
        public static bool NcAssignMainProgram(IntPtr lpLinkHandle, string lpszProgramName, int nCoordID, int nStartSeqNo, int nStartLineNo)
        {
            // Names longer than SIZE_DEF.STR are refused before any call is made. The limit is
            // presumably the fixed string size in the marshalled input struct, so a longer name
            // would not fit.
            if (lpszProgramName.Length > SIZE_DEF.STR) return false;

            // A null program name would throw on the Length check above before these structs are
            // made.
            In_OCK_NcPutMainProgram iArgs = new In_OCK_NcPutMainProgram();
            Out_OCK_NcPutMainProgram oArgs = new Out_OCK_NcPutMainProgram();

            // Coordinate ID, start sequence number and start line number are passed straight
            // through with no range checks here.
            iArgs.nCoordID = nCoordID;
            iArgs.nStartSeqNum = nStartSeqNo;
            iArgs.nStartLineNum = nStartLineNo;
            iArgs.lpszProgramName = lpszProgramName;

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcPutMainProgram,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            if (FAILED(hr)) return false;
            if (FAILED(oArgs.hr)) return false;
            // Success is judged only by the two hr values; no other output field is read.
            return true;
        }
        // F49B
        //get the main program name
        public static string MultiTCPNcGetMainProgramName(IntPtr lpLinkHandle, int nCoordID)
        {
            In_OCK_NcGetMainProgramName iArgs = new In_OCK_NcGetMainProgramName();
            Out_OCK_NcGetMainProgramName oArgs = new Out_OCK_NcGetMainProgramName();
            // nCoordID selects which coordinate system's main program name is returned.
            iArgs.nCoordID = nCoordID;

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetMainProgramName,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));

            // "" on failure; also what an unset program name would look like.
            if (FAILED(hr)) return "";
            if (FAILED(oArgs.hr)) return "";
            return oArgs.pProgName;
        }
        // F47D
        // Get current executed program name.
        // (May return sub-program name instead of the main program name.)
        public static string MultiTCPNcGetExeProgramName(IntPtr lpLinkHandle, int nCoordID)
        {
            In_OCK_NcGetProgramName iArgs = new In_OCK_NcGetProgramName();
            Out_OCK_NcGetProgramName oArgs = new Out_OCK_NcGetProgramName();
            // Same request shape as the main-program getter but with NcGetProgramName, so the name
            // follows whatever program is running now.
            iArgs.nCoordID = nCoordID;

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetProgramName,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));

            if (FAILED(hr)) return "";
            if (FAILED(oArgs.hr)) return "";
            return oArgs.pProgName;
        }
        // F55E
        // Get the name of the main program that system executing. (Not support sub-program.)
        public static string MultiTCPNcGetSysMainProgramName(IntPtr lpLinkHandle, int nCoordID)
        {
            In_OCK_NcGetSysMainProgramName iArgs = new In_OCK_NcGetSysMainProgramName();
            Out_OCK_NcGetSysMainProgramName oArgs = new Out_OCK_NcGetSysMainProgramName();

            // Only the OCK code differs from the two name getters above; the output field is also
            // pProgName.
            iArgs.nCoordID = nCoordID;
            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetSysMainProgramName,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));

            if (FAILED(hr)) return "";
            if (FAILED(oArgs.hr)) return "";
            return oArgs.pProgName;
        }

        //control
        // Get synchronous spindle position data (angle offset and angle compensated). 
        // Parameter nGroupID was used to indicate the group number of synchronous spindle when there are more than one synchronous spindle group. 
        // If there is only one gpoup, set this parameter to 1. 
        public static bool NcGetSyncSpdPosData(IntPtr lpLinkHandle, int nGroupID, ref double StdAngleOffset, ref double CurAngleDiff)
        {
            In_OCK_NcGetSyncSpdPosData iArgs = new In_OCK_NcGetSyncSpdPosData();
            Out_OCK_NcGetSyncSpdPosData oArgs = new Out_OCK_NcGetSyncSpdPosData();

            // nGroupID selects the synchronous spindle group; per the comment above, 1 when there
            // is a single group.
            iArgs.nGroupID = nGroupID;
            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetSyncSpdPosData,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));

            // On failure the ref outputs keep their incoming values, since they are assigned only
            // after both checks pass.
            if (FAILED(hr)) return false;
            if (FAILED(oArgs.hr)) return false;

            StdAngleOffset = oArgs.StdAngleOffset;
            CurAngleDiff = oArgs.CurAngleDiff;
            return true;
        }
        // Set synchronous spindle position data
        public static bool NcSetSyncSpdPosData(IntPtr lpLinkHandle, int nGroupID)
        {
            In_OCK_NcSetSyncSpdPosData iArgs = new In_OCK_NcSetSyncSpdPosData();
            Out_OCK_NcSetSyncSpdPosData oArgs = new Out_OCK_NcSetSyncSpdPosData();

            // Only the group ID is sent; the engine sets the position data itself, and the result
            // is pass/fail.
            iArgs.nGroupID = nGroupID;
            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcSetSyncSpdPosData,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));

            if (FAILED(hr)) return false;
            if (FAILED(oArgs.hr)) return false;
            return true;
        }
        // OC_NcGetSystemDateTime
        // Return the CNC system time
        public static void MultiTCPNcGetSystemDateTime(IntPtr lpLinkHandle, ref RemoteTime retVal)
        {
            // The input struct is sent with its default contents and its full size, though no
            // field is set.
            In_OCK_NcGetSystemDateTime iArgs = new In_OCK_NcGetSystemDateTime();
            Out_OCK_NcGetSystemDateTime oArgs = new Out_OCK_NcGetSystemDateTime();

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcGetSystemDateTime,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            // The method returns nothing, so on failure retVal keeps whatever the caller passed
            // in, and a caller should preset it to detect failure.
            if (FAILED(hr)) return;
            if (FAILED(oArgs.hr)) return;

            // All six fields are copied only after both checks succeed, so retVal is never half
            // updated.
            retVal.nYear = oArgs.nYear;
            retVal.nMonth = oArgs.nMonth;
            retVal.nDay = oArgs.nDay;
            retVal.nHour = oArgs.nHour;
            retVal.nMinute = oArgs.nMinute;
            retVal.nSecond = oArgs.nSecond;
        }
        // OC_NcSetSystemDateTime
        // Set cnc system date and time
        public static bool MultiTCPNcSetSystemDateTime(IntPtr lpLinkHandle, int nYear, int nMonth, int nDay, int nHour, int nMinute, int nSecond)
        {
            In_OCK_NcSetSystemDateTime iArgs = new In_OCK_NcSetSystemDateTime();
            Out_OCK_NcSetSystemDateTime oArgs = new Out_OCK_NcSetSystemDateTime();
            // The six date and time parts go to the engine unchanged; no validation happens here.
            iArgs.nYear = nYear;
            iArgs.nMonth = nMonth;
            iArgs.nDay = nDay;
            iArgs.nHour = nHour;
            iArgs.nMinute = nMinute;
            iArgs.nSecond = nSecond;

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcSetSystemDateTime,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            if (FAILED(hr)) return false;
            if (FAILED(oArgs.hr)) return false;
            // After both hr checks pass, the engine's own bSucceeded decides the result, so a
            // delivered but rejected time still returns false.
            return oArgs.bSucceeded;
        }
        // OC_NcClearAccCycleTime
        // Clear CNC Acc cycle time
        // (NOTE: It will clear the cumulative cycle time of Record mode to zero together.)
        public static bool MultiTCPNcClearAccCycleTime(IntPtr lpLinkHandle)
        {
            // No input is needed; the clear is triggered by the code alone.
            int iArgs = 0;
            Out_OCK_NcClearAccCycleTime oArgs = new Out_OCK_NcClearAccCycleTime();

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcClearAccCycleTime,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));
            if (FAILED(hr)) return false;
            if (FAILED(oArgs.hr)) return false;
            return true;
        }

        //record mode
        public static bool MultiTCPNcRecordModeStart(IntPtr lpLinkHandle)
        {
            // Starts Record mode with no input; true only means both hr values passed.
            int iArgs = 0;
            Out_OCK_NcRecordModeStart oArgs = new Out_OCK_NcRecordModeStart();

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcRecordModeStart,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));
            if (FAILED(hr)) return false;
            if (FAILED(oArgs.hr)) return false;
            return true;
        }

        public static bool MultiTCPNcIsRecordModeEnabled(IntPtr lpLinkHandle)
        {
            int iArgs = 0;
            // Note the output variable is named oArgsl; it is used consistently below.
            Out_OCK_NcIsRecordModeEnabled oArgsl = new Out_OCK_NcIsRecordModeEnabled();

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcIsRecordModeEnabled,
                ref iArgs, 0,
                ref oArgsl, Marshal.SizeOf(oArgsl));
            if (FAILED(hr)) return false;
            if (FAILED(oArgsl.hr)) return false;
            // Only a value of exactly 1 counts as enabled; any other value, including other
            // nonzero ones, returns false.
            if (oArgsl.bEnabled == 1) return true;
            return false;
        }
        // OC_StateGetValue
        // Get the value of a specific state.
        public static int MultiTCPNcStateGetValue(IntPtr lpLinkHandle, int nNo)
        {
            In_OCK_NcStateGetValueParams iArgs = new In_OCK_NcStateGetValueParams();
            Out_OCK_NcStateGetValueParams oArgs = new Out_OCK_NcStateGetValueParams();

            // nNo is the index of the state to read, passed through unchecked.
            iArgs.nNo = nNo;
            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcStateGetValue,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            // 0 on failure, which is also a possible state value.
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            return oArgs.nValue;
        }


        // OC_ParamGetCapacity
        // Return the numbers of parameters
        public static int MultiTCPParamGetCapacity(IntPtr lpLinkHandle)
        {
            int iArgs = 0;
            Out_OCK_ParamGetCapacityParams oArgs = new Out_OCK_ParamGetCapacityParams();

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.CncParamGetCapacity,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));
            // 0 on failure, which MultiTCPParamDump then uses as its array size.
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            return oArgs.nValue;
        }
        // OC_ParamDump
        // Return parameter array
        public static TParamSpec[] MultiTCPParamDump(IntPtr lpLinkHandle)
        {
            TParamSpec[] result;
            IntPtr lpArray;
            int nCapacity;
            int hr;

            // Capacity is fetched in a separate call first, and the same value sizes the buffer,
            // the request and the array; if that call fails it yields 0.
            nCapacity = MultiTCPParamGetCapacity(lpLinkHandle);
            lpArray = JMarshal.AllocHGlobal(JMarshal.SizeOfOut_OCK_ParamDumpParams(nCapacity));
            if (lpArray == System.IntPtr.Zero)
            {
                return null;
            }

            In_OCK_ParamDumpParams iArgs = new In_OCK_ParamDumpParams();
            iArgs.nLength = nCapacity;

            // The output size repeats the allocation size, so the engine never writes past the
            // buffer.
            hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.CncParamDump,
                ref iArgs, Marshal.SizeOf(iArgs),
                lpArray, JMarshal.SizeOfOut_OCK_ParamDumpParams(nCapacity));
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(lpArray);
                return null;
            }

            // Unlike the integer dumps, result is allocated up front with nCapacity entries before
            // conversion fills it; with a capacity of 0 it is an empty array.
            result = new TParamSpec[nCapacity];
            hr = JMarshal.PtrToOut_OCK_ParamDumpParams(lpArray, ref result, nCapacity);
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(lpArray);
                return null;
            }
            // Freed after conversion, matching the two error paths above.
            JMarshal.FreeHGlobal(lpArray);
            return result;
        }
        // OC_ParamPutValue
        //	no
        //	newVal
        public static int MultiTCPParamPutValue(IntPtr lpLinkHandle, int nNo, int newVal)
        {
            In_OCK_ParamPutValueParams iArgs = new In_OCK_ParamPutValueParams();
            Out_OCK_ParamPutValueParams oArgs = new Out_OCK_ParamPutValueParams();
            // Parameter number and new value go in the input struct without range checks.
            iArgs.nNo = nNo;
            iArgs.newVal = newVal;

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.CncParamPutValue,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));
            // Returns raw result codes, not a bool: the transport code if the call failed,
            // otherwise the engine's hr, which may itself mark success or failure.
            if (FAILED(hr)) return hr;
            return oArgs.hr;
        }
        // OC_ParamGetValue
        //	no
        public static void MultiTCPParamGetValue(IntPtr lpLinkHandle, int nNo, ref int nValue)
        {
            In_OCK_ParamGetValueParams iArgs = new In_OCK_ParamGetValueParams();
            Out_OCK_ParamGetValueParams oArgs = new Out_OCK_ParamGetValueParams();

            iArgs.nNo = nNo;
            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.CncParamGetValue,
                ref iArgs, Marshal.SizeOf(iArgs),
                ref oArgs, Marshal.SizeOf(oArgs));

            // nValue is set to 0 on either failure, so unlike the ref outputs elsewhere it is
            // always written.
            if (FAILED(hr)) { nValue = 0; return; }
            if (FAILED(oArgs.hr)) { nValue = 0; return; }

            nValue = oArgs.nValue;
        }


        // Debug message
        // OC_NcDebugDump
        // Get the debug messages.
        public static int[] MultiTCPNcDebugDump(IntPtr lpLinkHandle, int nFirst, int nLengthToRead)
        {
            int[] result;
            int hr;
            IntPtr lpArray;

            // Same buffer sizing as MultiTCPNcStateDump; a zero pointer returns null before any
            // engine call.
            lpArray = JMarshal.AllocHGlobal(JMarshal.SizeOfOCK_IntArrayOut(2, nLengthToRead));
            if (lpArray == System.IntPtr.Zero) return null;

            In_OCK_NcDebugDumpParams iArgs = new In_OCK_NcDebugDumpParams();
            iArgs.nFirst = nFirst;
            iArgs.nLengthToRead = nLengthToRead;
            // nFirst and nLengthToRead select the range of debug messages, and the output size
            // matches the allocation.
            hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcDebugDump,
                ref iArgs, Marshal.SizeOf(iArgs),
                lpArray, JMarshal.SizeOfOCK_IntArrayOut(2, nLengthToRead));
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(lpArray);
                return null;
            }

            result = null;
            // Conversion reads nLengthToRead entries into result, which starts null.
            hr = JMarshal.PtrToOCK_IntArrayOut(lpArray, ref result, nLengthToRead);
            if (FAILED(hr))
            {
                JMarshal.FreeHGlobal(lpArray);
                return null;
            }
            // The buffer is released on every exit taken after allocation.
            JMarshal.FreeHGlobal(lpArray);
            return result;
        }
        // OC_NcDebugGetCapacity
        // Get the maximum number of the debug messge.
        public static int MultiTCPNcDebugGetCapacity(IntPtr lpLinkHandle)
        {
            int iArgs = 0;
            Out_OCK_NcDebugGetCapacityParams oArgs = new Out_OCK_NcDebugGetCapacityParams();

            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.NcDebugGetCapacity,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));
            // 0 on failure; also the value when no debug messages are held.
            if (FAILED(hr)) return 0;
            if (FAILED(oArgs.hr)) return 0;
            return oArgs.nValue;
        }
        //Reload PLC
        public static TReloadStatus ReloadPLC(IntPtr lpLinkHandle)
        {
            int iArgs = 0;
            Out_OCK_UpdatePLC oArgs = new Out_OCK_UpdatePLC();
            var hr = OcApi.MultiTCPKrnlAPI(lpLinkHandle, OCK_CODE.UpdatePLC,
                ref iArgs, 0,
                ref oArgs, Marshal.SizeOf(oArgs));

            // nRes is read before the checks but only used after them, so a failed call's leftover
            // value never reaches the bit decoding.
            int nRes = oArgs.nResult;
            // Any failure, or an nResult of -1, reports all four subsystems in error and
            // isVersionSupport false.
            if (FAILED(hr) || FAILED(oArgs.hr) || (nRes == -1))
            {
                return new TReloadStatus(true, true, true, true, false);
            }

            // Each low bit of nRes flags one subsystem; for example nRes 5 (binary 101) sets
            // bCncStateErr and bRotStateErr and clears the SPlc and Laser flags, with
            // isVersionSupport true.
            return new TReloadStatus
            {
                bCncStateErr = Convert.ToBoolean(nRes & 0x01),
                bSPlcStateErr = Convert.ToBoolean(nRes & 0x02),
                bRotStateErr = Convert.ToBoolean(nRes & 0x04),
                bLaserStateErr = Convert.ToBoolean(nRes & 0x08),
                isVersionSupport = true
            };
        }
	}
}
