/*
 * Internal struct whose whole content is one int, nVal.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_SWP_SetFeedrateOverride
	{
		public int nVal;
	}
}
