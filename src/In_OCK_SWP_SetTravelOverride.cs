/*
 * Internal struct holding one int value, nVal.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_SWP_SetTravelOverride
	{
		public int nVal;
	}
}
