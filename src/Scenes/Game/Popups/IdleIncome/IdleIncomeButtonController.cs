/*
 * Watches the current location's idle time and, once at least one unit has built up, resets it to
 * zero and asks the popup manager to show an idle income popup for the computed result. Zenject
 * supplies the managers and scene through Construct, and OnEnable needs them already set. The
 * subscription lasts only while the object is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using MelleVel.State;
using MelleVel.Settings;

using UniRx;
using Zenject;

using MelleVel.Base;
using MelleVel.State.Elements;
using MelleVel.Scenes.Game.Elements;

namespace MelleVel.Scenes.Game.Popups.IdleIncome
{
    public class IdleIncomeButtonController : MonoBehaviour
    {
        public GameInterfaceBasedVisibilityContainer GameInterfaceComponent;
        protected GameSettingsManager GameSettingsManager;
        protected PlayerStateManager PlayerStateManager;
        protected GameScene GameScene;

        public void OnEnable()
        {
            // TakeUntilDisable ends this stream when the object is disabled, so each OnEnable
            // starts one fresh subscription and handlers don't pile up.
            PlayerStateManager.CurrentLocationState.IdleTime.TakeUntilDisable(gameObject).Subscribe(ShowIdleIncomePopup).AddTo(this);
        }

        public void ShowIdleIncomePopup(double IdleTime)
        {
            // Values below 1 are ignored, including the 0 written just below, so resetting the
            // value can't open a second popup.
            if (IdleTime < 1) return;

            // Idle time is cleared before the availability check, so it is spent even when no
            // result comes back.
            PlayerStateManager.CurrentLocationState.IdleTime.Value = 0;

            IdleIncomeResult IdleIncomeResult = IdleIncomeResult.IsAvailable(IdleTime,
                                                                             PlayerStateManager.CurrentLocationState,
                                                                             GameSettingsManager.CurrentLocationSettings,
                                                                             PlayerStateManager);

            // A null result means no income is available, so no popup is shown.
            if (IdleIncomeResult == null) return;

            // Clears earlier callbacks and sets an empty hide callback, then queues the popup at
            // idle-income priority, delayed, and hiding any popup already shown.
            GameScene.ControllerSettings.PopupManager.IdleIncome.ReleaseCallBack<IdleIncomePopup>()
                                                                .SetGeneralHideCallBack<IdleIncomePopup>(Popup => { })
                                                                .Show(new PopupTrigger()
                                                                {
                                                                    Priority = PopupTrigger.Priorities.IdleIncome,
                                                                    DelayedExecution = true,
                                                                    HidePreviousPopupOnShow = true,
                                                                }, IdleIncomeResult);
        }

        /// <summary>
        /// Zenject calls this to inject the dependencies that OnEnable and ShowIdleIncomePopup
        /// read.
        /// </summary>
        [Inject]
        public void Construct(GameSettingsManager GameSettingsManager, PlayerStateManager PlayerStateManager, GameScene GameScene)
        {
            this.GameSettingsManager = GameSettingsManager;
            this.PlayerStateManager = PlayerStateManager;
            this.GameScene = GameScene;
        }
    }
}
