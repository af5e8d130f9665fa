/*
 * Shows a gold-bar reward that the player must tap to collect. Show pauses player-state saving,
 * records the amount and sends an analytics event. OnEnable starts a looping pulse on the icon.
 * OnClick kills the pulse, flies three gold bars from the icon, adds the metacurrency and hides
 * the popup after 1.5 seconds. The save pause is released in ManualHidePopup or in OnDisable.
 * AnimationShown and RewardQty are the state shared between these steps.
 */
namespace MelleVel.Scenes.Game.Popups.Metacurrency {
	using MelleVel.Base;
	using MelleVel.Persisting;
	using MelleVel.Scenes.Game.Controllers;
	using MelleVel.State;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using MelleVel.Extensions;
	using UnityEngine.UI;
	using TMPro;
	using DG.Tweening;
	using Localization;
	using Zenject;

	public class GoldBarRewardPopup : BasePopup {

		public Image IconImage;
		public TextMeshProUGUI RewardAmount;

		protected bool AnimationShown;
		protected double RewardQty;
		/// <summary>
		/// Disposing this handle from PlayerStateSaveManager.Pause resumes saving; SafeDispose is
		/// used so a missing handle is tolerated.
		/// </summary>
		protected IDisposable SaveLock;
		protected GameScene GameScene;
		protected PlayerStateManager PlayerStateManager;
		protected AnalyticsManager AnalyticsManager;
		/// <summary>
		/// Defaults to true; callers can change it with SetHidePreviousPopupOnShow before showing.
		/// </summary>
		protected bool mHidePreviousPopupOnShow = true;

		public override InventoryFlag HasInventory {
			get {
				return InventoryFlag.All;
			}
		}

		public override GrowLocationState InventoryState {
			get {
				return PlayerStateManager.State;
			}
		}

		/// <summary>
		/// Closing is refused, so the reward can only be taken through OnClick.
		/// </summary>
		public override bool IsAllowedClose {
			get {
				return false;
			}
		}

		public void OnEnable() {
			IconImage.transform.localScale = new Vector3(1f, 1f, 1f);

			// The sequence is given the id "GoldBarAnimator" so that OnClick and OnDisable can
			// kill it by id. It scales the icon to 1.2 and back over 0.7 seconds each way and
			// loops forever.
			DOTween.Sequence()
				.SetLoops(-1)
				.SetId("GoldBarAnimator")
				.Append(IconImage.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), .7f).SetEase(Ease.InOutSine))
				.Append(IconImage.transform.DOScale(1f, .7f).SetEase(Ease.InOutSine))
			.Play();
		}

		/// <summary>
		/// Resets state so the next showing can be tapped again, and lets saving go on.
		/// </summary>
		public override void OnDisable() {
			base.OnDisable();
			DOTween.Kill("GoldBarAnimator");
			AnimationShown = false;
			RewardQty = 0;
			SaveLock.SafeDispose();
			StopCoroutine(ManualHidePopup(3));
		}

		public void Show(double RewardValue, bool ForceShow = true, GoldBarEarnedFrom EarnedFrom = GoldBarEarnedFrom.None, PopupTrigger OverrideTrigger = null) {
			if(OverrideTrigger == null)
				OverrideTrigger = GenerateTrigger(ForceShow);

			// The lock is released in ManualHidePopup, after the reward was added, or when the
			// popup is disabled; a Show before that replaces it.
			SaveLock.SafeDispose();
			SaveLock = PlayerStateManager.PlayerStateSaveManager.Pause();

			RewardQty = RewardValue;
			RewardAmount.SetLocalText(RewardQty.ToString());
			var Payload = new Dictionary<string, object>();
			Payload.AddDictionary(new Dictionary<string, object> {
				{ "Amount",RewardValue.ToString() },
				{ "Placement",EarnedFrom.ToString() }
			});
			AnalyticsManager.SendEvent("GoldBarsEarned", Payload);

			IconImage.SetActiveOptimized(true);

			base.Show(OverrideTrigger);
		}

		public void OnClick() {
			// The guard makes later taps do nothing, so RewardQty is added at most once per
			// showing.
			if(!AnimationShown) {
				DOTween.Kill("GoldBarAnimator");

				IconImage.transform.localScale = new Vector3(1f, 1f, 1f);
				IconImage.SetActiveOptimized(false);

				GameScene.ControllerSettings.FlyingCoinController.DOAnimateGoldBar(new DooperParameters() {
					StartPosition = IconImage.transform.position,
					Count = 3,
				});
				AnimationShown = true;
				PlayerStateManager.AddMetacurrency(RewardQty);
				StartCoroutine(ManualHidePopup(1.5f));
			}
		}

		protected IEnumerator ManualHidePopup(float waitDelay) {
			yield return new WaitForSeconds(waitDelay);
			// The save lock is disposed only after the hide, so the added reward is saved together
			// with the popup's closing.
			ManualHide();
			SaveLock.SafeDispose();
		}

		public override bool HidePreviousPopupOnShow { get { return mHidePreviousPopupOnShow; } }
		public void SetHidePreviousPopupOnShow(bool value) {
			mHidePreviousPopupOnShow = value;
		}

		[Inject]
		public void Construct(GameScene gameScene, PlayerStateManager playerStateManager, AnalyticsManager analyticsManager) {
			this.GameScene = gameScene;
			this.PlayerStateManager = playerStateManager;
			this.AnalyticsManager = analyticsManager;
		}
	}
}
