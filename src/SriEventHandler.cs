/*
 * Callback signature receiving one int sub-event identifier, returning nothing.
 */
namespace Calleno.OpenCNC
{
	public delegate void SriEventHandler(int nSubEventID);
}
