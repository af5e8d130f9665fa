/*
 * Builds bare popups under the game's popup manager and checks how the manager orders them.
 * Delayed triggers wait while another popup is up, then show by priority. Forcing adds 1000 to a
 * trigger's priority. A popup that hides the previous one brings it back when it closes. Each
 * trigger's setup callback appends the popup's name to Shown, which records the order in which
 * popups actually appeared.
 */
using System.Collections.Generic;
using MelleVel.Base;
using MelleVel.Scenes.Bootup;
using MelleVel.Scenes.Game.Popups;
using UnityEngine;
using Xunit;

namespace MelleVel.Tests
{
	public class PopupTests
	{
		/// <summary>
		/// Priority and the hide-previous flag come from plain fields, so each test can set them
		/// per instance.
		/// </summary>
		public class TestPopup : BasePopup
		{
			public int Level;
			public bool HidesPrevious;

			public override int Priority { get { return Level; } }

			public override bool HidePreviousPopupOnShow { get { return HidesPrevious; } }
		}

		readonly GamePopupManager Manager;
		readonly List<string> Shown = new List<string>();

		public PopupTests()
		{
			GameStart.Run();
			Manager = GameStart.Get<GamePopupManager>();
		}

		TestPopup Add(string name, int priority, bool hidesPrevious = false)
		{
			var go = new GameObject(name);
			// The object starts inactive, so the popup stays hidden until the manager shows it.
			go.SetActive(false);
			go.transform.SetParent(Manager.transform);
			var popup = BootupScene.Container.InstantiateComponent<TestPopup>(go);
			popup.Level = priority;
			popup.HidesPrevious = hidesPrevious;
			return popup;
		}

		PopupTrigger Delayed(TestPopup popup, bool force = false)
		{
			return new PopupTrigger { Popup = popup, DelayedExecution = true, Force = force, SetupCallBack = p => Shown.Add(p.name) };
		}

		[Fact]
		public void DelayedPopupsWaitForTheShownOneThenGoByPriority()
		{
			TestPopup first = Add("first", 5), low = Add("low", 1), high = Add("high", 3);
			first.Show(Delayed(first));
			low.Show(Delayed(low));
			high.Show(Delayed(high));
			Assert.Equal(new[] { "first" }, Shown);
			Assert.False(low.IsActiveInHierarchy);

			first.ManualHide();
			// After "first" closes, the waiting triggers are taken by priority: "high" (3) shows
			// before "low" (1).
			Assert.Equal(new[] { "first", "high" }, Shown);
			high.ManualHide();
			Assert.Same(low, Manager.TopPopup);
			low.ManualHide();
			Assert.Null(Manager.TopPopup);
		}

		[Fact]
		public void ForcingLiftsThePriorityBy1000()
		{
			TestPopup top = Add("top", 500), forced = Add("forced", 1), waiting = Add("waiting", 0);
			var trigger = Delayed(forced, true);
			// A forced trigger adds 1000 to the popup's priority of 1, giving 1001.
			Assert.Equal(1001, trigger.Priority);
			top.Show(Delayed(top));
			forced.Show(trigger);
			Assert.Same(forced, Manager.TopPopup);
			Assert.True(top.IsActiveInHierarchy);
			waiting.Show(new PopupTrigger { Priority = 600, DelayedExecution = true });
			// With the forced popup (1001) on top, the delayed 600 trigger waits. Once that popup
			// closes, 600 beats the 500 popup still open, so "waiting" shows and becomes the top
			// one.
			Assert.False(waiting.IsActiveInHierarchy);
			forced.ManualHide();
			Assert.True(waiting.IsActiveInHierarchy);
			Assert.Same(waiting, Manager.TopPopup);
		}

		[Fact]
		public void HidePreviousHidesThePopupUnderItUntilItCloses()
		{
			TestPopup under = Add("under", 0), over = Add("over", 0, true);
			under.Show();
			over.Show(true);
			Assert.False(under.IsActiveInHierarchy);
			Assert.True(over.IsActiveInHierarchy);
			over.Close_Clicked();
			Assert.True(under.IsActiveInHierarchy);
			Assert.Same(under, Manager.TopPopup);
		}
	}
}
