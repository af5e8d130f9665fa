/*
 * Adds the FlyingCoinController field to the shared controller settings.
 */
using MelleVel.Scenes.Game.Controllers;

namespace MelleVel.Scenes.Game
{
	public partial class ControllerSettings
	{
		public FlyingCoinController FlyingCoinController;
	}
}
