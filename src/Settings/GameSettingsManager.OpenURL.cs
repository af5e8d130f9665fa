/*
 * Passes a URL unchanged to Unity's Application.OpenURL.
 */
using UnityEngine;

namespace MelleVel.Settings
{
	public partial class GameSettingsManager
	{
		public void OpenURL(string url)
		{
			Application.OpenURL(url);
		}
	}
}
