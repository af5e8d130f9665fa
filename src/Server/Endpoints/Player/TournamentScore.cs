/*
 * Reports a tournament score to players/tournament/score. The report is tagged with the player,
 * the currently active event, the joined leaderboard and the current game time.
 */
using MelleVel.GameTime;
using MelleVel.Persisting;
using MelleVel.Server.Endpoints.Base.Client;
using MelleVel.Server.Endpoints.Player.Response;

namespace MelleVel.Server.Endpoints.Player
{
    public class TournamentScore : BaseClientEndpointRequest<TournamentScore, TournamentScoreResponse>
    {
        public override string Url
        {
            get
            {
                return "players/tournament/score";
            }
        }
        
        public override void OnCreated()
        {
            base.OnCreated();

            // Unlike the leaderboard request, this uses the event active now rather than the one
            // active at join time.
            var ActiveTournamentEvent = GoalTournamentManager.ActiveTournamentEvent;
            
            Data.Add("playerID", PlayerStateManager.GetPlayerID());
            Data.Add("eventID", ActiveTournamentEvent.Id);
            Data.Add("leaderboardID", PlayerStateManager.State.GoalTournamentState.JoinedLeaderboardId);
            // The stamp comes from TimeManager.Time, not from the request's Timestamp value.
            Data.Add("stamp", TimeManager.Time);
        }
    }
}
