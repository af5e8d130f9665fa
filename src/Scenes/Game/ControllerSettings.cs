using System;
using MelleVel.Scenes.Game.Popups;

namespace MelleVel.Scenes.Game
{
	/// <summary>
	/// The game scene's controllers, set by the start.
	/// </summary>
	[Serializable]
	public partial class ControllerSettings
	{
		public GamePopupManager PopupManager;
	}
}
