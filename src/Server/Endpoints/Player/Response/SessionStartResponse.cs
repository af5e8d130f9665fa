using MelleVel.Server.Endpoints.Base.Client;
using Newtonsoft.Json;

namespace MelleVel.Server.Endpoints.Player.Response
{
	public class SessionStartResponse : BaseClientEndpointResponse<SessionStart, SessionStartResponse>
	{
		[JsonProperty("playerID")]
		public string PlayerID;

		[JsonProperty("sessionCount")]
		public int SessionCount;

		/// <summary>
		/// The server's time in Unix seconds.
		/// </summary>
		[JsonProperty("serverTime")]
		public long ServerTime;

		public override void Process(SessionStart Request)
		{
		}
	}
}
