using MelleVel.Server.Endpoints.Base.Client;
using Newtonsoft.Json;

namespace MelleVel.Server.Endpoints.Player.Response
{
	public class TournamentJoinResponse : BaseClientEndpointResponse<TournamentJoin, TournamentJoinResponse>
	{
		[JsonProperty("eventID")]
		public string EventID;

		[JsonProperty("leaderboardID")]
		public string LeaderboardID;

		[JsonProperty("joinedTime")]
		public long JoinedTime;

		public override void Process(TournamentJoin Request)
		{
		}
	}
}
