using System.Collections.Generic;
using MelleVel.Server.Endpoints.Base.Wildcard;
using Newtonsoft.Json;

namespace MelleVel.Server.Endpoints.Player.Response
{
	/// <summary>
	/// Result is "saved" (with the kept state's Hash), "conflict" (with ConflictingStates) or
	/// "load" (with the chosen state's GameData).
	/// </summary>
	public class StateSaveResponse : BaseWildcardEndpointResponse<StateSave, StateSaveResponse>
	{
		[JsonProperty("result")]
		public string Result;

		[JsonProperty("hash")]
		public string Hash;

		[JsonProperty("gameData")]
		public string GameData;

		[JsonProperty("conflictingStates")]
		public List<StateSaveResponseElements.ConflictingState> ConflictingStates;

		public override void Process(StateSave Request)
		{
		}
	}
}
