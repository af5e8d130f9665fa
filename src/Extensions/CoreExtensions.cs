using System;
using System.Collections.Generic;

namespace MelleVel.Extensions
{
	public static class ActionExtensions
	{
		/// <summary>
		/// Invokes the callback if there is one.
		/// </summary>
		public static void Trigger<T>(this Action<T> action, T value)
		{
			if (action != null)
			{
				action(value);
			}
		}
	}

	public static class TimeSpanExtensions
	{
		/// <summary>
		/// A clock "01:05:09" (hours may pass 24); with shortForm the two largest units that are
		/// set: "2d 3h", "1h 5m", "45s".
		/// </summary>
		public static string ToReadableString(this TimeSpan span, bool shortForm = false)
		{
			if (!shortForm)
			{
				return string.Format("{0:00}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
			}

			var parts = new List<string>();
			int[] values = { span.Days, span.Hours, span.Minutes, span.Seconds };
			string[] units = { "d", "h", "m", "s" };
			for (int i = 0; i < values.Length && parts.Count < 2; i++)
			{
				if (values[i] > 0 || (parts.Count > 0))
				{
					parts.Add(values[i] + units[i]);
				}
			}

			return parts.Count == 0 ? "0s" : string.Join(" ", parts);
		}
	}
}
