/*
 * Six int date and time parts, with no range checks.
 */
namespace Calleno.OpenCNC
{
	public struct RemoteTime
	{
		public int nYear;

		public int nMonth;

		public int nDay;

		public int nHour;

		public int nMinute;

		public int nSecond;
	}
}
