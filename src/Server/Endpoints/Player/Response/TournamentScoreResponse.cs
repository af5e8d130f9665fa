/*
 * Reply type paired with the TournamentScore request; it declares no fields and its Process
 * override does nothing.
 */
using MelleVel.Server.Endpoints.Base.Client;

namespace MelleVel.Server.Endpoints.Player.Response
{
    public class TournamentScoreResponse : BaseClientEndpointResponse<TournamentScore, TournamentScoreResponse>
    {
        public TournamentScoreResponse()
        {
        }

        public override void Process (TournamentScore Request)
        {
        }
    }
}
