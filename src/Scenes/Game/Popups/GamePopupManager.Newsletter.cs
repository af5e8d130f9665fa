/*
 * Holds the newsletter reward popup, which BuildGameScene creates and assigns.
 */
using MelleVel.Scenes.Game.Popups.NewsLetter;

namespace MelleVel.Scenes.Game.Popups
{
	public partial class GamePopupManager
	{
		public NewsletterRewardPopup NewsletterRewardPopup;
	}
}
