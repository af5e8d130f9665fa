using MelleVel.Scenes.Game.Elements;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelleVel.Scenes.Game
{
	public partial class GameScene
	{
		/// <summary>
		/// The field's plots by plot index, placed by the start.
		/// </summary>
		public List<Transform> Plots = new List<Transform>();

		protected Action IAPMenuClosed;

		/// <summary>
		/// Opens the menu (the gem offers) or, when open, closes it and runs the OnClosed given when it opened;
		/// the interface is Menu while it is open.
		/// </summary>
		public void ToggleIAPMenu(Action OnClosed)
		{
			GameObject Menu = ControllerSettings.MenuManager.gameObject;
			Menu.SetActive(!Menu.activeSelf);
			GameInterface.Value = Menu.activeSelf ? GameInterfaceType.Menu : GameInterfaceType.Gameplay;
			if (Menu.activeSelf)
			{
				IAPMenuClosed = OnClosed;
				return;
			}

			Action Closed = IAPMenuClosed;
			IAPMenuClosed = null;
			if (Closed != null)
			{
				Closed();
			}
		}
	}
}
