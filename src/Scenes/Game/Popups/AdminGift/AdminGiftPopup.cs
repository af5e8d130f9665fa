using System;
using System.Linq;
using MelleVel.Base;
using MelleVel.Localization;
using MelleVel.Scenes.Game.Popups.Gift;
using MelleVel.SpecialOffers;
using MelleVel.State;
using TMPro;
using Zenject;

namespace MelleVel.Scenes.Game.Popups.AdminGift
{
	/// <summary>
	/// Shows a gift sent by the game's admins: its title, message and one line per valid item
	/// ("Coin 5K"). The show action runs once, when the popup actually shows. Claiming hands out the
	/// valid coin, cash, gem and jar items once; Level, Season, GemProfitMultiplier and TimeSpent
	/// items have no rule in this build: they are listed and not applied.
	/// </summary>
	public class AdminGiftPopup : BasePopup
	{
		public TextMeshProUGUI TitleLabel;
		public TextMeshProUGUI MessageLabel;
		public TextMeshProUGUI ItemsLabel;

		public SpecialOffers.AdminGift Gift { get; protected set; }

		protected Action ShowAction;

		protected PlayerStateManager PlayerStateManager;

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

		public void OnClaimClicked()
		{
			if (Gift == null)
			{
				return;
			}

			AdminGiftItem[] items = Gift.Gifts ?? new AdminGiftItem[0];
			Gift = null;
			GrowLocationState locationState = PlayerStateManager.CurrentLocationState;
			foreach (AdminGiftItem item in items.Where(item => item.IsValid()))
			{
				switch (item.Type)
				{
					case GiftType.Coin:
						PlayerStateManager.AddMoney(item.ParsedCurrency, locationState);
						break;
					case GiftType.Seed:
						PlayerStateManager.AddSeeds(item.ParsedCurrency, locationState, false);
						break;
					case GiftType.Gem:
						PlayerStateManager.AddGems(item.ParsedInt, false, false);
						break;
					case GiftType.Jar:
						PlayerStateManager.AddJar(item.ParsedInt, locationState);
						break;
				}
			}

			ManualHide();
		}

		[Inject]
		public void Construct(PlayerStateManager playerStateManager)
		{
			PlayerStateManager = playerStateManager;
		}
	}
}
