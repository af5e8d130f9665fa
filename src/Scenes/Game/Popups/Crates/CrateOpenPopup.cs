/*
 * Opens a popup for a crate setting, keeping the crate and localizing the title key built from its
 * skin type.
 */
using MelleVel.Base;
using MelleVel.Localization;
using MelleVel.Settings.Elements.Crates;
using TMPro;

namespace MelleVel.Scenes.Game.Popups.Crates
{
	/// <summary>
	/// Shows a crate the player gets, titled "[#Crate.&lt;skin&gt;]".
	/// </summary>
	public partial class CrateOpenPopup : BasePopup
	{
		public TextMeshProUGUI CrateTitle;

		public CrateSetting Crate { get; protected set; }

		public void OpenCrate(CrateSetting crate)
		{
			// A null crate leaves Crate, the title and the popup's visibility as they were.
			if (crate == null)
			{
				return;
			}

			Crate = crate;
			CrateTitle.SetLocalText("[#Crate." + crate.CrateSkinType + "]");
			Show(true);
		}
	}
}
