/*
 * Internal struct with a single int field, nAxisID.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_SWP_SetMachinePos
	{
		public int nAxisID;
	}
}
