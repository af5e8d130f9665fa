/*
 * A popup that offers to double idle income by watching a rewarded ad. CalculateIncome sums the
 * production of unlocked, assigned plots and stores the current and doubled amounts.
 * ProcessDoubleAsync shows the double option only when all of these hold: the device is online,
 * the cooldown since "DailyDoubleLastUsed" has passed, an ad loads within about ten one-second
 * retries, and the doubled amount is positive. DoDoubleClicked stamps the use time and shows the
 * ad. Its reward callback runs DoDoubleAsync, which animates the text and doubles each plot's
 * production. DOHide may then grant a jar. The resume-loader observable shows the loader while it
 * is visible and restarts the check when it clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using MelleVel.State;
using MelleVel.Base;
using Zenject;
using MelleVel.Scenes.Game;
using MelleVel.DataTypes;
using MelleVel.GameTime;
using MelleVel.Persisting;
using MelleVel.Monetization;
using MelleVel.Settings;
using UniRx;

namespace MelleVel.Scenes.Game.Popups.DailyDouble
{
    public class DailyDoublePopup : BasePopup
    {
        public TextMeshProUGUI IncomeText;

        protected Currency CurrentAmount;
        protected Currency DoubleAmount;

        public GameObject
            ContainerLoader,
            ContainerContent,
            ContainerDoubleAvailable,
            ContainerDoubleNotAvailable,
            ContainerNoInternetFound,
            ContainerTooltip;

        protected bool DidDouble;

        protected readonly string AdPlacementId = "DailyDouble";
        protected AdJarCallBack JarCallBack;

        private PlayerStateManager PlayerStateManager;
        private AdsManager AdsManager;
        private GameScene GameScene;
        private AnalyticsManager AnalyticsManager;
        private TimeManager TimeManager;
        private GameSettingsManager GameSettingsManager;
        /// <summary>
        /// Static, so the cold-start prompt is tried at most once per app run across all instances.
        /// It is set before the checks, so a skipped attempt is not retried.
        /// </summary>
        protected static bool hasShownColdStart = false;

        public void ShowColdStart()
        {
            if (!hasShownColdStart)
            {
                hasShownColdStart = true;
                // No tutorial step, or a step of 2 or lower, means the popup is not shown on cold
                // start.
                if (!PlayerStateManager.State.TutorialStep.HasValue || PlayerStateManager.State.TutorialStep.Value <= 2)
                {
                    return;
                }
                

                CalculateIncome();

                // The comparison is inclusive. For example, with a minimum of 100 and income of
                // exactly 100, nothing is shown.
                if(CurrentAmount.ToDouble() <= GameSettingsManager.Setting.Defaults.MinCoinsForIdleIncomePrompt) {
                    return;
                }

                Show();
                ProcessDouble();
            }
        }



        [Inject]
        private void Construct(PlayerStateManager playerStateManager, AdsManager adsManager, GameScene gameScene, AnalyticsManager analyticsManager, TimeManager timeManager, GameSettingsManager gameSettingsManager)
        {
            PlayerStateManager = playerStateManager;
            AdsManager = adsManager;
            GameScene = gameScene;
            AnalyticsManager = analyticsManager;
            TimeManager = timeManager;
            GameSettingsManager = gameSettingsManager;
        }

        public void OnEnable()
        {
            // Reset on every enable, so a double from an earlier showing cannot trigger the jar
            // reward in DOHide.
            DidDouble = false;
            PlayerStateManager.ShowResumeLoader
                .TakeUntilDisable(this)
                .Subscribe(OnResumeLoaderStatusChanged)
                .AddTo(this);
        }

        protected void OnResumeLoaderStatusChanged(bool isVisible)
        {
            if(isVisible) {
                ContainerLoader.gameObject.SetActive(true);
                ContainerContent.gameObject.SetActive(false);
                IsManualHideTriggerAllowed.Value = false;
            } else {
                //ready. star double process
                ProcessDouble();
            }            
        }

        protected void ProcessDouble()
        {
            // Stopping by name cancels a run started earlier by name. Starting only when active
            // avoids Unity refusing a coroutine on an inactive object.
            StopCoroutine("ProcessDoubleAsync");
            if(gameObject.activeInHierarchy) {
                StartCoroutine("ProcessDoubleAsync");
            }
        }

        protected IEnumerator ProcessDoubleAsync()
        {
            ContainerLoader.gameObject.SetActive(true);
            ContainerContent.gameObject.SetActive(false);
            // Manual hide is allowed here, which undoes the block that OnResumeLoaderStatusChanged
            // sets while the resume loader is visible.
            IsManualHideTriggerAllowed.Value = true;

            CalculateIncome();

            ContainerDoubleAvailable.gameObject.SetActive(false);
            ContainerDoubleNotAvailable.gameObject.SetActive(true);

            yield return new WaitForEndOfFrame();

            var isAvailableToUser = true;
            if (!PlayerStateManager.IsConnectedToInternet) {
                //do nothing, so skip
                isAvailableToUser = false;
            }


            // Holds the Unix time written by DoDoubleClicked.
            long? lastTimeUsed = PlayerStateManager.GetCustomData<long?>("DailyDoubleLastUsed");
            
            if (lastTimeUsed.HasValue && GameSettingsManager != null && GameSettingsManager.Setting != null && GameSettingsManager.Setting.Defaults != null) {
                //local

                long now = TimeManager.DeviceDateTime.Unix();

                var secondsPassed = now - lastTimeUsed.Value;

                // A non-positive difference, for example when the device clock moved backwards,
                // counts as available. With a cooldown of 86400 and a last use 3600 seconds ago,
                // the option stays hidden.
                if (secondsPassed > 0 && secondsPassed < GameSettingsManager.Setting.Defaults.DailyDoubleAvailableAfter)
                {
                    isAvailableToUser = false;
                }

            }

            //add delay, to let sdk load

            var isAdLoaded = AdsManager != null && AdsManager.AdAvailable(AdPlacement.DailyDouble, null, false);

            if(isAvailableToUser) {
                var adCheckAttempt = 0;
                // Polls at most ten times, one second apart, before giving up. It is skipped
                // entirely when the user is not eligible.
                while(!isAdLoaded && adCheckAttempt < 10) {
                    yield return new WaitForSeconds(1);

                    isAdLoaded = AdsManager != null && AdsManager.AdAvailable(AdPlacement.DailyDouble, null, false);

                    adCheckAttempt++;
                }
            }


            var readyToShowAd = isAdLoaded && isAvailableToUser;

            // When no plot produces anything, the doubled amount is 0 and the ad is not offered.
            if (DoubleAmount <= 0)
            {
                readyToShowAd = false;
            }

            ContainerLoader.gameObject.SetActive(false);
            ContainerContent.gameObject.SetActive(true);
            ContainerDoubleAvailable.gameObject.SetActive(readyToShowAd);
            ContainerDoubleNotAvailable.gameObject.SetActive(!readyToShowAd);

            // Independent of readyToShowAd, so the no-internet notice tracks only connectivity.
            ContainerNoInternetFound.SetActive(!PlayerStateManager.IsConnectedToInternet);
        }

        public Currency CalculateIdleIncome()
        {
            Currency currentIncome = new Currency();

            for (int i = 0; i < PlayerStateManager.State.Plots.Count; i++)
            {
                if (PlayerStateManager.State.Plots[i].IsUnlockedAndAssigned())
                {
                    currentIncome += PlayerStateManager.State.Plots[i].ProductionAmount.Value;
                }
            }

            return currentIncome;
        }

        protected void CalculateIncome()
        {
            Currency currentIncome = CalculateIdleIncome();

            // The doubled sum is rounded once. Each plot is rounded separately in DoDoubleAsync,
            // so the applied total can differ slightly from this figure.
            DoubleAmount = (currentIncome * 2).Round();
            CurrentAmount = currentIncome;
            IncomeText.SetText(CurrentAmount.ToString(true));
        }

        public void DoDoubleClicked()
        {
            // Availability is checked again because time has passed since ProcessDoubleAsync. The
            // timestamp is written before the ad is shown, so the cooldown starts at the click
            // whatever the ad's outcome.
            if (AdsManager.AdAvailable(AdPlacement.DailyDouble, null, false))
            {
                PlayerStateManager.SetCustomData("DailyDoubleLastUsed", TimeManager.DeviceDateTime.Unix());

                ContainerDoubleAvailable.gameObject.SetActive(false);
                ContainerDoubleNotAvailable.gameObject.SetActive(true);
                // Manual hiding stays blocked until DoDoubleAsync finishes and allows it again.
                IsManualHideTriggerAllowed.Value = false;

                JarCallBack = AdsManager.ShowRewardedVideo(() => { StartCoroutine(DoDoubleAsync()); }, AdPlacementId);
            }
        }

        protected override void DOHide()
        {
            base.DOHide();

            // Short-circuit evaluation means the jar callback is only invoked after a completed
            // double.
            if (DidDouble && JarCallBack != null && JarCallBack.Invoke())
            {
                PlayerStateManager.AddJar();

                GameScene.ControllerSettings.FlyingCoinController.DOAnimateJarDrop(GameScene.LayoutReferences.CenterScreenPosition);
            }
        }

        protected IEnumerator DoDoubleAsync()
        {
            SoundManager.TriggerEvent("OnCoinsDoubleStarted");
            ContainerDoubleAvailable.gameObject.SetActive(false);

            var diff = DoubleAmount - CurrentAmount;

            for (int index = 0; index < 100; index += 2)
            {
                float t = index / 100f;
                IncomeText.SetText((CurrentAmount + diff * t).Round().ToString(true));
                yield return new WaitForEndOfFrame();
            }
            SoundManager.TriggerEvent("OnCoinsDoubleFinished");

            for (int i = 0; i < PlayerStateManager.State.Plots.Count; i++)
            {
                if (PlayerStateManager.State.Plots[i].IsUnlockedAndAssigned())
                {
                    // Every qualifying plot's production is doubled and rounded on its own.
                    PlayerStateManager.State.Plots[i].ProductionAmount.Value = (PlayerStateManager.State.Plots[i].ProductionAmount.Value * 2).Round();
                }
            }

            DidDouble = true;

            IncomeText.SetText(DoubleAmount.ToString(true));
            ContainerDoubleNotAvailable.gameObject.SetActive(true);
            IsManualHideTriggerAllowed.Value = true;
        }

        public void ShowTooltip()
        {
            ContainerTooltip.SetActive(true);
        }

        public void HideTooltip()
        {
            ContainerTooltip.SetActive(false);
        }

    }

}
