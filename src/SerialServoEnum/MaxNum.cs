/*
 * Holds fixed integer limits as public constants for the serial servo enumerations, such as AXIS
 * 16 and SPINDLE 6.
 */
namespace Calleno.OpenCNC.SerialServoEnum
{
    /// <summary>
    /// MaxNum
    /// </summary> 
    public class MaxNum
    {
        public const int AXIS       = 16;
        public const int SPINDLE    = 6;
        public const int SUB_PARAM  = 4;
        public const int SPLCA      = 32;
        public const int ROT        = 3;
    }
}
