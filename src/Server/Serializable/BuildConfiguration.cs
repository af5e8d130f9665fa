/*
 * Build and settings identifiers read from JSON. GetBuiltinConfiguration deserializes the
 * BuildScheme resource on first call and keeps it in a static field. If that yields null, the next
 * call tries again.
 */
using System;
using MelleVel.Utils;
using Newtonsoft.Json;

namespace MelleVel.Server.Serializable
{
	public class BuildConfiguration
	{
		[JsonProperty("buildID")]
		public int BuildID;
		
		[JsonProperty("settingsID")]
		public int SettingsID;

		private static BuildConfiguration BuiltInConfiguration;

		public static BuildConfiguration GetBuiltinConfiguration()
		{
			if (BuiltInConfiguration == null)
			{
				BuiltInConfiguration = ObjectUtil.DeserializeFromResource<BuildConfiguration>("BuildScheme");
			}

			return BuiltInConfiguration;
		}
	}
}
