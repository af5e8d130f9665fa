/*
 * Decides, after the player has been away, whether to offer a bonus on the coins one location
 * earned meanwhile, and builds that offer. IsAvailable predicts the idle coins and returns a
 * result holding them plus an ad offer, a gem-priced offer or both, or null when no offer applies.
 * Each offer computes its extra coins up front, and its Perform pays them through the manager and
 * location kept on the result.
 */
using System;
using MelleVel.DataTypes;
using MelleVel.Settings;
using MelleVel.Settings.Elements;
using MelleVel.State.Helpers;

namespace MelleVel.State.Elements {
    public class IdleIncomeResult {
        /// <summary>
        /// Set only by IsAvailable's initializer; offers read the manager and location state from
        /// here when Perform pays out.
        /// </summary>
        protected GrowLocationState LocationState;
        protected LocationGameSettings LocationSetting;
        protected PlayerStateManager PlayerStateManager;

        public IdleIncomeResult() { }

        public Currency IdleIncome { get; private set; }
        public double IdleTime { get; private set; }
        public IdleIncomeDouble AdSink { get; private set; }
        public IdleIncomeDouble GemSink { get; private set; }

        public bool HasSink => HasAdSink || HasGemSink;
        public bool HasAdSink => (AdSink != null);
        public bool HasGemSink => (GemSink != null);

        /// <summary>
        /// Returns null when the absence is under one second or under the cooldown, the bonus is
        /// off, no plot is automated, the predicted coins fall below the minimum, or neither offer
        /// is configured.
        /// </summary>
        public static IdleIncomeResult IsAvailable(double IdleTime, GrowLocationState LocationState, LocationGameSettings LocationSetting, PlayerStateManager PlayerStateManager) {
            DefaultSettings Defaults = LocationSetting.Defaults;
            // Do not show for fairly short absence
            if (IdleTime < 1 || IdleTime < Defaults.IdleIncomeDialogCooldown) return null;
            // Do not show for locations that have no plants, or sinks
            if (!Defaults.ShowReturnAdBonus || LocationState.PlotsAutomated < 1) return null;
            // Do not show for amounts of coin that too negliable to bother
            Currency IdleCoins = PlayerStateManager.PredictIncomeBySeconds(LocationState, Convert.ToSingle(IdleTime), null, TimestepReason.Ticks, false, false);
            if (IdleCoins < (Currency)Defaults.MinCoinsForIdleIncomeDoubleOffer) return null;

            IdleIncomeResult Result = new IdleIncomeResult() {
                IdleTime = IdleTime, IdleIncome = IdleCoins,
                LocationSetting = LocationSetting, LocationState = LocationState, PlayerStateManager = PlayerStateManager
            };

            if (Defaults.ReturnAdBonusMultiplier > 1)
                Result.AdSink = new IdleIncomeDouble(Result, IdleCoins, Defaults.ReturnAdBonusMultiplier);

            // The gem offer also needs a positive price, which is kept on the offer.
            if (Defaults.ReturnGemBonusMultiplier > 1 && Defaults.ReturnGemBonusPrice > 0)
                Result.GemSink = new IdleIncomeDouble(Result, IdleCoins, Defaults.ReturnGemBonusMultiplier, Defaults.ReturnGemBonusPrice);

            if (!Result.HasSink) return null;

            return Result;
        }

        public class IdleIncomeDouble {
            public IdleIncomeDouble(IdleIncomeResult Container, Currency Income, double Multiplier, long Price = 0) {
                this.Container = Container;
                this.Multiplier = Multiplier;
                this.Price = Price;
                // For income 100 and multiplier 2, DoubledIncome is 200 and Difference is 100, the
                // amount Perform adds.
                this.DoubledIncome = Income * (Currency)Multiplier;
                this.Difference = this.DoubledIncome - Income;
            }

            public IdleIncomeResult Container { get; private set; }
            public double Multiplier { get; private set; }
            public Currency DoubledIncome { get; private set; }
            public long Price { get; private set; }
            public Currency Difference { get; private set; }

            private bool DidPerformed = false;
            public void Perform() {
                // Pays at most once per offer; the flag is set before the size check, so a
                // Difference below 1 also ends the offer without paying.
                if (this.DidPerformed) return;
                DidPerformed = true;
                if (this.Difference < (Currency)1L) return;
                this.Container.PlayerStateManager.AddMoney(this.Difference, this.Container.LocationState);
            }
        }
    }
}
