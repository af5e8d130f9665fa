/*
 * Holds the saved player state as settable properties on top of GrowLocationState. New objects
 * serve as defaults, so a fresh state has no null currencies or slot collection.
 */
using MelleVel.DataTypes;
using MelleVel.State.Elements;
using UniRx;

namespace MelleVel.State
{
	/// <summary>
	/// The player's saved state (PlayerState.json): the home location plus the player's money,
	/// daily goal slots and lifetime counters.
	/// </summary>
	public partial class PlayerState : GrowLocationState
	{
		public string CurrentLocationID { get; set; }

		/// <summary>
		/// ReactiveProperty lets subscribers see each new Currency assigned to Value;
		/// TotalCashBonus is a plain value and notifies nobody.
		/// </summary>
		public ReactiveProperty<Currency> Cash { get; set; } = new ReactiveProperty<Currency>(new Currency());

		public ReactiveProperty<Currency> LifeTimeEarning { get; set; } = new ReactiveProperty<Currency>(new Currency());

		public Currency TotalCashBonus { get; set; } = new Currency();

		public DailyGoalSlotCollection DailyGoalSlots { get; set; } = new DailyGoalSlotCollection();

		#region Counters read by the daily goals

		public long TotalDroneTaps { get; set; }
		public long TotalJarsFromHarvesting { get; set; }
		public int Season { get; set; }
		public long TotalTimesDjActivated { get; set; }
		public long TotalTimesLightActivated { get; set; }
		public long TotalDuplicatePiecesFound { get; set; }
		public long TotalJarsOpened { get; set; }
		public long TotalGiftsSent { get; set; }
		public long TotalXpDropCount { get; set; }

		#endregion
	}
}
