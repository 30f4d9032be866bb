/*
 * Value type pairing hr with an int switch flag, isSwitchOn.
 */
namespace Calleno.OpenCNC
{
	public struct Out_OCK_SpdAdvTuningTurnOn
	{
		public int hr;

		public int isSwitchOn;
	}
}
