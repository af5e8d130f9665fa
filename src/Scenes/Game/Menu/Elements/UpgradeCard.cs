using MelleVel.Settings.Elements.Cards.Base;
using UnityEngine;

namespace MelleVel.Scenes.Game.Menu.Elements
{
	/// <summary>
	/// One card in the menu; once its card is owned the buy button goes away.
	/// </summary>
	public class UpgradeCard : MonoBehaviour
	{
		public GameObject BuyButton;

		public BaseCardSetting BaseCardSetting;

		public bool Added { get; private set; }

		public void OnCardAdded()
		{
			Added = true;
			BuyButton.SetActive(false);
		}
	}
}
