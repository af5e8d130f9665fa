/*
 * Tests how a store purchase is matched to game content and reported. IAPPurcaseInfo links a
 * product ID first to an IAP card, then to the active special offer, and otherwise to neither with
 * a price of zero. IAPPurchaseInfo takes its price from a given product. Both read the store
 * receipt the same way, and an override gem card grants its card in the location state and updates
 * the matching offer card only while the game scene is active.
 */
using System.Linq;
using MelleVel.IAP;
using MelleVel.Scenes;
using MelleVel.Scenes.Bootup;
using MelleVel.Scenes.Game;
using MelleVel.Settings;
using MelleVel.Settings.Elements.Cards.Global;
using MelleVel.Settings.Elements.Cards.IAP;
using MelleVel.SpecialOffers;
using MelleVel.State;
using UnityEngine.Purchasing;
using Xunit;

namespace MelleVel.Tests
{
	public class IAPTests
	{
		/// <summary>
		/// A receipt whose Payload is itself a JSON string holding a signature and a nested order
		/// JSON string, which is why the escaping is several levels deep.
		/// </summary>
		const string AndroidReceipt = "{\"Payload\":\"{\\\"signature\\\":\\\"c2ln\\\",\\\"json\\\":\\\"{\\\\\\\"orderId\\\\\\\":\\\\\\\"GPA.1\\\\\\\"}\\\"}\"}";

		readonly GameSettingsManager settings;
		readonly SpecialOffersManager offers;

		public IAPTests()
		{
			// Three seconds of bootup give time for the game scene to become active, which the
			// override card tests cast to.
			GameStart.Run(seconds: 3);
			settings = BootupScene.Container.Resolve<GameSettingsManager>();
			offers = BootupScene.Container.Resolve<SpecialOffersManager>();
		}

		/// <summary>
		/// Every purchase has local price EUR 4.49 and transaction ID "T-1"; the receipt is null
		/// unless one is passed.
		/// </summary>
		static PurchaseEventArgs Purchase(string id, string receipt = null)
		{
			var metadata = new ProductMetadata("EUR", 4.49m);
			return new PurchaseEventArgs(new Product(new ProductDefinition(id, ProductType.Consumable), metadata, "T-1", receipt));
		}

		IAPPurcaseInfo Link(string id)
		{
			return IAPPurcaseInfo.FromPurchaseEvent(Purchase(id), settings, offers);
		}

		[Fact]
		public void APurchaseLinksToTheFirstIAPCardWithItsIdAtTheCardsPrice()
		{
			var cards = settings.Setting.IAPCardSettingCollection;
			var first = cards[0];
			// A second card and the active offer share the first card's ID, so the test shows that
			// the first card in the list wins over both.
			cards.Add(new GlobalIAPCardSetting { GoogleID = first.ActiveID, IAPPrice = 99 });
			offers.ActiveSpecialOffer.Value = new SpecialOffer { GoogleID = first.ActiveID, DefaultPrice = 2.99f };
			var info = Link(first.ActiveID);
			Assert.Same(first, info.purchasedCard);
			Assert.Null(info.purchasedOffer);
			// The USD price comes from the first card, not from the duplicate's 99 or the offer's
			// 2.99.
			Assert.Equal(1.99, info.priceUSD);
			Assert.Equal(first.ActiveID, info.productID);
			Assert.Equal("EUR", info.localCurrencyCode);
			Assert.Equal(4.49, info.localCurrencyPrice);
			// The Android order ID asserted is the product's transaction ID.
			Assert.Equal("T-1", info.androidOrderId);
		}

		[Fact]
		public void ElseItLinksToTheActiveOfferWhenItsIdMatches()
		{
			var offer = new SpecialOffer { GoogleID = "offer.starter", DefaultPrice = 2.99f };
			offers.ActiveSpecialOffer.Value = offer;
			// With no card holding this ID, the active offer is linked and its default price is
			// used.
			var info = Link("offer.starter");
			Assert.Null(info.purchasedCard);
			Assert.Same(offer, info.purchasedOffer);
			Assert.Equal(2.99f, info.priceUSD);
		}

		[Fact]
		public void ElseToNeitherWithPriceZero()
		{
			offers.ActiveSpecialOffer.Value = new SpecialOffer { GoogleID = "offer.other", DefaultPrice = 2.99f };
			// When the ID matches neither a card nor the active offer, both links are null and the
			// price is 0.
			var info = Link("unknown.id");
			Assert.Null(info.purchasedCard);
			Assert.Null(info.purchasedOffer);
			Assert.Equal(0, info.priceUSD);
		}

		[Fact]
		public void IAPPurchaseInfoTakesItsPriceFromTheProduct()
		{
			var product = new IAPOverrideGemCardSetting { DefaultPrice = 4.5 };
			var info = IAPPurchaseInfo.Create(Purchase("gems.override"), product);
			Assert.Equal(4.5, info.priceUSD);
			Assert.Equal("gems.override", info.productID);
			Assert.Equal("T-1", info.TransactionID);
			// A null product gives no info object at all.
			Assert.Null(IAPPurchaseInfo.Create(Purchase("gems.override"), null));
		}

