/*
 * Adds the goal tournament event list to the settings; it is empty, never null, by default.
 */
using System.Collections.Generic;
using MelleVel.Settings.Elements;

namespace MelleVel.Settings
{
	public partial class GameSettings
	{
		public List<GoalTournamentEventSetting> GoalTournamentEvents { get; set; } = new List<GoalTournamentEventSetting>();
	}
}
