using System.Collections.Generic;
using System.Text.RegularExpressions;
using MelleVel.Utils;

namespace MelleVel.Localization
{
	/// <summary>
	/// Replaces "[#Key]" markers with the strings of Resources/Localization.json; an unknown key
	/// stays as the key.
	/// </summary>
	public class LocalizationManager
	{
		public const string ResourceName = "Localization";

		private static readonly Regex Marker = new Regex(@"\[#([^\]]+)\]");

		public static LocalizationManager Instance { get; private set; }

		protected Dictionary<string, string> Strings;

		public LocalizationManager()
		{
			Strings = ObjectUtil.DeserializeFromResource<Dictionary<string, string>>(ResourceName);
			Instance = this;
		}

		public string Resolve(string text)
		{
			return Marker.Replace(text, m => Strings.TryGetValue(m.Groups[1].Value, out string value) ? value : m.Groups[1].Value);
		}
	}
}
