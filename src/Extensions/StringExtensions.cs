using System;

namespace MelleVel.Extensions
{
	public static class StringExtensions
	{
		public static bool IsNullOrEmpty(this string text)
		{
			return string.IsNullOrEmpty(text);
		}
	}

	public static class CallBackExtensions
	{
		/// <summary>
		/// Calls the action when there is one.
		/// </summary>
		public static void Trigger(this Action action)
		{
			action?.Invoke();
		}
	}
}
