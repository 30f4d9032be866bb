/*
 * Plain value structs whose fields are marshaled between managed and unmanaged memory for serial
 * servo parameters and state variables, axis and spindle tuning, Bode identification with notch
 * filters, and friction adjustment. Types prefixed In_ hold request fields and types prefixed Out_
 * hold result fields, and each Out_ type in this file opens with an int hr before its data. None
 * of them has behaviour. C# structs default to sequential layout, so declaration order, field
 * types and fixed buffer sizes decide the byte offsets the unmanaged side reads. A default
 * instance holds zeros and null references until it is filled.
 */
using System.Runtime.InteropServices;

namespace Calleno.OpenCNC
{
    #region Serial servo parameters and state variables

    internal struct Out_OCK_AxisParamGetTypeOfChArray
    {
        public int hr;
        /// <summary>
        /// ByValArray places nChTypeArray inline as SerialServoEnum.MaxNum.AXIS ints right after
        /// hr, so the struct's size follows that constant, which the attribute needs as a
        /// compile-time const. A struct read back from native memory gets an array of exactly that
        /// length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SerialServoEnum.MaxNum.AXIS)]
        public int[] nChTypeArray;
    }

    /// <summary>
    /// Picks one state value by nAxisID and nNo; both ints cross as they are, and nothing on this
    /// side checks their range.
    /// </summary>
    internal struct In_OCK_AxisStateGetValue
    {
        public int nAxisID;
        public int nNo;
    }

    internal struct Out_OCK_GetProtocolType
    {
        public int hr;
        public int nProtocolType;
    }

    internal struct In_OCK_SSV_GetDeviceInfoParams
    {
        public int nAxisId;
        public int nFunctionCode;
    }

