using System;
using System.Text;

namespace MelleVel.Crypto
{
	public static class Base64
	{
		/// <summary>
		/// The text's UTF-8 bytes in Base64.
		/// </summary>
		public static string ConvertToBase64(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}
	}
}
