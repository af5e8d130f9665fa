/*
 * Shows or hides the newsletter entry in the general menu, and opens the signup page when it is
 * pressed. Refresh runs on each enable and hides the button unless three things hold: a newsletter
 * URL is configured, the main-menu flag is on, and the reward has not been granted. Otherwise it
 * writes the reward amount into the caption. A click closes the menu, asks Firebase for the
 * player's newsletter URL and opens the configured page with that URL encoded into it.
 */
using System;
using MelleVel.Crypto;
using MelleVel.DataTypes;
using MelleVel.Extensions;
using MelleVel.Localization;
using MelleVel.Persisting;
using MelleVel.Settings;
using MelleVel.State;
using TMPro;
using UnityEngine;
using Zenject;

namespace MelleVel.Scenes.Game.Popups.Newsletter
{
    public class NewsletterMenuButtonController : MonoBehaviour
    {
        public GameObject ContainerNewsletterButton;
        public TextMeshProUGUI TextCaption;

        protected GameSettingsManager GameSettingsManager;
        protected PlayerStateManager PlayerStateManager;
        protected FirebaseManager FirebaseManager;
        protected GameScene GameScene;

        public void OnEnable()
        {
            Refresh();
        }

        public void Refresh()
        {
            var isNewsletterUrlEmpty = GameSettingsManager.Setting.Defaults.NewsletterUrl.IsNullOrEmpty();
            if (isNewsletterUrlEmpty)
            {
                ContainerNewsletterButton.SetActiveOptimized(false);
                return;
            }

            if (!GameSettingsManager.Setting.Defaults.NewsletterEnableMain || 
                PlayerStateManager.State.NewsletterRewardAwarded)
            {
                ContainerNewsletterButton.SetActiveOptimized(false);
                return;
            }

            RefreshRewardCaption();

            ContainerNewsletterButton.SetActiveOptimized(true);
        }

        private void RefreshRewardCaption()
        {
            Currency rewardValue;

            var RewardType = GameSettingsManager.Setting.Defaults.NewsletterSubscriptionReward;
            var RewardValue = GameSettingsManager.Setting.Defaults.NewsletterSubscriptionRewardValue;

            if (RewardType == MelleVel.Settings.Elements.RewardType.Business ||
                RewardType == MelleVel.Settings.Elements.RewardType.ItemDecoration)
            {
                // Business and decoration rewards hold a key, not a number, so the caption shows a
                // count of 1.
                rewardValue = 1L;
            }
            else
            {
                // The invariant culture keeps the dot as the decimal separator on any device, so
                // "2.5" parses as 2.5; a non-numeric value throws FormatException.
                rewardValue = Double.Parse(RewardValue, System.Globalization.CultureInfo.InvariantCulture);
            }

            TextCaption.SetLocalText(rewardValue.ToString(true));
        }

        public void OnButtonClicked()
        {
            GameScene.ToggleGeneralMenu();
            // The URL arrives through a callback; a null or empty value opens nothing.
            FirebaseManager.GetNewsletterURL(URL =>
            {
                if (string.IsNullOrEmpty(URL))
                {
                    return;
                }
                
                var URLHash = Base64.ConvertToBase64(URL);
                // The Base64 text replaces every "{token}" in the configured URL; a URL without
                // that placeholder is opened unchanged.
                var FinalURL = GameSettingsManager.Setting.Defaults.NewsletterUrl.Replace("{token}", URLHash);
                
                GameSettingsManager.OpenURL(FinalURL);
            });
        }

        [Inject]
        public void Construct(
            GameSettingsManager GameSettingsManager,
            PlayerStateManager PlayerStateManager,
            FirebaseManager FirebaseManager,
            GameScene GameScene
        )
        {
            this.GameSettingsManager = GameSettingsManager;
            this.PlayerStateManager = PlayerStateManager;
            this.FirebaseManager = FirebaseManager;
            this.GameScene = GameScene;
        }
    }
}
