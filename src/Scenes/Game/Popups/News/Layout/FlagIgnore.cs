/*
 * A marker component that VerticalFlexibleLayout reads: children carrying it are skipped, so they
 * are neither positioned nor counted in its height.
 */
namespace MelleVel.Scenes.Game.Popups.News.Layout {
	using UnityEngine;

	public class FlagIgnore : MonoBehaviour { }
}
