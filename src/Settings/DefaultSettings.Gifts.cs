namespace MelleVel.Settings
{
	public partial class DefaultSettings
	{
		/// <summary>
		/// Seconds a friend waits for the next gift after one was sent.
		/// </summary>
		public double GiftSendWait { get; set; }
	}
}
