/*
 * Shows or hides the item decoration HUD button and opens the item store when it is clicked.
 * Zenject injects the managers through Construct, and OnEnable reads them. If settings disable the
 * icon, the container is hidden and nothing is subscribed. Otherwise, the button follows the gold
 * bar unlock flag, and the subscription is tied to this object's lifetime. The first time the flag
 * is seen as unlocked outside a visit, a metacurrency description popup is shown once. It appears
 * after a delay and after crate processing and any blocking popups have finished.
 */
using System.Collections;
using MelleVel.Common;
using MelleVel.Extensions;
using MelleVel.Location;
using MelleVel.Scenes.Game;
using MelleVel.Scenes.Game.Elements;
using MelleVel.Scenes.Game.Popups;
using MelleVel.Settings;
using MelleVel.State;
using UniRx;
using UnityEngine;
using Zenject;

namespace MelleVel.ItemDecoration
{
	public class ItemDecorationButtonController : MonoBehaviour
	{
		// --------
		public OpacityContainer ItemDecorationTipContainer;
		public GameObject ParentContainer;

		// --------
		protected ItemDecorationManager ItemDecorationManager;
		protected GameSettingsManager GameSettingsManager;
		protected PlayerStateManager PlayerStateManager;
		protected LocationManager LocationManager;
		protected GameScene GameScene;

		// --------
		public void OnEnable()
		{
			if (!GameSettingsManager.DefaultLocationDefaults.ItemDecorationIconActive)
			{
				ParentContainer.SetActiveOptimized(false);
				return;
			}

			// ---- 
			PlayerStateManager.State.GoldBarHudUnlocked.Subscribe(OnGoldBarUnlocked).AddTo(this);
		}

		/// <summary>
		/// A false value, or visiting another location, leaves the container's current state
		/// untouched.
		/// </summary>
		protected void OnGoldBarUnlocked(bool GoldBarUnlocked)
		{
			if (GoldBarUnlocked && !LocationManager.IsVisiting)
			{
				ParentContainer.SetActiveOptimized(GoldBarUnlocked);
				
				if (!PlayerStateManager.State.GoldBarTutorialShown)
				{
					// The flag is set before the coroutine starts, so a later unlocked
					// notification does not queue a second tooltip.
					PlayerStateManager.State.GoldBarTutorialShown = true;
					StartCoroutine(ShowToolTip(2.0f));
				}
			}
		}

		/// <summary>
		/// After the delay, each loop yields once per frame until its condition clears. Crate
		/// processing is waited on first, then the crate and strain upgrade popups. A final
		/// end-of-frame wait comes before the popup is shown.
		/// </summary>
		protected IEnumerator ShowToolTip(float WaitDelay)
		{ 
			yield return new WaitForSeconds(WaitDelay);

            while (PlayerStateManager.IsProcessingCrates) yield return true;
            
            var PopupManager = GameScene.ControllerSettings.PopupManager;
			while (PopupManager.CrateOpenPopup.IsActiveInHierarchy || PopupManager.StrainUpgradePopup.IsActiveInHierarchy) yield return true;

			yield return new WaitForEndOfFrame();
			GameScene.ControllerSettings.PopupManager.MetacurrencyDescriptionPopup.Show(true, false);
		}

		// -------- Button Events
		public void OnClicked()
		{
			// Clicks are ignored when no interface is set or while harvesting.
			if (GameScene.GameInterface.HasValue && GameScene.GameInterface.Value != GameInterfaceType.Harvesting)
			{
				GameScene.ControllerSettings.PopupManager.ItemStorePopup.Show(false, null);
			}
		}

		// --------
		[Inject]
		public void Construct (
			ItemDecorationManager ItemDecorationManager,
			GameSettingsManager GameSettingsManager,
			PlayerStateManager PlayerStateManager,
            LocationManager LocationManager,
			GameScene GameScene )
		{
			// These references must be assigned before OnEnable runs, because OnEnable reads the
			// settings, player state and location managers.
			this.ItemDecorationManager = ItemDecorationManager;
			this.GameSettingsManager = GameSettingsManager;
            this.PlayerStateManager = PlayerStateManager;
            this.LocationManager = LocationManager;
			this.GameScene = GameScene;
		}
	}
}
