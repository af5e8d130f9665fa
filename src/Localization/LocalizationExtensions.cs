using TMPro;

namespace MelleVel.Localization
{
	public static class LocalizationExtensions
	{
		/// <summary>
		/// Sets the text with its "[#Key]" markers resolved.
		/// </summary>
		public static void SetLocalText(this TextMeshProUGUI label, string text)
		{
			label.text = LocalizationManager.Instance == null || text == null ? text : LocalizationManager.Instance.Resolve(text);
		}
	}
}
