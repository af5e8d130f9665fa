namespace MelleVel.Server.Endpoints.Player.Response
{
	/// <summary>
	/// A leaderboard row; the game reads none of its fields, so none are declared.
	/// </summary>
	public class TournamentLeaderboardEntry
	{
	}
}
