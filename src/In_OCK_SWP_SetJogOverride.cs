/*
 * Internal struct carrying one int, nVal, and nothing else.
 */
namespace Calleno.OpenCNC
{
	internal struct In_OCK_SWP_SetJogOverride
	{
		public int nVal;
	}
}
