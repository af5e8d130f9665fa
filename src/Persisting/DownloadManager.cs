using UnityEngine.UI;
using Zenject;
using MelleVel.Facebook;

namespace MelleVel.Persisting
{
	/// <summary>
	/// Loads pictures into images; avatars come from Facebook, and an image without one keeps
	/// its sprite.
	/// </summary>
	public class DownloadManager
	{
		protected FacebookManager FacebookManager;

		public void LoadAvatar(string facebookId, Image image)
		{
			FacebookManager.LoadAvatar(facebookId, image, null, null);
		}

		[Inject]
		public void Construct(FacebookManager facebookManager)
		{
			FacebookManager = facebookManager;
		}
	}
}
