/*
 * Goal counter: the player's running total of DJ activations.
 */
namespace MelleVel.DailyGoal.Processor {
    public class ActivateDjProcessor : BaseDailyGoalProcessor {
        public override double CurrentValue => this.PlayerStateManager.State.TotalTimesDjActivated;
    }
}
