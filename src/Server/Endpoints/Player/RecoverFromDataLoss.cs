using MelleVel.Extensions;
using MelleVel.Server.Endpoints.Base.Client;
using MelleVel.Server.Endpoints.Player.Response;
using MelleVel.State;
using MelleVel.Persisting;
using UnityEngine;

namespace MelleVel.Server.Endpoints.Player
{
	/// <summary>
	/// Asks the server to recover a lost save, sending build, session, timestamp, version, device
	/// and platform data.
	/// </summary>
	public class RecoverFromDataLoss : BaseClientEndpointRequest<RecoverFromDataLoss, RecoverFromDataLossResponse>
	{
		public override string Url
		{
			get
			{
				return "players/data/recoverFromDataLoss";
			}
		}

		public override void OnCreated()
		{
			base.OnCreated();

			// buildID is left out when no build configuration is loaded.
			if (Build.BuildConfigurationManager.BuildConfiguration != null)
			{
				Data.Add("buildID", Build.BuildConfigurationManager.BuildConfiguration.BuildID.ToString());
			}

			Data.Add("sessionID", PlayerStateManager.StateMeta.SessionID);
			Data.Add("timestamp", Timestamp);
			Data.Add("version", Application.version);
			Data.Add("deviceID", AnalyticsManager.DeviceID);

			string platform = string.Empty;
#if UNITY_IOS
			platform = "ios";
#else
			platform = "android";
#endif
			Data.Add("platform", platform);

			// playerID is left out when empty; deviceID is always sent.
			var playerID = PlayerStateManager.GetPlayerID();
			if (string.IsNullOrEmpty(playerID) == false)
			{
				Data.Add("playerID", playerID);
			}
		}
	}
}
