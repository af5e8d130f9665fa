/*
 * Registers the player's newsletter email with the server, then queues the newsletter reward
 * popup. While the reward has not been granted, each non-empty value of the stored newsletter ID
 * starts one coroutine, unless one is already running. That coroutine sends a NewsletterAssign
 * call and waits for it to finish. It then waits for the idle-income popup, the need-more-gems
 * popup and the menu to close, and shows the reward popup only if the server answered.
 */
using System;
using System.Collections;
using MelleVel.Common;
using MelleVel.Extensions;
using MelleVel.Server;
using MelleVel.Server.Endpoints.Player;
using MelleVel.Server.Endpoints.Player.Response;
using MelleVel.Settings;
using MelleVel.State;
using UniRx;
using UnityEngine;
using Zenject;

namespace MelleVel.Scenes.Game.Popups.NewsLetter
{
    public class NewsletterHomeButtonController : MonoBehaviourRoutineRunner
    {
        public Elements.GameInterfaceBasedVisibilityContainer GameInterfaceComponent;
        /// <summary>
        /// The coroutine currently in flight; it is checked so that repeated IDs never start
        /// parallel server calls.
        /// </summary>
        protected Routine ExecutionRoutine;

        protected GameSettingsManager GameSettingsManager;
        protected PlayerStateManager PlayerStateManager;
        protected ServerManager ServerManager;
        protected GameScene GameScene;

        public void OnEnable()
        {
            if (PlayerStateManager.State.NewsletterRewardAwarded)
            {
                return;
            }

            // The subscription ends when the object is disabled, so each OnEnable creates a fresh
            // one.
            PlayerStateManager.State.NewsletterPlayerID
                .TakeUntilDisable(gameObject)
                .Subscribe(Email =>
                {
                    if (Email.IsNullOrEmpty())
                    {
                        return;
                    }
                    
                    if (ExecutionRoutine != null && !ExecutionRoutine.IsCompleted)
                    {
                        return;
                    }
                    
                    if (ExecutionRoutine == null || ExecutionRoutine.IsCompleted)
                    {
                        ExecutionRoutine = new Routine(GenerateRoutine(Email));
                        ExecuteRoutine(ExecutionRoutine);
                    }
                })
                .AddTo(this);
        }

        protected IEnumerator GenerateRoutine(string Email)
        {   
            Amplitude.Instance.setUserProperty("newsletterEmail", Email);
            var Response = ServerManager.Create<NewsletterAssign, NewsletterAssignResponse>()
                .SetEmail(Email)
                .Call();

            // Each pass advances the call's enumerator and yields a frame, until the enumerator
            // runs out or its current item reports completion.
            while (Response.MoveNext() && !Response.Current.IsCompleted)
            {
                yield return true;
            }

            // Keeps the reward popup from opening while any of these screens is visible.
            while (
                PopupManager.IdleIncome.IsActiveInHierarchy || 
                PopupManager.NeedMoreGemsPopup.IsActiveInHierarchy || 
                GameScene.ControllerSettings.MenuManager.gameObject.activeInHierarchy
            )
            {
                yield return true;
            }

            // If the call never completed or returned no response, nothing is shown, and a later
            // ID value can start a new attempt.
            if (Response.Current.IsCompleted)
            {
                if (Response.Current.Response != null)
                {
                    PopupManager.NewsletterRewardPopup.Show(new Base.PopupTrigger
                    {
                        Priority = Base.PopupTrigger.Priorities.NewsletterReward,
                        DelayedExecution = true,
                        HidePreviousPopupOnShow = true,
                    });
                }
            }
        }
        
        protected GamePopupManager PopupManager => GameScene.ControllerSettings.PopupManager;

        [Inject]
        public void Construct(
            PlayerStateManager PlayerStateManager,
            ServerManager ServerManager,
            GameScene GameScene
        )
        {
            this.PlayerStateManager = PlayerStateManager;
            this.ServerManager = ServerManager;
            this.GameScene = GameScene;
        }
    }
}
