/*
 * Internal struct whose only field is the int nSpindleID.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_SpdAdvTuningTurnOn
	{
		public int nSpindleID;
	}
}
