namespace MelleVel.Monetization
{
	/// <summary>
	/// Where in the game a rewarded video is offered; its name is the ad network's placement id.
	/// </summary>
	public enum AdPlacement
	{
		DailyDouble = 0,
	}
}
