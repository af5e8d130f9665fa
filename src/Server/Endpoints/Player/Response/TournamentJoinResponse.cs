/*
 * Response to TournamentJoin; its Process does nothing with the reply.
 */
using MelleVel.Server.Endpoints.Base.Client;

namespace MelleVel.Server.Endpoints.Player.Response
{
	public class TournamentJoinResponse : BaseClientEndpointResponse<TournamentJoin, TournamentJoinResponse>
	{
		public override void Process(TournamentJoin Request)
		{
		}
	}
}
