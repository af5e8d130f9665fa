using Newtonsoft.Json;

namespace MelleVel.Server.Endpoints.Player.Response
{
	public class TournamentLeaderboardEntry
	{
		[JsonProperty("playerID")]
		public string PlayerID;

		[JsonProperty("facebookID")]
		public string FacebookID;

		[JsonProperty("score")]
		public int Score;

		[JsonProperty("rank")]
		public int Rank;
	}
}
