namespace MelleVel.Settings
{
	/// <summary>
	/// Plain values of the game (GameSettings.Defaults) and of each location.
	/// </summary>
	public partial class DefaultSettings
	{
		/// <summary>
		/// Seconds an empty daily goal slot waits before it gets a new goal.
		/// </summary>
		public float DailyGoalSlotCooldown { get; set; }

		/// <summary>
		/// Share of the cooldown already passed after a skip: 0.25 leaves three quarters to wait.
		/// </summary>
		public float DailyGoalSkipCooldownMultiplier { get; set; }

		/// <summary>
		/// Daily goal slots a new player gets.
		/// </summary>
		public int DailyGoalSlotCount { get; set; }
	}
}
