using System;
using MelleVel.Build;
using MelleVel.Persisting;
using MelleVel.Server.Endpoints.Base.Client;
using MelleVel.Server.Endpoints.Player.Response;
using MelleVel.Utils;
using UnityEngine;

namespace MelleVel.Server.Endpoints.Player
{
    public class SessionStart : BaseClientEndpointRequest<SessionStart, SessionStartResponse>
    {
        public override string Url
        {
            get
            {
                return "players/session/start";
            }
        }
        
        public override void OnCreated()
        {
            base.OnCreated();
            
            if (BuildConfigurationManager.BuildConfiguration != null)
            {
                Data.Add("buildID", BuildConfigurationManager.BuildConfiguration.BuildID.ToString());
            }
            
            Data.Add("sessionID", PlayerStateManager.StateMeta.SessionID);
            Data.Add("timestamp", Timestamp);
            Data.Add("version", Application.version);
            Data.Add("deviceID", AnalyticsManager.DeviceID);

            string Platform = String.Empty;

            #if UNITY_IOS
			Platform = "ios";
            #elif UNITY_EDITOR || UNITY_ANDROID
            Platform = "android";
            #endif
            
            Data.Add("platform", Platform);

            string PlayerID = PlayerStateManager.GetPlayerID();
            if (!String.IsNullOrEmpty(PlayerID))
            {
                Data.Add("playerID", PlayerID);
            }
        }
    }
}
