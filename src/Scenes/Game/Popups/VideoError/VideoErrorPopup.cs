using MelleVel.Base;
using MelleVel.Localization;
using TMPro;

namespace MelleVel.Scenes.Game.Popups.VideoError
{
	/// <summary>
	/// Tells the player that the video could not be played.
	/// </summary>
	public class VideoErrorPopup : BasePopup
	{
		public TextMeshProUGUI MessageText;

		public void OnEnable()
		{
			MessageText.SetLocalText("[#Ads.VideoError]");
		}
	}
}
