/*
 * Runs daily goal slots through the booted game. It covers the popup's cards, claiming a finished
 * goal for a crate, and skipping a goal into a cooldown. It also covers empty slots counting down
 * in game time and refilling, excluding goals the player is not eligible for, and measuring
 * progress from a goal's start value.
 */
using MelleVel.DailyGoal;
using MelleVel.Scenes.Game.Popups;
using MelleVel.Scenes.Game.Popups.DailyGoal;
using MelleVel.Settings;
using MelleVel.State;
using MelleVel.State.Elements;
using UnityEngine;
using Xunit;

namespace MelleVel.Tests
{
	public class DailyGoalTests
	{
		/// <summary>
		/// Slot 0 counts drone taps from 10 with a delta of 10, and with 25 taps it is past its
		/// target, shown capped as "10 / 10". Slot 1 counts jars from 0 with a delta of 5, and with
		/// 3 opened it shows "3 / 5". Slot 2 is empty with 3600 seconds passed, and the test
		/// expects it to hold a goal by the time the popup opens.
		/// </summary>
		const string Save = @"{ ""totalDroneTaps"": 25, ""totalJarsOpened"": 3, ""dailyGoalSlots"": [
			{ ""index"": 0, ""slotDailyGoal"": { ""goalId"": ""droneTaps"", ""goalType"": ""DroneTaps"", ""startValue"": 10, ""valueDelta"": 10 } },
			{ ""index"": 1, ""slotDailyGoal"": { ""goalId"": ""openJars"", ""goalType"": ""OpenJars"", ""startValue"": 0, ""valueDelta"": 5 } },
			{ ""index"": 2, ""timePassed"": 3600 } ] }";

		static PlayerState State { get { return GameStart.Get<PlayerStateManager>().State; } }

		/// <summary>
		/// Shows the popup and runs 0.1 s of engine time so the cards exist before they are
		/// collected.
		/// </summary>
		static DailyGoalCard[] OpenPopup()
		{
			var popups = GameStart.Get<GamePopupManager>();
			popups.DailyGoalPopup.Show();
			Engine.Run(0.1f);
			return popups.DailyGoalPopup.DailyGoalCardRoot.GetComponentsInChildren<DailyGoalCard>();
		}

		[Fact]
		public void PopupShowsCardsThatClaimSkipAndCountDown()
		{
			GameStart.Run(Save);
			var badge = GameStart.Find<DailyGoalButtonController>().NotificationBadge;
			// The badge starts enabled. After the finished goal is claimed and 0.1 s passes, the
			// test expects it to be off.
			Assert.True(badge.enabled);

			var cards = OpenPopup();
			Assert.Equal(3, cards.Length);
			Assert.Equal("Tap the drone 10 times", cards[0].Title.text);
			Assert.Equal("10 / 10", cards[0].TextProgress.text);
			Assert.Equal("3 / 5", cards[1].TextProgress.text);
			Assert.True(State.DailyGoalSlots[2].IsAssigned);

			// Claiming the finished card closes the daily goal popup and opens the crate popup
			// with the wood crate.
			cards[0].Claim_Clicked();
			var popups = GameStart.Get<GamePopupManager>();
			Assert.False(popups.DailyGoalPopup.IsActiveInHierarchy);
			Assert.True(popups.CrateOpenPopup.IsActiveInHierarchy);
			Assert.Equal("wood_crate", popups.CrateOpenPopup.Crate.Id);
			Assert.Equal("Wood Crate", popups.CrateOpenPopup.CrateTitle.text);
			Engine.Run(0.1f);
			Assert.False(badge.enabled);

			popups.CrateOpenPopup.Close_Clicked();
			cards = OpenPopup();
			// Skipping starts a cooldown. A skipped slot starts at 2700 of 3600 seconds, leaving
			// 900 s, which is 15 minutes. After 2 s the countdown therefore reads 00:14:58.
			cards[1].Skip_Clicked();
			Engine.Run(2f);
			Assert.True(cards[1].GoalCooldownRoot.activeSelf);
			Assert.Equal("00:14:58", cards[1].CountdownLabel.text);
		}

		[Fact]
		public void EmptySlotsCountDownWithGameTimeAndRefillAfterTheCooldown()
		{
			// The slot starts 10 s short of the 3600 s cooldown. Five seconds of engine time add
			// about 5 to TimePassed, and the slot is still empty when the popup opens. Six more
			// seconds pass the cooldown, after which the slot holds a goal and its card shows the
			// active root.
			GameStart.Run(@"{ ""dailyGoalSlots"": [ { ""index"": 0, ""timePassed"": 3590 } ] }");
			var slot = State.DailyGoalSlots[0];
			float before = slot.TimePassed;
			Engine.Run(5f);
			Assert.InRange(slot.TimePassed - before, 4.9f, 5.1f);
			var cards = OpenPopup();
			Assert.False(slot.IsAssigned);
			Engine.Run(6f);
			Assert.True(slot.IsAssigned);
			Assert.True(cards[0].GoalActiveRoot.activeSelf);
		}

		[Fact]
		public void OnlyEligibleGoalsAreDrawn()
		{
			GameStart.Run();
			// For a new player, coinSwipe and giftsSent are not eligible. None of 100 draws gives
			// CoinSwipe, GiftsSent or GiftsReceived. Setting TotalCashBonus to 1 then makes
			// CoinSwipe eligible.
			var manager = DailyGoalManager.Instance;
			var coinSwipe = GameSettingsManager.Instance.Setting.DailyGoals.FindById("coinSwipe");
			var giftsSent = GameSettingsManager.Instance.Setting.DailyGoals.FindById("giftsSent");
			Assert.False(DailyGoalManager.GetProcessorForType(DailyGoalType.CoinSwipe).IsPlayerEligible(coinSwipe));
			Assert.False(DailyGoalManager.GetProcessorForType(DailyGoalType.GiftsSent).IsPlayerEligible(giftsSent));
			for (int i = 0; i < 100; i++)
			{
				var goal = manager.GetRandomDailyGoal();
				Assert.NotEqual(DailyGoalType.CoinSwipe, goal.DailyGoalType);
				Assert.NotEqual(DailyGoalType.GiftsSent, goal.DailyGoalType);
				Assert.NotEqual(DailyGoalType.GiftsReceived, goal.DailyGoalType);
			}
			State.TotalCashBonus = 1;
			Assert.True(DailyGoalManager.GetProcessorForType(DailyGoalType.CoinSwipe).IsPlayerEligible(coinSwipe));
		}

		[Fact]
		public void TargetAndProgressCountFromTheStartValue()
		{
			GameStart.Run(@"{ ""totalJarsOpened"": 40 }");
			// The start value is taken from TotalJarsOpened when the goal is created, which gives
			// 40. The target is 40 + 20 = 60. At 52 jars the progress count is 12, and 12 / 20 =
			// 0.6. With a delta of 0, Progress is 1.
			var goal = DailyGoalState.CreateDefault(0, GameSettingsManager.Instance.Setting.DailyGoals.FindById("openJars"));
			Assert.Equal(40, goal.ValueAtStart);
			goal.TargetValueDelta = 20;
			Assert.Equal(60, goal.TargetValue);
			State.TotalJarsOpened = 52;
			Assert.Equal(12, goal.ProgressCount);
			Assert.Equal(0.6f, goal.Progress, 3);
			goal.TargetValueDelta = 0;
			Assert.Equal(1f, goal.Progress);
		}

		[Fact]
		public void ClaimGivesTheCrateOnlyWhenDoneAndSkipShortensTheCooldown()
		{
			GameStart.Run(Save);
			var slots = State.DailyGoalSlots;
			// A pick whose type another slot holds is drawn again.
			for (int i = 0; i < 30; i++)
			{
				Assert.DoesNotContain(slots[2].AssignRandomGoal().DailyGoalType, new[] { DailyGoalType.DroneTaps, DailyGoalType.OpenJars });
				slots[2].Skip();
			}
			// Claiming slot 1 while it stands at 3 of 5 returns no crate. It still empties the
			// slot and resets its TimePassed to 0. Claiming the finished slot 0 returns the wood
			// crate and resets TimePassedPercent to 0.
			Assert.Null(slots[1].Claim());
			Assert.False(slots[1].IsAssigned);
			Assert.Equal(0, slots[1].TimePassed);
			Assert.Equal("wood_crate", slots[0].Claim().Id);
			Assert.Equal(0, slots[0].TimePassedPercent);

			slots[1].AssignRandomGoal();
			// Skipping an assigned slot empties it but sets TimePassed to three quarters of 3600
			// s. Only 900 s of cooldown remain, against the full 3600 s after a claim.
			slots[1].Skip();
			Assert.False(slots[1].IsAssigned);
			Assert.Equal(3600 * 0.75f, slots[1].TimePassed);
		}
	}
}
