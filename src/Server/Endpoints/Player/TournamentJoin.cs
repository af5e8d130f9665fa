/*
 * Builds the request that joins the player to the currently active goal tournament. Zenject calls
 * Construct to inject the FacebookManager, and OnCreated then fills the data with the player ID,
 * an optional Facebook ID, the event ID, the reward tier and the build ID. Because OnCreated reads
 * the injected manager, injection must happen before it runs.
 */
using System;
using MelleVel.Facebook;
using MelleVel.Server.Endpoints.Base.Client;
using MelleVel.Build;
using MelleVel.Server.Endpoints.Player.Response;
using Zenject;

namespace MelleVel.Server.Endpoints.Player
{
    public class TournamentJoin : BaseClientEndpointRequest<TournamentJoin, TournamentJoinResponse>
    {
        private FacebookManager FacebookManager;

        public override string Url
        {
            get
            {
                return "players/tournament/join";
            }
        }
        
        public override void OnCreated()
        {
            base.OnCreated();

            var ActiveTournamentEvent = GoalTournamentManager.ActiveTournamentEvent;

            Data.Add("playerID", PlayerStateManager.GetPlayerID());
            
            // The Facebook ID is sent only when the player has one; a null or empty ID leaves the
            // key out entirely.
            if (!String.IsNullOrEmpty(FacebookManager.FacebookID))
            {
                Data.Add("facebookID", FacebookManager.FacebookID);
            }
            
            Data.Add("eventID", ActiveTournamentEvent.Id);
            // The tier is worked out by the active event from the current player state.
            Data.Add("tierID", ActiveTournamentEvent.GetPlayerRewardTier(PlayerStateManager));
            if (BuildConfigurationManager.BuildConfiguration != null)
            {
	            Data.Add("buildID", BuildConfigurationManager.BuildConfiguration.BuildID);
            }
        }

        [Inject]
        public void Construct(FacebookManager facebookManager)
        {
	        FacebookManager = facebookManager;
        }
    }
}
