namespace MelleVel.Localization
{
	/// <summary>
	/// A text to show, resolved through LocalizationManager when one is running; a plain string
	/// converts to it.
	/// </summary>
	public class LocalizedTextParameters
	{
		public string Text;

		public LocalizedTextParameters(string Text)
		{
			this.Text = Text;
		}

		public static implicit operator LocalizedTextParameters(string Text)
		{
			return new LocalizedTextParameters(Text);
		}

		public override string ToString()
		{
			return LocalizationManager.Instance == null ? Text : LocalizationManager.Instance.Resolve(Text);
		}
	}
}
