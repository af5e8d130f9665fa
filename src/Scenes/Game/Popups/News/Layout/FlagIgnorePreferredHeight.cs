/*
 * A marker component that VerticalFlexibleLayout reads: the child is still stacked but keeps its
 * own height instead of taking its layout element's preferred height.
 */
namespace MelleVel.Scenes.Game.Popups.News.Layout {
	using UnityEngine;

	public class FlagIgnorePreferredHeight : MonoBehaviour { }
}
