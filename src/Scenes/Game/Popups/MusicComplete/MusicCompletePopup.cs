/*
 * Announces a finished music event, showing the coins collected and a banner taken from the
 * current game skin.
 */
namespace MelleVel.Scenes.Game.Popups.MusicComplete {
	using MelleVel.Base;
	using MelleVel.Scenes.Game.Elements;
	using UnityEngine;
	using UnityEngine.UI;
	using MelleVel.Extensions;
	using TMPro;
	using DataTypes;
	using Localization;

	public class MusicCompletePopup : BasePopup {
		public TextMeshProUGUI MoneyText;
		public Image BannerImage;

		/// <summary>
		/// Caller-set before enabling; OnEnable reads it and turns null into zero before
		/// formatting.
		/// </summary>
		public Currency CoinsCollected;

		public override bool IsAutoHideTriggerAllowed {
			get {
				return false;
			}
		}

		public override InventoryFlag HasInventory {
			get {
				return InventoryFlag.All;
			}
		}

		public void OnEnable() {
			if (CoinsCollected == null) {
				CoinsCollected = 0l;
			}
			MoneyText.SetLocalText(CoinsCollected.ToString(true));

			var CurrentSkin = GameSkinManager.Instance.CurrentSkin;
			// Without a current skin the banner keeps whatever sprite it already had.
			if (CurrentSkin != null) {
				BannerImage.sprite = CurrentSkin.FindSprite("Popup-Music-BannerComplete");
			}
		}

		public void AwesomeClicked() {
			ManualHide();
		}
	}
}
