/*
 * Two small enums: EDevice_Type numbers device kinds 0 to 20 plus NOT_DEFINE at 255, and
 * EOcVariantType tags a variant value as vacant, long, double or string.
 */
using System.Security;

namespace Calleno.OpenCNC
{
	/// <summary>
	/// Define the variable device
	/// </summary>
	public enum EDevice_Type : byte
	{
		L_REGISTER			= 0,
		GLOBAL_VARIABLE		= 1,
		R_REGISTER			= 2,
		SYSTEM_VARIABLE		= 3,
		I_BIT				= 4,
		O_BIT				= 5,
		C_BIT				= 6,
		S_BIT				= 7,
		A_BIT				= 8,
		STATE_VARIABLE		= 9,
		PARAM				= 10,
		COORD_VARIABLE		= 11,
		TIMER_STATE			= 12,
		TIMER_TYPE			= 13,
		TIMER_SETTING		= 14,
		TIMER_ELAPSE		= 15,
		COUNTER_STATE		= 16,
		COUNTER_TYPE		= 17,
		COUNTER_SETTING		= 18,
		COUNTER_COUNT		= 19,
		DEV_AX_VARIABLE     = 20,
		NOT_DEFINE          = 255
    };

	public enum EOcVariantType : short
	{
		VACANT = 0,
		LONG   = 1,
		DOUBLE = 2,
		STRING = 3
    };
}
