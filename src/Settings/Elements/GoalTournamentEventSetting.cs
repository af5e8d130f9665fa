using System.Collections.Generic;
using System.Linq;
using MelleVel.State;

namespace MelleVel.Settings.Elements
{
	/// <summary>
	/// A goal tournament: it runs from StartTime up to EndTime (Unix seconds); players join the
	/// reward tier their season reaches.
	/// </summary>
	public class GoalTournamentEventSetting
	{
		public string Id { get; set; }

		public long StartTime { get; set; }

		public long EndTime { get; set; }

		public List<GoalTournamentTierSetting> RewardTiers { get; set; } = new List<GoalTournamentTierSetting>();

		public bool IsActiveAt(long time)
		{
			return StartTime <= time && time < EndTime;
		}

		/// <summary>
		/// The highest tier whose MinSeason the player's season reaches; 0 when none does.
		/// </summary>
		public int GetPlayerRewardTier(PlayerStateManager playerStateManager)
		{
			return RewardTiers
				.Where(t => t.MinSeason <= playerStateManager.State.Season)
				.Select(t => t.Id)
				.DefaultIfEmpty(0)
				.Max();
		}
	}

	public class GoalTournamentTierSetting
	{
		public int Id { get; set; }

		public int MinSeason { get; set; }
	}
}
