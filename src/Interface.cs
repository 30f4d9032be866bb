/*
 * Declares AxisState, axis-variable identifiers grouped as 1–2, 101 and 201–207, and
 * CheckedRegisterEventHandler, a delegate for handlers that receive a RegisterValueChangeArgs.
 */
using System.Security;
using Calleno.KrnlAPI;

namespace Calleno.OpenCNC
{
    public enum AxisState
    {
        AX_VAR_PCOMP_SPACE              = 1, 
        AX_VAR_PCOMP_HOMEIDX            = 2,
        AX_VAR_HOME_STATUS              = 101,
        AX_VAR_FricComp_Method          = 201,
        AX_VAR_IsDrvSupportTFF          = 202,
        AX_VAR_TFFGlitchCompLStatus     = 203,
        AX_VAR_MotorInerita             = 204,
        AX_VAR_RatedTorque              = 205,
        AX_VAR_FricCoeff_StaticFricPos  = 206,
        AX_VAR_FricCoeff_StaticFricNeg  = 207
    };

    public delegate void CheckedRegisterEventHandler(RegisterValueChangeArgs e);
}
