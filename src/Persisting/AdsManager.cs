using System;
using Ads;
using MelleVel.Monetization;
using MelleVel.Settings;
using MelleVel.State;
using Zenject;

namespace MelleVel.Persisting
{
	/// <summary>
	/// Rewarded videos through the ad network (stubs/Ads stands in for it). A rewarded video may also earn a jar,
	/// with the chance DefaultSettings.AdJarChance; the jar is given once, by GiveJar or by the caller of the
	/// AdJarCallBack.
	/// </summary>
	public class AdsManager
	{
		protected PlayerStateManager PlayerStateManager;
		protected GameSettingsManager GameSettingsManager;
		protected bool JarEarned;

		[Inject]
		public void Construct(PlayerStateManager PlayerStateManager, GameSettingsManager GameSettingsManager)
		{
			this.PlayerStateManager = PlayerStateManager;
			this.GameSettingsManager = GameSettingsManager;
		}

		/// <summary>
		/// The network has one adapter, a rewarded video per placement, and it is not a native-ads adapter:
		/// so a filter naming NativeAdsAdapter and the request flag leave the answer to the network.
		/// </summary>
		public bool AdAvailable(AdPlacement Placement, Type[] AdapterFilter, bool Request)
		{
			return RewardedVideo.IsReady(Placement.ToString());
		}

		public void ShowRewardedVideo(AdPlacement Placement, Action Success, Action Failed)
		{
			RewardedVideo.Show(Placement.ToString(), Rewarded =>
			{
				if (Rewarded)
				{
					JarEarned = UnityEngine.Random.Range(0f, 1f) < GameSettingsManager.Setting.Defaults.AdJarChance;
					Success();
				}
				else
				{
					Failed();
				}
			});
		}

		/// <summary>
		/// Plays the video; OnRewarded runs only when it rewards. Nothing runs on failure.
		/// </summary>
		public AdJarCallBack ShowRewardedVideo(Action OnRewarded, string PlacementId)
		{
			ShowRewardedVideo((AdPlacement)Enum.Parse(typeof(AdPlacement), PlacementId), OnRewarded, () => { });
			return TakeJar;
		}

		public void GiveJar()
		{
			if (TakeJar())
			{
				PlayerStateManager.AddJar();
			}
		}

		protected bool TakeJar()
		{
			bool Earned = JarEarned;
			JarEarned = false;
			return Earned;
		}
	}
}
