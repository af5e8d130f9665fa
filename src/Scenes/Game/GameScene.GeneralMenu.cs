using MelleVel.Scenes.Game.Elements;
using UnityEngine;

namespace MelleVel.Scenes.Game
{
	public partial class GameScene
	{
		/// <summary>
		/// Opens the menu, or closes it when open; the interface is Menu while it is open.
		/// </summary>
		public void ToggleGeneralMenu()
		{
			GameObject menu = ControllerSettings.MenuManager.gameObject;
			menu.SetActive(!menu.activeSelf);
			GameInterface.Value = menu.activeSelf ? GameInterfaceType.Menu : GameInterfaceType.Gameplay;
		}
	}
}
