/*
 * Holds the gold bar, metacurrency, item store, strain upgrade, admin gift and music complete
 * popups. BuildGameScene creates each one with AddPopup, hidden under the popup manager, and
 * assigns it here.
 */
using MelleVel.Scenes.Game.Popups.AdminGift;
using MelleVel.Scenes.Game.Popups.ItemStore;
using MelleVel.Scenes.Game.Popups.Metacurrency;
using MelleVel.Scenes.Game.Popups.MusicComplete;
using MelleVel.Scenes.Game.Popups.StrainUpgrade;

namespace MelleVel.Scenes.Game.Popups
{
	public partial class GamePopupManager
	{
		public GoldBarRewardPopup GoldBarRewardPopup;
		public MetacurrencyDescriptionPopup MetacurrencyDescriptionPopup;
		public GoldBarTutorialPopup GoldBarTutorialPopup;
		public ItemStorePopup ItemStorePopup;
		public StrainUpgradePopup StrainUpgradePopup;
		public AdminGiftPopup AdminGiftPopup;
		public MusicCompletePopup MusicCompletePopup;
	}
}
