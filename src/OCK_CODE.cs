/*
 * Builds a table of integer command codes, one per named operation, by packing a group number from
 * the nested EOCK_API enum and a function number within that group into one int. The private CODE
 * helper does the packing. It puts the group in bit 10 and above and the function in the low ten
 * bits, so each field's value depends only on its two arguments. All fields are static readonly
 * and are set once when the class's static initializer runs, with no mutable shared state and no
 * call order to respect. Because the group sits in the high bits, the same function number can
 * appear in several groups without two codes colliding, as long as it stays below 1024.
 */
namespace Calleno.OpenCNC
{
	/// <summary>
	/// The class is static and has no access modifier, so at namespace level it is internal. Its
	/// public fields are therefore reachable only from inside the same assembly. It cannot be
	/// instantiated and holds nothing but the computed codes.
	/// </summary>
	static class OCK_CODE
	{
		/// <summary>
		/// Shift binds tighter than bitwise OR, so the result is (group &lt;&lt; 10) | Function.
		/// For example, CNC is 1, so CODE(EOCK_API.CNC, 1) is 1024 | 1 = 1025, and
		/// CODE(EOCK_API.SERVO_DATA, 1) is 2048 | 1 = 2049. A code splits back into code &gt;&gt;
		/// 10 for the group and code &amp; 1023 for the function. Function must stay within
		/// 0..1023. Under CNC, function 1025 gives 1024 | 1025 = 1025, which collides with function
		/// 1. A negative Function sets high bits and spoils the group part.
		/// </summary>
		static int CODE(EOCK_API InterfaceType, int Function)
		{
			// C# defines no shift operator on enum types, so the cast to int is required. The
			// largest group value here is 25, so the shifted part is at most 25 << 10 = 25600, far
			// from int overflow.
			return (int)InterfaceType << 10 | Function;
		}

