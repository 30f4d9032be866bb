/*
 * Request and result structs for listing device stations with their modules and units, and for
 * reading and writing remote-interface serial port and station settings, including firmware update
 * progress. The Syn_ results hold plain values or embedded info structs and have no hr, while each
 * remote-interface result opens with an int hr. Fields lay out in declaration order.
 */
namespace Calleno.OpenCNC
{
    #region Device modules

    internal struct In_OCK_Syn_GetDev
    {
        public int nStationID;
    }

    internal struct Out_OCK_Syn_GetDev
    {
        public int nType;
        public TCallenoDev info;
    }

    internal struct In_OCK_Syn_GetDevID
    {
        public int nNo;
    }

    internal struct Out_OCK_Syn_GetDevID
    {
        /// <summary>
        /// Returns an nStationID with the same name and type as the first field of the GetDev,
        /// GetDevModule and GetModuleUnit requests.
        /// </summary>
        public int nStationID;
    }

    internal struct In_OCK_Syn_GetDevModule
    {
        public int nStationID;
        public int nModuleNo;
    }

    internal struct Out_OCK_Syn_GetDevModule
    {
        public TDevModule info;
    }

    internal struct Out_OCK_Syn_GetDevNum
    {
        public int nCount;
    }

    internal struct In_OCK_Syn_GetModuleUnit
    {
        public int nStationID;
        public int nModNo;
        public int nUnitNo;
    }

    internal struct Out_OCK_Syn_GetModuleUnit
    {
        public TModuleUnit info;
    }

    internal struct Out_OCK_Syn_ModlueBurnIn
    {
        /// <summary>
        /// bAlarm here and bReady below are bools, which the marshaler maps from a four-byte BOOL,
        /// with any nonzero value read as true.
        /// </summary>
        public bool bAlarm;
    }

    internal struct Out_OCK_isDeviceInfoReady
    {
        public bool bReady;
    }
    #endregion

    #region Remote interface

    internal struct Out_OCK_SRI_QueryModuleInfoParams
    {
        public int hr;
    }

    internal struct In_OCK_SRI_ReadComPortConfigParams
    {
        public int nComPortNo;
    }

    internal struct Out_OCK_SRI_ReadComPortConfigParams
    {
        public int hr;
        public int bEnabled;
        public int nProtocolType;
        public int nBaudrate;
        public int nControlMode;
        public int nScanTime;
        public int nTimeout;
    }

    internal struct In_OCK_SRI_ReadCommDbStateParams
    {
        public int nComPortNo;
    }

    internal struct Out_OCK_SRI_ReadCommDbStateParams
    {
        public int hr;
        public int bRunning;
        public int nRealScanTime;
    }

    internal struct In_OCK_SRI_ReadStationDbStateParams
    {
        public int nComPortNo;
        public int nStationNo;
    }

    internal struct Out_OCK_SRI_ReadStationDbStateParams
    {
        public int hr;
        public CallenoRemoteInterfaceStruct.TStationDbState StationDbState;
    }

    internal struct In_OCK_SRI_ReadStationInfoParams
    {
        public int nComPortNo;
        public int nStationNo;
    }

    internal struct In_OCK_SRI_ReadStationStateParams
    {
        public int nComPortNo;
        public int nStationNo;
    }

    internal struct Out_OCK_SRI_SaveStationInfoParams
    {
        public int hr;
        public int nRepeatRbit;
    }

    internal struct Out_OCK_SRI_UpdateFirmwareParams
    {
        public int hr;
    }

    internal struct Out_OCK_SRI_UpdateFirmwareProgressParams
    {
        public int hr;
        public int nPercent;
        public int nState;
    }

    /// <summary>
    /// Repeats the six fields of Out_OCK_SRI_ReadComPortConfigParams in the same order, with
    /// nComPortNo where the result has hr, so a read result can be copied field by field into a
    /// write request.
    /// </summary>
    internal struct In_OCK_SRI_WriteComPortConfigParams
    {
        public int nComPortNo;
        public int bEnabled;
        public int nProtocolType;
        public int nBaudrate;
        public int nControlMode;
        public int nScanTime;
        public int nTimeout;
    }

    internal struct Out_OCK_SRI_WriteComPortConfigParams
    {
        public int hr;
    }

    internal struct Out_OCK_SRI_WriteStationInfoParams
    {
        public int hr;
    }
    #endregion
}
