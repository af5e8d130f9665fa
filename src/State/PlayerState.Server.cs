namespace MelleVel.State
{
	public partial class PlayerState
	{
		public string PlayerID { get; set; }

		/// <summary>
		/// Which save this is, sent with the state so the server can tell an older one.
		/// </summary>
		public long SaveID { get; set; }

		public GoalTournamentState GoalTournamentState { get; set; } = new GoalTournamentState();
	}

	/// <summary>
	/// The goal tournament the player joined: when, and on which leaderboard.
	/// </summary>
	public class GoalTournamentState
	{
		/// <summary>
		/// Unix seconds.
		/// </summary>
		public long JoinedTime { get; set; }

		public string JoinedLeaderboardId { get; set; }
	}
}