		/// <summary>
		/// These are static readonly fields, not const, so they are not compile-time constants.
		/// They cannot appear as constant case labels, attribute arguments or default parameter
		/// values; compare them with if/else or a when guard instead. Each value is computed once,
		/// the first time the type is initialized, and never changes afterward.
		/// </summary>
		public static readonly int CncParamGetCapacity = CODE(EOCK_API.CNC, 1);
		/// <summary>
		/// The CNC group starts at 1024 | 1 = 1025 here and ends at 1024 | 222 = 1246 for
		/// UT_SetCncUsetime. A new CNC entry needs a function number not already used in this
		/// group, or two names would carry the same code.
		/// </summary>
		public static readonly int CncParamDump = CODE(EOCK_API.CNC, 2);
		public static readonly int CncParamPutValue = CODE(EOCK_API.CNC, 3);
		public static readonly int CncParamGetValue = CODE(EOCK_API.CNC, 4);
		/// <summary>
		/// Functions 1 through 35 run without a break in this block, so the codes climb from 1025
		/// to 1059 in declaration order. For example, NcStateDump is 1024 | 5 = 1029.
		/// </summary>
		public static readonly int NcStateDump = CODE(EOCK_API.CNC, 5);
		public static readonly int NcDebugDump = CODE(EOCK_API.CNC, 6);
		public static readonly int NcStateGetValue = CODE(EOCK_API.CNC, 7);
		public static readonly int NcStateGetCapacity = CODE(EOCK_API.CNC, 8);
		public static readonly int NcDebugGetCapacity = CODE(EOCK_API.CNC, 9);
		public static readonly int PlcDumpIBits = CODE(EOCK_API.CNC, 10);
		public static readonly int PlcDumpOBits = CODE(EOCK_API.CNC, 11);
		public static readonly int PlcDumpCBits = CODE(EOCK_API.CNC, 12);
		public static readonly int PlcDumpSBits = CODE(EOCK_API.CNC, 13);
		public static readonly int PlcDumpABits = CODE(EOCK_API.CNC, 14);
		public static readonly int PlcDumpRRegister = CODE(EOCK_API.CNC, 15);
		public static readonly int PlcDumpTimer = CODE(EOCK_API.CNC, 16);
		public static readonly int PlcDumpCounter = CODE(EOCK_API.CNC, 17);
		public static readonly int PlcGetIBit = CODE(EOCK_API.CNC, 18);
		public static readonly int PlcPutIBit = CODE(EOCK_API.CNC, 19);
		public static readonly int PlcGetOBit = CODE(EOCK_API.CNC, 20);
		public static readonly int PlcGetCBit = CODE(EOCK_API.CNC, 21);
		public static readonly int PlcPutCBit = CODE(EOCK_API.CNC, 22);
		public static readonly int PlcGetSBit = CODE(EOCK_API.CNC, 23);
		public static readonly int PlcPutSBit = CODE(EOCK_API.CNC, 24);
		public static readonly int PlcGetABit = CODE(EOCK_API.CNC, 25);
		public static readonly int PlcGetRRegister = CODE(EOCK_API.CNC, 26);
		public static readonly int PlcPutRRegister = CODE(EOCK_API.CNC, 27);
		public static readonly int PlcGetTimer = CODE(EOCK_API.CNC, 28);
		public static readonly int PlcGetCounter = CODE(EOCK_API.CNC, 29);
		public static readonly int PlcGetCapacity = CODE(EOCK_API.CNC, 30);
		public static readonly int NcPutBreakPoint = CODE(EOCK_API.CNC, 31);
		public static readonly int NcGlobalDump = CODE(EOCK_API.CNC, 32);
		public static readonly int NcGlobalGetValue = CODE(EOCK_API.CNC, 33);
		public static readonly int NcGlobalPutValue = CODE(EOCK_API.CNC, 34);
		public static readonly int NcGlobalGetCapacity = CODE(EOCK_API.CNC, 35);
		/// <summary>
		/// From here the CNC function numbers are no longer consecutive; this entry jumps from 35
		/// to 38, giving 1024 | 38 = 1062. CODE places no contiguity requirement, because each code
		/// comes only from the number passed in.
		/// </summary>
		public static readonly int NcGetExeSubProgramName = CODE(EOCK_API.CNC, 38);
		public static readonly int NcDumpPendingAlarm = CODE(EOCK_API.CNC, 40);
		public static readonly int NcDumpAlarmHistory = CODE(EOCK_API.CNC, 41);
		public static readonly int NcCoordVarDump = CODE(EOCK_API.CNC, 44);
		/// <summary>
		/// NcExecuteBlocks uses function 45, so its code is 1024 | 45 = 1069. Adjacent names in
		/// this list are not guaranteed to differ by one, so a code should always be read from the
		/// field rather than derived from a neighbour.
		/// </summary>
		public static readonly int NcExecuteBlocks = CODE(EOCK_API.CNC, 45);
		public static readonly int NcPutPrecisionParameter = CODE(EOCK_API.CNC, 46);
		public static readonly int NcGetPrecisionParameter = CODE(EOCK_API.CNC, 47);
		public static readonly int NcPutWorkpieceZero = CODE(EOCK_API.CNC, 48);
		public static readonly int NcPutExternWorkpieceZero = CODE(EOCK_API.CNC, 49);
		public static readonly int NcGetWorkpieceZero = CODE(EOCK_API.CNC, 50);
		public static readonly int NcGetExternWorkpieceZero = CODE(EOCK_API.CNC, 51);
		public static readonly int NcGetWorkpieceTableSize = CODE(EOCK_API.CNC, 52);
		public static readonly int NcCoordVarGetValue = CODE(EOCK_API.CNC, 53);
		public static readonly int NcCoordVarPutValue = CODE(EOCK_API.CNC, 54);
		public static readonly int CncRegistryPutValue = CODE(EOCK_API.CNC, 55);
		public static readonly int CncRegistryGetValue = CODE(EOCK_API.CNC, 56);
		public static readonly int FramPutValueArray = CODE(EOCK_API.CNC, 57);
		public static readonly int FramGetValueArray = CODE(EOCK_API.CNC, 58);
		public static readonly int GetCRC32 = CODE(EOCK_API.CNC, 59);
		public static readonly int IsCRCCorrect = CODE(EOCK_API.CNC, 60);
		public static readonly int CncSaveString = CODE(EOCK_API.CNC, 61);
		public static readonly int CncLoadString = CODE(EOCK_API.CNC, 62);
		public static readonly int NcGetToolCompensation = CODE(EOCK_API.CNC, 63);
		public static readonly int NcPutToolCompensation = CODE(EOCK_API.CNC, 64);
		public static readonly int ParseMacro = CODE(EOCK_API.CNC, 65);
		public static readonly int NcPutRelativePosition = CODE(EOCK_API.CNC, 66);
		public static readonly int NcReset = CODE(EOCK_API.CNC, 68);
		public static readonly int NcShutdown = CODE(EOCK_API.CNC, 69);
		public static readonly int ParamImport = CODE(EOCK_API.CNC, 70);
		public static readonly int ParamExport = CODE(EOCK_API.CNC, 71);
		public static readonly int RegistryImport = CODE(EOCK_API.CNC, 72);
		public static readonly int RegistryExport = CODE(EOCK_API.CNC, 73);
		public static readonly int NcGetPendingAlarmSize = CODE(EOCK_API.CNC, 74);
		public static readonly int NcClearHint = CODE(EOCK_API.CNC, 75);
		public static readonly int NcClearHistory = CODE(EOCK_API.CNC, 76);
		public static readonly int NcSetCryptologyKey = CODE(EOCK_API.CNC, 77);
		public static readonly int NcGetVersionInfo = CODE(EOCK_API.CNC, 79);
		/// <summary>
		/// The UT_ names begin at function 80, so UT_getStatus is 1024 | 80 = 1104, and the run
		/// continues to UT_putInnerKey at 87 (1111). They share the CNC group bits with every other
		/// entry above.
		/// </summary>
		public static readonly int UT_getStatus = CODE(EOCK_API.CNC, 80);
		public static readonly int UT_getPassSeed = CODE(EOCK_API.CNC, 81);
		public static readonly int UT_getTimeStart = CODE(EOCK_API.CNC, 82);
		public static readonly int UT_getTimeSet = CODE(EOCK_API.CNC, 83);
		public static readonly int UT_getTimeRemain = CODE(EOCK_API.CNC, 84);
		public static readonly int UT_putUserID = CODE(EOCK_API.CNC, 85);
		public static readonly int UT_putPassKey = CODE(EOCK_API.CNC, 86);
		public static readonly int UT_putInnerKey = CODE(EOCK_API.CNC, 87);
		public static readonly int HW_GetPlatformName = CODE(EOCK_API.CNC, 88);
		public static readonly int HW_GetCPUTemperature = CODE(EOCK_API.CNC, 89);
		public static readonly int HW_GetSystemTemperature = CODE(EOCK_API.CNC, 90);
		public static readonly int HW_OnPanelBacklight = CODE(EOCK_API.CNC, 91);
		public static readonly int HW_OffPanelBacklight = CODE(EOCK_API.CNC, 92);
		/// <summary>
		/// SWOP_getStatus is function 93, code 1117. Later SWOP_ entries are scattered further down
		/// the CNC list, at 99 and up to 213, so the names of this prefix do not form one
		/// contiguous numeric range.
		/// </summary>
		public static readonly int SWOP_getStatus = CODE(EOCK_API.CNC, 93);
		public static readonly int SWOP_getTimeRemain = CODE(EOCK_API.CNC, 94);
		public static readonly int SWOP_getPassSeed = CODE(EOCK_API.CNC, 95);
		public static readonly int SWOP_getModel = CODE(EOCK_API.CNC, 96);
		public static readonly int SWOP_getSerialNo = CODE(EOCK_API.CNC, 97);
		public static readonly int SWOP_putPassKey = CODE(EOCK_API.CNC, 98);
		public static readonly int SWOP_isOptionEnabled = CODE(EOCK_API.CNC, 99);
		public static readonly int UT_getFactoryID = CODE(EOCK_API.CNC, 100);
		public static readonly int UT_putFactoryID = CODE(EOCK_API.CNC, 101);
		public static readonly int SWOP_isFunctionEnabled = CODE(EOCK_API.CNC, 102);
		public static readonly int SWOP_getEnabledAxes = CODE(EOCK_API.CNC, 103);
		public static readonly int SWOP_getMachine = CODE(EOCK_API.CNC, 104);
		public static readonly int RegistryGetVersion = CODE(EOCK_API.CNC, 105);
		/// <summary>
		/// NcStartControlSystem is function 106, code 1130. The next entry jumps to 113 (1137),
		/// which again shows that only the argument sets the value.
		/// </summary>
		public static readonly int NcStartControlSystem = CODE(EOCK_API.CNC, 106);
		public static readonly int NcRestorePrecisionParamDefault = CODE(EOCK_API.CNC, 113);
		public static readonly int NcSetCheckRegister = CODE(EOCK_API.CNC, 114);
		public static readonly int NcCheckRegisterMaxCount = CODE(EOCK_API.CNC, 115);
		public static readonly int NcSetMachinePosition = CODE(EOCK_API.CNC, 117);
		public static readonly int NcGetDesKey = CODE(EOCK_API.CNC, 118);
		public static readonly int NcGetModeGroupCoordNum = CODE(EOCK_API.CNC, 126);
		public static readonly int NcGetOSInfo = CODE(EOCK_API.CNC, 127);
		public static readonly int NcGetDirs = CODE(EOCK_API.CNC, 128);
		public static readonly int NcGetDirFiles = CODE(EOCK_API.CNC, 129);
		public static readonly int NcGetDirFilesInfo = CODE(EOCK_API.CNC, 130);
		public static readonly int NcGetFreeSpace = CODE(EOCK_API.CNC, 131);
		public static readonly int NcGetAxisLoad = CODE(EOCK_API.CNC, 132);
		public static readonly int CalRobotConfigration = CODE(EOCK_API.CNC, 133);
		public static readonly int NcPutMainProgram = CODE(EOCK_API.CNC, 138);
		public static readonly int NcGetMainProgramName = CODE(EOCK_API.CNC, 139);
		public static readonly int NcGetProgramName = CODE(EOCK_API.CNC, 140);
		public static readonly int GetMMIUniqueKey = CODE(EOCK_API.CNC, 141);
		public static readonly int ReleaseCurrent = CODE(EOCK_API.CNC, 142);
		public static readonly int PlcPutIBits = CODE(EOCK_API.CNC, 143);
		public static readonly int PlcSetForceIOEnable = CODE(EOCK_API.CNC, 146);
		public static readonly int PlcForceIBit = CODE(EOCK_API.CNC, 147);
		public static readonly int PlcForceOBit = CODE(EOCK_API.CNC, 148);
		public static readonly int PlcForceIBitArray = CODE(EOCK_API.CNC, 149);
		public static readonly int PlcForceOBitArray = CODE(EOCK_API.CNC, 150);
		public static readonly int PlcReleaseHoldIBit = CODE(EOCK_API.CNC, 151);
		public static readonly int PlcReleaseHoldOBit = CODE(EOCK_API.CNC, 152);
		public static readonly int PlcHoldBitReset = CODE(EOCK_API.CNC, 153);
		/// <summary>
		/// PlcGetHoldIBit (157) and PlcGetHoldOBit (158) are declared before NcGetECamProfiles
		/// (156). Static field initializers run in text order, but each value comes only from its
		/// own arguments, so the codes are 1181, 1182 and 1180 whatever the order of the lines.
		/// </summary>
		public static readonly int PlcGetHoldIBit = CODE(EOCK_API.CNC, 157);
		public static readonly int PlcGetHoldOBit = CODE(EOCK_API.CNC, 158);
		public static readonly int NcGetECamProfiles = CODE(EOCK_API.CNC, 156);
		public static readonly int NcGetSRISupportFuncNum = CODE(EOCK_API.CNC, 160);
		public static readonly int NcGetDACSupportFuncNum = CODE(EOCK_API.CNC, 161);
		public static readonly int NcGetENCSupportFuncNum = CODE(EOCK_API.CNC, 162);
		public static readonly int NcGetDDASupportFuncNum = CODE(EOCK_API.CNC, 163);
		public static readonly int NcGetHARDKEYSupportFuncNum = CODE(EOCK_API.CNC, 164);
		public static readonly int NcGetLIOSupportFuncNum = CODE(EOCK_API.CNC, 165);
		public static readonly int NcGetRIOSupportFuncNum = CODE(EOCK_API.CNC, 166);
		public static readonly int NcGetIOENCSupportFuncNum = CODE(EOCK_API.CNC, 167);
		public static readonly int NcGetSysMainProgramName = CODE(EOCK_API.CNC, 177);
		public static readonly int NcGetExecuteBlockLineNo = CODE(EOCK_API.CNC, 178);
		public static readonly int NcGetSyncSpdPosData = CODE(EOCK_API.CNC, 179);
		public static readonly int NcSetSyncSpdPosData = CODE(EOCK_API.CNC, 180);
		public static readonly int NcGetSystemDateTime = CODE(EOCK_API.CNC, 181);
		public static readonly int NcSetSystemDateTime = CODE(EOCK_API.CNC, 182);
		public static readonly int GetDiskFreeSpace = CODE(EOCK_API.CNC, 183);
		public static readonly int GetRapidTravelOverride = CODE(EOCK_API.CNC, 184);
		public static readonly int GetFeedrateOverride = CODE(EOCK_API.CNC, 185);
		public static readonly int GetSpindleOverride = CODE(EOCK_API.CNC, 186);
		public static readonly int NcCoordStateGetValue = CODE(EOCK_API.CNC, 188);
		/// <summary>
		/// NcClearAccCycleTime is function 191 and is written ahead of 189 and 190. It yields 1215,
		/// while the two lines after it give 1213 and 1214.
		/// </summary>
		public static readonly int NcClearAccCycleTime = CODE(EOCK_API.CNC, 191);
		public static readonly int NcSetMCodeGroupTable = CODE(EOCK_API.CNC, 189);
		public static readonly int NcGetMCodeGroupTable = CODE(EOCK_API.CNC, 190);
		public static readonly int SWOP_getNumOfOption = CODE(EOCK_API.CNC, 192);
		public static readonly int NcGetKeyName = CODE(EOCK_API.CNC, 193);
		public static readonly int NcGetEnabledToolNumber = CODE(EOCK_API.CNC, 194);
		public static readonly int NcPutPartCountNumber = CODE(EOCK_API.CNC, 195);
		public static readonly int NcPutRequiredPartCountNumber = CODE(EOCK_API.CNC, 196);
		public static readonly int NcPutTotalPartCountNumber = CODE(EOCK_API.CNC, 197);
		public static readonly int NcGetPartCountNumber = CODE(EOCK_API.CNC, 198);
		public static readonly int NcGetRequiredPartCountNumber = CODE(EOCK_API.CNC, 199);
		public static readonly int NcGetTotalPartCountNumber = CODE(EOCK_API.CNC, 200);
		public static readonly int GetLoaderAxesNumber = CODE(EOCK_API.CNC, 201);
		public static readonly int NcRecordModeStart = CODE(EOCK_API.CNC, 203);
		public static readonly int NcIsRecordModeEnabled = CODE(EOCK_API.CNC, 204);
		public static readonly int NcDumpAlarmHistoryDuration = CODE(EOCK_API.CNC, 205);
		public static readonly int NcPutMakerConfigInfo = CODE(EOCK_API.CNC, 206);
		public static readonly int NcGetMakerConfigInfo = CODE(EOCK_API.CNC, 207);
		public static readonly int NcPutWorkRecordFlag = CODE(EOCK_API.CNC, 208);
		public static readonly int NcGetWorkRecordFlag = CODE(EOCK_API.CNC, 209);
		public static readonly int SWOP_getOptionTryLeftTime = CODE(EOCK_API.CNC, 210);
		public static readonly int UpdatePLC = CODE(EOCK_API.CNC, 211);
		public static readonly int AxisStateGetValue = CODE(EOCK_API.CNC, 212);
		public static readonly int SWOP_getWorkPieceNumber = CODE(EOCK_API.CNC, 213);
		public static readonly int NcIsCoordSystemFrameWritable = CODE(EOCK_API.CNC, 215);
		public static readonly int UT_RequestUTChannel = CODE(EOCK_API.CNC, 219);
		public static readonly int UT_GetUTChannelState = CODE(EOCK_API.CNC, 220);
		public static readonly int UT_OpenUTChannel = CODE(EOCK_API.CNC, 221);
		/// <summary>
		/// This is the highest CNC function number in the list: 1024 | 222 = 1246. That is well
		/// below the 1024-function limit of the low ten bits, so the CNC group still has room for
		/// larger numbers.
		/// </summary>
		public static readonly int UT_SetCncUsetime = CODE(EOCK_API.CNC, 222);


