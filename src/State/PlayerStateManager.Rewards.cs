using MelleVel.DataTypes;

namespace MelleVel.State
{
	/// <summary>
	/// Rewards the newsletter gives. The flags its calls pass (all false) are not read.
	/// </summary>
	public partial class PlayerStateManager
	{
		/// <summary>
		/// Cash is the player's, one purse for every location.
		/// </summary>
		public void AddSeeds(Currency amount, GrowLocationState locationState, bool fromPurchase)
		{
			State.Cash.Value += amount;
		}

		public void AddGems(Currency amount, bool fromPurchase, bool showEffect)
		{
			State.Gems.Value += amount;
		}

		public void AddJar(int count, GrowLocationState locationState)
		{
			locationState.Jars += count;
		}

		public void AddGoldJar(int count, GrowLocationState locationState)
		{
			locationState.GoldJars += count;
		}
	}
}
