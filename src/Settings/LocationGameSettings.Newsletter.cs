/*
 * Adds the businesses collection to the location settings, created empty by default.
 */
using MelleVel.Settings.Elements;

namespace MelleVel.Settings
{
	public partial class LocationGameSettings
	{
		public BusinessSettingCollection Businesses { get; set; } = new BusinessSettingCollection();
	}
}
