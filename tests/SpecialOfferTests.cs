/*
 * Checks special offers on a started game: which offer becomes active, how the button counts down
 * and hides, and how coin and cash drops are sized and kept in PlayerPrefs under keys built from
 * the offer key.
 */
using MelleVel.DataTypes;
using MelleVel.SpecialOffers;
using MelleVel.State;
using TMPro;
using UnityEngine;
using Xunit;

namespace MelleVel.Tests
{
	public class SpecialOfferTests
	{
		/// <summary>
		/// Three unlocked bakery plots, the first producing 350, are enough for the starter offer;
		/// a new install has none.
		/// </summary>
		const string ThreePlots = "{ \"plots\": [ { \"unlocked\": true, \"business\": \"bakery\", \"productionAmount\": 350 }, { \"unlocked\": true, \"business\": \"bakery\" }, { \"unlocked\": true, \"business\": \"bakery\" } ] }";

		[Fact]
		public void ButtonCountsTheActiveOfferDownEachSecondAndHidesWhenItRunsOut()
		{
			GameStart.Run(ThreePlots, 0.5f);
			var offers = GameStart.Get<SpecialOffersManager>();
			Assert.Equal("starter", offers.ActiveSpecialOffer.Value.Key);
			var button = GameStart.Find<SpecialOfferButtonController>();
			Assert.Equal("1d 0h", button.countdownLabel.text);
			offers.ActiveSpecialOffer.Value.OfferTimeLeft.Value = 3;
			Assert.Equal("3s", button.countdownLabel.text);
			Engine.Run(1f);
			Assert.Equal("2s", button.countdownLabel.text);
			// The remaining time is saved under a key made from the offer key.
			Assert.Equal(2f, PlayerPrefs.GetFloat("off_starter_left"));
			Engine.Run(2f);
			// Two more seconds use up the last 2, so the offer is dropped and its button hidden.
			Assert.False(offers.ActiveSpecialOffer.HasValidValue);
			Assert.False(button.gameObject.activeSelf);
		}

		[Fact]
		public void NoOfferBeforeEnoughPlotsAndTheButtonHides()
		{
			GameStart.Run();
			var offers = GameStart.Get<SpecialOffersManager>();
			Assert.False(offers.ActiveSpecialOffer.HasValidValue);
			var button = GameStart.Find<SpecialOfferButtonController>();
			Assert.False(button.gameObject.activeSelf);

			// An offer that comes later shows the hidden button again.
			for (int i = 0; i < 3; i++)
			{
				GameStart.Get<PlayerStateManager>().State.Plots.Add(new PlotState { Unlocked = true, Business = "bakery" });
			}
			offers.Refresh();
			Assert.True(button.gameObject.activeSelf);
			Assert.Equal("1d 0h", button.countdownLabel.text);
		}

		[Fact]
		public void CoinDropIsTheLargestOfScaledMinimumPredictionAndStoredAndNeverFalls()
		{
			GameStart.Run(ThreePlots);
			var players = GameStart.Get<PlayerStateManager>();
			var offer = new SpecialOffer { Key = "t", mMinimumCoins = "1000", CoinsSecondOfIncome = 10 };
			// With no bonus, 3500 is above the 1000 minimum; a bonus of 4 scales the minimum to
			// 4000, which then wins.
			Assert.Equal(3500, offer.CalculateCoinDrop(players).ToDouble());
			players.State.TotalCashBonusActual = 4;
			Assert.Equal(4000, offer.CalculateCoinDrop(players).ToDouble());
			players.State.TotalCashBonusActual = 0;
			// Setting the bonus back to 0 keeps 4000, the value stored by the previous call, so
			// the drop never falls.
			Assert.Equal(4000, offer.CalculateCoinDrop(players).ToDouble());
			Assert.Equal("4000", PlayerPrefs.GetString("off_t_coinDrop"));

			// A minimum that is not a number, or a missing seconds-of-income value, gives null,
			// and nothing is stored for key "u".
			Assert.Null(new SpecialOffer { Key = "t", mMinimumCoins = "lots", CoinsSecondOfIncome = 10 }.CalculateCoinDrop(players));
			Assert.Null(new SpecialOffer { Key = "u", mMinimumCoins = "1000" }.CalculateCoinDrop(players));
			Assert.Null(new SpecialOffer { Key = "u" }.mCalculatedCoinDrop);
		}

		[Fact]
		public void CashDropIsTheLargestOfMinimumShareOfStockpileAndStored()
		{
			GameStart.Run();
			var players = GameStart.Get<PlayerStateManager>();
			players.State.CashStockpileFromBonus = 10000;
			var offer = new SpecialOffer { Key = "c", mMinimumCash = "1000", CashPctOfStockpile = 0.15f };
			// 15% of 10000 is 1500, above the 1000 minimum; the check allows 3 decimals because
			// 0.15f is not exact as a float.
			Assert.Equal(1500, offer.CalculateCashDrop(players).ToDouble(), 3);
			players.State.CashStockpileFromBonus = 100;
			// A stockpile of 100 would give only 15, but the stored 1500 is kept.
			Assert.Equal(1500, offer.CalculateCashDrop(players).ToDouble(), 3);
			Assert.Null(new SpecialOffer { Key = "d", mMinimumCash = "1000" }.CalculateCashDrop(players));
		}
	}
}
