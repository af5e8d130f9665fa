/*
 * Goal counter: the player's total count of collected XP drops.
 */
namespace MelleVel.DailyGoal.Processor {
    public class XpDropsCollectedProcessor : BaseDailyGoalProcessor {
        public override double CurrentValue => PlayerStateManager.State.TotalXpDropCount;
    }
}
