using MelleVel.Scenes.Game.Menu.Elements;
using UnityEngine;

namespace MelleVel.Scenes.Game.Menu
{
	/// <summary>
	/// The game scene's menu; holds the list of gem offer cards.
	/// </summary>
	public class MenuManager : MonoBehaviour
	{
		public UpgradeCardList GemsOfferUpgradeCardList;

		public void Awake()
		{
			if (GemsOfferUpgradeCardList == null)
			{
				var lList = new GameObject("GemsOfferUpgradeCardList");
				lList.transform.SetParent(transform);
				GemsOfferUpgradeCardList = lList.AddComponent<UpgradeCardList>();
			}
		}
	}
}
