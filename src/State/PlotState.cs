using MelleVel.DataTypes;
using UniRx;

namespace MelleVel.State
{
	/// <summary>
	/// One plot of a location (Index 0..8 on the 3x3 field, corners 0, 2, 6, 8).
	/// </summary>
	public partial class PlotState
	{
		public int Index { get; set; }

		public bool Unlocked { get; set; }

		/// <summary>
		/// Key of the business grown here; empty when nothing is assigned.
		/// </summary>
		public string Business { get; set; }

		/// <summary>
		/// Coins the plot produces per second.
		/// </summary>
		public ReactiveProperty<Currency> ProductionAmount { get; set; } = new ReactiveProperty<Currency>(new Currency());

		public bool IsUnlockedAndAssigned()
		{
			return Unlocked && !string.IsNullOrEmpty(Business);
		}
	}
}
