/*
 * Five int fields with no units or ranges enforced here.
 */
namespace Calleno.OpenCNC
{
	public struct TMotorParam
	{
		public int nPositionLoopGain;

		public int nSpeedLoopGain;

		public int nSpeedIntegralTime;

		public int nInertiaRatio;

		public int nTorqueFilterTime;
	}
}
