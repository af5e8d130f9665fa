/*
 * Tests VerticalFlexibleLayout, which stacks its active children from the top with a fixed spacing
 * and reports the total as its preferred height. Children marked with FlagIgnore and inactive
 * children take no place, changes to a child re-lay the list on the next tick, and a child's
 * ILayoutElement sets its height unless FlagIgnorePreferredHeight is present.
 */
using MelleVel.Scenes.Game.Popups.News.Layout;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace MelleVel.Tests
{
	public class LayoutTests
	{
		readonly VerticalFlexibleLayout layout;

		public LayoutTests()
		{
			Engine.Reset();
			var go = new GameObject("List");
			go.AddComponent<RectTransform>();
			layout = go.AddComponent<VerticalFlexibleLayout>();
			// Each laid-out child adds its height plus this spacing to the stack.
			layout.VerticalSpacing = 5;
		}

		RectTransform Child(string name, float height)
		{
			var rect = new GameObject(name).AddComponent<RectTransform>();
			rect.sizeDelta = new Vector2(100, height);
			// A starting position of (7, 7) shows that the layout keeps x and replaces only y.
			rect.anchoredPosition = new Vector2(7, 7);
			rect.SetParent(layout.transform);
			return rect;
		}

		[Fact]
		public void ActiveChildrenAreStackedTopDownWithSpacing()
		{
			var a = Child("A", 20);
			var b = Child("B", 30);
			Engine.Tick(0.1f);
			Assert.Equal(new Vector2(7, 0), a.anchoredPosition);
			// B sits below A's 20 plus the spacing of 5; each child also adds its trailing
			// spacing, so the height is 20+5+30+5 = 60.
			Assert.Equal(new Vector2(7, -25), b.anchoredPosition);
			Assert.Equal(60, layout.preferredHeight);
		}

		[Fact]
		public void IgnoredAndInactiveChildrenTakeNoPlace()
		{
			var ignored = Child("Ignored", 40);
			ignored.gameObject.AddComponent<FlagIgnore>();
			var hidden = Child("Hidden", 40);
			hidden.gameObject.SetActive(false);
			var shown = Child("Shown", 10);
			Engine.Tick(0.1f);
			// The ignored child keeps its own position, and the shown one takes the top, giving
			// 10+5 = 15.
			Assert.Equal(new Vector2(7, 7), ignored.anchoredPosition);
			Assert.Equal(0, shown.anchoredPosition.y);
			Assert.Equal(15, layout.preferredHeight);
		}

		[Fact]
		public void ChangesOfAChildReLayTheList()
		{
			var a = Child("A", 20);
			var b = Child("B", 30);
			Engine.Tick(0.1f);
			a.gameObject.SetActive(false);
			Engine.Tick(0.1f);
			// With A inactive, B moves up to the top on the next tick.
			Assert.Equal(0, b.anchoredPosition.y);
			a.gameObject.SetActive(true);
			Engine.Tick(0.1f);
			Assert.Equal(-25, b.anchoredPosition.y);
		}

		[Fact]
		public void ALayoutElementGetsItsPreferredHeightUnlessFlagged()
		{
			var sized = Child("Sized", 10);
			var element = sized.gameObject.AddComponent<PreferredHeight>();
			element.Height = 40;
			var flagged = Child("Flagged", 10);
			flagged.gameObject.AddComponent<PreferredHeight>().Height = 40;
			flagged.gameObject.AddComponent<FlagIgnorePreferredHeight>();
			Engine.Tick(0.1f);
			Assert.Equal(40, sized.sizeDelta.y);
			Assert.Equal(10, flagged.sizeDelta.y);
			// The sized child grows to 40, so the flagged one starts at 40+5 below the top; at a
			// height of 60 it moves to 65.
			Assert.Equal(-45, flagged.anchoredPosition.y);
			element.Height = 60;
			Engine.Tick(0.1f);
			Assert.Equal(-65, flagged.anchoredPosition.y);
		}
	}

	/// <summary>
	/// A layout element that reports only a preferred height from Height; every other size is zero
	/// and the calculate methods do nothing.
	/// </summary>
	public class PreferredHeight : MonoBehaviour, ILayoutElement
	{
		public float Height;

		public float preferredHeight { get { return Height; } }
		public float minWidth { get { return 0; } }
		public float preferredWidth { get { return 0; } }
		public float flexibleWidth { get { return 0; } }
		public float minHeight { get { return 0; } }
		public float flexibleHeight { get { return 0; } }
		public int layoutPriority { get { return 0; } }

		public void CalculateLayoutInputHorizontal()
		{
		}

		public void CalculateLayoutInputVertical()
		{
		}
	}
}
