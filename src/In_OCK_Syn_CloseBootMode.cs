/*
 * Internal struct with one int field, nStationID, only.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_Syn_CloseBootMode
	{
		public int nStationID;
	}
}
