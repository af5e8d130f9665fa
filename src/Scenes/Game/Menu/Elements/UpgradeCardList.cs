using MelleVel.Settings.Elements.Cards.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MelleVel.Scenes.Game.Menu.Elements
{
	/// <summary>
	/// A column of upgrade cards, one child object per card setting.
	/// </summary>
	public class UpgradeCardList : MonoBehaviour
	{
		public List<UpgradeCard> Cards = new List<UpgradeCard>();

		public UpgradeCard Add(BaseCardSetting CardSetting)
		{
			var lObject = new GameObject(CardSetting.GetType().Name);
			lObject.transform.SetParent(transform);
			var lCard = lObject.AddComponent<UpgradeCard>();
			lCard.BaseCardSetting = CardSetting;
			Cards.Add(lCard);
			return lCard;
		}

		/// <summary>
		/// The first card shown in the list that the predicate accepts, or null; hidden cards are
		/// skipped, whether or not the menu is open.
		/// </summary>
		public UpgradeCard FindActive(Func<UpgradeCard, bool> Predicate)
		{
			return Cards.FirstOrDefault(_Card => _Card != null && _Card.gameObject.activeSelf && Predicate(_Card));
		}
	}
}