    /// <summary>
    /// CharSet.Auto makes szDeviceInfo a UTF-16 buffer on Windows, so the 256-character field takes
    /// 512 bytes starting at offset 4. The native writer must fit its text and the terminating null
    /// into that space.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct Out_OCK_SSV_GetDeviceInfoParams
    {
        public int hr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] // SIZE_DEF.STR
        public string szDeviceInfo;
    }

    /// <summary>
    /// nLength travels as a plain int beside nType and nDeviceID; the struct holds no buffer, so it
    /// stays 12 bytes whatever length it names.
    /// </summary>
    internal struct In_OCK_SerialParamDump
    {
        public int nType;
        public int nDeviceID;
        public int nLength;
    }

    /// <summary>
    /// nType and nDeviceID open most serial parameter requests in this order; putting any new field
    /// after them leaves these two at offsets 0 and 4.
    /// </summary>
    internal struct In_OCK_SerialParamGetActiveEncoder
    {
        public int nType;
        public int nDeviceID;
    }

    internal struct Out_OCK_SerialParamGetActiveEncoder
    {
        public int hr;
        /// <summary>
        /// isAbsolute is a four-byte int, not a bool, so whatever value the native side stores
        /// arrives unchanged, with no true/false mapping.
        /// </summary>
        public int isAbsolute;
    }

    internal struct In_OCK_SerialParamGetCapacity
    {
        public int nType;
        public int nDeviceID;
    }

    internal struct Out_OCK_SerialParamGetCapacity
    {
        public int hr;
        public int nCapacity;
    }

    internal struct In_OCK_SerialParamGetResetStatus
    {
        public int nType;
        public int nDeviceID;
    }

    internal struct Out_OCK_SerialParamGetResetStatus
    {
        public int hr;
        public int nStatus;
    }

    internal struct In_OCK_SerialParamGetStatus
    {
        public int nType;
        public int nDeviceID;
        public int nNo;
    }

    internal struct Out_OCK_SerialParamGetStatus
    {
        public int hr;
        public int nStatus;
    }

    internal struct In_OCK_SerialParamGetValue
    {
        public int nType;
        public int nDeviceID;
        public int nNo;
    }

    internal struct Out_OCK_SerialParamGetValue
    {
        /// <summary>
        /// hr, nValue and nStatus are three independent ints at offsets 0, 4 and 8; reading nValue
        /// alone ignores the two status fields beside it.
        /// </summary>
        public int hr;
        public int nValue;
        public int nStatus;
    }

    internal struct In_OCK_SerialParamIsNeedSave
    {
        public int nType;
        public int nDeviceID;
    }

    internal struct Out_OCK_SerialParamIsNeedSave
    {
        public int hr;
        public int isNeedMemorySave;
    }

    internal struct In_OCK_SerialParamIsReady
    {
        public int nType;
    }

    internal struct Out_OCK_SerialParamIsReady
    {
        public int hr;
        public int isReady;
    }

    internal struct In_OCK_SerialParamPutValue
    {
        public int nType;
        public int nDeviceID;
        public int nNo;
        public int nValue;
        /// <summary>
        /// A bool field in a marshaled struct defaults to a four-byte Win32 BOOL, so bRestore makes
        /// this struct non-blittable and is sent as 1 for true and 0 for false. Placed last at
        /// offset 16, it leaves the four ints before it at 0, 4, 8 and 12.
        /// </summary>
        public bool bRestore;
    }

    internal struct Out_OCK_SerialParamPutValue
    {
        public int hr;
        public int nStatus;
    }

    internal struct In_OCK_SerialParamReloadValue
    {
        public int nType;
        public int nDeviceID;
        public int nNo;
    }

    internal struct Out_OCK_SerialParamReloadValue
    {
        public int hr;
        public int nStatus;
    }

    internal struct In_OCK_SerialParamReset
    {
        public int nType;
        public int nDeviceID;
    }

    internal struct Out_OCK_SerialParamReset
    {
        public int hr;
    }

    internal struct Out_OCK_SerialParamRestoreEnd
    {
        public int hr;
    }

    internal struct Out_OCK_SerialParamRestoreStart
    {
        public int hr;
    }

    internal struct In_OCK_SerialParamSupportParamReset
    {
        public int nType;
        public int nDeviceID;
    }

    internal struct Out_OCK_SerialParamSupportParamReset
    {
        public int hr;
        public int isSupport;
    }

    internal struct In_OCK_SerialParam_MemorySave
    {
        public int nType;
        public int nDeviceID;
    }

    internal struct Out_OCK_SerialParam_MemorySave
    {
        public int hr;
        /// <summary>
        /// Unlike the int flags around it, isSupport is a bool: the marshaler reads it from a
        /// four-byte BOOL and maps any nonzero value to true.
        /// </summary>
        public bool isSupport;
    }

    internal struct In_OCK_SerialParam_SaveResult
    {
        public int nType;
        public int nDeviceID;
    }

    internal struct Out_OCK_SerialParam_SaveResult
    {
        public int hr;
        public int nResult;
    }

    internal struct Out_OCK_SerialServoIsConnect
    {
        public int hr;
        public int isConnect;
    }

    internal struct In_OCK_SerialStateVarDump
    {
        public int nHandle;
        public int nLength;
    }

    internal struct In_OCK_SerialStateVarGetCapacity
    {
        public int nHandle;
    }

    internal struct Out_OCK_SerialStateVarGetCapacity
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_SerialStateVarGetValue
    {
        public int nHandle;
        public int nLength;
    }

    internal struct In_OCK_SerialStateVarServiceReg
    {
        public int nType;
        public int nDeviceID;
    }

    internal struct Out_OCK_SerialStateVarServiceReg
    {
        public int hr;
        /// <summary>
        /// nHandle comes back next to isSuccess, which is its own int apart from hr. The capacity,
        /// dump, get-value and unregister requests each carry an int field with this same name,
        /// nHandle.
        /// </summary>
        public int nHandle;
        public int isSuccess;
    }

    internal struct In_OCK_SerialStateVarServiceUnReg
    {
        public int nHandle;
    }

    internal struct Out_OCK_SerialStateVarServiceUnReg
    {
        public int hr;
        public int isSuccess;
    }

    internal struct In_OCK_ServoReadDataParams
    {
        /// <summary>
        /// This pair spells the axis field nAxisId, while the tuning structs use nAxisID;
        /// reflection or serialization that matches fields by name has to follow each spelling as
        /// written.
        /// </summary>
        public int nAxisId;
        public int nIndex;
        public int nSubIndex;
    }

    internal struct Out_OCK_ServoReadDataParams
    {
        public int hr;
        public int nValue;
        public int nStatus;
    }

    internal struct In_OCK_ServoWriteDataParams
    {
        public int nAxisId;
        public int nIndex;
        public int nSubIndex;
        public int nValue;
    }

    internal struct Out_OCK_ServoWriteDataParams
    {
        public int hr;
        public int nStatus;
    }
    #endregion

    #region Axis tuning

    internal struct In_OCK_AxisTuning1stLimit
    {
        public int nAxisID;
    }

    internal struct Out_OCK_AxisTuning1stLimit
    {
        public int hr;
    }

    internal struct In_OCK_AxisTuning2ndLimit
    {
        public int nAxisID;
    }

    internal struct Out_OCK_AxisTuning2ndLimit
    {
        public int hr;
    }

    internal struct In_OCK_AxisTuningGetDefault
    {
        public int nAxisID;
    }

    internal struct Out_OCK_AxisTuningGetDefault
    {
        public int hr;
        /// <summary>
        /// nTuningMode and nMachineType come back in the same order In_OCK_AxisTuningSetData takes
        /// them after nAxisID, so a default read can be copied field by field into a set request.
        /// </summary>
        public int nTuningMode;
        public int nMachineType;
    }

    internal struct In_OCK_AxisTuningGetStatus
    {
        public int nAxisID;
    }

    internal struct Out_OCK_AxisTuningGetStatus
    {
        public int hr;
        /// <summary>
        /// nResult and isFinish are two independent ints after hr; nothing in the layout ties one
        /// to the other, so each has to be read on its own.
        /// </summary>
        public int nResult;
        public int isFinish;
    }

    internal struct In_OCK_AxisTuningIsSupport
    {
        public int nAxisID;
    }

    internal struct Out_OCK_AxisTuningIsSupport
    {
        public int hr;
        public int isSupport;
    }

    internal struct In_OCK_AxisTuningLimitCheck
    {
        public int nAxisID;
    }

    internal struct Out_OCK_AxisTuningLimitCheck
    {
        public int hr;
        /// <summary>
        /// Default packing aligns doubles to eight bytes, so four padding bytes follow hr: MinRange
        /// sits at offset 8, MaxRange at 16 and nLimitCheck at 24, and the whole struct rounds up
        /// to 32 bytes. The native struct must use the same alignment for the fields to line up.
        /// </summary>
        public double MinRange;
        public double MaxRange;
        public int nLimitCheck;
    }

    internal struct In_OCK_AxisTuningSetData
    {
        public int nAxisID;
        public int nTuningMode;
        public int nMachineType;
    }

    internal struct Out_OCK_AxisTuningSetData
    {
        public int hr;
    }

    internal struct In_OCK_AxisTuningSetWatchMode
    {
        public int nAxisID;
        public int isWatchMode;
    }

    internal struct Out_OCK_AxisTuningSetWatchMode
    {
        public int hr;
    }

    internal struct In_OCK_AxisTuningStart
    {
        public int nAxisID;
    }

    internal struct Out_OCK_AxisTuningStart
    {
        public int hr;
    }

    internal struct In_OCK_AxisTuningStartCheck
    {
        public int nAxisID;
    }

    internal struct Out_OCK_AxisTuningStartCheck
    {
        public int hr;
        public int isStartPosOk;
    }

    internal struct In_OCK_AxisTuningStop
    {
        public int nAxisID;
    }

    internal struct Out_OCK_AxisTuningStop
    {
        public int hr;
    }
    #endregion

    #region Spindle tuning and adjust

    internal struct In_OCK_Adjust_GetSpdEncFeedbackPos
    {
        /// <summary>
        /// The adjust structs name the spindle nSpdID while the tuning structs use nSpindleID; in
        /// both it is a single int at offset 0.
        /// </summary>
        public int nSpdID;
    }

    internal struct Out_OCK_Adjust_GetSpdEncFeedbackPos
    {
        public int hr;
        public int nPosition;
    }

    internal struct In_OCK_Adjust_GetSpdPosingHomeOffset
    {
        public int nSpdID;
    }

    internal struct Out_OCK_Adjust_GetSpdPosingHomeOffset
    {
        public int hr;
        public int nPosition;
    }

    internal struct In_OCK_Adjust_SaveSpdPosingHomeOffset
    {
        public int nSpdID;
    }

    internal struct Out_OCK_Adjust_SaveSpdPosingHomeOffset
    {
        public int hr;
    }

    internal struct In_OCK_Adjust_SetSpdPosingHomeOffset
    {
        public int nSpdID;
        public int nPosition;
    }

    internal struct Out_OCK_Adjust_SetSpdPosingHomeOffset
    {
        public int hr;
    }

    internal struct In_OCK_SpdAdvTuningGainCalculation
    {
        public int nBandWidth;
    }

    internal struct Out_OCK_SpdAdvTuningGainCalculation
    {
        public int hr;
        public int nPosGain;
        public int nSpeedGain;
        /// <summary>
        /// The request carries only nBandWidth, with no spindle ID, and this result returns five
        /// ints after hr at offsets 4 through 20. The fourth one is spelled nSpeedIntergralTime,
        /// and code that binds by name must keep that spelling.
        /// </summary>
        public int nSpeedIntergralTime;
        public int nSpeedFilterTime;
        public int nTorqueFilterTime;
    }

    internal struct In_OCK_SpdAdvTuningGetDefault
    {
        /// <summary>
        /// GetDefault and In_OCK_SpdAdvTuningSetData both address a value by nSpindleID then
        /// nDataIndex, so the same pair reads a default and writes a new value.
        /// </summary>
        public int nSpindleID;
        public int nDataIndex;
    }

    internal struct Out_OCK_SpdAdvTuningGetDefault
    {
        public int hr;
        public int nValue;
    }

    internal struct In_OCK_SpdAdvTuningSetData
    {
        public int nSpindleID;
        public int nDataIndex;
        public int nValue;
    }

    internal struct Out_OCK_SpdAdvTuningSetData
    {
        public int hr;
    }

    internal struct In_OCK_SpdAdvTuningSwitchOn
    {
        public int nSpindleID;
    }

    internal struct Out_OCK_SpdAdvTuningSwitchOn
    {
        public int hr;
    }

    /// <summary>
    /// This result spells TurnOff while its request, In_OCK_SpdAdvTuningTurnoff, spells Turnoff, so
    /// the two names don't pair under a case-sensitive match.
    /// </summary>
    internal struct Out_OCK_SpdAdvTuningTurnOff
    {
        public int hr;
    }

    internal struct In_OCK_SpdAdvTuningTurnoff
    {
        public int nSpindleID;
    }

    internal struct In_OCK_SpdTuningGetDefault
    {
        public int nSpindleID;
    }

    internal struct Out_OCK_SpdTuningGetDefault
    {
        public int hr;
        public int nTuningMode;
        public int nMachineType;
    }

    internal struct In_OCK_SpdTuningGetStatus
    {
        public int nSpindleID;
    }

    internal struct Out_OCK_SpdTuningGetStatus
    {
        public int hr;
        public int nResult;
        public int isFinish;
    }

    internal struct In_OCK_SpdTuningIsSupport
    {
        public int nSpindleID;
    }

    internal struct Out_OCK_SpdTuningIsSupport
    {
        public int hr;
        public int isSupport;
    }

    internal struct In_OCK_SpdTuningSetData
    {
        public int nSpindleID;
        public int nTuningMode;
        public int nMachineType;
    }

    internal struct Out_OCK_SpdTuningSetData
    {
        public int hr;
    }

    internal struct In_OCK_SpdTuningStart
    {
        public int nSpindleID;
    }

    internal struct Out_OCK_SpdTuningStart
    {
        public int hr;
    }

    internal struct In_OCK_SpdTuningStartCheck
    {
        public int nSpindleID;
    }

    internal struct Out_OCK_SpdTuningStartCheck
    {
        public int hr;
        public int isTuningStartOk;
    }

    internal struct In_OCK_SpdTuningStop
    {
        public int nSpindleID;
    }

    internal struct Out_OCK_SpdTuningStop
    {
        public int hr;
    }
    #endregion

    #region Bode analysis and notch filter

    internal struct In_OCK_BODE_GetFftDataLength
    {
        public int nObjectType;
        public int nObjectID;
    }

    internal struct Out_OCK_BODE_GetFftDataLength
    {
        public int hr;
        public int nTotalLength;
    }

    /// <summary>
    /// Frequency, gain and phase requests share one layout of nObjectType, nObjectID, nDataIndex
    /// and nDataLength, so the same four values can fill each of the three.
    /// </summary>
    internal struct In_OCK_BODE_GetFrequencyData
    {
        public int nObjectType;
        public int nObjectID;
        public int nDataIndex;
        public int nDataLength;
    }

    internal struct In_OCK_BODE_GetGainData
    {
        public int nObjectType;
        public int nObjectID;
        public int nDataIndex;
        public int nDataLength;
    }

    internal struct In_OCK_BODE_GetIdentifyResult
    {
        public int nObjectType;
        public int nObjectID;
    }

    internal struct Out_OCK_BODE_GetIdentifyResult
    {
        public int hr;
        public int nIsSuccess;
        public int nIsFinish;
    }

    internal struct In_OCK_BODE_GetNotchFilterData
    {
        public int nObjectType;
        public int nObjectID;
        public int nFilterID;
    }

    internal struct Out_OCK_BODE_GetNotchFilterData
    {
        public int hr;
        /// <summary>
        /// FilterData is embedded by value after hr, so this struct's size and the offsets inside
        /// it come from TNotchFilterData, the same type In_OCK_BODE_SetNotchFilterData carries.
        /// </summary>
        public TNotchFilterData FilterData;
    }

    internal struct In_OCK_BODE_GetNotchFilterDisplay
    {
        public int nObjectType;
        public int nObjectID;
        public int nFilterID;
    }

    internal struct Out_OCK_BODE_GetNotchFilterDisplay
    {
        public int hr;
        public TDisplayBoundary BoundData;
    }

    internal struct In_OCK_BODE_GetPhaseData
    {
        public int nObjectType;
        public int nObjectID;
        public int nDataIndex;
        public int nDataLength;
    }

    internal struct In_OCK_BODE_GetResonancePoint
    {
        public int nObjectType;
        public int nObjectID;
    }

    internal struct Out_OCK_BODE_GetResonancePoint
    {
        public int hr;
        public int nResonanceFreq;
        public int nResonancePeak;
    }

    internal struct In_OCK_BODE_IsSupportAntiResonance
    {
        public int nObjectType;
        public int nObjectID;
    }

    internal struct Out_OCK_BODE_IsSupportAntiResonance
    {
        public int hr;
        /// <summary>
        /// Status is an enum field, marshaled as its underlying integer type, so its width and the
        /// struct's size follow that enum's declaration.
        /// </summary>
        public Calleno.KrnlAPI.ENotchSupportStatus Status;
    }

    internal struct In_OCK_BODE_SetNotchFilterData
    {
        public int nObjectType;
        public int nObjectID;
        public int nFilterID;
        /// <summary>
        /// FilterData follows the same three int selectors as the get request, so a value read from
        /// Out_OCK_BODE_GetNotchFilterData can be written straight back here.
        /// </summary>
        public TNotchFilterData FilterData;
    }

    internal struct Out_OCK_BODE_SetNotchFilterData
    {
        public int hr;
    }

    internal struct In_OCK_BODE_StartSystemIdentify
    {
        public int nObjectType;
        public int nObjectID;
    }

    internal struct Out_OCK_BODE_StartSystemIdentify
    {
        public int hr;
    }

    internal struct In_OCK_BODE_StopSystemIdentify
    {
        public int nObjectType;
        public int nObjectID;
    }

    internal struct Out_OCK_BODE_StopSystemIdentify
    {
        public int hr;
    }
    #endregion

    #region Friction adjust

    internal struct Out_OCK_FrictionAdjust_CheckDataStatus
    {
        public int hr;
        public int nStatus;
    }

    internal struct Out_OCK_FrictionAdjust_Clear
    {
        public int hr;
    }

    internal struct In_OCK_FrictionAdjust_GetCtrlParam
    {
        public int nAxisID;
    }

    internal struct Out_OCK_FrictionAdjust_GetCtrlParam
    {
        public int hr;
        /// <summary>
        /// tCtrlParam embeds a TMotorParam by value, the same type
        /// In_OCK_FrictionAdjust_SetCtrlParam sends after nAxisID.
        /// </summary>
        public TMotorParam tCtrlParam;
    }

    internal struct In_OCK_FrictionAdjust_GetDisplayData
    {
        /// <summary>
        /// Here the length comes before the axis index, the reverse of most requests in this file;
        /// In_OCK_FrictionAdjust_GetRawData keeps that order and adds nDataType last.
        /// </summary>
        public int nDataLength;
        public int nAxisIndex;
    }

    internal struct In_OCK_FrictionAdjust_GetRawData
    {
        public int nDataLength;
        public int nAxisIndex;
        public int nDataType;
    }

    internal struct Out_OCK_FrictionAdjust_GetRawDataIndex
    {
        public int hr;
        public int nStartIndex;
        public int nEndIndex;
    }

    internal struct In_OCK_FrictionAdjust_SetArcCuttingInfo
    {
        public int nFirstAxisID;
        public int nSecondAxisID;
        /// <summary>
        /// The two int axis IDs fill eight bytes, so Radius and FeedRate land on aligned offsets 8
        /// and 16 with no padding, and the struct is 24 bytes.
        /// </summary>
        public double Radius;
        public double FeedRate;
    }

    internal struct Out_OCK_FrictionAdjust_SetArcCuttingInfo
    {
        public int hr;
    }

    internal struct In_OCK_FrictionAdjust_SetCtrlParam
    {
        public int nAxisID;
        public TMotorParam tCtrlParam;
    }

    internal struct Out_OCK_FrictionAdjust_SetCtrlParam
    {
        public int hr;
    }

    internal struct In_OCK_FrictionAdjust_SetFricCompMethod
    {
        public int nCompMethod;
    }

    internal struct Out_OCK_FrictionAdjust_SetFricCompMethod
    {
        public int hr;
    }
    #endregion
}
