/*
 * Callback signature receiving one int state value, returning nothing.
 */
namespace Calleno.OpenCNC
{
	public delegate void RequestAcceptRemoteUnlockStateEventHandler(int nState);
}
