/*
 * Response to SessionStart; its Process does nothing with the reply.
 */
using MelleVel.Server.Endpoints.Base.Client;

namespace MelleVel.Server.Endpoints.Player.Response
{
	public class SessionStartResponse : BaseClientEndpointResponse<SessionStart, SessionStartResponse>
	{
		public override void Process(SessionStart Request)
		{
		}
	}
}
