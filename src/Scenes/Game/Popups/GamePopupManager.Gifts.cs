/*
 * Holds the gift and must-be-online popups, which BuildGameScene creates and assigns.
 */
using MelleVel.Scenes.Game.Popups.Gift;
using MelleVel.Scenes.Game.Popups.MustBeOnline;

namespace MelleVel.Scenes.Game.Popups
{
	public partial class GamePopupManager
	{
		public GiftPopup GiftPopup;
		public MustBeOnlinePopup MustBeOnlinePopup;
	}
}
