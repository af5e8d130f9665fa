/*
 * Builds the request that uploads a save to players/data/saveData. OnCreated adds device and
 * player IDs plus two flags, and the chained Use calls add the save text and file name, as
 * BackupUserDataLoader does.
 */
using MelleVel.Extensions;
using MelleVel.Server.Endpoints.Base.Client;
using MelleVel.Server.Endpoints.Player.Response;
using MelleVel.State;
using MelleVel.Persisting;
using UnityEngine;

namespace MelleVel.Server.Endpoints.Player
{
	public class DataSave : BaseClientEndpointRequest<DataSave, DataSaveResponse>
	{
		public override string Url
		{
			get
			{
				return "players/data/saveData";
			}
		}

		protected string PlayerID
		{
			get
			{
				return PlayerStateManager.GetPlayerID();
			}
		}

		public DataSave UseGameData(string gameData)
		{
			AddToRequest("gameData", gameData);
			return this;
		}

		public DataSave UseFileName(string fileName)
		{
			AddToRequest("fileName", fileName);
			return this;
		}

		public override void OnCreated()
		{
			base.OnCreated();

			Data.Add("deviceID", AnalyticsManager.DeviceID);
			Data.Add("playerID", PlayerID);
			// Both flags are 1 or 0: hasIdPref is 1 when a cached player ID exists, and
			// hasTimeDiffPref is 1 when ServerTimeDifference is in PlayerPrefs.
			Data.Add("hasIdPref", string.IsNullOrEmpty(PlayerStateManager.StateMeta.CachedPlayerID) == true ? 0 : 1);
            Data.Add("hasTimeDiffPref", PlayerPrefs.HasKey("ServerTimeDifference") == true ? 1 : 0);
        }
	}
}
