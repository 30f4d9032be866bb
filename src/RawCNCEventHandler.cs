/*
 * Callback signature taking a native pointer and two int values.
 */
namespace Calleno.OpenCNC
{
	public delegate void RawCncEventHandler(System.IntPtr objLink, int EventID, int dwParam);
}
