/*
 * Static wrappers that pass each call straight to a CKrnlAPI function, mostly SRI_ ones, and
 * return its result unchanged, so success or failure comes entirely from the kernel layer. The
 * read methods take structs by ref for the kernel to fill. The write methods pass structs by
 * value. COM ports are addressed by nComNo, and stations within them by nStationNo.
 */
using Calleno.OpenCNC.CallenoRemoteInterfaceStruct;
using Calleno.OpenCNC.CallenoRemoteInterfaceEnum;

namespace Calleno.OpenCNC
{
    public class CallenoRemoteInterfaceAPI
    {
        /// <summary>
        /// Returns whatever NcGetSRISupportFuncNum reports; no other kernel call is made.
        /// </summary>
        public static int ReadSupportComPortNum()
        {
            return CKrnlAPI.NcGetSRISupportFuncNum();
        }

        public static bool ReadComPortConfig( int nComNo, ref TComPortConfig config )
        {
            return CKrnlAPI.SRI_ReadComPortConfig( nComNo, ref config );
        }

        public static bool ReadComPortDbState( int nComNo,ref TComPortDbState dbState )
        {
            return CKrnlAPI.SRI_ReadComPortDbState(nComNo, ref dbState );
        }

        public static bool WriteComPortConfig(int nComNo, TComPortConfig config)
        {
            return CKrnlAPI.SRI_WriteComPortConfig( nComNo, config );
        }

        /// <summary>
        /// One call fills two structs for the same station: the parameter values and the install
        /// values.
        /// </summary>
        public static bool ReadStationInfo( int nComNo, int nStationNo, ref TStationInfo paramInfo, ref TStationInfo installInfo)
        {
            return CKrnlAPI.SRI_ReadStationInfo( nComNo, nStationNo, ref paramInfo, ref installInfo );
        }
        public static bool ReadStationDbState(int nComNo, int nStationNo, ref TStationDbState dbState)
        {
            return CKrnlAPI.SRI_ReadStationDbState( nComNo, nStationNo, ref dbState );
        }

        public static bool ReadStationState(int nComNo, int nStationNo, ref TStationState state)
        {
            return CKrnlAPI.SRI_ReadStationState( nComNo, nStationNo, ref state );
        }

        public static bool WriteStationInfo(int nComNo, int nStationNo, TStationInfo info)
        {
            return CKrnlAPI.SRI_WriteStationInfo( nComNo, nStationNo, info );
        }

        /// <summary>
        /// Takes no port or station, so it covers all station info at once; nRepeatRbit is passed
        /// by ref for the kernel to read or update.
        /// </summary>
        public static bool SaveStationInfo( ref int nRepeatRbit )
        {
            return CKrnlAPI.SRI_SaveStationInfo( ref nRepeatRbit );
        }

        /// <summary>
        /// bModuleSelected marks which modules receive the file named by szFileName.
        /// </summary>
        public static bool UpdateFirmware( int nComNo, int nStationNo, bool[] bModuleSelected, string szFileName )
        {
            return CKrnlAPI.SRI_UpdateFirmware( nComNo, nStationNo, bModuleSelected, szFileName );
        }

        /// <summary>
        /// Reads percent and state through SRI_UpdateFirmwareProgress.
        /// </summary>
        public static bool GetUpdateProgress( ref int nPercent, ref int nState )
        {
            return CKrnlAPI.SRI_UpdateFirmwareProgress( ref nPercent, ref nState );
        }

        public static bool QueryModuleInfo()
        {
            return CKrnlAPI.SRI_QueryModuleInfo();
        }
    }
}
