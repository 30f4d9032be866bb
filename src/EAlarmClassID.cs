/*
 * Numbers the alarm classes in three ranges: general classes from 0 to 16, drive classes from 100
 * to 104, and further drive classes from 201 to 208. ALARMCLASS_NONE at 999 lies outside all of
 * them.
 */
namespace Calleno.OpenCNC
{
	public enum EAlarmClassID 
	{
		ALARMCLASS_PLCALARM         = 0, 
		ALARMCLASS_COORDINATE       = 1,
		ALARMCLASS_MOTOR            = 2,
		ALARMCLASS_SPINDLE          = 3,
		ALARMCLASS_COMPILIER        = 4,
		ALARMCLASS_OPERATION        = 5,
		ALARMCLASS_PLCHINT          = 6,
		ALARMCLASS_RESERVED1        = 7,
		ALARMCLASS_MACRO            = 8,
		ALARMCLASS_MSG              = 9,
		ALARMCLASS_SERVO            = 10,
		ALARMCLASS_SERIALPLCAXIS    = 11,
		ALARMCLASS_SRI              = 12,       // Spindle Register Interface
		ALARMCLASS_BACKGNDEXECUTER  = 13, 
		ALARMCLASS_ROT              = 14,
		ALARMCLASS_LASER            = 15,
		ALARMCLASS_STATION          = 16,
        /// <summary>
        /// The gap after 16 means the values are not contiguous, so they cannot be used directly as
        /// array indexes.
        /// </summary>
        ALARMCLASS_DRV_DELTA        = 100,
        ALARMCLASS_DRV_M2_YASKAWA   = 101, 
        ALARMCLASS_DRV_M2_CALLENO    = 102,
        ALARMCLASS_DRV_M3_YASKAWA   = 103, 
        ALARMCLASS_DRV_M3_CALLENO    = 104,
        /// <summary>
        /// These values start at 201 and pair up from 203 onward, one alarm class and one warning
        /// class per drive kind.
        /// </summary>
        ALARMCLASS_DRV_ECAT_DELTA   = 201,
        ALARMCLASS_DRV_ECAT_PANA_ALM = 203,
        ALARMCLASS_DRV_ECAT_PANA_WARNING = 204,
        ALARMCLASS_DRV_RTEX_PANA_ALM = 205,
        ALARMCLASS_DRV_RTEX_PANA_WARNING = 206,
        ALARMCLASS_DRV_ECAT_SVTRONIX_ALM = 207,  
        ALARMCLASS_DRV_ECAT_SVTRONIX_WARNING = 208,
        ALARMCLASS_NONE             = 999            // For Error Handling
	};
}
