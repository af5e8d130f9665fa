namespace MelleVel.Scenes.Game.Popups.Gift
{
	/// <summary>
	/// Kind of a gift; read from JSON ("type") by admin gifts and the backup recovery.
	/// </summary>
	public enum GiftType
	{
		Jar,
		GoldJar,
		Coin,
		Gem,
		Level,
		Season,
		GemProfitMultiplier,
		Seed,
		TimeSpent
	}
}
