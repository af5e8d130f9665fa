/*
 * Stacks the active RectTransform children top-down with fixed spacing and sizes itself to the
 * stack. It runs in edit mode too. Each Update compares the cached child count, spacing, active
 * flags and preferred heights with the current ones, and calls RearrangeElements when anything
 * differs. RearrangeElements repositions the children and refreshes those caches. Because
 * preferredHeight returns the resulting height, an enclosing layout reads the stacked total.
 */
namespace MelleVel.Scenes.Game.Popups.News.Layout {
	using UnityEngine;
	using UnityEngine.UI;

	[ExecuteInEditMode]
	public class VerticalFlexibleLayout : MonoBehaviour, ILayoutElement {
		public float VerticalSpacing;

		public RectTransform RectTransform {
			get {
				return GetComponent<RectTransform>();
			}
		}

		public float minWidth { get { return 0; } }
		public float preferredWidth { get { return 0; } }
		public float flexibleWidth { get { return 0; } }
		public float minHeight { get { return 0; } }
		/// <summary>
		/// This is the height RearrangeElements last wrote, not a value computed on demand.
		/// </summary>
		public float preferredHeight { get { return RectTransform.sizeDelta.y; } }
		public float flexibleHeight { get { return 0; } }
		public int layoutPriority { get { return 0; } }

		public int ChildCountState { get; set; }
		public bool[] ChildActiveState { get; set; }
		public float[] PreferredHeightState { get; set; }
		public ILayoutElement[] LayoutElementsState { get; set; }
		public float VerticalSpacingState { get; set; }

		/// <summary>
		/// Any size or count mismatch rebuilds at once. Otherwise the first child whose active
		/// state or preferred height changed triggers one rebuild and stops the scan.
		/// </summary>
		public void Update() {
			if (ChildCountState != this.transform.childCount || ChildActiveState == null || ChildActiveState.Length != ChildCountState || PreferredHeightState == null || PreferredHeightState.Length != ChildCountState || LayoutElementsState == null
				|| LayoutElementsState.Length != ChildCountState || VerticalSpacingState != this.VerticalSpacing
			   ) {
				RearrangeElements();
			} else {
				for (int iI = 0; iI < this.transform.childCount; iI++) {
					var Child = this.transform.GetChild(iI);
					if (Child != null && Child is RectTransform) {
						var ChildRect = Child as RectTransform;

						if (ChildActiveState[iI] != ChildRect.gameObject.activeInHierarchy) {
							RearrangeElements();
							break;
						}

						if (LayoutElementsState[iI] != null && PreferredHeightState[iI] != LayoutElementsState[iI].preferredHeight) {
							RearrangeElements();
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Example: two active children of heights 100 and 50 with spacing 10 are placed at y 0 and
		/// -110. The container becomes 170 tall, the last spacing included.
		/// </summary>
		protected void RearrangeElements() {
			ChildCountState = this.transform.childCount;
			ChildActiveState = new bool[ChildCountState];
			PreferredHeightState = new float[ChildCountState];
			LayoutElementsState = new ILayoutElement[ChildCountState];
			VerticalSpacingState = VerticalSpacing;

			var YPosition = 0f;

			for (int iI = 0; iI < this.transform.childCount; iI++) {
				var Child = this.transform.GetChild(iI);
				// Skipped entries keep their default array values, false and null.
				if (!(Child is RectTransform)) continue;

				var Ignored = Child.GetComponent<FlagIgnore>() != null;
				if (Ignored) continue;

				var ChildRect = Child as RectTransform;
				ChildActiveState[iI] = ChildRect.gameObject.activeInHierarchy;
				if (!ChildActiveState[iI]) continue;

				var ChildRectPosition = ChildRect.anchoredPosition;
				// Positions are negative because the stack runs downward from anchoredPosition y
				// 0.
				ChildRectPosition.y = -YPosition;
				ChildRect.anchoredPosition = ChildRectPosition;

				LayoutElementsState[iI] = GetLayoutElement(ChildRect);

				if(LayoutElementsState[iI] != null) {
					PreferredHeightState[iI] = LayoutElementsState[iI].preferredHeight;
				}

				var ChildRectSizeDelta = ChildRect.sizeDelta;
				// Without a layout element the child's current sizeDelta height is used as it
				// stands.
				if(LayoutElementsState[iI] != null) {
					ChildRectSizeDelta.y = PreferredHeightState[iI];
					ChildRect.sizeDelta = ChildRectSizeDelta;
				}

				YPosition += ChildRect.sizeDelta.y + VerticalSpacing;
			}

			var SizeDelta = RectTransform.sizeDelta;
			SizeDelta.y = YPosition;
			RectTransform.sizeDelta = SizeDelta;
		}

		/// <summary>
		/// Returns null when the child is marked FlagIgnorePreferredHeight or has no
		/// ILayoutElement.
		/// </summary>
		private ILayoutElement GetLayoutElement(RectTransform childRectTransform) {
			var FlagIgnoreHeight = childRectTransform.GetComponent<FlagIgnorePreferredHeight>();
			if(FlagIgnoreHeight != null) {
				return null;
			}

			var Result = childRectTransform.GetComponent<ILayoutElement>();
			if(Result == null) {
				return null;
			}

			return Result;
		}

		public void CalculateLayoutInputHorizontal() { }
		public void CalculateLayoutInputVertical() { }
	}
}
