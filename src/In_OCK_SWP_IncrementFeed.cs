/*
 * Internal struct whose only field is the int nVal.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_SWP_IncrementFeed
	{
		public int nVal;
	}
}
