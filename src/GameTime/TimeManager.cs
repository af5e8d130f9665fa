using System;

namespace MelleVel.GameTime
{
	/// <summary>
	/// The device's clock.
	/// </summary>
	public partial class TimeManager
	{
		public DateTime DeviceDateTime
		{
			get { return DateTime.UtcNow; }
		}
	}

	public static class DateTimeExtensions
	{
		/// <summary>
		/// Seconds since 1970-01-01 UTC.
		/// </summary>
		public static long Unix(this DateTime time)
		{
			return new DateTimeOffset(time.ToUniversalTime()).ToUnixTimeSeconds();
		}
	}
}
