/*
 * Adds the gem card collection to the location settings; it starts null.
 */
using MelleVel.Settings.Elements.Cards.Global.Collections;

namespace MelleVel.Settings
{
	public partial class LocationGameSettings
	{
		public GlobalGemCardSettingCollection GemCardSettingCollection { get; set; }
	}
}
