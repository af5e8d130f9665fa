using System.Linq;
using MelleVel.IAP;
using MelleVel.Scenes;
using MelleVel.Scenes.Bootup;
using MelleVel.Scenes.Game;
using MelleVel.Settings;
using MelleVel.Settings.Elements.Cards.Global;
using MelleVel.Settings.Elements.Cards.IAP;
using MelleVel.State;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace MelleVel.Tests
{
	public class IAPTests : System.IDisposable
	{
		const string AndroidReceipt = "{\"Payload\":\"{\\\"signature\\\":\\\"c2ln\\\",\\\"json\\\":\\\"{\\\\\\\"orderId\\\\\\\":\\\\\\\"GPA.1\\\\\\\"}\\\"}\"}";

		readonly string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "iap-tests-" + System.Guid.NewGuid());
		readonly BootupScene bootup;
		readonly GameSettingsManager settings;

		public IAPTests()
		{
			Engine.Reset();
			Application.SetPersistentDataPath(data);
			bootup = new GameObject("Bootup").AddComponent<BootupScene>();
			Engine.Run(3);
			settings = BootupScene.Container.Resolve<GameSettingsManager>();
		}

		public void Dispose()
		{
			Engine.Reset();
			System.IO.Directory.Delete(data, true);
		}

		static PurchaseEventArgs Purchase(string id, string receipt = null)
		{
			var metadata = new ProductMetadata("EUR", 4.49m);
			return new PurchaseEventArgs(new Product(new ProductDefinition(id, ProductType.Consumable), metadata, "T-1", receipt));
		}




		[Fact]
		public void IAPPurchaseInfoTakesItsPriceFromTheProduct()
		{
			var product = new IAPOverrideGemCardSetting { DefaultPrice = 4.5 };
			var info = IAPPurchaseInfo.Create(Purchase("gems.override"), product);
			Assert.Equal(4.5, info.priceUSD);
			Assert.Equal("gems.override", info.productID);
			Assert.Equal("T-1", info.TransactionID);
			Assert.Null(IAPPurchaseInfo.Create(Purchase("gems.override"), null));
		}


		IAPOverrideGemCardSetting OverrideCard(out GlobalGemCardSetting gemCard)
		{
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
			var other = list.Add(new IAPOverrideGemCardSetting { CardID = "other" });
			var offerCard = list.Add(card);

			card.OnPurchasedComplete();

			var state = BootupScene.Container.Resolve<PlayerStateManager>().GetLocationState(card.Location);
			Assert.Equal(new[] { gemCard.Title }, state.GemCards);
			Assert.True(offerCard.Added);
			Assert.False(offerCard.BuyButton.activeSelf);
			Assert.False(other.Added);
		}

		[Fact]
		public void OutsideTheGameSceneOnlyTheStateChanges()
		{
			var card = OverrideCard(out var gemCard);
			var stage = BootupScene.Container.Resolve<StageManager>();
			var offerCard = ((GameScene)stage.ActiveScene).ControllerSettings.MenuManager.GemsOfferUpgradeCardList.Add(card);
			stage.ActiveScene = bootup;

			card.OnPurchasedComplete();

			Assert.Contains(gemCard.Title, BootupScene.Container.Resolve<PlayerStateManager>().GetLocationState(card.Location).GemCards);
			Assert.False(offerCard.Added);
		}
	}
}
