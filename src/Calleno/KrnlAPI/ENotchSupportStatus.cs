/*
 * Three-state answer for notch support: not supported, supported, or not yet known.
 */
namespace Calleno.KrnlAPI
{
    public enum ENotchSupportStatus
    {
        NOT_SUPPORT = 0,
        SUPPORT     = 1,
        YET_UNKNOWN = 2
    };
}
