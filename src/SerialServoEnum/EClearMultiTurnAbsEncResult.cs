namespace Calleno.OpenCNC.SerialServoEnum
{
    /// <summary>
    /// Values are fixed codes from the driver, not declared in numeric order; SUCCESS is 2 and
    /// NOT_SUPPORT is 0, so a zero-initialized result reads as NOT_SUPPORT.
    /// </summary>
    public enum  EClearMultiTurnAbsEncResult
    {
        // clear multi-turn absolute encoder successfully. The power of the servo driver must be turned off and then on again (AC power supply loss might be needed) 
        SUCCESS = 2,

        // the command is not supported for the corresponding servo driver
        NOT_SUPPORT = 0,

        // the servo is not in the Servo-Off state
        NOT_SV_OFF = 1,

        // other failures, e.g the multi-absolute encoder does not support this feature 
        FAIL = 3,
    }
}
