using MelleVel.Scenes.Game.Menu;
using MelleVel.Scenes.Game.Menu.Elements;

namespace MelleVel.Scenes.Bootup
{
	public partial class BootupScene
	{
		/// <summary>
		/// The game scene's menu, closed, injected, with its gem offer card list.
		/// </summary>
		protected MenuManager AddMenu()
		{
			MenuManager menu = Container.InstantiateComponent<MenuManager>(NewChild("Menu", GameScene.transform, false));
			menu.GemsOfferUpgradeCardList = NewChild("GemsOfferUpgradeCardList", menu.transform, true).AddComponent<UpgradeCardList>();
			return menu;
		}
	}
}
