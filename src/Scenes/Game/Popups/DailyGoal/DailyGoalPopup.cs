/*
 * A popup listing the player's daily goal slots. On each enable, Refresh assigns a random goal to
 * every unassigned slot whose cooldown has finished. It then instantiates cards under
 * DailyGoalCardRoot to make up any shortfall against the slot count. Finally it pairs cards with
 * slots by index, hands each card its managers, scene and popup manager, and refreshes it. Cards
 * call Refresh again when their cooldown ends.
 */
using UnityEngine;
using MelleVel.Base;
using Zenject;
using MelleVel.Scenes.Game;
using MelleVel.State;
using MelleVel.State.Elements;
using MelleVel.Localization;
using MelleVel.Settings;
using System;

namespace MelleVel.Scenes.Game.Popups.DailyGoal {
    public class DailyGoalPopup : BasePopup
    {
        public DailyGoalCard DailyGoalCardPreset;
        public Transform DailyGoalCardRoot;
        [HideInInspector]
        public PlayerStateManager PlayerStateManager;
        [HideInInspector]
        public LocalizationManager LocalizationManager;
        [HideInInspector]
        public GameSettingsManager GameSettingsManager;
        [HideInInspector]
        public StageManager StageManager;
        /// <summary>
        /// Gives null when the active scene is not a GameScene.
        /// </summary>
        [HideInInspector]
        public GamePopupManager PopupManager {
            get {
                if(this.StageManager.ActiveScene is GameScene) {
                    return ((GameScene)this.StageManager.ActiveScene).ControllerSettings.PopupManager;
                } else {
                    return null;
                }
            }
            
        }

        [Inject]
        public void Construct(PlayerStateManager playerStateManager, LocalizationManager localizationManager, GameSettingsManager gameSettingsManager, StageManager stageManager)
        {
            PlayerStateManager = playerStateManager;
            LocalizationManager = localizationManager;
            GameSettingsManager = gameSettingsManager;
            this.StageManager = stageManager;
        }

        public void OnEnable() {
            Refresh();
        }

        public void Refresh() {            
            var DailyGoalSlots = PlayerStateManager.State.DailyGoalSlots;

            #region prepare slot

            foreach (var DailyGoalSlot in DailyGoalSlots)
            {
                if (!DailyGoalSlot.IsAssigned && DailyGoalSlot.TimePassedPercent >= 1)
                {
                    DailyGoalSlot.AssignRandomGoal();
                }
            }


            var DailyGoalCards = DailyGoalCardRoot.GetComponentsInChildren<DailyGoalCard>();
            
            {
                // Negative when there are more cards than slots, so the loop does not run and
                // extra cards are kept. For example, 3 slots and 1 card create 2 cards.
                var count = DailyGoalSlots.Count - DailyGoalCards.Length;
                for (int i = 0; i < count && i < DailyGoalSlots.Count; i++)
                {

                    var DailyGoalSlot = DailyGoalSlots[i];
                    var DailyGoalCard = UnityEngine.Object.Instantiate(DailyGoalCardPreset, DailyGoalCardRoot);
                    DailyGoalCard.DailyGoalSlot = DailyGoalSlot;
                   
                }

            }

            #endregion

            // Queried again so the newly instantiated cards are included.
            DailyGoalCards = DailyGoalCardRoot.GetComponentsInChildren<DailyGoalCard>();

            // Bounded by both counts, so cards beyond the slot count are left untouched.
            for (int i = 0; i < DailyGoalCards.Length && i < DailyGoalSlots.Count; i++)
            {
                
                var DailyGoalCard = DailyGoalCards[i];
                var DailyGoalSlot = DailyGoalSlots[i];
                DailyGoalCard.DailyGoalSlot = DailyGoalSlot;

                DailyGoalCard.PlayerStateManager = this.PlayerStateManager;
                DailyGoalCard.LocalizationManager = this.LocalizationManager;
                DailyGoalCard.GameSettingsManager = this.GameSettingsManager;
                // A direct cast, so this requires the active scene to be a GameScene, unlike the
                // null-returning PopupManager property.
                DailyGoalCard.GameScene = (GameScene)this.StageManager.ActiveScene;
                DailyGoalCard.PopupManager = this.PopupManager;
                DailyGoalCard.Refresh();

            }
            
        }
    }
}
