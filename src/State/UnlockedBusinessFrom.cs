namespace MelleVel.State
{
	/// <summary>
	/// What unlocked a business.
	/// </summary>
	public enum UnlockedBusinessFrom
	{
		NewsletterSubscription,
	}
}
