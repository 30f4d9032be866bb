/*
 * Values 0 to 4 match ThreadPriority, so MMI_Thread casts between them directly.
 */
namespace Calleno.OpenCNC.Threading
{
    public enum MMI_ThreadPriority
    {
        Lowest = 0,
        BelowNormal,
        Normal,
        AboveNormal,
        Highest
    }
}