		/// <summary>
		/// SERVO_DATA is 2 by counting from CNC, so this group spans 2048 | 1 = 2049 to 2048 | 5 =
		/// 2053. Function 1 here does not clash with CncParamGetCapacity (1025), because the group
		/// bits differ.
		/// </summary>
		public static readonly int ServoReadData = CODE(EOCK_API.SERVO_DATA, 1);
		public static readonly int ServoWriteData = CODE(EOCK_API.SERVO_DATA, 2);
		public static readonly int SSV_GetDeviceInfo = CODE(EOCK_API.SERVO_DATA, 3);
		public static readonly int SSV_isCncAxisReady = CODE(EOCK_API.SERVO_DATA, 4);
		public static readonly int GetProtocolType = CODE(EOCK_API.SERVO_DATA, 5);

		/// <summary>
		/// DQ is 3, so DQ_Init is 3072 | 1 = 3073 and the group ends at DQ_GetDataDouble, 3072 | 8
		/// = 3080.
		/// </summary>
		public static readonly int DQ_Init = CODE(EOCK_API.DQ, 1);
		public static readonly int DQ_IsBusy = CODE(EOCK_API.DQ, 2);
		public static readonly int DQ_GetProgressPercentage = CODE(EOCK_API.DQ, 3);
		public static readonly int DQ_GetTimeBase = CODE(EOCK_API.DQ, 4);
		public static readonly int DQ_Start = CODE(EOCK_API.DQ, 5);
		public static readonly int DQ_Abort = CODE(EOCK_API.DQ, 6);
		public static readonly int DQ_GetData = CODE(EOCK_API.DQ, 7);
		public static readonly int DQ_GetDataDouble = CODE(EOCK_API.DQ, 8);

