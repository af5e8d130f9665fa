/*
 * Describes a consumable in-app purchase, loaded from JSON, that grants one gem card to a named
 * location. Location and CardID select the granted card: CardSetting looks it up by title in that
 * location's gem card collection, and icon, title and description all read from it. StageManager
 * and GameSettingsManager come from Zenject injection and must be set before those lookups or a
 * purchase callback run. On a completed purchase the card is added to the location's state, and
 * the matching on-screen offer card, if any, is notified.
 */
using MelleVel.IAP;
using MelleVel.Localization;
using MelleVel.Scenes;
using MelleVel.Scenes.Game;
using MelleVel.Settings.Elements.Cards.Base;
using MelleVel.Settings.Elements.Cards.Global;
using MelleVel.State;
using Newtonsoft.Json;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;

namespace MelleVel.Settings.Elements.Cards.IAP
{
	public class IAPOverrideGemCardSetting : BaseCardSetting, IAPProductSimple
	{
		/// <summary>
		/// Cache for CardSetting; a lookup that finds nothing leaves it null, so the search runs
		/// again on the next read.
		/// </summary>
		[JsonIgnore] protected GlobalGemCardSetting mCardSetting = null;

		[NonSerialized]
		[Inject]
		[JsonIgnore]
		protected StageManager	StageManager;
		[NonSerialized]
		[Inject]
		[JsonIgnore]
		protected GameSettingsManager	GameSettingsManager;

		[JsonIgnore] public override CardTypes		CardType			{ get { return CardTypes.Global; } }
		[JsonIgnore] public override CurrencyTypes	CurrencyType		{ get { return CurrencyTypes.IAP; } }

		[JsonIgnore] public ProductType ProductType						{ get { return ProductType.Consumable; } }


		[JsonProperty("location")] 	public string			Location	{ get; set; }
		[JsonIgnore] public GrowLocationState				LocationState
		{
			get { return PlayerStateManager.GetLocationState(Location); }
		}

		
		[JsonIgnore]
		public LocationGameSettings LocationSetting
		{
			get { return GameSettingsManager.GetLocationSetting(Location); }
		}

		[JsonProperty("googleID")]		public string			GoogleID	{ get; set; }
		[JsonProperty("appleID")] 		public string			AppleID		{ get; set; }

		[JsonProperty("price")]			public double			DefaultPrice { get; set; }

		[JsonProperty("cardID")]		public string			CardID		{ get; set; }

		[JsonIgnore] public GlobalGemCardSetting CardSetting
		{
			get
			{
				return mCardSetting = mCardSetting ?? GameSettingsManager.GetLocationSetting(Location).GemCardSettingCollection.Where(_X => _X.Title == CardID).FirstOrDefault();
			}
		}

		public IAPOverrideGemCardSetting() { }


		[JsonIgnore] public string		UniqueID							{ get { return CardID; } }
		[JsonIgnore] public override Sprite	IconSprite						{ get { return CardSetting.IconSprite; } }
		[JsonIgnore] public string		DefaultDescription					{ get { return CardSetting.Text; } }
		/// <summary>
		/// Formats with two decimals and group separators under the current culture, so 1234.5
		/// gives "$1,234.50".
		/// </summary>
		[JsonIgnore] public string		DefaultPriceString					{ get { return "$" + DefaultPrice.ToString("n2"); } }
		[JsonIgnore] public string		DefaultTitle						{ get { return CardSetting.Text; } }

		[JsonIgnore] public override LocalizedTextParameters LocalizedDescription
		{
			get { return DefaultDescription; }
		}

		public void OnPurchasedComplete()
		{

			LocationState.AddGemCard(CardSetting);

			if (StageManager.ActiveScene is GameScene)
			{
				var lScene = StageManager.ActiveScene as GameScene;
				// Only an active offer card whose setting is this type with the same CardID
				// matches; other card kinds fail the type check and are skipped.
				var lCard = lScene.ControllerSettings
				.MenuManager.GemsOfferUpgradeCardList.FindActive(_Card =>
				{
					if (_Card.BaseCardSetting is IAPOverrideGemCardSetting)
					{
						var c = _Card.BaseCardSetting as IAPOverrideGemCardSetting;
						if (c.CardID == CardID) return true;
					}

					return false;
				});
				if (lCard != null)
				{
					lCard.OnCardAdded();
				}
				
			}

		}

		public void OnPurchasedFailed(PurchaseFailureReason FailureReason)
		{

		}
	}
}
