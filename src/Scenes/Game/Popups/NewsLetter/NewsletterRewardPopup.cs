/*
 * Shows and grants the one-time newsletter subscription reward. OnEnable reads the reward type,
 * value and location from the default settings, shows the matching icon and label, and blocks
 * manual closing. Claiming pauses player-state saving and grants the reward, either with a flying
 * animation or through a crate. It then waits for any crate popup to close, logs an analytics
 * event, and marks the reward as awarded; only then does it release the save pause and hide the
 * popup. RewardValue is either a number or, for business rewards, a business key, and
 * ParsedCurrency and GiveReward branch on that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MelleVel.Assets;
using MelleVel.Base;
using MelleVel.Common;
using MelleVel.DataTypes;
using MelleVel.Extensions;
using MelleVel.Localization;
using MelleVel.Persisting;
using MelleVel.Scenes.Game.Controllers;
using MelleVel.Settings;
using MelleVel.Settings.Elements;
using MelleVel.State;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace MelleVel.Scenes.Game.Popups.NewsLetter
{
    public class NewsletterRewardPopup : BasePopup
    {
        public Image IconCoin,
                     IconGem,
                     IconCash,
                     IconJar,
                     IconCredit,
                     IconGoldJar,
                     IconBusiness;
        public GameObject WoodenCrate, BronzeCrate, SilverCrate, GoldCrate;
        public TextMeshProUGUI IconText;

        /// <summary>
        /// Copied from settings on each enable and used by the later claim, so a claim uses the
        /// values read when the popup was shown.
        /// </summary>
        protected RewardType RewardType;
        protected string RewardValue;
        protected string RewardLocation;

        /// <summary>
        /// Backing field for LocationState, filled on first access.
        /// </summary>
        protected GrowLocationState mLocationState;

        protected GameSettingsManager GameSettingsManager;
        protected PlayerStateManager PlayerStateManager;
        protected AnalyticsManager AnalyticsManager;
        protected AssetResources AssetResources;
        protected DiContainer DiContainer;
        protected GameScene GameScene;

        public void OnEnable()
        {
            // The player can only leave through the claim button, which hides the popup after
            // granting.
            IsManualHideTriggerAllowed.Value = false;
            
            RewardType = GameSettingsManager.Setting.Defaults.NewsletterSubscriptionReward;
            RewardValue = GameSettingsManager.Setting.Defaults.NewsletterSubscriptionRewardValue;
            RewardLocation = GameSettingsManager.Setting.Defaults.NewsletterSubscriptionRewardLocation;

            // Exactly one of these is shown when the type has an icon; a type with none here, such
            // as ItemDecoration, leaves them all hidden.
            IconCoin.SetActiveOptimized(RewardType == RewardType.Coins);
            IconGem.SetActiveOptimized(RewardType == RewardType.Gems);
            IconCash.SetActiveOptimized(RewardType == RewardType.Cash);
            IconJar.SetActiveOptimized(RewardType == RewardType.Jars);
            IconGoldJar.SetActiveOptimized(RewardType == RewardType.GoldJar);
            IconCredit.SetActiveOptimized(RewardType == RewardType.Credit);
            IconBusiness.SetActiveOptimized(RewardType == RewardType.Business);
            WoodenCrate.SetActiveOptimized(RewardType == RewardType.WoodCrate);
            BronzeCrate.SetActiveOptimized(RewardType == RewardType.BronzeCrate);
            SilverCrate.SetActiveOptimized(RewardType == RewardType.SilverCrate);
            GoldCrate.SetActiveOptimized(RewardType == RewardType.GoldCrate);

            if (RewardType == RewardType.Business)
            {
                // For business rewards RewardValue is the business key within the settings of
                // RewardLocation.
                var Setting = GameSettingsManager.GetLocationSetting(RewardLocation)
                    .Businesses
                    .GetByKey(RewardValue);

                StrainIcon.Create(
                    DiContainer,
                    AssetResources,
                    IconBusiness
                ).LoadIcon(Setting);

                IconText.SetLocalText(Setting.Name);
            }
            else
            {
                // Every other type shows the numeric amount; see ParsedCurrency for how it is
                // read.
                IconText.SetLocalText(ParsedCurrency.ToString(true));
            }
        }

        public void OnClaimClicked()
        {
            // Saving stays paused until the coroutine's callback disposes this lock, so the
            // granted reward and the awarded flag are written together.
            var SaveLock = PlayerStateManager.PlayerStateSaveManager.Pause();

            StartCoroutine(ClaimRewardAsync(
                () =>
                {
                    SaveLock.SafeDispose();
                }
            ));
        }

        public IEnumerator ClaimRewardAsync(Action CallBack)
        {
            GiveReward();

            // Gives a crate popup opened by GiveReward a frame to become active before the wait
            // below checks it.
            yield return new WaitForEndOfFrame();

            while (GameScene.ControllerSettings.PopupManager.CrateOpenPopup.IsActiveInHierarchy)
            {
                yield return true;
            }
            
            SendEvent();
            // Set before the callback releases the save lock, so the resumed save includes it and
            // later enables of the home button skip the server call.
            PlayerStateManager.State.NewsletterRewardAwarded = true;

            CallBack.Trigger();

            ManualHide();
        }

        private void GiveReward()
        {
            var CrateSettings = GameSettingsManager.Setting.Crates;
            // Shared by every currency animation so the effect starts at the screen centre.
            var RewardParameters = new DooperParameters
            {
                StartPosition = GameScene.LayoutReferences.CenterScreenPosition,
                ShowBefore = true,
            };
            // Used by every currency case; the crate and business cases ignore it.
            var NewsletterReward = ParsedCurrency.Round(200);
            
            // ItemDecoration and any type without a case grant nothing here, yet the rest of the
            // claim still runs and marks the reward as awarded.
            switch (RewardType)
            {
                case RewardType.Business:
                {
                    // RewardValue is the business key; it is unlocked in the reward's location
                    // with the newsletter recorded as its source.
                    LocationState.UnlockBusiness(
                        RewardValue,
                        UnlockedBusinessFrom.NewsletterSubscription
                    );

                    break;
                }
                case RewardType.Coins:
                {
                    PlayerStateManager.AddMoney(NewsletterReward, LocationState);

                    GameScene.ControllerSettings.FlyingCoinController.DOAnimateCoin(RewardParameters);

                    break;
                }
                case RewardType.Cash:
                {
                    PlayerStateManager.AddSeeds(NewsletterReward, LocationState, false);

                    GameScene.ControllerSettings.FlyingCoinController.DOAnimateCash(RewardParameters);

                    break;
                }
                case RewardType.Gems:
                {
                    PlayerStateManager.AddGems(NewsletterReward, false, false);

                    GameScene.ControllerSettings.FlyingCoinController.DOAnimateGem(RewardParameters);

                    break;
                }
                case RewardType.Jars:
                {
                    PlayerStateManager.AddJar(
                        NewsletterReward.ToInt(),
                        LocationState
                    );

                    GameScene.ControllerSettings.FlyingCoinController.DOAnimateJarDrop(RewardParameters);

                    break;
                }
                case RewardType.GoldJar:
                {
                    PlayerStateManager.AddGoldJar(
                        NewsletterReward.ToInt(),
                        LocationState
                    );

                    GameScene.ControllerSettings.FlyingCoinController.DOAnimateGoldJarDrop(RewardParameters);
                    
                    break;
                }
                case RewardType.Credit:
                {
                    PlayerStateManager.AddMetacurrency(NewsletterReward);

                    GameScene.ControllerSettings.FlyingCoinController.DOAnimateGoldBar(RewardParameters);

                    break;
                }
                case RewardType.WoodCrate:
                {
                    // Each crate case opens the crate popup with the settings of the matching
                    // skin; ClaimRewardAsync then waits for that popup to close.
                    GameScene.ControllerSettings.PopupManager.CrateOpenPopup.OpenCrate(
                        CrateSettings.FindByType(Crates.CrateSkinType.Wood),
                        true,
                        false,
                        LocationState
                    );

                    break;
                }
                case RewardType.BronzeCrate:
                {
                    GameScene.ControllerSettings.PopupManager.CrateOpenPopup.OpenCrate(
                        CrateSettings.FindByType(Crates.CrateSkinType.Bronze),
                        true,
                        false,
                        LocationState
                    );

                    break;
                }
                case RewardType.SilverCrate:
                {
                    GameScene.ControllerSettings.PopupManager.CrateOpenPopup.OpenCrate(
                        CrateSettings.FindByType(Crates.CrateSkinType.Silver),
                        true,
                        false,
                        LocationState
                    );

                    break;
                }
                case RewardType.GoldCrate:
                {
                    GameScene.ControllerSettings.PopupManager.CrateOpenPopup.OpenCrate(
                        CrateSettings.FindByType(Crates.CrateSkinType.Gold),
                        true,
                        false,
                        LocationState
                    );

                    break;
                }
            }
        }

        private void SendEvent()
        {
            // For example, a business reward sends its key, since ParsedCurrency is 1, while a
            // coin reward of "500" sends the formatted 500. A numeric reward of exactly 1 also
            // sends the raw setting string.
            AnalyticsManager.SendEvent(
                "Newsletter Reward Received", 
                new Dictionary<string, object>
                {
                    { "RewardType", RewardType.ToString() },
                    { "RewardValue", ParsedCurrency == (Currency)1L ? RewardValue : ParsedCurrency.ToString(true) }
                }
            );
        }

        public Currency ParsedCurrency
        {
            get
            {
                // Business and decoration values are keys, so they count as one item.
                if (RewardType == RewardType.Business ||
                    RewardType == RewardType.ItemDecoration)
                {
                    return 1L;
                }

                // Parsed again on each read with the invariant culture; a non-numeric value for a
                // currency or crate type throws FormatException.
                return Double.Parse(RewardValue, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public GrowLocationState LocationState
        {
            get
            {
                // Fetched once and kept for this component's lifetime; OnEnable does not clear it,
                // so a later change of RewardLocation is not picked up.
                if (mLocationState == null)
                {
                    mLocationState = PlayerStateManager.GetLocationState(RewardLocation);
                }

                return mLocationState;
            }
        }

        /// <summary>
        /// Zenject calls this to supply the managers; the popup's methods dereference them, so none
        /// of them work before it runs.
        /// </summary>
        [Inject]
        public void Construct(
            GameSettingsManager gameSettingsManager,
            PlayerStateManager playerStateManager,
            AnalyticsManager analyticsManager,
            AssetResources assetResources,
            DiContainer diContainer,
            GameScene gameScene
        )
        {
            GameSettingsManager = gameSettingsManager;
            PlayerStateManager = playerStateManager;
            AnalyticsManager = analyticsManager;
            AssetResources = assetResources;
            DiContainer = diContainer;
            GameScene = gameScene;
        }
    }
}
