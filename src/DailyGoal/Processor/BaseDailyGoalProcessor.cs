/*
 * Default goal processor that every goal type extends. It reaches player state and the other
 * managers through the DailyGoalManager back-reference, so its members throw until that reference
 * is set. A goal is offered when the player's total cash bonus reaches the setting's minimum. Its
 * target is the counter value at start plus the configured delta. Subclasses override CurrentValue
 * and, where needed, eligibility or start handling.
 */
using MelleVel.Facebook;
using MelleVel.Localization;
using MelleVel.Settings;
using MelleVel.Settings.Elements;
using MelleVel.State;
using MelleVel.State.Elements;

namespace MelleVel.DailyGoal.Processor {
    public class BaseDailyGoalProcessor {
        public DailyGoalManager DailyGoalManager;

        public PlayerStateManager PlayerStateManager => this.DailyGoalManager.PlayerStateManager;

        public GameSettingsManager GameSettingsManager => this.DailyGoalManager.GameSettingsManager;

        public LocalizationManager LocalizationManager => this.DailyGoalManager.LocalizationManager;

        public FacebookManager FacebookManager => this.DailyGoalManager.FacebookManager;

        public virtual bool IsPlayerEligible(DailyGoalSetting setting) {
            return PlayerStateManager.State.TotalCashBonus >= setting.MinProfitMultiplier;
        }

        public virtual double CurrentValue => 0;

        public virtual DailyGoalType DailyGoalType => DailyGoalType.DroneTaps;

        public virtual double TargetValueForState(DailyGoalState goalState) {
            // A start value of 40 with a delta of 10 gives a target of 50.
            return goalState.ValueAtStart + goalState.TargetValueDelta;
        }

        public virtual void OnGoalStarted(DailyGoalState dailyGoal) { }
    }
}
