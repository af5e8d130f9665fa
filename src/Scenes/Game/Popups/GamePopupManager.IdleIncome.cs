/*
 * Holds the idle income, need-more-gems, daily double and video error popups for the popup
 * manager.
 */
using MelleVel.Scenes.Game.Popups.DailyDouble;
using MelleVel.Scenes.Game.Popups.IdleIncome;
using MelleVel.Scenes.Game.Popups.NeedMoreGems;
using MelleVel.Scenes.Game.Popups.VideoError;

namespace MelleVel.Scenes.Game.Popups
{
	public partial class GamePopupManager
	{
		public IdleIncomePopup IdleIncome;
		public NeedMoreGemsPopup NeedMoreGemsPopup;
		public DailyDoublePopup DailyDoublePopup;
		public VideoErrorPopup VideoErrorPopup;

		/// <summary>
		/// Force is passed unchanged to the video error popup's Show.
		/// </summary>
		public void ShowVideoError(bool Force)
		{
			VideoErrorPopup.Show(Force);
		}
	}
}
