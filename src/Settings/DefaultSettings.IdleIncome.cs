namespace MelleVel.Settings
{
	public partial class DefaultSettings
	{
		/// <summary>
		/// Seconds away before the idle income popup is offered (location defaults).
		/// </summary>
		public double IdleIncomeDialogCooldown { get; set; }

		/// <summary>
		/// Whether the idle income popup is offered at all (location defaults).
		/// </summary>
		public bool ShowReturnAdBonus { get; set; }

		/// <summary>
		/// Idle income below this gets no popup (location defaults).
		/// </summary>
		public double MinCoinsForIdleIncomeDoubleOffer { get; set; }

		/// <summary>
		/// Idle income times this is what watching the ad gives; 1 or less: no ad offer (location defaults).
		/// </summary>
		public double ReturnAdBonusMultiplier { get; set; }

		/// <summary>
		/// Idle income times this is what paying gems gives; 1 or less: no gem offer (location defaults).
		/// </summary>
		public double ReturnGemBonusMultiplier { get; set; }

		/// <summary>
		/// Gems the gem offer costs; 0: no gem offer (location defaults).
		/// </summary>
		public long ReturnGemBonusPrice { get; set; }

		/// <summary>
		/// The daily double popup is not shown for an income at or below this (game defaults).
		/// </summary>
		public double MinCoinsForIdleIncomePrompt { get; set; }

		/// <summary>
		/// Seconds after a daily double before the next one is offered (game defaults).
		/// </summary>
		public long DailyDoubleAvailableAfter { get; set; }

		/// <summary>
		/// Chance (0 to 1) that a watched rewarded video also earns a jar (game defaults).
		/// </summary>
		public float AdJarChance { get; set; }
	}
}
