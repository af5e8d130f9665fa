using MelleVel.GameTime;
using MelleVel.Settings;
using MelleVel.Settings.Elements;
using Zenject;

namespace MelleVel.GoalTournament
{
	/// <summary>
	/// Finds the goal tournament events of the settings by time.
	/// </summary>
	public class GoalTournamentManager
	{
		protected GameSettingsManager GameSettingsManager;
		protected TimeManager TimeManager;

		/// <summary>
		/// The event running now, or null.
		/// </summary>
		public GoalTournamentEventSetting ActiveTournamentEvent
		{
			get
			{
				return GetEventActiveAtTime(TimeManager.Time);
			}
		}

		/// <summary>
		/// The event running at that Unix time, or null.
		/// </summary>
		public GoalTournamentEventSetting GetEventActiveAtTime(long time)
		{
			return GameSettingsManager.Setting.GoalTournamentEvents.Find(e => e.IsActiveAt(time));
		}

		[Inject]
		public void Construct(GameSettingsManager gameSettingsManager, TimeManager timeManager)
		{
			GameSettingsManager = gameSettingsManager;
			TimeManager = timeManager;
		}
	}
}
