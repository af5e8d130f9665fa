/*
 * Response to SessionResume; its Process does nothing with the reply.
 */
using MelleVel.Server.Endpoints.Base.Client;

namespace MelleVel.Server.Endpoints.Player.Response
{
	public class SessionResumeResponse : BaseClientEndpointResponse<SessionResume, SessionResumeResponse>
	{
		public override void Process(SessionResume Request)
		{
		}
	}
}
