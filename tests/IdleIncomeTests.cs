/*
 * Tests the income earned while away and the daily double offer on a booted game whose save has
 * two automated plots. Start sets the last save time back by a given number of seconds, so the
 * idle income popup shows at bootup with the time away and the income. The ad and gem bonuses, the
 * daily double and its cooldown are driven through the popups. The last region calls
 * IdleIncomeResult.IsAvailable directly to check its thresholds, multipliers and the single
 * credit.
 */
using System;
using Ads;
using MelleVel.GameTime;
using MelleVel.Scenes.Bootup;
using MelleVel.Scenes.Game.Popups;
using MelleVel.Scenes.Game.Popups.IdleIncome;
using MelleVel.Settings;
using MelleVel.State;
using MelleVel.State.Elements;
using MelleVel.Utils;
using UnityEngine;
using Xunit;

namespace MelleVel.Tests
{
	public class IdleIncomeTests : IDisposable
	{
		// Two automated plots (2 + 3 coins a second) and one that is not (5).
		const string Save = "{\"money\":1000,\"gems\":GEMS,\"tutorialStep\":5,\"plots\":[" +
			"{\"index\":0,\"unlocked\":true,\"business\":\"corn\",\"productionAmount\":2,\"autoProduce\":true}," +
			"{\"index\":4,\"unlocked\":true,\"business\":\"wheat\",\"productionAmount\":3,\"autoProduce\":true}," +
			"{\"index\":8,\"unlocked\":true,\"business\":\"beet\",\"productionAmount\":5}]}";

		/// <summary>
		/// The ad stand-in's case is set here, so the machine's ADS variable does not reach the tests.
		/// </summary>
		public IdleIncomeTests()
		{
			// An empty mode selects the normal ad outcome, and Dispose clears it again after the
			// failing-ad test.
			RewardedVideo.Mode = "";
		}

		public void Dispose()
		{
			RewardedVideo.Mode = "";
		}

		static void Start(double secondsAway, int gems = 5)
		{
			// The GEMS marker in the save becomes the gem count, and the meta holds a last save
			// time secondsAway seconds in the past.
			GameStart.Run(Save.Replace("GEMS", gems.ToString()), 1, new PlayerStateMeta { LastSaveTime = DateTime.UtcNow.AddSeconds(-secondsAway) }.Serialize());
		}

		static PlayerStateManager Players
		{
			get { return BootupScene.Container.Resolve<PlayerStateManager>(); }
		}

		static GamePopupManager Popups
		{
			get { return BootupScene.Container.Resolve<GamePopupManager>(); }
		}

		static double Money
		{
			get { return Players.State.Money.Value.ToDouble(); }
		}

		[Fact]
		public void AfterTwoHoursAwayTheIncomeIsGivenAndTheAdAddsTheBonus()
		{
			Start(7200);
			IdleIncomePopup popup = Popups.IdleIncome;
			Assert.True(popup.IsActiveInHierarchy);
			// 7200 seconds away is shown as "2h 0m".
			Assert.Equal("2h 0m", popup.TimeAwayText.text);
			double income = Money - 1000;
			// The automated plots earn 2 + 3 = 5 coins a second, so 7200 s gives at least 36000;
			// the upper bound leaves room for time that passes during startup.
			Assert.InRange(income, 5 * 7200, 5 * 7210);
			Assert.Equal(new DataTypes.Currency(income).ToString(true), popup.IncomeText.text);
			// Crediting the income resets the location's idle time to zero.
			Assert.Equal(0, Players.CurrentLocationState.IdleTime.Value);
			Assert.True(popup.ContainerAdAvailable.activeSelf);

			popup.DoDoubleClicked();
			// Three seconds let the ad play out and its reward arrive.
			Engine.Run(3);
			// ReturnAdBonusMultiplier is 2: income x 2 - income more.
			Assert.Equal(1000 + 2 * income, Money, 3);
			Assert.Equal(new DataTypes.Currency(2 * income).ToString(true), popup.FinalIncomeText.text);
			popup.Close_Clicked();
			Assert.False(popup.IsActiveInHierarchy);
		}

		[Fact]
		public void TooFewGemsShowNeedMoreGemsAndEnoughGemsBuyTheGemBonus()
		{
			Start(7200);
			IdleIncomePopup popup = Popups.IdleIncome;
			double money = Money;
			// Five gems are below the 20 gem price, so the need-more-gems popup replaces the idle
			// popup, and closing it brings the idle popup back with nothing spent.
			popup.DoTripleClicked();
			Assert.False(popup.IsActiveInHierarchy);
			Assert.True(Popups.NeedMoreGemsPopup.IsActiveInHierarchy);
			Popups.NeedMoreGemsPopup.Close_Clicked();
			Assert.True(popup.IsActiveInHierarchy);
			Assert.Equal(money, Money);
			Assert.Equal(5, Players.State.Gems.Value.ToDouble());

			// A restart with 50 gems is enough for the gem bonus, which costs 20 and leaves 30.
			Start(7200, 50);
			double income = Money - 1000;
			Popups.IdleIncome.DoTripleClicked();
			// ReturnGemBonusMultiplier 3 for 20 gems.
			Assert.Equal(30, Players.State.Gems.Value.ToDouble());
			Assert.Equal(1000 + 3 * income, Money, 3);
		}

		[Fact]
		public void AFailedAdShowsTheVideoErrorAndGivesNothing()
		{
			Start(7200);
			double money = Money;
			// The failing mode makes the ad end in an error, so no bonus is credited.
			RewardedVideo.Mode = "fail";
			Popups.IdleIncome.DoDoubleClicked();
			Engine.Run(0.5f);
			Assert.True(Popups.VideoErrorPopup.IsActiveInHierarchy);
			Assert.Equal(money, Money);
		}

