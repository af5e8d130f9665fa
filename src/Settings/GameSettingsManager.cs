/*
 * Deserializes the GameSettings resource in the constructor and receives PlayerStateManager later
 * through Zenject. CurrentLocationSettings therefore works only after injection.
 */
using MelleVel.State;
using MelleVel.Utils;
using Zenject;

namespace MelleVel.Settings
{
	/// <summary>
	/// Loads the settings once, when created, and gives the location settings.
	/// </summary>
	public partial class GameSettingsManager
	{
		public const string ResourceName = "GameSettings";

		/// <summary>
		/// Set by each constructor call, so it holds the most recently created manager.
		/// </summary>
		public static GameSettingsManager Instance { get; private set; }

		public GameSettings Setting { get; private set; }

		protected PlayerStateManager PlayerStateManager;

		public GameSettingsManager()
		{
			Setting = ObjectUtil.DeserializeFromResource<GameSettings>(ResourceName);
			Instance = this;
		}

		[Inject]
		public void Construct(PlayerStateManager playerStateManager)
		{
			PlayerStateManager = playerStateManager;
		}

		/// <summary>
		/// Null for an unknown location.
		/// </summary>
		public LocationGameSettings GetLocationSetting(string location)
		{
			// Returns the first location whose Id matches.
			return Setting.Locations.Find(l => l.Id == location);
		}

		public LocationGameSettings CurrentLocationSettings
		{
			// An unknown or unset player location falls back to the first location, which
			// DefaultLocationDefaults always uses.
			get { return GetLocationSetting(PlayerStateManager.CurrentLocationID) ?? Setting.Locations[0]; }
		}

		public DefaultSettings DefaultLocationDefaults
		{
			get { return Setting.Locations[0].Defaults; }
		}
	}
}
