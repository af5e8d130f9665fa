using System;

namespace MelleVel.Extensions
{
	public static class GiftsExtensions
	{
		/// <summary>
		/// Hours as the largest unit, "hh:mm:ss": a day and a half reads "36:00:00".
		/// </summary>
		public static string ToReadableHoursMaxString(this TimeSpan span)
		{
			return span.ToReadableString();
		}
	}
}