		/// <summary>
		/// XMLDB is 4, so these codes run from 4096 | 1 = 4097 up to 4096 | 15 = 4111 for
		/// XMLDB_DeleteDataBaseLocation.
		/// </summary>
		public static readonly int XMLDB_SetDatabaseLocation = CODE(EOCK_API.XMLDB, 1);
		public static readonly int XMLDB_SetSchemaLocation = CODE(EOCK_API.XMLDB, 2);
		public static readonly int XMLDB_SaveCycleData = CODE(EOCK_API.XMLDB, 3);
		public static readonly int XMLDB_LoadCycleData = CODE(EOCK_API.XMLDB, 4);
		public static readonly int XMLDB_NewCycleData = CODE(EOCK_API.XMLDB, 5);
		public static readonly int XMLDB_DeleteTable = CODE(EOCK_API.XMLDB, 6);
		public static readonly int XMLDB_GetTableList = CODE(EOCK_API.XMLDB, 7);
		public static readonly int XMLDB_GetXLDevice = CODE(EOCK_API.XMLDB, 8);
		public static readonly int XMLDB_PutXLDevice = CODE(EOCK_API.XMLDB, 9);
		public static readonly int XMLDB_GetCycleData = CODE(EOCK_API.XMLDB, 10);
		public static readonly int XMLDB_PutCycleData = CODE(EOCK_API.XMLDB, 11);
		public static readonly int XMLDB_AddDatabaseLocation = CODE(EOCK_API.XMLDB, 12);
		public static readonly int XMLDB_AddSchemaLocation = CODE(EOCK_API.XMLDB, 13);
		public static readonly int XMLDB_GetDataBaseLocation = CODE(EOCK_API.XMLDB, 14);
		public static readonly int XMLDB_DeleteDataBaseLocation = CODE(EOCK_API.XMLDB, 15);


		//Movement Streaming
		public static readonly int DNC_GetBufferSize = CODE(EOCK_API.DNC, 1);
		/// <summary>
		/// DNC is 6, which makes DNC_GetBufferSize on the line above 6144 | 1 = 6145 and this entry
		/// 6146. The group ends at DNC_MaxCmdSizeInChar, 6150.
		/// </summary>
		public static readonly int DNC_PutBlocks = CODE(EOCK_API.DNC, 2);
		public static readonly int DNC_IsStreamEmpty = CODE(EOCK_API.DNC, 3);
		public static readonly int DNC_Reset = CODE(EOCK_API.DNC, 4);
		public static readonly int DNC_IsStreamReady = CODE(EOCK_API.DNC, 5);
		public static readonly int DNC_MaxCmdSizeInChar = CODE(EOCK_API.DNC, 6);

		//Operating Log
		public static readonly int OPLogPost = CODE(EOCK_API.OPLOG, 1);
		/// <summary>
		/// OPLOG is 7, so OPLogPost above is 7168 | 1 = 7169, this entry is 7170 and OPLogDump is
		/// 7171.
		/// </summary>
		public static readonly int OPLogFlush = CODE(EOCK_API.OPLOG, 2);
		public static readonly int OPLogDump = CODE(EOCK_API.OPLOG, 3);


		//OCK_Listener
		public static readonly int OCK_Listener_RegisterEvent = CODE(EOCK_API.EVENT_TRIGGER, 11);
		/// <summary>
		/// EVENT_TRIGGER is 8, and its function numbers start at 11 instead of 1. So
		/// OCK_Listener_RegisterEvent above is 8192 | 11 = 8203, this entry is 8204, and
		/// OCK_Listener_DumpRawData is 8192 | 17 = 8209.
		/// </summary>
		public static readonly int OCK_Listener_UnregisterEvent = CODE(EOCK_API.EVENT_TRIGGER, 12);
		public static readonly int OCK_Listener_Init = CODE(EOCK_API.EVENT_TRIGGER, 13);
		public static readonly int OCK_Listener_Deinit = CODE(EOCK_API.EVENT_TRIGGER, 14);
		public static readonly int OCK_Listener_DumpData = CODE(EOCK_API.EVENT_TRIGGER, 15);
		public static readonly int OCK_Listener_Alive = CODE(EOCK_API.EVENT_TRIGGER, 16);
		public static readonly int OCK_Listener_DumpRawData = CODE(EOCK_API.EVENT_TRIGGER, 17);

		/// <summary>
		/// SerialPLCAxis_API is 9, so functions 1 through 9 here give 9217 through 9225. They reuse
		/// the low bits of CncParamGetCapacity and its neighbours but differ in the group bits.
		/// </summary>
		public static readonly int SPLCA_ParamGetCapacity = CODE(EOCK_API.SerialPLCAxis_API, 1);
		public static readonly int SPLCA_ParamDump = CODE(EOCK_API.SerialPLCAxis_API, 2);
		public static readonly int SPLCA_ParamPutValue = CODE(EOCK_API.SerialPLCAxis_API, 3);
		public static readonly int SPLCA_ParamGetValue = CODE(EOCK_API.SerialPLCAxis_API, 4);
		public static readonly int SPLCA_ParamImport = CODE(EOCK_API.SerialPLCAxis_API, 5);
		public static readonly int SPLCA_ParamExport = CODE(EOCK_API.SerialPLCAxis_API, 6);
		public static readonly int SPLCA_GetMonitorData = CODE(EOCK_API.SerialPLCAxis_API, 7);
		public static readonly int SPLCA_GetNumOfMaxAxis = CODE(EOCK_API.SerialPLCAxis_API, 8);
		public static readonly int SPLCA_GetTypeOfChArray = CODE(EOCK_API.SerialPLCAxis_API, 9);

