using MelleVel.Base;

namespace MelleVel.Scenes.Game.Popups.StrainUpgrade
{
	/// <summary>
	/// The strain upgrade popup; the gold-bar tooltip waits while it is open. Upgrading strains is
	/// not part of this build.
	/// </summary>
	public class StrainUpgradePopup : BasePopup
	{
	}
}
