/*
 * Counts unlocked, assigned plots at indexes 0, 2, 6 and 8, but only when no other plot is
 * assigned; otherwise the value is 0.
 */
namespace MelleVel.DailyGoal.Processor {
    public class FourCornersProcessor : BaseDailyGoalProcessor {
        public override double CurrentValue {
            get {
                var plots = PlayerStateManager.State.Plots;

                bool onlyFourCornersHaveJars = true;
                int plotCountToGiveJar = 0;
                // The loop stops at the first assigned plot outside those four indexes.
                for ( int i = 0; onlyFourCornersHaveJars && i < plots.Count; i++ ) {
                    var plot = plots[i];

                    if ( plot.IsUnlockedAndAssigned() ) {
                        if ( plot.Index == 0 || plot.Index == 2 || plot.Index == 6 || plot.Index == 8 ) {
                            plotCountToGiveJar++;
                        } else {
                            onlyFourCornersHaveJars = false;
                        }
                    }
                }


                // With plots 0, 2 and 8 assigned the value is 3; assigning plot 4 as well drops it
                // to 0.
                return onlyFourCornersHaveJars ? plotCountToGiveJar : 0;
            }
        }
    }
}
