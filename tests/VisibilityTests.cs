/*
 * Checks the container that shows or hides its elements by the current game interface. Each
 * interface type has its own flag, and a switch activates the elements only when the new type's
 * flag is set. A visiting event can hide them regardless of the flag, and null entries are
 * skipped. The last test checks the same behaviour on the started game's HUD.
 */
using MelleVel.Location;
using MelleVel.Scenes.Game;
using MelleVel.Scenes.Game.Elements;
using MelleVel.Scenes.Game.Popups.IdleIncome;
using UnityEngine;
using Xunit;
using Zenject;

namespace MelleVel.Tests
{
	public class VisibilityTests
	{
		readonly LocationManager location = new LocationManager();
		readonly GameInterfaceBasedVisibilityContainer container;
		readonly GameObject first;
		readonly GameObject second;

		public VisibilityTests()
		{
			Engine.Reset();
			first = new GameObject("First");
			second = new GameObject("Second");
			// A bare DI container injects the LocationManager, so the tests can set the visiting
			// flags directly.
			var di = new DiContainer();
			di.BindInstance(location);
			container = di.InstantiateComponent<GameInterfaceBasedVisibilityContainer>(new GameObject("Hud"));
			container.Elements = new[] { first, second };
		}

		[Fact]
		public void ElementsShowOnlyInTickedModes()
		{
			container.GameplayMode = true;
			container.MenuMode = true;
			container.SwitchInterface(GameInterfaceType.Harvesting);
			// Harvesting is not ticked, so both elements are switched off.
			Assert.False(first.activeSelf || second.activeSelf);
			container.SwitchInterface(GameInterfaceType.Menu);
			Assert.True(first.activeSelf && second.activeSelf);
		}

		[Fact]
		public void EachModeAnswersOnlyForItsOwnFlag()
		{
			container.PopupCrateOpen = true;
			Assert.True(container.HasInterface(GameInterfaceType.PopupOpenCrate));
			foreach (GameInterfaceType type in System.Enum.GetValues(typeof(GameInterfaceType)))
			{
				Assert.Equal(type == GameInterfaceType.PopupOpenCrate, container.HasInterface(type));
			}
		}

		[Fact]
		public void HideWhenVisitingWinsOverTheMode()
		{
			container.GameplayMode = true;
			container.HideWhenVisitingEvent = true;
			location.IsVisiting = true;
			// Visiting alone does not change the answer for a ticked mode; only the visiting event
			// hides the elements on the next switch.
			Assert.True(container.HasInterface(GameInterfaceType.Gameplay));
			location.IsVisitingEvent = true;
			container.SwitchInterface(GameInterfaceType.Gameplay);
			Assert.False(first.activeSelf);
		}

		[Fact]
		public void ANullElementDoesNotStopTheOthers()
		{
			container.GameplayMode = true;
			container.Elements = new[] { null, first };
			first.SetActive(false);
			container.SwitchInterface(GameInterfaceType.Gameplay);
			// The null entry is passed over, and the element after it is still shown.
			Assert.True(first.activeSelf);
		}

		[Fact]
		public void FromTheStartTheHudHidesWhileTheMenuIsOpen()
		{
			GameStart.Run();
			GameObject button = GameStart.Find<IdleIncomeButtonController>().GameInterfaceComponent.Elements[0];
			GameScene scene = GameStart.Get<GameScene>();
			scene.ToggleGeneralMenu();
			// Opening the general menu switches the interface to Menu, which hides the idle income
			// button; closing it shows the button again.
			Assert.Equal(GameInterfaceType.Menu, scene.GameInterface.Value);
			Assert.False(button.activeInHierarchy);
			scene.ToggleGeneralMenu();
			Assert.True(button.activeInHierarchy);
		}
	}
}