		[Fact]
		public void DailyDoubleShowsTheActivePlotsIncomeAndTheAdDoublesEachPlot()
		{
			Start(0);
			// A jar chance of 1 means closing the popup always grants a jar.
			BootupScene.Container.Resolve<GameSettingsManager>().Setting.Defaults.AdJarChance = 1;
			var popup = Popups.DailyDoublePopup;
			popup.ShowColdStart();
			Engine.Run(0.5f);
			Assert.True(popup.IsActiveInHierarchy);
			// Daily double counts all three plots, automated or not: 2 + 3 + 5 = 10.
			Assert.Equal("10", popup.IncomeText.text);
			Assert.True(popup.ContainerDoubleAvailable.activeSelf);

			popup.DoDoubleClicked();
			Engine.Run(3);
			// The ad doubles each plot's production amount, so the shown income becomes 20.
			Assert.Equal(new[] { 4.0, 6.0, 10.0 }, Players.State.Plots.ConvertAll(p => p.ProductionAmount.Value.ToDouble()));
			Assert.Equal("20", popup.IncomeText.text);
			Assert.NotNull(Players.GetCustomData<long?>("DailyDoubleLastUsed"));
			popup.Close_Clicked();
			Assert.Equal(1, Players.State.Jars);
		}

		[Theory]
		[InlineData(-100, false)]
		[InlineData(-90000, true)]
		[InlineData(3600, true)]
		public void DailyDoubleWaitsForItsCooldownAfterTheLastUse(long lastUsedFromNow, bool offered)
		{
			Start(0);
			// The last use is stored as Unix seconds offset from now: 100 s ago is still cooling
			// down, 25 hours ago is past the cooldown, and an hour in the future is offered as
			// well.
			Players.SetCustomData("DailyDoubleLastUsed", new TimeManager().DeviceDateTime.Unix() + lastUsedFromNow);
			var popup = Popups.DailyDoublePopup;
			popup.Show();
			Engine.Run(0.5f);
			Assert.Equal(offered, popup.ContainerDoubleAvailable.activeSelf);
		}

		#region IdleIncomeResult's rules

		static DefaultSettings Defaults()
		{
			// A 600 s cooldown, a 100 coin minimum, an ad multiplier of 2, and a gem multiplier of
			// 3 for 20 gems.
			return new DefaultSettings
			{
				IdleIncomeDialogCooldown = 600, ShowReturnAdBonus = true, MinCoinsForIdleIncomeDoubleOffer = 100,
				ReturnAdBonusMultiplier = 2, ReturnGemBonusMultiplier = 3, ReturnGemBonusPrice = 20,
			};
		}

		static IdleIncomeResult Result(double idleTime, DefaultSettings defaults)
		{
			// The location settings carry only these defaults, while the state and the manager
			// come from the booted game.
			return IdleIncomeResult.IsAvailable(idleTime, Players.State, new LocationGameSettings { Defaults = defaults }, Players);
		}

		[Fact]
		public void NoOfferForAShortAbsenceOrWithoutAutomatedPlots()
		{
			Start(0);
			// An absence equal to the 600 s cooldown qualifies, and one second less does not.
			Assert.NotNull(Result(600, Defaults()));
			Assert.Null(Result(599, Defaults()));
			DefaultSettings hidden = Defaults();
			hidden.ShowReturnAdBonus = false;
			Assert.Null(Result(7200, hidden));
			Players.State.Plots.ForEach(p => p.AutoProduce = false);
			// With no automated plot there is no idle income to offer.
			Assert.Null(Result(7200, Defaults()));
		}

		[Fact]
		public void NoOfferBelowTheCoinThreshold()
		{
			Start(0);
			DefaultSettings defaults = Defaults();
			// 1000 s at 5 coins a second is 5000, one coin short of this threshold, so no offer is
			// made.
			defaults.MinCoinsForIdleIncomeDoubleOffer = 5 * 1000 + 1;
			Assert.Null(Result(1000, defaults));
			Assert.Equal(5000, Result(1000, Defaults()).IdleIncome.ToDouble());
		}

		[Fact]
		public void AMultiplierNotAbove1OrAFreeGemOfferLeavesThatOfferOut()
		{
			Start(0);
			DefaultSettings defaults = Defaults();
			IdleIncomeResult both = Result(1000, defaults);
			// The ad doubles 5000 to 10000; the gem bonus triples it to 15000, a difference of
			// 10000 over the income already paid.
			Assert.Equal(10000, both.AdSink.DoubledIncome.ToDouble());
			Assert.Equal(10000, both.GemSink.Difference.ToDouble());
			Assert.Equal(20, both.GemSink.Price);

			defaults.ReturnGemBonusPrice = 0;
			// A gem price of 0 drops only the gem offer.
			Assert.False(Result(1000, defaults).HasGemSink);
			defaults.ReturnGemBonusPrice = 20;
			defaults.ReturnAdBonusMultiplier = 1;
			Assert.False(Result(1000, defaults).HasAdSink);
			defaults.ReturnGemBonusMultiplier = 0.5;
			// With the ad multiplier at 1 and the gem multiplier at 0.5 neither offer is left, so
			// no result is given.
			Assert.Null(Result(1000, defaults));
		}

		[Fact]
		public void ABonusIsCreditedOnlyOnce()
		{
			Start(0);
			double money = Money;
			IdleIncomeResult result = Result(1000, Defaults());
			result.AdSink.Perform();
			result.AdSink.Perform();
			// The credit is the doubled income minus the income already paid, 10000 - 5000, and
			// the second Perform adds nothing.
			Assert.Equal(money + 5000, Money);
		}

		#endregion
	}
}
