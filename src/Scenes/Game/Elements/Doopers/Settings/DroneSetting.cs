using Newtonsoft.Json;

namespace MelleVel.Scenes.Game.Elements.Doopers.Settings
{
	/// <summary>
	/// Bounds, in seconds, of the random delay between a drone's appearances.
	/// </summary>
	public class DroneSetting
	{
		[JsonProperty("minDelay")]
		public float MinDelay;

		[JsonProperty("maxDelay")]
		public float MaxDelay;
	}
}
