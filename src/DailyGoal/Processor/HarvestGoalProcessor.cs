/*
 * Goal counter: the Season value held in player state.
 */
namespace MelleVel.DailyGoal.Processor {
    public class HarvestGoalProcessor : BaseDailyGoalProcessor {
        public override double CurrentValue => this.PlayerStateManager.State.Season;
    }
}
