using MelleVel.Scenes.Bootup.Loaders.Base;
using MelleVel.State;
using Zenject;

namespace MelleVel.Scenes.Bootup.Loaders
{
	/// <summary>
	/// Loads the player's save (or makes a fresh state).
	/// </summary>
	public class PlayerStateLoader : BaseLoader
	{
		protected PlayerStateManager PlayerStateManager;

		public override float Weight { get { return 1f; } }

		public override void StartLoader()
		{
			PlayerStateManager.Load();
			TriggerComplete();
		}

		[Inject]
		public void Construct(PlayerStateManager playerStateManager)
		{
			PlayerStateManager = playerStateManager;
		}
	}
}
