namespace MelleVel.Settings
{
	/// <summary>
	/// Settings of one location (GameSettings.Locations).
	/// </summary>
	public partial class LocationGameSettings
	{
		public string Id { get; set; }

		public DefaultSettings Defaults { get; set; }
	}
}
