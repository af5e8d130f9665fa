using MelleVel.Settings.Elements;

namespace MelleVel.Settings
{
	public partial class DefaultSettings
	{
		/// <summary>
		/// The sign-up page; "{token}" is replaced with the player's Base64 link. Empty hides the
		/// menu button.
		/// </summary>
		public string NewsletterUrl { get; set; }

		public bool NewsletterEnableMain { get; set; }

		public RewardType NewsletterSubscriptionReward { get; set; }

		/// <summary>
		/// The amount, or the business key for a Business reward.
		/// </summary>
		public string NewsletterSubscriptionRewardValue { get; set; }

		public string NewsletterSubscriptionRewardLocation { get; set; }
	}
}
