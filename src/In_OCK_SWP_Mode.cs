/*
 * Internal struct with a single int field, nMode.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_SWP_Mode
	{
		public int nMode;
	}
}
