using System.Collections.Generic;
using MelleVel.DataTypes;
using UniRx;

namespace MelleVel.State
{
	public partial class PlayerState
	{
		public ReactiveProperty<Currency> GoldBars { get; set; } = new ReactiveProperty<Currency>(new Currency());

		public BoolReactiveProperty GoldBarHudUnlocked { get; set; } = new BoolReactiveProperty();

		/// <summary>
		/// Set once the gold-bar tooltip was asked for, so it shows once.
		/// </summary>
		public bool GoldBarTutorialShown { get; set; }

		/// <summary>
		/// Keys of the platinum items the player was rewarded.
		/// </summary>
		public List<string> PlatinumItemsRewarded { get; set; } = new List<string>();

		/// <summary>
		/// The cash bonus multiplier in effect; a special offer's coin drop is scaled by it.
		/// </summary>
		public Currency TotalCashBonusActual { get; set; } = new Currency();

		/// <summary>
		/// Cash stockpiled through the bonus; a special offer's cash drop is a share of it.
		/// </summary>
		public Currency CashStockpileFromBonus { get; set; } = new Currency();
	}
}
