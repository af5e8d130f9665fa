using Newtonsoft.Json;

namespace MelleVel.Server.Endpoints.Player.Response
{
	public class StateSaveResponseElements
	{
		/// <summary>
		/// A state the server keeps that is newer than the one sent.
		/// </summary>
		public class ConflictingState
		{
			[JsonProperty("hash")]
			public string Hash;
		}
	}
}
