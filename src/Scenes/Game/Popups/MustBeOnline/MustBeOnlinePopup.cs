/*
 * A popup with no behaviour of its own; everything comes from BasePopup.
 */
namespace MelleVel.Scenes.Game.Popups.MustBeOnline {
	using MelleVel.Base;

	public class MustBeOnlinePopup : BasePopup {
	}
}