		/// <summary>
		/// The SPLCA_Tuning entries resume at function 19, so they span 9216 | 19 = 9235 to 9216 |
		/// 29 = 9245.
		/// </summary>
		public static readonly int SPLCA_TuningIsSupport = CODE(EOCK_API.SerialPLCAxis_API, 19);
		public static readonly int SPLCA_TuningSet1stLimit = CODE(EOCK_API.SerialPLCAxis_API, 20);
		public static readonly int SPLCA_TuningSet2ndLimit = CODE(EOCK_API.SerialPLCAxis_API, 21);
		public static readonly int SPLCA_TuningLimitCheck = CODE(EOCK_API.SerialPLCAxis_API, 22);
		public static readonly int SPLCA_TuningGetDefault = CODE(EOCK_API.SerialPLCAxis_API, 23);
		public static readonly int SPLCA_TuningSetData = CODE(EOCK_API.SerialPLCAxis_API, 24);
		public static readonly int SPLCA_TuningStartCheck = CODE(EOCK_API.SerialPLCAxis_API, 25);
		public static readonly int SPLCA_TuningStart = CODE(EOCK_API.SerialPLCAxis_API, 26);
		public static readonly int SPLCA_TuningStop = CODE(EOCK_API.SerialPLCAxis_API, 27);
		public static readonly int SPLCA_TuningGetStatus = CODE(EOCK_API.SerialPLCAxis_API, 28);
		public static readonly int SPLCA_TuningSetWatchMode = CODE(EOCK_API.SerialPLCAxis_API, 29);

		/// <summary>
		/// SRI is 10, giving codes 10240 | 1 = 10241 through 10240 | 11 = 10251.
		/// </summary>
		public static readonly int SRI_ReadCommConfig = CODE(EOCK_API.SRI, 1);
		public static readonly int SRI_WriteCommConfig = CODE(EOCK_API.SRI, 2);
		public static readonly int SRI_ReadStationInfo = CODE(EOCK_API.SRI, 3);
		public static readonly int SRI_WriteStationInfo = CODE(EOCK_API.SRI, 4);
		public static readonly int SRI_SaveStationInfo = CODE(EOCK_API.SRI, 5);
		public static readonly int SRI_ReadStationState = CODE(EOCK_API.SRI, 6);
		public static readonly int SRI_UpdateFirmware = CODE(EOCK_API.SRI, 7);
		public static readonly int SRI_UpdateFirmwareProgress = CODE(EOCK_API.SRI, 8);
		public static readonly int SRI_ReadCommDbState = CODE(EOCK_API.SRI, 9);
		public static readonly int SRI_ReadStationDbState = CODE(EOCK_API.SRI, 10);
		public static readonly int SRI_QueryModuleInfo = CODE(EOCK_API.SRI, 11);

		/// <summary>
		/// Rot_API comes after Robot (11) in the enum, so it takes 12, and these entries run from
		/// 12288 | 1 = 12289 to 12297.
		/// </summary>
		public static readonly int Rot_ParamGetCapacity = CODE(EOCK_API.Rot_API, 1);
		public static readonly int Rot_ParamDump = CODE(EOCK_API.Rot_API, 2);
		public static readonly int Rot_ParamPutValue = CODE(EOCK_API.Rot_API, 3);
		public static readonly int Rot_ParamGetValue = CODE(EOCK_API.Rot_API, 4);
		public static readonly int Rot_ParamImport = CODE(EOCK_API.Rot_API, 5);
		public static readonly int Rot_ParamExport = CODE(EOCK_API.Rot_API, 6);
		public static readonly int Rot_GetMonitorData = CODE(EOCK_API.Rot_API, 7);
		public static readonly int Rot_GetNumOfMaxAxis = CODE(EOCK_API.Rot_API, 8);
		public static readonly int Rot_GetTypeOfChArray = CODE(EOCK_API.Rot_API, 9);

		/// <summary>
		/// The Rot_Tuning numbers do not follow the SPLCA_Tuning pattern. Rot_TuningGetDefault is
		/// 20 (12308), while SPLCA_TuningGetDefault is 23. A counterpart's function number
		/// therefore cannot be carried across groups by matching names.
		/// </summary>
		public static readonly int Rot_TuningIsSupport = CODE(EOCK_API.Rot_API, 19);
		public static readonly int Rot_TuningGetDefault = CODE(EOCK_API.Rot_API, 20);
		public static readonly int Rot_TuningSetData = CODE(EOCK_API.Rot_API, 21);
		public static readonly int Rot_TuningStart = CODE(EOCK_API.Rot_API, 22);
		public static readonly int Rot_TuningStop = CODE(EOCK_API.Rot_API, 23);
		public static readonly int Rot_TuningGetStatus = CODE(EOCK_API.Rot_API, 24);
		public static readonly int Rot_TuningSetWatchMode = CODE(EOCK_API.Rot_API, 25);

		/// <summary>
		/// SERIAL_SERVO is 13, so this single entry is 13312 | 6 = 13318.
		/// </summary>
		public static readonly int AxisParamGetTypeOfChArray = CODE(EOCK_API.SERIAL_SERVO, 6);

		/// <summary>
		/// Laser_API is 14, so LASER_ReloadDistortionTable is 14336 | 1 = 14337. The numbers in
		/// this group are sparse, here jumping from 2 to 4 and later to 15 and 19.
		/// </summary>
		public static readonly int LASER_ReloadDistortionTable = CODE(EOCK_API.Laser_API, 1);
		public static readonly int LASER_SetHomePosition = CODE(EOCK_API.Laser_API, 2);
		public static readonly int LASER_ExecuteBlock = CODE(EOCK_API.Laser_API, 4);
		public static readonly int LASER_IsBufferFull = CODE(EOCK_API.Laser_API, 5);
		public static readonly int LASER_DoInverseTransform = CODE(EOCK_API.Laser_API, 15);
		public static readonly int LASER_QueryLaserFreeBufferSize = CODE(EOCK_API.Laser_API, 19);

		/// <summary>
		/// LASER_PutPrintData is 14336 | 20 = 14356. The LASER_GAxisParam entries follow it as 21
		/// through 26 (14357 to 14362).
		/// </summary>
		public static readonly int LASER_PutPrintData = CODE(EOCK_API.Laser_API, 20);
		public static readonly int LASER_GAxisParamPutValue = CODE(EOCK_API.Laser_API, 21);
		public static readonly int LASER_GAxisParamGetValue = CODE(EOCK_API.Laser_API, 22);
		public static readonly int LASER_GAxisParamGetCapacity = CODE(EOCK_API.Laser_API, 23);
		public static readonly int LASER_GAxisParamDump = CODE(EOCK_API.Laser_API, 24);
		public static readonly int LASER_GAxisParamImport = CODE(EOCK_API.Laser_API, 25);
		public static readonly int LASER_GAxisParamExport = CODE(EOCK_API.Laser_API, 26);

		/// <summary>
		/// The LASER_Param entries use 27 through 32, so they span 14363 to 14368. They are
		/// distinct from the LASER_GAxisParam codes just above.
		/// </summary>
		public static readonly int LASER_ParamPutValue = CODE(EOCK_API.Laser_API, 27);
		public static readonly int LASER_ParamGetValue = CODE(EOCK_API.Laser_API, 28);
		public static readonly int LASER_ParamGetCapacity = CODE(EOCK_API.Laser_API, 29);
		public static readonly int LASER_ParamDump = CODE(EOCK_API.Laser_API, 30);
		public static readonly int LASER_ParamImport = CODE(EOCK_API.Laser_API, 31);
		public static readonly int LASER_ParamExport = CODE(EOCK_API.Laser_API, 32);

