/*
 * Adds the MenuManager field, which BuildGameScene fills from AddMenu.
 */
using MelleVel.Scenes.Game.Menu;

namespace MelleVel.Scenes.Game
{
	public partial class ControllerSettings
	{
		public MenuManager MenuManager;
	}
}
