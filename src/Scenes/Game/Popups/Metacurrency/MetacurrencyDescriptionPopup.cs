/*
 * Describes the metacurrency. Tapping closes it and, once, can chain into the gold-bar tutorial.
 * Show stores whether the tutorial should follow, and OnTapAreaClicked uses that flag.
 */
namespace MelleVel.Scenes.Game.Popups.Metacurrency {
	using MelleVel.Base;
	using MelleVel.DestinationEvent;
	using MelleVel.Location;
	using MelleVel.Scenes.Game.Elements;
	using MelleVel.Settings;
	using MelleVel.State;
	using UnityEngine;
	using UnityEngine.UI;
	using TMPro;
	using Localization;
	using Zenject;

	public class MetacurrencyDescriptionPopup : BasePopup {
		public TextMeshProUGUI TitleLabel;
		public TextMeshProUGUI DescriptionLabel;

		protected PlayerStateManager PlayerStateManager;
		protected GameSettingsManager GameSettingsManager;
		protected GameScene GameScene;
		protected DestinationEventManager DestinationEventManager;
		protected LocationManager LocationManager;

		public void OnEnable() {
			Refresh();
		}

		public void Refresh() {
		}

		public void OnTapAreaClicked() {
			ManualHide();

			// The tutorial is skipped while visiting another location. The flag is cleared first,
			// so repeat taps in the same showing open it only once.
			if (!LocationManager.IsVisiting && ShowTutorial) {
				ShowTutorial = false;
				GameScene.ControllerSettings.PopupManager.GoldBarTutorialPopup.Show(false);
			}
		}

		protected bool ShowTutorial { get; set; }

		/// <summary>
		/// The flag is stored before base.Show so that it is set when the tap handler runs.
		/// </summary>
		public void Show(bool ShowTutorial, bool Force = false) {
			this.ShowTutorial = ShowTutorial;
			base.Show(Force);
		}

		[Inject]
		public void Construct(PlayerStateManager playerStateManager, GameSettingsManager gameSettingsManager, GameScene gameScene, DestinationEventManager destinationEventManager, LocationManager locationManager) {
			this.PlayerStateManager = playerStateManager;
			this.GameSettingsManager = gameSettingsManager;
			this.GameScene = gameScene;
			this.DestinationEventManager = destinationEventManager;
			this.LocationManager = locationManager;
		}
	}
}
