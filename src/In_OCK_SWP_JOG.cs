/*
 * Internal struct of int nAxisID, bool bPositive and int nisOn.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_SWP_JOG
	{
		public int nAxisID;
		public bool bPositive;
		public int nisOn;
	}
}
