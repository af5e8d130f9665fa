/*
 * Counts gifts sent, and is offered only when the base cash-bonus check passes and the player is
 * logged in to Facebook.
 */
using MelleVel.Settings.Elements;

namespace MelleVel.DailyGoal.Processor {
    public class GiftsSentProcessor : BaseDailyGoalProcessor {
        public override bool IsPlayerEligible(DailyGoalSetting setting) {
            if ( !base.IsPlayerEligible(setting) ) {
                return false;
            }

            return FacebookManager.IsLoggedIn;
        }


        public override double CurrentValue => PlayerStateManager.State.TotalGiftsSent;
    }
}
