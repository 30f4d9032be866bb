/*
 * Internal struct carrying a single int, nStationID.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_Syn_BurnInMonitor
	{
		public int nStationID;
	}
}
