/*
 * Offers a cached admin gift as a popup whenever this component is enabled, but only if the gift's
 * location matches the player's current location. The injected player state manager and game scene
 * are read in CheckForAdminGift, so Construct must have run first or those fields are null. The
 * callback passed to the popup clears the cached gift.
 */
using MelleVel.Base;
using MelleVel.Dependency;
using MelleVel.Scenes.Game.Elements;
using MelleVel.Settings;
using MelleVel.State;
using UnityEngine;
using Zenject;

namespace MelleVel.Scenes.Game.Popups.AdminGift
{
    public class AdminGiftController : MonoBehaviour
    {
        public GameInterfaceBasedVisibilityContainer GameInterfaceComponent;

        protected GameSettingsManager GameSettingsManager;
        protected PlayerStateManager PlayerStateManager;
        protected DependencyManager DependencyManager;
        protected GameScene GameScene;

        /// <summary>
        /// Runs on every enable, so a gift that was skipped earlier is checked again each time the
        /// object becomes active.
        /// </summary>
        public void OnEnable()
        {
            CheckForAdminGift();
        }

        public void CheckForAdminGift()
        {
            var giftSettings = PlayerStateManager.StateMeta.CacheGift;
            if (giftSettings == null)
            {
                return;
            }

            // A gift for another location is left cached, so it can still be offered on a later
            // check at that location.
            if (giftSettings.LocationID != PlayerStateManager.CurrentLocationID)
            {
                return;
            }

            GameScene.ControllerSettings.PopupManager.AdminGiftPopup.Show(
                new PopupTrigger
                {
                    Priority = PopupTrigger.Priorities.AdminGiftReward,
                    DelayedExecution = true,
                    HidePreviousPopupOnShow = true,
                },
                giftSettings,
                showAction: () =>
                {
                    // Clearing the gift inside this callback rather than before Show keeps it
                    // cached if the popup never reaches this callback.
                    PlayerStateManager.StateMeta.CacheGift = null;
                }
            );
        }


        [Inject]
        public void Construct(GameSettingsManager GameSettingsManager,
            PlayerStateManager PlayerStateManager,
            DependencyManager DependencyManager,
            GameScene GameScene)
        {
            this.GameSettingsManager = GameSettingsManager;
            this.PlayerStateManager = PlayerStateManager;
            this.DependencyManager = DependencyManager;
            this.GameScene = GameScene;
        }
    }
}
