/*
 * Covers the gold bar features on a booted game. The reward popup holds back autosaving while it
 * is up and credits once, and the metacurrency description leads to the tutorial and then to the
 * item store. The decoration button depends on the unlock flag, the game interface and the
 * location settings. Also checked are the purchased animation's fade timing, the clone target of
 * ride and couch decorations, the music popup defaults and the platinum sprite swap.
 */
using System;
using System.IO;
using System.Linq;
using MelleVel.Assets;
using MelleVel.ItemDecoration;
using MelleVel.ItemDecoration.Animations.Purchase;
using MelleVel.ItemDecoration.Elements;
using MelleVel.Location;
using MelleVel.Scenes.Bootup;
using MelleVel.Scenes.Game;
using MelleVel.Scenes.Game.Elements;
using MelleVel.Scenes.Game.Popups;
using MelleVel.Scenes.Game.Popups.MusicComplete;
using MelleVel.Settings;
using MelleVel.State;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace MelleVel.Tests
{
	public class GoldBarTests
	{
		/// <summary>
		/// Save content in which the HUD is unlocked but the tutorial has not been shown yet.
		/// </summary>
		const string Unlocked = "{ \"goldBarHudUnlocked\": true, \"goldBarTutorialShown\": false }";

		static GamePopupManager Popups { get { return GameStart.Get<GamePopupManager>(); } }

		[Fact]
		public void RewardPopupAddsTheGoldBarsOnceAndResumesSavingAfterItHides()
		{
			// Run returns the save directory, so the files written there can be read back
			// directly.
			string dir = GameStart.Run();
			var players = GameStart.Get<PlayerStateManager>();
			// A snapshot of the meta file, so the test can see that no save happened while the
			// popup was up.
			string meta = File.ReadAllText(Path.Combine(dir, PlayerStateIOManager.MetaFileName));
			Popups.GoldBarRewardPopup.Show(5);
			Assert.True(Popups.GoldBarRewardPopup.IsActiveInHierarchy);
			// While the popup is up, the autosave waits.
			Engine.Run(1.1f);
			Assert.Equal(meta, File.ReadAllText(Path.Combine(dir, PlayerStateIOManager.MetaFileName)));
			// A second Show before the tap takes the place of the first.
			Popups.GoldBarRewardPopup.Show(5);
			// Two quick taps still give only one credit, as the total of 5 shows.
			Popups.GoldBarRewardPopup.OnClick();
			Popups.GoldBarRewardPopup.OnClick();
			// The popup waits for the fly animation before it hides.
			Engine.Run(1.4f);
			Assert.True(Popups.GoldBarRewardPopup.IsActiveInHierarchy);
			Engine.Run(0.2f);
			// The third tap, after the animation, is a no-op on the currency.
			Popups.GoldBarRewardPopup.OnClick();
			// Two Show(5) calls and three taps end with exactly 5 bars, not 10 or 15.
			Assert.Equal(5, players.State.GoldBars.Value.ToDouble());
			Assert.False(Popups.GoldBarRewardPopup.IsActiveInHierarchy);
			// The waiting save is written as the popup lets go, with the gold bars.
			Assert.Contains("\"goldBars\": 5", File.ReadAllText(Path.Combine(dir, "PlayerState.json")));

			// A popup disabled before its tap lets saving go on as well.
			Popups.GoldBarRewardPopup.Show(2);
			// Deactivating the popup without a tap must also release the held autosave.
			Popups.GoldBarRewardPopup.gameObject.SetActive(false);
			players.State.GoldBars.Value = new DataTypes.Currency(9);
			Engine.Run(1.1f);
			Assert.Contains("\"goldBars\": 9", File.ReadAllText(Path.Combine(dir, "PlayerState.json")));
		}

		[Fact]
		public void DescriptionOpensTheTutorialOnceAndTheTutorialOpensTheStore()
		{
			GameStart.Run();
			var description = Popups.MetacurrencyDescriptionPopup;
			// While visiting a location, tapping the description does not open the tutorial.
			GameStart.Get<LocationManager>().IsVisiting = true;
			description.Show(true);
			description.OnTapAreaClicked();
			Assert.False(Popups.GoldBarTutorialPopup.IsActiveInHierarchy);

			GameStart.Get<LocationManager>().IsVisiting = false;
			description.Show(true);
			description.OnTapAreaClicked();
			Assert.True(Popups.GoldBarTutorialPopup.IsActiveInHierarchy);
			Popups.GoldBarTutorialPopup.OnItemDecorationButtonClicked();
			Assert.False(Popups.GoldBarTutorialPopup.IsActiveInHierarchy);
			Assert.True(Popups.ItemStorePopup.IsActiveInHierarchy);
			Popups.ItemStorePopup.ManualHide();

			// Show(false) turns off the tutorial step even outside a visit.
			description.Show(false);
			description.OnTapAreaClicked();
			Assert.False(Popups.GoldBarTutorialPopup.IsActiveInHierarchy);
		}

		[Fact]
		public void DecorationButtonShowsOnceUnlockedWithTheTooltipOnceAndOpensTheStore()
		{
			GameStart.Run(Unlocked);
			var button = GameStart.Find<ItemDecorationButtonController>();
			Assert.True(button.ParentContainer.activeInHierarchy);
			// Loading the unlocked save marks the tutorial as shown at once, before the
			// description popup appears.
			Assert.True(GameStart.Get<PlayerStateManager>().State.GoldBarTutorialShown);
			// The description appears between about 1.5 and 2.1 seconds after start, as the two
			// runs bracket it.
			Engine.Run(1.5f);
			Assert.False(Popups.MetacurrencyDescriptionPopup.IsActiveInHierarchy);
			Engine.Run(0.6f);
			Assert.True(Popups.MetacurrencyDescriptionPopup.IsActiveInHierarchy);
			Popups.MetacurrencyDescriptionPopup.ManualHide();

			// In the Harvesting interface the button does not open the store, and in Gameplay it
			// does.
			GameStart.Get<GameScene>().GameInterface.Value = GameInterfaceType.Harvesting;
			button.OnClicked();
			Assert.False(Popups.ItemStorePopup.IsActiveInHierarchy);
			GameStart.Get<GameScene>().GameInterface.Value = GameInterfaceType.Gameplay;
			button.OnClicked();
			Assert.True(Popups.ItemStorePopup.IsActiveInHierarchy);
		}

		[Fact]
		public void DecorationButtonIsHiddenUntilUnlockedAndWhenTheLocationTurnsTheIconOff()
		{
			GameStart.Run();
			var button = GameStart.Find<ItemDecorationButtonController>();
			Assert.False(button.ParentContainer.activeSelf);
			// Setting the unlock value shows the container at once, with no engine tick needed.
			GameStart.Get<PlayerStateManager>().State.GoldBarHudUnlocked.Value = true;
			Assert.True(button.ParentContainer.activeSelf);

			GameStart.Get<GameSettingsManager>().DefaultLocationDefaults.ItemDecorationIconActive = false;
			var other = new GameObject("Other");
			// The object stays inactive until the component is injected, so the component's enable
			// step reads the changed location default.
			other.SetActive(false);
			var hidden = BootupScene.Container.InstantiateComponent<ItemDecorationButtonController>(other);
			other.SetActive(true);
			Assert.False(hidden.ParentContainer.activeSelf);
		}

		[Fact]
		public void PurchasedAnimationFadesTheRewardOverTwoAndAHalfSecondsThenCallsBack()
		{
			GameStart.Run();
			var reward = new GameObject("Couch");
			var image = reward.AddComponent<Image>();
			bool done = false;
			DecorationPurchasedAnimationComponent.Show("New couch!", reward, () => done = true);
			// The last active component found is the shown instance, not the prefab.
			var shown = Engine.AllObjects.Select(o => o.GetComponent<DecorationPurchasedAnimationComponent>())
				.Last(c => c != null && c.gameObject.activeInHierarchy);
			Assert.NotEqual(AssetResources.Instance.GetPrefab<DecorationPurchasedAnimationComponent>(), shown);
			Assert.Equal("New couch!", shown.TitleText.text);
			// The reward is cloned into the container and the clone starts fully transparent.
			var clone = shown.RewardContainer.GetChild(0).GetComponent<Image>();
			Assert.Equal(0f, clone.color.a);
			Engine.Run(1.3f);
			// Fully faded in by about 1.3 s, the callback comes between 2.3 and 2.6 s, and then
			// the opacity container is off.
			Assert.Equal(1f, clone.color.a, 2);
			Engine.Run(1f);
			Assert.False(done);
			Engine.Run(0.3f);
			Assert.True(done);
			Assert.False(shown.RewardOpacityContainer.gameObject.activeSelf);
			// The original image keeps its full alpha, because only the clone is faded.
			Assert.Equal(1f, image.color.a);
		}

		[Fact]
		public void RideClonesItsFirstChildNamedAsTheTruck()
		{
			// Only an engine reset here, with no game bootup, since the decoration items need no
			// services.
			Engine.Reset();
			var ride = new GameObject("Ferris").AddComponent<RemoteRideDecorationItem>();
			var truck = new GameObject("Body");
			truck.transform.SetParent(ride.transform);
			Assert.Equal(ItemDecorationType.Ride, ride.Type);
			// The ride's first child becomes the clone target and is renamed to the ride name
			// followed by " [Truck]".
			Assert.Same(truck, ride.CloneObject);
			Assert.Equal("Ferris [Truck]", ride.CloneObject.name);
			var couch = new GameObject("Sofa").AddComponent<RemoteCouchDecorationItem>();
			// A couch has no such child rule and clones its own object.
			Assert.Same(couch.gameObject, couch.CloneObject);
		}

		[Fact]
		public void MusicPopupShowsZeroWhenUnsetAndTheSkinsBanner()
		{
			GameStart.Run();
			var music = Popups.MusicCompletePopup;
			music.Show(true);
			// With no money value set, the text shows "0".
			Assert.Equal("0", music.MoneyText.text);
			// The banner sprite is looked up in the current skin by name.
			Assert.Equal("Popup-Music-BannerComplete", music.BannerImage.sprite.name);
			Assert.Same(GameSkinManager.Instance.CurrentSkin.FindSprite("Popup-Music-BannerComplete"), music.BannerImage.sprite);
		}

		[Fact]
		public void PlatinumContainerSwapsItsSpritesOnceRewarded()
		{
			// Only gold_couch is listed as rewarded in this save.
			GameStart.Run("{ \"platinumItemsRewarded\": [ \"gold_couch\" ] }");
			foreach (string key in new[] { "silver_couch", "gold_couch" })
			{
				var item = new GameObject(key);
				// Inactive until injected, so the container sees the saved rewards when it is
				// enabled.
				item.SetActive(false);
				var container = item.AddComponent<PlatinumItemContainer>();
				container.Key = key;
				container.SpriteRenderers = new[] { item.AddComponent<SpriteRenderer>() };
				container.Sprites = new[] { new Sprite { name = "platinum" } };
				BootupScene.Container.Inject(container);
				item.SetActive(true);
				// The platinum sprite is applied only for the rewarded key.
				Assert.Equal(key == "gold_couch", container.SpriteRenderers[0].sprite == container.Sprites[0]);
			}
		}
	}
}
