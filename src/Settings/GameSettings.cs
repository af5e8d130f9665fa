using System.Collections.Generic;
using MelleVel.Settings.Elements;
using MelleVel.Settings.Elements.Crates;

namespace MelleVel.Settings
{
	/// <summary>
	/// The game's settings, read from Resources/GameSettings.json.
	/// </summary>
	public partial class GameSettings
	{
		public DefaultSettings Defaults { get; set; }

		public DailyGoalSettingCollection DailyGoals { get; set; }

		public CrateSettingCollection Crates { get; set; }

		/// <summary>
		/// The first one is the default location.
		/// </summary>
		public List<LocationGameSettings> Locations { get; set; }
	}
}
