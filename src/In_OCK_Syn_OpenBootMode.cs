/*
 * Internal struct whose sole field is the int nStationID.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_Syn_OpenBootMode
	{
		public int nStationID;
	}
}
