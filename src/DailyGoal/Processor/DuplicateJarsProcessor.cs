/*
 * Goal counter: the player's total of duplicate pieces found.
 */
namespace MelleVel.DailyGoal.Processor {
    public class DuplicateJarsProcessor : BaseDailyGoalProcessor {
        public override double CurrentValue => this.PlayerStateManager.State.TotalDuplicatePiecesFound;
    }
}
