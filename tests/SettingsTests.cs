/*
 * Loads the real settings and localized strings from Resources through a full game start. Checks
 * lookups by id and by type, the link from a daily goal to its crate, the current location and
 * string key resolution. Also checks that daily goal targets are rolled within their range.
 */
using MelleVel.DailyGoal;
using MelleVel.Localization;
using MelleVel.Scenes.Game.Popups.Crates;
using MelleVel.Settings;
using Xunit;

namespace MelleVel.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void SettingsAndStringsLoadFromResources()
		{
			GameStart.Run();
			GameSettings settings = GameSettingsManager.Instance.Setting;
			Assert.Equal(3600, settings.Defaults.DailyGoalSlotCooldown);
			var goal = settings.DailyGoals.FindById("droneTaps");
			Assert.Equal(DailyGoalType.DroneTaps, goal.DailyGoalType);
			Assert.Same(settings.Crates.FindById("wood_crate"), goal.CrateSetting);
			Assert.Equal(CrateSkinType.Gold, settings.Crates.FindByType(CrateSkinType.Gold).CrateSkinType);
			Assert.Same(settings.Locations[0], GameSettingsManager.Instance.CurrentLocationSettings);
			Assert.Equal("Open 5 jars", LocalizationManager.Instance.Resolve("[#DailyGoal.OpenJars]").Replace("{count}", "5"));
			// An unknown key resolves to its bare name, without the bracket markup.
			Assert.Equal("Unknown key", LocalizationManager.Instance.Resolve("[#Unknown] key"));
		}

		[Fact]
		public void GoalTargetsAreRolledWithinRangeAndRounded()
		{
			GameStart.Run();
			var goal = GameSettingsManager.Instance.Setting.DailyGoals.FindById("droneTaps");
			for (int i = 0; i < 50; i++)
			{
				int value = goal.randomValue;
				Assert.InRange(value, 10, 30);
				// Fifty rolls make it likely that a value outside 10 to 30, or off the step of 5,
				// would show up.
				Assert.Equal(0, value % 5);
			}
		}
	}
}
