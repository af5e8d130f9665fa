using MelleVel.DailyGoal;
using MelleVel.Settings;
using MelleVel.Settings.Elements.Crates;
using MelleVel.Settings.Elements;
using MelleVel.Utils.Attributes;
using Newtonsoft.Json;
using System;
using UnityEngine;
using MelleVel.Collections;

namespace MelleVel.State.Elements
{
    public class PieceItem
    {
        public int Index;
        public bool Element;
    }
    /// <summary>
    /// Collection of daily goal slots
    /// </summary>
    [ListDefination("DailyGoalSlotCollection", typeof(DailyGoalSlotState))]
    public class DailyGoalSlotCollection : BaseListCollection<DailyGoalSlotState>
    {
    }


	/// <summary>
	/// Represents a daily goal slot.  Daily goal slot is an element in the player state that holds the user's progress
	/// on an individual daily goal or reward.
	/// </summary>
	public class DailyGoalSlotState
    {
        [JsonProperty("index")]
        public int Index { get; set; }

        [JsonProperty("slotDailyGoal")]
        public DailyGoalState DailyGoalState { get; set; }

        [JsonProperty("timePassed")]
        public float TimePassed { get; set; }

		[JsonIgnore]
		public bool IsAssigned { get { return DailyGoalState != null; } }

		/// <summary>
		/// Gives the fraction of the cooldown elapsed, held to 0..1. TimePassed 30 of a 120
		/// cooldown gives 0.25.
		/// </summary>
		[JsonIgnore]
		public float TimePassedPercent { get { return Mathf.Clamp(TimePassed / Cooldown, 0, 1); } }


		/// <summary>
		/// Read from settings on every access, so a changed cooldown applies to slots already
		/// counting.
		/// </summary>
		[JsonIgnore]
        public float Cooldown { get { return GameSettingsManager.Setting.Defaults.DailyGoalSlotCooldown; } }

		/// <summary>
		/// Progress can exceed 1, so the check is at least 1 rather than equal to 1.
		/// </summary>
		[JsonIgnore]
		public bool IsReadyToClaim { get { return IsAssigned && DailyGoalState.Progress >= 1; } }



		/// <summary>
		/// Claims whatever reward is earned from this daily goal slot.  Will return CrateSetting if a crate is to be given. 
		/// </summary>
		public CrateSetting Claim()
		{

			CrateSetting crateSetting = null; 

            if (IsReadyToClaim)
            {
                DailyGoalSetting setting = GameSettingsManager.Setting.DailyGoals.FindById(DailyGoalState.GoalId);
                crateSetting = setting.CrateSetting;
            }
			
			// Runs whether or not the goal was complete, so claiming an unfinished goal discards
			// it, returns null and restarts the cooldown.
			TimePassed = 0; 
			DailyGoalState = null;

			return crateSetting;

		}

        public void Skip()
        {
            DailyGoalState = null;  
            // Reduces to Cooldown * DailyGoalSkipCooldownMultiplier. A 600 cooldown with
            // multiplier 0.25 sets TimePassed to 150, leaving 450 to wait.
            TimePassed = Cooldown - (Cooldown - (Cooldown * GameSettingsManager.Setting.Defaults.DailyGoalSkipCooldownMultiplier));
        }

		/// <summary>
		/// Puts a goal from DailyGoalManager in this slot. A pick is kept only when no other
		/// assigned slot already holds its goal type; after 25 tries the first pick stays.
		/// OnGoalStarted is raised for whatever goal ends up here.
		/// </summary>
		public DailyGoalState AssignRandomGoal()
		{

			DailyGoalSlotCollection slots = PlayerStateManager.State.DailyGoalSlots; 
			DailyGoalState firstPick = DailyGoalState.CreateDefault(Index, DailyGoalManager.Instance.GetRandomDailyGoal());
			DailyGoalState = null;

			int tries = 0;
			int maxTries = 25;
			do
			{
                tries++;
				DailyGoalSetting dailyGoalSetting = DailyGoalManager.Instance.GetRandomDailyGoal();
				DailyGoalSlotState found = slots.Find((s) => (s.IsAssigned && s.DailyGoalState.DailyGoalType == dailyGoalSetting.DailyGoalType));
				if (found == null) 
				{
					TimePassed = 0;
					DailyGoalState = DailyGoalState.CreateDefault(Index, dailyGoalSetting);
				}
			} while (DailyGoalState == null && tries < maxTries);

			if (DailyGoalState == null)
			{
				DailyGoalState = firstPick;
			}
			DailyGoalManager.OnGoalStarted(DailyGoalState);
			return DailyGoalState;
		}


		/// <summary>
		/// float.MaxValue makes a new slot count as past its cooldown, because TimePassedPercent
		/// clamps it to 1.
		/// </summary>
		public static DailyGoalSlotState CreateDefault(int index)
		{
			return new DailyGoalSlotState
            {
                Index = index,
                DailyGoalState = null,
                TimePassed = float.MaxValue,                
            };
		}

		#region Dependencies

		/// <summary>
		/// Each dependency goes through DailyGoalManager.Instance on every access, so that
		/// singleton must exist before any member using them runs.
		/// </summary>
		DailyGoalManager DailyGoalManager { get { return DailyGoalManager.Instance; } }
		PlayerStateManager PlayerStateManager { get { return DailyGoalManager.PlayerStateManager; } }
		GameSettingsManager GameSettingsManager { get { return DailyGoalManager.GameSettingsManager; } }

		#endregion
	}
}
