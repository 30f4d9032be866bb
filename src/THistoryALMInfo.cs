/*
 * Managed-only record of one alarm history entry with class, ids, duration, clear flag and time.
 */
using System;

namespace Calleno.OpenCNC
{
	public struct THistoryALMInfo
	{
		public EAlarmClassID ClassID;

		public ushort ObjectID;

		public ushort AlarmID;

		public ushort Reserved;

		public int Duration;

		public bool Clear;

		/// <summary>
		/// DateTime and bool make this struct non-blittable, so it is not a direct native memory
		/// image.
		/// </summary>
		public DateTime Time;
	}
}
