using System;
using System.Linq;
using MelleVel.Base;
using MelleVel.Localization;
using MelleVel.SpecialOffers;
using TMPro;

namespace MelleVel.Scenes.Game.Popups.AdminGift
{
	/// <summary>
	/// Shows a gift sent by the game's admins: its title, message and one line per valid item
	/// ("Coin 5K"). The show action runs once, when the popup actually shows.
	/// </summary>
	public class AdminGiftPopup : BasePopup
	{
		public TextMeshProUGUI TitleLabel;
		public TextMeshProUGUI MessageLabel;
		public TextMeshProUGUI ItemsLabel;

		public SpecialOffers.AdminGift Gift { get; protected set; }

		protected Action ShowAction;

		public void Show(PopupTrigger trigger, SpecialOffers.AdminGift gift, Action showAction)
		{
			Gift = gift;
			ShowAction = showAction;
			Show(trigger);
		}

		public void OnEnable()
		{
			if (Gift == null)
			{
				return;
			}

			TitleLabel.SetLocalText(Gift.Title);
			MessageLabel.SetLocalText(Gift.Message);
			AdminGiftItem[] items = Gift.Gifts ?? new AdminGiftItem[0];
			ItemsLabel.SetLocalText(string.Join("\n", items.Where(item => item.IsValid()).Select(item => item.Type + " " + item.ParsedString)));

			Action action = ShowAction;
			ShowAction = null;
			action?.Invoke();
		}
	}
}
