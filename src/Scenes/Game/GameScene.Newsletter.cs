using UnityEngine;

namespace MelleVel.Scenes.Game
{
	public partial class GameScene
	{
		/// <summary>
		/// Opens the menu, or closes it when open.
		/// </summary>
		public void ToggleGeneralMenu()
		{
			GameObject menu = ControllerSettings.MenuManager.gameObject;
			menu.SetActive(!menu.activeSelf);
		}
	}
}
