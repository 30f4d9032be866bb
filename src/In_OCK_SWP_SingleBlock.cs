/*
 * Internal struct with one bool, bOn, four bytes by default.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_SWP_SingleBlock
	{
		public bool bOn;
	}
}
