/*
 * Records one daily goal's progress as a start value plus a target delta. The live value is read
 * from the processor that DailyGoalManager returns for the goal's type. CreateDefault takes the
 * delta from one random draw on the setting and snapshots the current value as the start, so
 * progress counts only what happens after creation. TargetValue and CurrentValue both log a
 * warning and fall back to a simple value when no processor exists.
 */
using System;
using Newtonsoft.Json;
using MelleVel.DailyGoal;
using MelleVel.DailyGoal.Processor;
using MelleVel.Settings;
using MelleVel.Settings.Elements;

namespace MelleVel.State.Elements
{
    /// <summary>
    /// Stores progress for an individual daily goal item
    /// </summary>
    public class DailyGoalState
	{

        #region Serialzied Members

        [JsonProperty("goalId")]
        public string GoalId { get; set; }

        [JsonProperty("goalType")]
        public DailyGoalType DailyGoalType { get; set; }

        [JsonProperty("startValue")]
		public double ValueAtStart { get; set; }

        [JsonProperty("valueDelta")]
        public double TargetValueDelta { get; set; }

        #endregion

        #region Computed Members

        [JsonIgnore]
        public double TargetValue
        {
            get
            {
                // The processor decides the target; the start-plus-delta sum is used only when no
                // processor is found.
                BaseDailyGoalProcessor processor = DailyGoalManager.GetProcessorForType(DailyGoalType);
                if (processor != null)
                    return processor.TargetValueForState(this);

                // should never happen
                UnityEngine.Debug.LogWarning("Could not find processor for daily goal: " + DailyGoalType);
                return ValueAtStart + TargetValueDelta;

            }
        }


        /// <summary>
        /// Returns the fraction of the delta reached since the start. For example, start 40,
        /// current 55 and delta 30 give 15 / 30 = 0.5. A delta of zero or less counts as complete
        /// and returns 1.
        /// </summary>
        [JsonIgnore]
        public float Progress { get { return TargetValueDelta > 0 ? (float)((CurrentValue - ValueAtStart) / TargetValueDelta) : 1; } } // with sales its possible to exceed 100%


        [JsonIgnore]
		public double CurrentValue
        {
            get
            {
				BaseDailyGoalProcessor processor = DailyGoalManager.GetProcessorForType(DailyGoalType);
				if (processor != null)
					return processor.CurrentValue;
                
				// should never happen
                UnityEngine.Debug.LogWarning("Could not find processor for daily goal: " + DailyGoalType);
                return 0;
			}
        }

        [JsonIgnore]
		public double ProgressCount { get { return CurrentValue - ValueAtStart; } }


		#endregion

		public static DailyGoalState CreateDefault(int index, DailyGoalSetting dailyGoalSetting)
		{
			// TargetValueDelta takes a single draw of randomValue, fixing this goal's target for
			// its whole life.
			DailyGoalState state = new DailyGoalState
            {
                GoalId = dailyGoalSetting.Id,
				DailyGoalType = dailyGoalSetting.DailyGoalType,
				TargetValueDelta = dailyGoalSetting.randomValue

            };
			// Must run after DailyGoalType is set, because CurrentValue picks its processor by
			// that type.
			state.ValueAtStart = state.CurrentValue;
			return state;
		}
	}
}
