using System;

namespace MelleVel.State
{
	public partial class PlayerStateManager
	{
		/// <summary>
		/// The player's ID: made on first use and kept in the state and, to outlive a lost save,
		/// in the meta.
		/// </summary>
		public string GetPlayerID()
		{
			if (string.IsNullOrEmpty(State.PlayerID))
			{
				State.PlayerID = string.IsNullOrEmpty(StateMeta.CachedPlayerID) ? Guid.NewGuid().ToString("N") : StateMeta.CachedPlayerID;
			}

			StateMeta.CachedPlayerID = State.PlayerID;
			return State.PlayerID;
		}
	}
}
