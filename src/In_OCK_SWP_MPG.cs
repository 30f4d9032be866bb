/*
 * Internal struct holding one bool, bOn, four bytes under default marshalling.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_SWP_MPG
	{
		public bool bOn;
	}
}