		/// <summary>
		/// LASERCUTTING_GetEngCMD is function 43, code 14379. The LASER_ entries below climb to 110
		/// (14446), still inside the ten-bit function field.
		/// </summary>
		public static readonly int LASERCUTTING_GetEngCMD = CODE(EOCK_API.Laser_API, 43);
		public static readonly int LASER_GetServoOnState = CODE(EOCK_API.Laser_API, 62);
		public static readonly int LASER_ChangeServoOnState = CODE(EOCK_API.Laser_API, 63);
		public static readonly int LASER_GalvoHomeSetting = CODE(EOCK_API.Laser_API, 64);
		public static readonly int LASER_GalvoParamGetValue = CODE(EOCK_API.Laser_API, 65);
		public static readonly int LASER_GalvoParamPutValue = CODE(EOCK_API.Laser_API, 66);
		public static readonly int LASER_StepResponseAnalyze = CODE(EOCK_API.Laser_API, 67);
		public static readonly int LASER_SetCreateTableMode = CODE(EOCK_API.Laser_API, 81);
		public static readonly int LASER_GetCreateTableMode = CODE(EOCK_API.Laser_API, 82);
		public static readonly int LASER_SetFocalLength = CODE(EOCK_API.Laser_API, 83);
		public static readonly int LASER_GetFocalLength = CODE(EOCK_API.Laser_API, 84);
		public static readonly int LASER_SetDesiredCentralLength = CODE(EOCK_API.Laser_API, 85);
		public static readonly int LASER_GetDesiredCentralLength = CODE(EOCK_API.Laser_API, 86);
		public static readonly int LASER_SetGridCount = CODE(EOCK_API.Laser_API, 87);
		public static readonly int LASER_GetGridCount = CODE(EOCK_API.Laser_API, 88);
		public static readonly int LASER_SetActualCentralLength = CODE(EOCK_API.Laser_API, 89);
		public static readonly int LASER_GetActualCentralCount = CODE(EOCK_API.Laser_API, 90);
		public static readonly int LASER_GetActualCentralLength = CODE(EOCK_API.Laser_API, 91);
		public static readonly int LASER_SetBarrelFactor = CODE(EOCK_API.Laser_API, 92);
		public static readonly int LASER_GetBarrelFactor = CODE(EOCK_API.Laser_API, 93);
		public static readonly int LASER_SetRotationInfo = CODE(EOCK_API.Laser_API, 94);
		public static readonly int LASER_GetRotationInfo = CODE(EOCK_API.Laser_API, 95);
		public static readonly int LASER_SetGeomAdjustParam = CODE(EOCK_API.Laser_API, 96);
		public static readonly int LASER_GetGeomAdjustParam = CODE(EOCK_API.Laser_API, 97);
		public static readonly int LASER_AdjustSpecifiedPoint = CODE(EOCK_API.Laser_API, 98);
		public static readonly int LASER_SetZAxisInfo = CODE(EOCK_API.Laser_API, 99);
		public static readonly int LASER_GetZAxisCount = CODE(EOCK_API.Laser_API, 100);
		public static readonly int LASER_GetZAxisInfo = CODE(EOCK_API.Laser_API, 101);
		public static readonly int LASER_SetScaleAndOffset = CODE(EOCK_API.Laser_API, 102);
		public static readonly int LASER_GetScaleAndOffset = CODE(EOCK_API.Laser_API, 103);
		public static readonly int LASER_PutDCTParam = CODE(EOCK_API.Laser_API, 104);
		public static readonly int LASER_GetDCTParamCount = CODE(EOCK_API.Laser_API, 105);
		public static readonly int LASER_GetDCTParam = CODE(EOCK_API.Laser_API, 106);
		public static readonly int LASER_SaveDCTData = CODE(EOCK_API.Laser_API, 107);
		public static readonly int LASER_ClearDCTData = CODE(EOCK_API.Laser_API, 108);
		public static readonly int LASER_SetDCTUserStrokeLimit = CODE(EOCK_API.Laser_API, 109);
		/// <summary>
		/// This is the last Laser_API entry, 14336 | 110 = 14446. Any later addition to this group
		/// must stay at or below function 1023.
		/// </summary>
		public static readonly int LASER_GetDCTUserStrokeLimit = CODE(EOCK_API.Laser_API, 110);

		/// <summary>
		/// AUTO_TUNING_API is 15, so AxisTuningIsSupport is 15360 | 1 = 15361. Its function numbers
		/// (1 to 10 for AxisTuning) differ from the SPLCA_Tuning and Rot_Tuning numbers, even where
		/// the names end alike.
		/// </summary>
		public static readonly int AxisTuningIsSupport = CODE(EOCK_API.AUTO_TUNING_API, 1);
		public static readonly int AxisTuningSet1stLimit = CODE(EOCK_API.AUTO_TUNING_API, 2);
		public static readonly int AxisTuningSet2ndLimit = CODE(EOCK_API.AUTO_TUNING_API, 3);
		public static readonly int AxisTuningLimitCheck = CODE(EOCK_API.AUTO_TUNING_API, 4);
		public static readonly int AxisTuningGetDefault = CODE(EOCK_API.AUTO_TUNING_API, 5);
		public static readonly int AxisTuningSetData = CODE(EOCK_API.AUTO_TUNING_API, 6);
		public static readonly int AxisTuningStartCheck = CODE(EOCK_API.AUTO_TUNING_API, 7);
		public static readonly int AxisTuningStart = CODE(EOCK_API.AUTO_TUNING_API, 8);
		public static readonly int AxisTuningStop = CODE(EOCK_API.AUTO_TUNING_API, 9);
		public static readonly int AxisTuningGetStatus = CODE(EOCK_API.AUTO_TUNING_API, 10);
		/// <summary>
		/// The SpdTuning entries continue the same group from 11, giving 15371 to 15376. The
		/// SpdAdvTuning entries take 17 to 22 (15377 to 15382).
		/// </summary>
		public static readonly int SpdTuningIsSupport = CODE(EOCK_API.AUTO_TUNING_API, 11);
		public static readonly int SpdTuningGetDefault = CODE(EOCK_API.AUTO_TUNING_API, 12);
		public static readonly int SpdTuningSetData = CODE(EOCK_API.AUTO_TUNING_API, 13);
		public static readonly int SpdTuningStart = CODE(EOCK_API.AUTO_TUNING_API, 14);
		public static readonly int SpdTuningStop = CODE(EOCK_API.AUTO_TUNING_API, 15);
		public static readonly int SpdTuningGetStatus = CODE(EOCK_API.AUTO_TUNING_API, 16);
		public static readonly int SpdAdvTuningGetDefault = CODE(EOCK_API.AUTO_TUNING_API, 17);
		public static readonly int SpdAdvTuningSetData = CODE(EOCK_API.AUTO_TUNING_API, 18);
		public static readonly int SpdAdvTuningGainCal = CODE(EOCK_API.AUTO_TUNING_API, 19);
		public static readonly int SpdAdvTuningSwitchOn = CODE(EOCK_API.AUTO_TUNING_API, 20);
		public static readonly int SpdAdvTuningTurnOn = CODE(EOCK_API.AUTO_TUNING_API, 21);
		public static readonly int SpdAdvTuningTurnOff = CODE(EOCK_API.AUTO_TUNING_API, 22);

