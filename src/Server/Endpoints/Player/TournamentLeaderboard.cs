/*
 * Requests the leaderboard of the tournament the player joined, naming the player, the event and
 * the joined leaderboard.
 */
using MelleVel.Server.Endpoints.Base.Client;
using MelleVel.Server.Endpoints.Player.Response;

namespace MelleVel.Server.Endpoints.Player
{
    public class TournamentLeaderboard : BaseClientEndpointRequest<TournamentLeaderboard, TournamentLeaderboardResponse>
    {
        public override string Url
        {
            get
            {
                return "players/tournament/leaderboard";
            }
        }
        
        public override void OnCreated()
        {
            base.OnCreated();

            // The event is looked up by the time the player joined rather than taken as the active
            // one. The request therefore names the event that was active at join time, even if the
            // active event has changed since.
            var Event = GoalTournamentManager.GetEventActiveAtTime(PlayerStateManager.State.GoalTournamentState.JoinedTime);
            
            Data.Add("playerID", PlayerStateManager.GetPlayerID());
            Data.Add("eventID", Event.Id);
            Data.Add("leaderboardID", PlayerStateManager.State.GoalTournamentState.JoinedLeaderboardId);
        }
    }
}
