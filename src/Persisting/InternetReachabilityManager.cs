using MelleVel.Persisting.Base;
using MelleVel.State;
using Zenject;

namespace MelleVel.Persisting
{
	/// <summary>
	/// Checks every frame whether the device is online, for PlayerStateManager's
	/// IsConnectedToInternetReactive.
	/// </summary>
	public class InternetReachabilityManager : BasePersistingSubManager
	{
		protected PlayerStateManager PlayerStateManager;

		public void Update()
		{
			PlayerStateManager.CheckInternetReachability();
		}

		[Inject]
		public void Construct(PlayerStateManager playerStateManager)
		{
			PlayerStateManager = playerStateManager;
		}
	}
}