		/// <summary>
		/// AxisTuningSetWatchMode is function 23, code 15383. It follows the Spd entries
		/// numerically even though its name belongs with the AxisTuning block.
		/// </summary>
		public static readonly int AxisTuningSetWatchMode = CODE(EOCK_API.AUTO_TUNING_API, 23);

		/// <summary>
		/// SpdTuningStartCheck is function 24, code 15384. It is the highest AUTO_TUNING_API number
		/// here.
		/// </summary>
		public static readonly int SpdTuningStartCheck = CODE(EOCK_API.AUTO_TUNING_API, 24);

		/// <summary>
		/// Dev_Update_API is 16, so these entries span 16384 | 1 = 16385 to 16384 | 10 = 16394.
		/// </summary>
		public static readonly int Dev_isInfoReady = CODE(EOCK_API.Dev_Update_API, 1);
		public static readonly int Dev_Calleno_GetDevNum = CODE(EOCK_API.Dev_Update_API, 2);
		public static readonly int Dev_Calleno_GetDevID = CODE(EOCK_API.Dev_Update_API, 3);
		public static readonly int Dev_Calleno_GetDev = CODE(EOCK_API.Dev_Update_API, 4);
		public static readonly int Dev_Calleno_GetDevModule = CODE(EOCK_API.Dev_Update_API, 5);
		public static readonly int Dev_Calleno_GetModuleUnit = CODE(EOCK_API.Dev_Update_API, 6);
		public static readonly int Dev_Calleno_OpenBootMode = CODE(EOCK_API.Dev_Update_API, 7);
		public static readonly int Dev_Calleno_CloseBootMode = CODE(EOCK_API.Dev_Update_API, 8);
		public static readonly int Dev_Calleno_FileBurnin = CODE(EOCK_API.Dev_Update_API, 9);
		public static readonly int Dev_Calleno_GetBurninProgress = CODE(EOCK_API.Dev_Update_API, 10);




		/// <summary>
		/// SWP is 17, so SWPCycleStart is 17408 | 1 = 17409 and the group ends at
		/// SWPSetRapidTravelOverride, 17422.
		/// </summary>
		public static readonly int SWPCycleStart = CODE(EOCK_API.SWP, 1);
		public static readonly int SWPFeedhold = CODE(EOCK_API.SWP, 2);
		public static readonly int SWPJOG = CODE(EOCK_API.SWP, 3);
		public static readonly int SWPMPGSimulation = CODE(EOCK_API.SWP, 4);
		public static readonly int SWPSetMachinePosition = CODE(EOCK_API.SWP, 5);
		public static readonly int SWPSetManualControl = CODE(EOCK_API.SWP, 6);
		public static readonly int SWPReset = CODE(EOCK_API.SWP, 7);
		public static readonly int SWPSingleBlock = CODE(EOCK_API.SWP, 8);
		public static readonly int SWPModeSelection = CODE(EOCK_API.SWP, 9);
		public static readonly int SWPIncrementFeed = CODE(EOCK_API.SWP, 10);
		public static readonly int SWPSetSpindleOverride = CODE(EOCK_API.SWP, 11);
		public static readonly int SWPSetFeedrateOverride = CODE(EOCK_API.SWP, 12);
		public static readonly int SWPSetJOGOverride = CODE(EOCK_API.SWP, 13);
		public static readonly int SWPSetRapidTravelOverride = CODE(EOCK_API.SWP, 14);

		/// <summary>
		/// ADJUST_API is 18, giving codes 18432 | 1 = 18433 through 18436.
		/// </summary>
		public static readonly int Adjust_SetSpdPosingHomeOffset = CODE(EOCK_API.ADJUST_API, 1);
		public static readonly int Adjust_GetSpdPosingHomeOffset = CODE(EOCK_API.ADJUST_API, 2);
		public static readonly int Adjust_SaveSpdPosingHomeOffset = CODE(EOCK_API.ADJUST_API, 3);
		public static readonly int Adjust_GetSpdEncFeedbackPos = CODE(EOCK_API.ADJUST_API, 4);

		/// <summary>
		/// SERIAL_PARAM_API is 19, so SerialParamGetCapacity is 19456 | 1 = 19457. Functions 1 to
		/// 15 run consecutively up to SerialParamRestoreEnd at 19471.
		/// </summary>
		public static readonly int SerialParamGetCapacity = CODE(EOCK_API.SERIAL_PARAM_API, 1);
		public static readonly int SerialParamDump = CODE(EOCK_API.SERIAL_PARAM_API, 2);
		public static readonly int SerialParamPutValue = CODE(EOCK_API.SERIAL_PARAM_API, 3);
		public static readonly int SerialParamGetValue = CODE(EOCK_API.SERIAL_PARAM_API, 4);
		public static readonly int SerialParamReloadValue = CODE(EOCK_API.SERIAL_PARAM_API, 5);
		public static readonly int SerialParamGetStatus = CODE(EOCK_API.SERIAL_PARAM_API, 6);
		public static readonly int SerialParamIsReady = CODE(EOCK_API.SERIAL_PARAM_API, 7);
		public static readonly int SerialParamReset = CODE(EOCK_API.SERIAL_PARAM_API, 8);
		public static readonly int SerialParamGetResetStatus = CODE(EOCK_API.SERIAL_PARAM_API, 9);
		public static readonly int SerialParam_MemorySave = CODE(EOCK_API.SERIAL_PARAM_API, 10);
		public static readonly int SerialParam_SaveIsFinish = CODE(EOCK_API.SERIAL_PARAM_API, 11);
		public static readonly int SerialParamIsSupportParamReset = CODE(EOCK_API.SERIAL_PARAM_API, 12);
		public static readonly int SerialParamIsAbsEncoder = CODE(EOCK_API.SERIAL_PARAM_API, 13);
		public static readonly int SerialParamRestoreStart = CODE(EOCK_API.SERIAL_PARAM_API, 14);
		public static readonly int SerialParamRestoreEnd = CODE(EOCK_API.SERIAL_PARAM_API, 15);

		/// <summary>
		/// The SerialStateVar entries stay in the SERIAL_PARAM_API group and continue at 16, so
		/// this entry is 19472 and SerialStateVarServiceUnReg is 19473.
		/// </summary>
		public static readonly int SerialStateVarServiceReg = CODE(EOCK_API.SERIAL_PARAM_API, 16);
		public static readonly int SerialStateVarServiceUnReg = CODE(EOCK_API.SERIAL_PARAM_API, 17);
		//GetData
		public static readonly int SerialStateVarGetCapacity = CODE(EOCK_API.SERIAL_PARAM_API, 18);
		public static readonly int SerialStateVarDump = CODE(EOCK_API.SERIAL_PARAM_API, 19);
		public static readonly int SerialStateVarGetValue = CODE(EOCK_API.SERIAL_PARAM_API, 20);

