/*
 * GameStart boots the real game once per test, each time in its own fresh data folder, optionally
 * seeded with save files. The tests then check a new install against a returning player's save.
 * They also check that the cash label follows later changes to the player's cash.
 */
using System;
using System.IO;
using System.Linq;
using MelleVel.Common.Elements.UI;
using MelleVel.Scenes;
using MelleVel.Scenes.Bootup;
using MelleVel.Scenes.Game;
using MelleVel.State;
using TMPro;
using UnityEngine;
using Xunit;

namespace MelleVel.Tests
{
	/// <summary>
	/// Starts the game the Player's way, in a fresh data folder, optionally with a save and with
	/// other files written before the bootup. The data folders are removed when the tests end.
	/// </summary>
	public static class GameStart
	{
		/// <summary>
		/// One temporary root serves the whole test process. Each Run makes its own subfolder under
		/// it, so the saves of different runs never meet.
		/// </summary>
		private static readonly string Root = Directory.CreateTempSubdirectory("melle-test-").FullName;

		static GameStart()
		{
			// Removes the root and every run folder beneath it once the process exits.
			AppDomain.CurrentDomain.ProcessExit += (sender, args) => Directory.Delete(Root, true);
		}

		/// <summary>
		/// stateJson and metaJson are written as save files only when they are not null. seconds is
		/// the engine time run after the game scene appears, and the run folder is returned.
		/// Engine.Reset comes first, so objects from an earlier run are gone before the new data
		/// path is set.
		/// </summary>
		public static string Run(string stateJson = null, float seconds = 0.2f, string metaJson = null, Action beforeBootup = null)
		{
			Engine.Reset();
			string dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// The path is set before the bootup object exists, so every save the game loads or
			// writes goes to this run's folder.
			Application.persistentDataPath = dir;
			if (stateJson != null)
			{
				File.WriteAllText(Path.Combine(dir, PlayerStateIOManager.StateFileName), stateJson);
			}
			if (metaJson != null)
			{
				File.WriteAllText(Path.Combine(dir, PlayerStateIOManager.MetaFileName), metaJson);
			}
			// Runs after the save files are written and before the bootup component is added, so
			// it can change anything the bootup reads.
			beforeBootup?.Invoke();
			new GameObject("Bootup").AddComponent<BootupScene>();
			// The bootup's backup waits for the server's answer, which comes in real time.
			Loopback.RunUntil(() => Engine.AllObjects.Any(o => o.GetComponent<GameScene>() != null));
			// Once the game scene exists, this runs the given engine time, 0.2 s by default, so
			// the scene's startup work takes place before the asserts.
			Engine.Run(seconds);
			return dir;
		}

		public static T Get<T>()
		{
			// Resolves from the container that the bootup scene holds, so it is meaningful only
			// after Run.
			return BootupScene.Container.Resolve<T>();
		}

		public static T Find<T>() where T : Component
		{
			// Returns the first component of type T on any live object. First throws when no
			// object has one.
			return Engine.AllObjects.Select(o => o.GetComponent<T>()).First(c => c != null);
		}
	}

	public class BootupTests
	{
		[Fact]
		public void NewInstallGetsAFreshSavedStateAndTheGameScene()
		{
			// With no save, the game builds a fresh state with three daily goal slots and writes
			// it to PlayerState.json.
			string dir = GameStart.Run();
			var players = GameStart.Get<PlayerStateManager>();
			Assert.True(players.IsNewInstall);
			Assert.Equal(3, players.State.DailyGoalSlots.Count);
			Assert.True(File.Exists(Path.Combine(dir, "PlayerState.json")));
			Assert.IsType<GameScene>(GameStart.Get<StageManager>().ActiveScene);
			Assert.Equal("Loading 100%", GameStart.Find<BootupScene>().ProgressText.text);
			Assert.True(GameStart.Find<SeedsComponent>().gameObject.activeInHierarchy);
		}

		[Fact]
		public void ReturningPlayersSaveIsLoaded()
		{
			// The save sets only cash and totalDroneTaps. Both are read back, the rewritten file
			// keeps the taps, and the backup data still carries the cash.
			string dir = GameStart.Run("{ \"cash\": 2500, \"totalDroneTaps\": 7 }");
			var players = GameStart.Get<PlayerStateManager>();
			Assert.False(players.IsNewInstall);
			Assert.Equal(2500, players.State.Cash.Value.ToDouble());
			Assert.Equal(7, players.State.TotalDroneTaps);
			Assert.Contains("\"totalDroneTaps\": 7", File.ReadAllText(Path.Combine(dir, "PlayerState.json")));
			Assert.Contains("\"cash\": 2500", players.PlayerStateSaveManager.PlayerStateIOManager.LoadDataForBackup().PlayerData);
		}
	}

	public class CashDisplayTests
	{
		[Fact]
		public void ShowsThePlayersCashAndFollowsIt()
		{
			// 1500 is shown as "1.5K". The label changes to "2.34M" as soon as Cash is set, with
			// no engine time run in between.
			GameStart.Run("{ \"cash\": 1500 }");
			var label = GameStart.Find<SeedsComponent>().GetComponent<TextMeshProUGUI>();
			Assert.Equal("1.5K", label.text);
			GameStart.Get<PlayerStateManager>().State.Cash.Value = 2340000;
			Assert.Equal("2.34M", label.text);
		}
	}
}
