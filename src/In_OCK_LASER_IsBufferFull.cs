/*
 * One internal struct; its only field is the int reserved.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_LASER_IsBufferFull
	{
		public int reserved;
	}
}
