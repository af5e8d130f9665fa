namespace MelleVel.DailyGoal
{
	/// <summary>
	/// The kinds of daily goal; each has a processor in DailyGoalManager and a title
	/// "[#DailyGoal.&lt;type&gt;]" in the strings.
	/// </summary>
	public enum DailyGoalType
	{
		DroneTaps,
		JarCollectHarvest,
		Harvest,
		ActivateDj,
		ActivateLights,
		DuplicateJars,
		OpenJars,
		FourCorners,
		GiftsSent,
		GiftsReceived,
		XpDropsCollected,
		CoinSwipe
	}
}
