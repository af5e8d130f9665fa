/*
 * Shows the gold-bar tutorial text. Its one action closes it and opens the item store popup.
 */
namespace MelleVel.Scenes.Game.Popups.Metacurrency {
	using MelleVel.Base;
	using MelleVel.State;
	using TMPro;
	using Zenject;

	public class GoldBarTutorialPopup : BasePopup {
		public TextMeshProUGUI TitleLabel;
		public TextMeshProUGUI DescriptionLabel;

		protected PlayerStateManager PlayerStateManager;
		protected GameScene GameScene;

		public void OnEnable() {
			Refresh();
		}

		public void Refresh() {
			
		}

		public void OnItemDecorationButtonClicked() {
			// This popup is hidden before the store is shown, so the two are not open together.
			ManualHide();
			GameScene.ControllerSettings.PopupManager.ItemStorePopup.Show(false);
		}

		[Inject]
		public void Construct(PlayerStateManager playerStateManager, GameScene gameScene) {
			this.PlayerStateManager = playerStateManager;
			this.GameScene = gameScene;
		}
	}
}
