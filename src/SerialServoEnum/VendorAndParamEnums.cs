/*
 * Declares enums for serial servo handling: a failure marker, drive vendor codes that use negative
 * values for busy and fail, and four standardization directions.
 */
namespace Calleno.OpenCNC
{
    namespace SerialServoEnum
    {
        public enum GetSerialParamState : int
        {
            Fail = -1
        }
        public enum Vendor : int
        {
            INIT = 0,
            CTB_M2 = 500,
            CALLENO_M2_3rd_PARTY = 600,
            YASKAWA_M2_SIGMA5 = 1000,
            YASKAWA_M2_SIGMA7 = 1100,
            YASKAWA_M2_SIGMAM = 1200,
            YASKAWA_M2_SIGMA7S_FT20 = 1300,
            CALLENO_M2 = 2000,

            /* Special err msg */
            BUSY = -999,
            FAIL = -9999
        };

        public enum StandlizeType : int
        {
            ReadData = 0,
            /// <summary>
            /// The values after ReadData follow on implicitly: WriteData is 1, SerialToCNC 2 and
            /// CNCToSerial 3.
            /// </summary>
            WriteData,
            SerialToCNC,
            CNCToSerial
        };

    }
}
