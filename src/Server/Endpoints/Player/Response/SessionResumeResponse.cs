using MelleVel.Server.Endpoints.Base.Client;
using Newtonsoft.Json;

namespace MelleVel.Server.Endpoints.Player.Response
{
	public class SessionResumeResponse : BaseClientEndpointResponse<SessionResume, SessionResumeResponse>
	{
		/// <summary>
		/// The server's time in Unix seconds.
		/// </summary>
		[JsonProperty("serverTime")]
		public long ServerTime;

		public override void Process(SessionResume Request)
		{
		}
	}
}
