/*
 * Value type with a single int field, hr, zero when default-constructed.
 */
namespace Calleno.OpenCNC
{
	public struct Out_OCK_SWP_IncrementFeed
	{
		public int hr;
	}
}
