/*
 * Requests a resume of the player session at players/session/resume. On creation it adds the
 * stored player ID to the request data, but only when that ID is neither null nor empty.
 */
using System;
using MelleVel.Server.Endpoints.Base.Client;
using MelleVel.Server.Endpoints.Player.Response;
using UnityEngine;

namespace MelleVel.Server.Endpoints.Player
{
    public class SessionResume : BaseClientEndpointRequest<SessionResume, SessionResumeResponse>
    {
        public override string Url
        {
            get
            {
                return "players/session/resume";
            }
        }
        
        public override void OnCreated()
        {
            base.OnCreated();

            string PlayerID = PlayerStateManager.GetPlayerID();
            if (!String.IsNullOrEmpty(PlayerID))
            {
                Data.Add("playerID", PlayerID);
            }
        }
    }
}
