/*
 * Internal struct of two ints: nAxisID and nisOn.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_SWP_SetManualControl
	{
		public int nAxisID;
		public int nisOn;
	}
}
