using MelleVel.DataTypes;

namespace MelleVel.State
{
	public partial class PlayerStateManager
	{
		/// <summary>
		/// True while crates are being opened one after another; the gold-bar tooltip waits for it.
		/// </summary>
		public bool IsProcessingCrates { get; set; }

		/// <summary>
		/// Adds gold bars (a double amount converts to Currency).
		/// </summary>
		public void AddMetacurrency(Currency amount)
		{
			State.GoldBars.Value += amount;
		}
	}
}
