/*
 * Owns one processor per daily goal type and uses them to track goals stored in player state.
 * OnGameStarted builds the type-to-processor table and gives each processor a back-reference to
 * this manager. Processors reach the injected managers through that reference, so Construct must
 * run before any processor is used. Once the table exists, Update ages empty slots,
 * PendingClaimCount counts completed goals, and GetRandomDailyGoal picks among the settings whose
 * processor accepts the player. The static Instance, set in Awake, lets GetProcessorForType and UI
 * code reach the live manager.
 */
using System;
using System.Collections.Generic;
using MelleVel.DailyGoal.Processor;
using MelleVel.Facebook;
using MelleVel.Localization;
using MelleVel.Persisting.Base;
using MelleVel.Settings;
using MelleVel.Settings.Elements;
using MelleVel.State;
using MelleVel.State.Elements;
using UnityEngine;
using Zenject;

namespace MelleVel.DailyGoal {
    public class DailyGoalManager : BasePersistingSubManager {
        /// <summary>
        /// Null until OnGameStarted runs; Update treats null as "game not started yet".
        /// </summary>
        private Dictionary<DailyGoalType, BaseDailyGoalProcessor> Processors;

        [HideInInspector]
        public FacebookManager FacebookManager;

        [HideInInspector]
        public PlayerStateManager PlayerStateManager;

        [HideInInspector]
        public GameSettingsManager GameSettingsManager;

        [HideInInspector]
        public LocalizationManager LocalizationManager;

        /// <summary>
        /// Set in Awake, so each Awake replaces the previous handle; static lookups and the badge
        /// controller read through it.
        /// </summary>
        public static DailyGoalManager Instance { get; private set; }

        public void Awake() { Instance = this; }

        public override int EventExecutionOrder { get { return 20; } }

        public override void OnGameStarted() {
            base.OnGameStarted();

            // A goal type missing from this table has no processor: GetProcessorForType returns
            // null for it, and GetRandomDailyGoal never offers it.
            Processors = new Dictionary<DailyGoalType, BaseDailyGoalProcessor> {
                { DailyGoalType.DroneTaps, new DroneTapsProcessor() },
                { DailyGoalType.JarCollectHarvest, new JarCollectHarvestProcessor() },
                { DailyGoalType.Harvest, new HarvestGoalProcessor() },
                { DailyGoalType.ActivateDj, new ActivateDjProcessor() },
                { DailyGoalType.ActivateLights, new ActivateLightsProcessor() },
                { DailyGoalType.DuplicateJars, new DuplicateJarsProcessor() },
                { DailyGoalType.OpenJars, new OpenJarsProcessor() },
                { DailyGoalType.FourCorners, new FourCornersProcessor() },
                { DailyGoalType.GiftsSent, new GiftsSentProcessor() },
                { DailyGoalType.GiftsReceived, new GiftsReceivedProcessor() },
                { DailyGoalType.XpDropsCollected, new XpDropsCollectedProcessor() },
                { DailyGoalType.CoinSwipe, new CoinSwipeProcessor() }
            };


            // Every processor reads player state, settings, localization and Facebook through this
            // back-reference, so it has to be assigned before any processor member is read.
            foreach ( KeyValuePair<DailyGoalType, BaseDailyGoalProcessor> kvp in Processors ) {
                kvp.Value.DailyGoalManager = this;
            }
        }

        /// <summary>
        /// Once the game has started, empty slots count their cooldown down with game time.
        /// </summary>
        public void Update() {
            if ( Processors == null ) {
                return;
            }

            foreach ( DailyGoalSlotState slot in PlayerStateManager.State.DailyGoalSlots ) {
                if ( !slot.IsAssigned ) {
                    // Only empty slots gain frame time; an assigned slot keeps its TimePassed
                    // unchanged until it is emptied again.
                    slot.TimePassed += Time.deltaTime;
                }
            }
        }

        /// <summary>
        /// Counts assigned slots whose goal progress is at least 1, meaning finished but not yet
        /// cleared; slots at 1.0, 0.4 and 1.2 give 2.
        /// </summary>
        public int PendingClaimCount {
            get {
                int ret = 0;

                foreach ( DailyGoalSlotState slot in PlayerStateManager.State.DailyGoalSlots ) {
                    if ( !slot.IsAssigned ) {
                        continue;
                    }

                    // A negated >= also treats a NaN progress as not finished.
                    if ( !(slot.DailyGoalState.Progress >= 1f) ) {
                        continue;
                    }

                    ret++;
                }

                return ret;
            }
        }

        /// <summary>
        /// Lets the type's processor adjust the new goal state, for example by rescaling its target
        /// delta; types without a processor are left as they are.
        /// </summary>
        public void OnGoalStarted(DailyGoalState dailyGoal) {
            BaseDailyGoalProcessor processor = GetProcessorForType(dailyGoal.DailyGoalType);

            if ( processor != null ) {
                processor.OnGoalStarted(dailyGoal);
            }
        }


        /// <summary>
        /// Returns null when no manager exists or the type has no entry; Instance.Processors is
        /// read directly, so it needs OnGameStarted to have run first.
        /// </summary>
        public static BaseDailyGoalProcessor GetProcessorForType(DailyGoalType goalType) {
            if ( Instance != null && Instance.Processors.ContainsKey(goalType) ) {
                return Instance.Processors[goalType];
            }


            return null;
        }

        public DailyGoalSetting GetRandomDailyGoal() {
            // Keeps only settings whose type has a processor and whose processor accepts the
            // player.
            List<DailyGoalSetting> eligibleGoals = GameSettingsManager.Setting.DailyGoals.FindAll(goal => {
                    BaseDailyGoalProcessor goalProcessor = GetProcessorForType(goal.DailyGoalType);

                    return goalProcessor != null && goalProcessor.IsPlayerEligible(goal);
                }
            );

            // Null tells the caller that no goal can be offered right now.
            if ( eligibleGoals.Count == 0 ) {
                return null;
            }

            if ( eligibleGoals.Count == 1 ) {
                return eligibleGoals[0];
            }

            // The integer Range excludes its upper bound, so with 4 eligible goals the index is 0
            // to 3, each equally likely.
            int randomIndex = UnityEngine.Random.Range(0, eligibleGoals.Count);

            return eligibleGoals[randomIndex];
        }


        /// <summary>
        /// Zenject calls this with the bound managers.
        /// </summary>
        [Inject]
        public void Construct(PlayerStateManager playerStateManager,
            GameSettingsManager gameSettingsManager,
            LocalizationManager localizationManager,
            FacebookManager facebookManager) {
            this.PlayerStateManager   = playerStateManager;
            this.GameSettingsManager  = gameSettingsManager;
            this.LocalizationManager  = localizationManager;
            this.FacebookManager      = facebookManager;
        }
    }
}
