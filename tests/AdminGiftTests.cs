/*
 * Drives the admin gift through the fully booted game. A cached gift is shown only when its
 * location matches and no crate popup is open. Once shown, it is cleared from the meta state and
 * can be claimed only once. A theory then checks how each item's count is validated and shown for
 * its type.
 */
using MelleVel.Scenes.Game.Popups;
using MelleVel.Scenes.Game.Popups.AdminGift;
using MelleVel.Scenes.Game.Popups.Gift;
using MelleVel.SpecialOffers;
using MelleVel.State;
using MelleVel.Utils;
using Xunit;

namespace MelleVel.Tests
{
	public class AdminGiftTests
	{
		/// <summary>
		/// Builds a six-item gift from JSON and swaps the location in for LOC. Counts arrive as
		/// text, such as "1K" for the seed and "2.5" for one Gem entry. The test below expects that
		/// Gem entry to be left out of the shown list.
		/// </summary>
		static AdminGift Gift(string location)
		{
			return "{ \"title\": \"Sorry\", \"message\": \"For the trouble\", \"locationID\": \"LOC\", \"gifts\": [ { \"type\": \"Coin\", \"count\": \"5000\" }, { \"type\": \"Gem\", \"count\": \"2.5\" }, { \"type\": \"Seed\", \"count\": \"1K\" }, { \"type\": \"Gem\", \"count\": \"25\" }, { \"type\": \"Jar\", \"count\": \"2\" }, { \"type\": \"Level\", \"count\": \"3\" } ] }"
				.Replace("LOC", location).Deserialize<AdminGift>();
		}

		[Fact]
		public void GiftForTheCurrentLocationIsShownClearedAndClaimedOnceOneForAnotherWaits()
		{
			GameStart.Run();
			var meta = GameStart.Get<PlayerStateManager>().StateMeta;
			var controller = GameStart.Find<AdminGiftController>();
			var popup = GameStart.Get<GamePopupManager>().AdminGiftPopup;

			// A gift for another location is neither shown nor cleared, so it stays cached for
			// later.
			meta.CacheGift = Gift("Beach");
			controller.CheckForAdminGift();
			Assert.False(popup.IsActiveInHierarchy);
			Assert.NotNull(meta.CacheGift);

			meta.CacheGift = Gift("Home");
			// With the crate popup open, the check only waits. Closing that popup through
			// ManualHide brings up the gift popup and empties CacheGift.
			GameStart.Get<GamePopupManager>().CrateOpenPopup.Show(true);
			controller.CheckForAdminGift();
			Assert.False(popup.IsActiveInHierarchy);
			Assert.NotNull(meta.CacheGift);
			GameStart.Get<GamePopupManager>().CrateOpenPopup.ManualHide();
			Assert.True(popup.IsActiveInHierarchy);
			Assert.Null(meta.CacheGift);
			Assert.Equal("Sorry", popup.TitleLabel.text);
			Assert.Equal("For the trouble", popup.MessageLabel.text);
			Assert.Equal("Coin 5K\nSeed 1K\nGem 25\nJar 2\nLevel 3", popup.ItemsLabel.text);

			var state = GameStart.Get<PlayerStateManager>().State;
			// Claiming twice must still yield a single gift's worth of rewards: 5000 Money, 1000
			// Cash from the 1K seed, 25 Gems and 2 Jars.
			popup.OnClaimClicked();
			popup.OnClaimClicked();
			Assert.False(popup.IsActiveInHierarchy);
			Assert.Equal("5000 1000 25 2", state.Money.Value + " " + state.Cash.Value + " " + state.Gems.Value + " " + state.Jars);
		}

		/// <summary>
		/// Coin and Gem counts are shown in short form, so 5000 becomes 5K. Text that is not a
		/// number, a fraction for Level, and any count for GoldJar are all invalid and show null. A
		/// missing Gem count is valid and shows "0".
		/// </summary>
		[Theory]
		[InlineData(GiftType.Coin, "5000", true, "5K")]
		[InlineData(GiftType.Coin, "lots", false, null)]
		[InlineData(GiftType.Gem, "25", true, "25")]
		[InlineData(GiftType.Gem, null, true, "0")]
		[InlineData(GiftType.Level, "2.5", false, null)]
		[InlineData(GiftType.GoldJar, "3", false, null)]
		public void ItemIsValidWhenItsCountParsesForItsType(GiftType type, string count, bool valid, string shown)
		{
			var item = new AdminGiftItem { Type = type, Count = count };
			Assert.Equal(valid, item.IsValid());
			Assert.Equal(shown, item.ParsedString);
		}
	}
}
