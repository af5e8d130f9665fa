/*
 * Registering a platinum item container only refreshes it once; nothing keeps a reference to it.
 */
using MelleVel.Scenes.Game.Elements;

namespace MelleVel.Scenes.Game
{
	public partial class GameScene
	{
		public void RegisterPlatinumItemContainer(PlatinumItemContainer container)
		{
			container.Refresh();
		}
	}
}
