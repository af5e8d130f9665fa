using MelleVel.DataTypes;
using MelleVel.Settings;
using MelleVel.State.Elements;
using MelleVel.Utils;
using Zenject;

namespace MelleVel.State
{
	/// <summary>
	/// Holds the player's state: loads it at start (a fresh one on a new install) and saves it
	/// through PlayerStateSaveManager.
	/// </summary>
	public partial class PlayerStateManager
	{
		public PlayerState State { get; private set; }

		public PlayerStateMeta StateMeta { get; private set; }

		public PlayerStateSaveManager PlayerStateSaveManager { get; private set; }

		/// <summary>
		/// True when neither a state nor a meta file was found at load.
		/// </summary>
		public bool IsNewInstall { get; private set; }

		protected GameSettingsManager GameSettingsManager;

		public PlayerStateManager()
		{
			PlayerStateSaveManager = new PlayerStateSaveManager(this);
		}

		[Inject]
		public void Construct(GameSettingsManager gameSettingsManager)
		{
			GameSettingsManager = gameSettingsManager;
		}

		public string CurrentLocationID { get { return State.CurrentLocationID; } }

		/// <summary>
		/// Reads the save; without one the player starts fresh in the default location. Either way
		/// the player has the daily goal slots the settings ask for.
		/// </summary>
		public void Load()
		{
			PlayerStateIOManager io = PlayerStateSaveManager.PlayerStateIOManager;
			string stateText = io.Read(io.StatePath);
			string metaText = io.Read(io.MetaPath);

			IsNewInstall = stateText == null && metaText == null;
			StateMeta = metaText == null ? new PlayerStateMeta() : metaText.Deserialize<PlayerStateMeta>();
			State = stateText == null ? new PlayerState() : stateText.Deserialize<PlayerState>();

			if (State.CurrentLocationID == null)
			{
				State.CurrentLocationID = GameSettingsManager.Setting.Locations[0].Id;
			}

			for (int i = State.DailyGoalSlots.Count; i < GameSettingsManager.Setting.Defaults.DailyGoalSlotCount; i++)
			{
				State.DailyGoalSlots.Add(DailyGoalSlotState.CreateDefault(i));
			}
		}

		/// <summary>
		/// What the unlocked, assigned plots produce in that many seconds.
		/// </summary>
		public Currency PredictIncomeBySeconds(int seconds)
		{
			Currency perSecond = new Currency();
			foreach (PlotState plot in State.Plots)
			{
				if (plot.IsUnlockedAndAssigned())
				{
					perSecond += plot.ProductionAmount.Value;
				}
			}

			return perSecond * seconds;
		}
	}
}
