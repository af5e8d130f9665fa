/*
 * Shows what the player earned while away and offers to raise it, either by watching a rewarded
 * video or by paying gems. Show fills the texts from an IdleIncomeResult and opens the popup.
 * OnEnable then starts RefreshLayoutAsync, which polls the ad service and chooses which of the ad,
 * gem, continue and loader containers to show. A successful ad or gem payment performs that sink
 * and sets DidDouble. Later, when the popup hides, DOHide reads DidDouble to grant the jar and
 * play flying coins over the auto-producing plots.
 */
namespace MelleVel.Scenes.Game.Popups.IdleIncome {
	using MelleVel.DataTypes;
	using MelleVel.DestinationEvent;
	using MelleVel.GameTime;
	using MelleVel.Location;
	using MelleVel.Monetization;
	using MelleVel.Monetization.NativeAds;
	using MelleVel.Persisting;
	using MelleVel.Scenes.Game.Controllers;
	using MelleVel.Scenes.Game.Popups.NeedMoreGems;
	using MelleVel.Settings;
	using MelleVel.Settings.Options;
	using MelleVel.State;
	using MelleVel.State.Elements;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using MelleVel.Extensions;
	using System.Linq;
	using Base;
	using UnityEngine.UI;
	using TMPro;
	using DG.Tweening;
	using System;
	using Localization;
	using Zenject;

	public class IdleIncomePopup : BasePopup {

		public TextMeshProUGUI TimeAwayText;
		public TextMeshProUGUI IncomeText;
		public TextMeshProUGUI AdsIncomeText;
		public TextMeshProUGUI GemsIncomeText;
		public TextMeshProUGUI FinalIncomeText;
		public GameObject ContainerAdAvailable;
		public GameObject ContainerGemAvailable;
		public GameObject ContainerContinue;
		public GameObject ContainerLoader;
		public SkinnedGameSprite BannerSprite;

		protected IdleIncomeResult IdleIncomeOptions;
		/// <summary>
		/// Set once a sink has been performed; OnEnable clears it. While it is true the ad offer is
		/// not shown again, and DOHide plays the reward effects.
		/// </summary>
		protected bool DidDouble;
		protected DestinationEventManager DestinationEventManager;
		protected GameSettingsManager GameSettingsManager;
		protected PlayerStateManager PlayerStateManager;
		protected AnalyticsManager AnalyticsManager;
		protected LocationManager LocationManager;
		protected TimeManager TimeManager;
		protected AdsManager AdsManager;
		protected GameScene GameScene;

		public override bool IsAutoHideTriggerAllowed {
			get {
				return false;
			}
		}

		public override InventoryFlag HasInventory {
			get {
				return InventoryFlag.Basic;
			}
		}

		public AdPlacement AdPlacement {
			get {
				return AdPlacement.DailyDouble;
			}
		}

		/// <summary>
		/// The RefreshLayout call here reads IdleIncomeOptions, so it depends on Show having stored
		/// a result before the popup is enabled.
		/// </summary>
		public void OnEnable() {
			if(BannerSprite != null) {
				BannerSprite.OnImageChanged += SetBannerSize;
			}

			DidDouble = false;
			RefreshLayout();
		}

		public override void OnDisable() {
			base.OnDisable();
			if(BannerSprite != null) {
				BannerSprite.OnImageChanged -= SetBannerSize;
			}
		}

		public void SetBannerSize(Image BannerImage) {
			if(BannerImage != null) {
				BannerImage.SetNativeSize();
			}
		}

		/// <summary>
		/// A null result returns before anything is shown, so the popup stays closed. The gem text
		/// is filled only when a gem sink exists, because only then is its container shown.
		/// </summary>
		public void Show(PopupTrigger Trigger, IdleIncomeResult IdleIncomeOptions) {
			if(IdleIncomeOptions == null) {
				return;
			}

			this.IdleIncomeOptions = IdleIncomeOptions;

			TimeAwayText.SetLocalText(TimeSpan.FromSeconds(IdleIncomeOptions.IdleTime).ToReadableString(true).Trim());
			IncomeText.SetLocalText(IdleIncomeOptions.IdleIncome.ToString(true));
			FinalIncomeText.SetLocalText(IdleIncomeOptions.IdleIncome.ToString(true));
			AdsIncomeText.SetLocalText(IdleIncomeOptions.AdSink.DoubledIncome.ToString(true));

			if(IdleIncomeOptions.HasGemSink) {
				GemsIncomeText.SetLocalText(IdleIncomeOptions.GemSink.DoubledIncome.ToString(true));
			}

			Show(Trigger);
		}

