/*
 * The counter is lifetime earnings, or 0 when none are recorded; at start, the target delta is
 * scaled by predicted one-second income.
 */
using MelleVel.Settings.Elements;
using MelleVel.State.Elements;

namespace MelleVel.DailyGoal.Processor {
    public class CoinSwipeProcessor : BaseDailyGoalProcessor {
        public override double CurrentValue {
            get {
                return PlayerStateManager.State.LifeTimeEarning.HasValue
                    ? PlayerStateManager.State.LifeTimeEarning.Value.ToDouble()
                    : 0;
            }
        }

        public override void OnGoalStarted(DailyGoalState dailyGoal) {
            // A delta of 30 at an income of 5 per second becomes 150.
            dailyGoal.TargetValueDelta *= PlayerStateManager.PredictIncomeBySeconds(1)
                .ToDouble();
        }
    }
}
