/*
 * Drone counters for taps, views and unique taps, mapped to JSON keys through JsonProperty.
 */
using Newtonsoft.Json;

namespace MelleVel.Scenes.Game.Elements.Doopers.States
{
	public class DroneStat
	{
		[JsonProperty("tapCount")]
		public int TapCount { get; set; }

		[JsonProperty("views")]
		public int Views { get; set; }

		[JsonProperty("uniqueTaps")]
		public int UniqueTaps { get; set; }
	}
}