		/// <summary>
		/// SerialParamIsNeedSave returns to the SerialParam names but keeps counting in the same
		/// group, as function 21, giving 19477.
		/// </summary>
		public static readonly int SerialParamIsNeedSave = CODE(EOCK_API.SERIAL_PARAM_API, 21);
		/// <summary>
		/// BODE_API is 20, so these entries run from 20480 | 1 = 20481 to 20480 | 12 = 20492.
		/// </summary>
		public static readonly int BODE_IsSupportAntiResonance = CODE(EOCK_API.BODE_API, 1);
		public static readonly int BODE_GetNotchFilterData = CODE(EOCK_API.BODE_API, 2);
		public static readonly int BODE_SetNotchFilterData = CODE(EOCK_API.BODE_API, 3);
		public static readonly int BODE_GetNotchFilterDisplay = CODE(EOCK_API.BODE_API, 4);
		public static readonly int BODE_StartSystemIdentify = CODE(EOCK_API.BODE_API, 5);
		public static readonly int BODE_GetIdentifyResult = CODE(EOCK_API.BODE_API, 6);
		public static readonly int BODE_GetFftDataLength = CODE(EOCK_API.BODE_API, 7);
		public static readonly int BODE_GetFrequencyData = CODE(EOCK_API.BODE_API, 8);
		public static readonly int BODE_GetGainData = CODE(EOCK_API.BODE_API, 9);
		public static readonly int BODE_GetPhaseData = CODE(EOCK_API.BODE_API, 10);
		public static readonly int BODE_StopSystemIdentify = CODE(EOCK_API.BODE_API, 11);
		public static readonly int BODE_GetResonancePoint = CODE(EOCK_API.BODE_API, 12);
		/// <summary>
		/// Grinder_API is 21, giving 21505 for Grinder_DoTune and 21506 for
		/// Grinder_GetGrinderResult.
		/// </summary>
		public static readonly int Grinder_DoTune = CODE(EOCK_API.Grinder_API, 1);
		public static readonly int Grinder_GetGrinderResult = CODE(EOCK_API.Grinder_API, 2);

		/// <summary>
		/// SerialDevice_API is 22, so the SD_ entries span 22528 | 1 = 22529 to 22528 | 11 = 22539.
		/// </summary>
		public static readonly int SD_IsSupportDAQ = CODE(EOCK_API.SerialDevice_API, 1);
		public static readonly int SD_GetSampleFrequency = CODE(EOCK_API.SerialDevice_API, 2);
		public static readonly int SD_GetSampleTime = CODE(EOCK_API.SerialDevice_API, 3);
		public static readonly int SD_SetSampleDivider = CODE(EOCK_API.SerialDevice_API, 4);
		public static readonly int SD_PutDAQChSetting = CODE(EOCK_API.SerialDevice_API, 5);
		public static readonly int SD_GetDAQChSetting = CODE(EOCK_API.SerialDevice_API, 6);
		public static readonly int SD_EnableDAQChannel = CODE(EOCK_API.SerialDevice_API, 7);
		public static readonly int SD_EnableSampleData = CODE(EOCK_API.SerialDevice_API, 8);
		public static readonly int SD_EnableAuxiliarySignal = CODE(EOCK_API.SerialDevice_API, 9);
		public static readonly int SD_GetNumDAQChannel = CODE(EOCK_API.SerialDevice_API, 10);
		public static readonly int SD_AdjustVelChirpSignal = CODE(EOCK_API.SerialDevice_API, 11);

		/// <summary>
		/// IOMapping_API is 23, giving 23553 through 23557 for the five IOMap_ entries.
		/// </summary>
		public static readonly int IOMap_GetHint = CODE(EOCK_API.IOMapping_API, 1);
		public static readonly int IOMap_GetTableLength = CODE(EOCK_API.IOMapping_API, 2);
		public static readonly int IOMap_LoadTable = CODE(EOCK_API.IOMapping_API, 3);
		public static readonly int IOMap_RestoreDefaultTable = CODE(EOCK_API.IOMapping_API, 4);
		public static readonly int IOMap_SaveTable = CODE(EOCK_API.IOMapping_API, 5);
		/// <summary>
		/// FrictionAdjust_API is set explicitly to 25, so these codes are 25600 | 1 = 25601 through
		/// 25600 | 9 = 25609. No enum member has the value 24, so no code falls in 24576..25599.
		/// </summary>
		public static readonly int FrictionAdjust_GetCtrlParam = CODE(EOCK_API.FrictionAdjust_API, 1);
		public static readonly int FrictionAdjust_SetCtrlParam = CODE(EOCK_API.FrictionAdjust_API, 2);
		public static readonly int FrictionAdjust_SetArcCuttingInfo = CODE(EOCK_API.FrictionAdjust_API, 3);
		public static readonly int FrictionAdjust_CheckDataStatus = CODE(EOCK_API.FrictionAdjust_API, 4);
		public static readonly int FrictionAdjust_GetDisplayData = CODE(EOCK_API.FrictionAdjust_API, 5);
		public static readonly int FrictionAdjust_GetRawData = CODE(EOCK_API.FrictionAdjust_API, 6);
		public static readonly int FrictionAdjust_GetRawDataIndex = CODE(EOCK_API.FrictionAdjust_API, 7);
		public static readonly int FrictionAdjust_Clear = CODE(EOCK_API.FrictionAdjust_API, 8);
		public static readonly int FrictionAdjust_SetFricCompMethod = CODE(EOCK_API.FrictionAdjust_API, 9);

		/// <summary>
		/// Supplies the group number that CODE shifts into the high bits. It is nested without a
		/// modifier, so it is private to OCK_CODE and outside code sees only the finished integers.
		/// Members without an initializer take the previous value plus one. Inserting, removing or
		/// reordering a member above FrictionAdjust_API therefore shifts every later implicit value
		/// and changes every code built from those groups.
		/// </summary>
		enum EOCK_API
		{
			/// <summary>
			/// CNC is pinned to 1 so that no group is 0. With group 0, CODE would return the bare
			/// function number. Because of this pin, the smallest code produced here is 1025.
			/// </summary>
			CNC = 1,
			/// <summary>
			/// From here the values count up by one: SERVO_DATA 2, DQ 3, XMLDB 4, SIMU 5, DNC 6,
			/// OPLOG 7, EVENT_TRIGGER 8, and so on up to IOMapping_API at 23.
			/// </summary>
			SERVO_DATA,
			DQ,
			XMLDB,
			SIMU,
			DNC,
			OPLOG,
			EVENT_TRIGGER,
			SerialPLCAxis_API,
			SRI,
			/// <summary>
			/// Robot takes 11 by counting. That is why Rot_API, the next member, lands on 12, as
			/// the Rot_ codes above assume.
			/// </summary>
			Robot,
			Rot_API,
			SERIAL_SERVO,
			Laser_API,
			AUTO_TUNING_API,
			Dev_Update_API,
			SWP,
			ADJUST_API,
			SERIAL_PARAM_API,
			BODE_API,
			Grinder_API,
			SerialDevice_API,
			IOMapping_API,
			/// <summary>
			/// The explicit 25 leaves 24 without a member, and it does not follow the count of the
			/// members above. If two members were added anywhere above, IOMapping_API would become
			/// 25 as well. Both groups would then produce identical codes, for example 25601 for
			/// function 1.
			/// </summary>
			FrictionAdjust_API = 25
		}

	}
}