		/// <summary>
		/// The coroutine is stopped and started by name so that re-enabling the popup or a failed
		/// ad leaves a single polling loop running.
		/// </summary>
		protected void RefreshLayout() {
			ContainerLoader.SetActiveOptimized(false);
			ContainerContinue.SetActiveOptimized(false);
			ContainerGemAvailable.SetActiveOptimized(IdleIncomeOptions.HasGemSink);

			StopCoroutine("RefreshLayoutAsync");
			StartCoroutine("RefreshLayoutAsync");
		}

		/// <summary>
		/// Checks for an ad once, then up to 10 more times one second apart, then once more with no
		/// adapter filter. For example, an ad that loads after 3 seconds is found on the third
		/// retry and the loop breaks. The loader spins only when there is neither a gem offer nor a
		/// finished double to show instead.
		/// </summary>
		protected IEnumerator RefreshLayoutAsync() {
			if(!IdleIncomeOptions.HasGemSink && !DidDouble) {
				ContainerLoader.SetActiveOptimized(true);
			}

			ContainerAdAvailable.SetActiveOptimized(false);

			// Without a connection, no availability check runs and IsAdLoaded stays false.
			bool IsAvailableToUser = PlayerStateManager.IsConnectedToInternet;
			bool IsAdLoaded = false;

			if(IsAvailableToUser) {
				IsAdLoaded = AdsManager.AdAvailable(AdPlacement, new[] { typeof(NativeAdsAdapter) }, true);
				
				if(!IsAdLoaded) {
					var AdCheckAttempt = 0;
					while(!IsAdLoaded && AdCheckAttempt < 10) {
						yield return new WaitForSeconds(1);
						IsAdLoaded = AdsManager.AdAvailable(AdPlacement, new[] { typeof(NativeAdsAdapter) }, true);

						if(IsAdLoaded) {
							break;
						}

						AdCheckAttempt++;
					}
				}

				if(!IsAdLoaded) {
					yield return new WaitForSeconds(1);
					IsAdLoaded = AdsManager.AdAvailable(AdPlacement, null, false);
				}
			}

			var ReadyToShow = IsAdLoaded && IsAvailableToUser && !DidDouble;

			ContainerAdAvailable.SetActiveOptimized(ReadyToShow);
			// With no ad and no gem sink, Continue is the only button left, so the player still
			// has a way out.
			if(!ReadyToShow && !IdleIncomeOptions.HasGemSink) {
				ContainerContinue.SetActiveOptimized(true);
			}
			ContainerLoader.SetActiveOptimized(false);
		}

		/// <summary>
		/// The ad is rechecked at the moment of the click. Every option is then hidden behind the
		/// loader while the video plays, so a second reward cannot be started.
		/// </summary>
		public void DoDoubleClicked() {
			if(AdsManager.AdAvailable(AdPlacement, null, false)) {
				ContainerAdAvailable.SetActiveOptimized(false);
				ContainerGemAvailable.SetActiveOptimized(false);
				ContainerContinue.SetActiveOptimized(false);
				ContainerLoader.SetActiveOptimized(true);

				AdsManager.ShowRewardedVideo(AdPlacement, AdSuccessCallBack, AdFailedCallBack);
			}
		}

		public void AdSuccessCallBack() {
			IdleIncomeOptions.AdSink.Perform();

			DoDoubleAnimation(IdleIncomeOptions.IdleIncome, IdleIncomeOptions.AdSink.DoubledIncome, IdleIncomeOptions.AdSink.Difference);
		}

		public void DoTripleClicked() {
			if(!IdleIncomeOptions.HasGemSink) {
				return;
			}

			// When the deduction fails, this popup hides and NeedMoreGemsPopup opens. Closing that
			// popup normally re-shows this one. Accepting opens the IAP menu and re-shows this
			// popup when the menu calls back. NeedMoreGemsPopup skips its hide callbacks when
			// accept is clicked, so only one of these two paths runs.
			if(PlayerStateManager.DeductGems(IdleIncomeOptions.GemSink.Price)) {
				IdleIncomeOptions.GemSink.Perform();

				DoDoubleAnimation(IdleIncomeOptions.IdleIncome, IdleIncomeOptions.GemSink.DoubledIncome, IdleIncomeOptions.GemSink.Difference);

				AnalyticsManager.SendEvent("Idle Income Gem Sink", new Dictionary<string, object>() {
					{"GemCost", IdleIncomeOptions.GemSink.Price},
					{"Multiplier", IdleIncomeOptions.GemSink.Multiplier},
				});
			} else {
				AutoHide();

				GameScene.ControllerSettings.PopupManager.NeedMoreGemsPopup.ReleaseCallBack<NeedMoreGemsPopup>()
					.SetGeneralHideCallBack<NeedMoreGemsPopup>(b => Show(false))
					.SetAcceptCallBack<NeedMoreGemsPopup>(b => {
						 GameScene.ToggleIAPMenu(() => GameScene.ControllerSettings.PopupManager.IdleIncome.Show(false));
					})
					.Show(true);
			}
		}

