using MelleVel.Scenes.Game.Menu.Elements;
using UnityEngine;

namespace MelleVel.Scenes.Game.Menu
{
	/// <summary>
	/// The game scene's menu panel (active while open); holds the list of gem offer cards.
	/// </summary>
	public class MenuManager : MonoBehaviour
	{
		public UpgradeCardList GemsOfferUpgradeCardList;
	}
}