		[Fact]
		public void ReceiptsReadAsTheCommentsSay()
		{
			// For this receipt the Payload is read as a plain string and returned unchanged as the
			// iOS receipt.
			var ios = "{\"Payload\":\"TUlJ\"}";
			var a = IAPPurcaseInfo.FromPurchaseEvent(Purchase("x", ios), settings, offers);
			var b = IAPPurchaseInfo.Create(Purchase("x", ios), new IAPOverrideGemCardSetting());
			Assert.Equal("TUlJ", a.iOSReceiptBase64);
			Assert.Equal("TUlJ", b.iOSReceiptBase64);

			a = IAPPurcaseInfo.FromPurchaseEvent(Purchase("x", AndroidReceipt), settings, offers);
			b = IAPPurchaseInfo.Create(Purchase("x", AndroidReceipt), new IAPOverrideGemCardSetting());
			Assert.Equal("c2ln", a.androidSignature);
			Assert.Equal("c2ln", b.androidSignature);
			// The nested order JSON comes back unescaped.
			Assert.Equal("{\"orderId\":\"GPA.1\"}", a.androidOrderJson);
			Assert.Equal("{\"orderId\":\"GPA.1\"}", b.androidOrderJson);

			// No receipt: the receipt getters give null, signature and json an empty string.
			a = IAPPurcaseInfo.FromPurchaseEvent(Purchase("x"), settings, offers);
			b = IAPPurchaseInfo.Create(Purchase("x"), new IAPOverrideGemCardSetting());
			Assert.Null(a.iOSReceiptBase64);
			Assert.Null(b.iOSReceiptBase64);
			Assert.Null(a.androidReceiptDictionary);
			Assert.Null(b.androidPayloadDictionary);
			Assert.Equal(string.Empty, a.androidSignature);
			Assert.Equal(string.Empty, b.androidOrderJson);

			// A receipt without a payload: null payload, empty signature.
			a = IAPPurcaseInfo.FromPurchaseEvent(Purchase("x", "{\"Store\":\"GooglePlay\"}"), settings, offers);
			b = IAPPurchaseInfo.Create(Purchase("x", "{\"Store\":\"GooglePlay\"}"), new IAPOverrideGemCardSetting());
			Assert.Null(a.iOSReceiptBase64);
			Assert.Null(b.androidPayloadDictionary);
			Assert.Equal(string.Empty, a.androidOrderJson);
			Assert.Equal(string.Empty, b.androidSignature);
		}

		IAPOverrideGemCardSetting OverrideCard(out GlobalGemCardSetting gemCard)
		{
			// Targets the first gem card of the first location; the injection is what gives the
			// card its services.
			var location = settings.Setting.Locations[0];
			gemCard = location.GemCardSettingCollection[0];
			var card = new IAPOverrideGemCardSetting { Location = location.Id, CardID = gemCard.Title, DefaultPrice = 1.99 };
			BootupScene.Container.Inject(card);
			return card;
		}

		[Fact]
		public void ACompletedOverrideAddsTheCardAndTellsItsOfferCard()
		{
			var card = OverrideCard(out var gemCard);
			var scene = (GameScene)BootupScene.Container.Resolve<StageManager>().ActiveScene;
			var list = scene.ControllerSettings.MenuManager.GemsOfferUpgradeCardList;
			// A second card with another ID shows that only the matching offer card reacts.
			var other = list.Add(new IAPOverrideGemCardSetting { CardID = "other" });
			var offerCard = list.Add(card);

			card.OnPurchasedComplete();

			var state = BootupScene.Container.Resolve<PlayerStateManager>().GetLocationState(card.Location);
			Assert.Equal(new[] { gemCard.Title }, state.GemCards);
			Assert.True(offerCard.Added);
			// The matching offer card is marked added and its buy button is hidden.
			Assert.False(offerCard.BuyButton.activeSelf);
			Assert.False(other.Added);
		}

		[Fact]
		public void OutsideTheGameSceneOnlyTheStateChanges()
		{
			var card = OverrideCard(out var gemCard);
			var stage = BootupScene.Container.Resolve<StageManager>();
			var offerCard = ((GameScene)stage.ActiveScene).ControllerSettings.MenuManager.GemsOfferUpgradeCardList.Add(card);
			// Making the bootup scene active means no game scene is there to update.
			stage.ActiveScene = GameStart.Find<BootupScene>();

			card.OnPurchasedComplete();

			Assert.Contains(gemCard.Title, BootupScene.Container.Resolve<PlayerStateManager>().GetLocationState(card.Location).GemCards);
			// The state still gains the card, but the offer card in the game menu is not marked.
			Assert.False(offerCard.Added);
		}
	}
}