		/// <summary>
		/// RefreshLayout restores the offer buttons that DoDoubleClicked hid.
		/// </summary>
		public void AdFailedCallBack() {
			RefreshLayout();
			GameScene.ControllerSettings.PopupManager.ShowVideoError(true);
		}

		protected void DoDoubleAnimation(Currency Income, Currency DoubledIncome, Currency Difference) {
			// Set before the animation starts, so hiding the popup mid-count still grants the jar
			// and coins.
			DidDouble = true;

			StartCoroutine(DoDoubleAsync(Income, DoubledIncome, Difference));
		}

		protected IEnumerator DoDoubleAsync(Currency Income, Currency DoubledIncome, Currency Difference) {
			ContainerLoader.SetActiveOptimized(false);
			ContainerAdAvailable.SetActiveOptimized(false);
			ContainerGemAvailable.SetActiveOptimized(false);
			ContainerContinue.SetActiveOptimized(true);

			SoundManager.TriggerEvent("OnCoinsDoubleStarted", Fabric.EventAction.PlaySound);

			// Takes 50 frames, with Factor running 0, 0.02 … 0.98. For example, Income 100 and
			// Difference 100 show 100, 102, … 198, each passed through Round(200). The exact
			// DoubledIncome is written once the loop ends.
			for(var iIndex = 0; iIndex < 100; iIndex += 2) {
				var Factor = iIndex / 100f;

				FinalIncomeText.SetLocalText((Income + (Difference * Factor)).Round(200).ToString(true));

				yield return new WaitForEndOfFrame();
			}

			SoundManager.TriggerEvent("OnCoinsDoubleFinished", Fabric.EventAction.PlaySound);
			FinalIncomeText.SetLocalText(DoubledIncome.ToString(true));
		}

		protected override void DOHide() {
			var DelayBetweenParticles = 0.1f;
			var CoinDelay = 0.05f;

			base.DOHide();

			if(DidDouble) {
				AdsManager.GiveJar();

				// The start point is the top centre of the main camera's view, raised one world
				// unit, so coins fall in from above the screen.
				var ScreenTopPosition = Camera.main.ViewportToWorldPoint(new Vector3(.5f, 1f));
				ScreenTopPosition = new Vector3(ScreenTopPosition.x, ScreenTopPosition.y + 1f, ScreenTopPosition.z);

				var Targets = PlayerStateManager.CurrentLocationState.Plots.Where(x => x.AutoProduce).Select(x => x.Index).Select(x => GameScene.Plots[x].transform.position).ToArray();
				var ExtraX = .3f;
				var ExtraY = .2f;

				foreach(var Target in Targets) {
					var StartPosition = new Vector2(Target.x, ScreenTopPosition.y);
					// Each coin lands at a random spot within ±0.3 x and ±0.2 y of its plot.
					// CoinDelay grows 0.05, 0.15, 0.25 … so the coins drop one after another.
					var EndPosition = new Vector2(UnityEngine.Random.Range(Target.x - ExtraX, Target.x + ExtraX), UnityEngine.Random.Range(Target.y - ExtraY, Target.y + ExtraY));

					GameScene.ControllerSettings.FlyingCoinController.DOAnimateCoin(new DooperParameters() {
						StartPosition = StartPosition,
						EndPosition = EndPosition,
						Count = 1,
						Delay = CoinDelay,
						Easing = Ease.OutBack,
						Speed = .2f,
						ProcessCompiledAnimation = (AnimationSequence, Element) => {
							AnimationSequence.Append(Element.DOScale(0, .2f));
						},
					});

					CoinDelay += DelayBetweenParticles;
				}


				GameScene.ControllerSettings.FlyingCoinController.DOAnimateCoin(new DooperParameters() {
					StartPosition = GameScene.LayoutReferences.CenterScreenPosition,
					Count = 3,
				});
			}
		}
		/// <summary>
		/// Zenject calls this with the scene's bindings before the popup is used.
		/// </summary>
		[Inject]
		void Construct(DestinationEventManager destinationEventManager, GameSettingsManager gameSettingsManager, PlayerStateManager playerStateManager, AnalyticsManager analyticsManager, LocationManager locationManager, TimeManager timeManager, AdsManager adsManager, GameScene gameScene) {
			DestinationEventManager = destinationEventManager;
			GameSettingsManager = gameSettingsManager;
			PlayerStateManager = playerStateManager;
			AnalyticsManager = analyticsManager;
			LocationManager = locationManager;
			TimeManager = timeManager;
			AdsManager = adsManager;
			this.GameScene = gameScene;
		}
	}
}
