using System;

namespace MelleVel.State
{
	/// <summary>
	/// Saves the player's state; while any Pause() is held, a save waits until the last one is
	/// disposed.
	/// </summary>
	public class PlayerStateSaveManager
	{
		public PlayerStateIOManager PlayerStateIOManager { get; } = new PlayerStateIOManager();

		protected PlayerStateManager PlayerStateManager;
		protected int Pauses;
		protected bool SavePending;

		public PlayerStateSaveManager(PlayerStateManager playerStateManager)
		{
			PlayerStateManager = playerStateManager;
		}

		public bool IsPaused { get { return Pauses > 0; } }

		public void Save()
		{
			if (IsPaused)
			{
				SavePending = true;
				return;
			}

			SavePending = false;
			PlayerStateManager.StateMeta.LastSaveTime = DateTime.UtcNow;
			PlayerStateIOManager.Write(PlayerStateManager.State, PlayerStateManager.StateMeta);
		}

		public IDisposable Pause()
		{
			Pauses++;
			return new PauseLock(this);
		}

		private void Release()
		{
			Pauses--;
			if (Pauses == 0 && SavePending)
			{
				Save();
			}
		}

		/// <summary>
		/// Releases its pause once, however often it is disposed.
		/// </summary>
		private class PauseLock : IDisposable
		{
			private PlayerStateSaveManager Owner;

			public PauseLock(PlayerStateSaveManager owner)
			{
				Owner = owner;
			}

			public void Dispose()
			{
				if (Owner != null)
				{
					Owner.Release();
					Owner = null;
				}
			}
		}
	}
}
