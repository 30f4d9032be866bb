/*
 * Exposes grinder tuning as two static calls forwarding to CKrnlAPI: DoTune starts a tuning step
 * for a spindle and encoder at a speed, and GetTunningResult reads back readiness, speed,
 * magnitude and angles.
 */
using System;

namespace Calleno.OpenCNC
{
    public class GrinderAPI
    {
        #region Enum
        /// <summary>
        /// DoTune sends these as int, so they travel as 0, 1 and 2.
        /// </summary>
        public enum EEncoderType
        {
            Unknow = 0,
            SpindleSecondEncoder,
            AxisSecondEncoder,
        }
        #endregion

        #region API
        public static bool DoTune(int nTunningState, int nSpindleID, EEncoderType nEncoderType, int nEncoderID, int nSpeed)
        {
            return CKrnlAPI.Grinder_DoTune(nTunningState, nSpindleID, (int)nEncoderType, nEncoderID, nSpeed);
        }

        /// <summary>
        /// Forwards to Grinder_GetGrinderResult; all seven outputs are passed by ref.
        /// </summary>
        public static bool GetTunningResult(ref int nReady, ref int nSpeed, ref double Magnitude, ref double Theta,
                                            ref double AlphaAngle, ref double BetaAngle, ref double GammaAngle)
        {
            return CKrnlAPI.Grinder_GetGrinderResult(ref nReady, ref nSpeed, ref Magnitude, ref Theta, ref AlphaAngle, ref BetaAngle, ref GammaAngle);
        }
        #endregion

    }
}
