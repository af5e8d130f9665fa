/*
 * A card showing one daily goal slot in one of two layouts. The active layout has an icon, a
 * localized title with the target count, a progress bar and text, and claim and skip buttons. The
 * cooldown layout shows a countdown. Its dependencies are public fields that
 * DailyGoalPopup.Refresh fills in, so Refresh here is only valid after that. While the slot is
 * unassigned, Update redraws the countdown every frame. Once the cooldown completes, it asks the
 * parent popup to refresh, which assigns a new goal.
 */
using System;
using System.Linq;
using MelleVel.Base;
using MelleVel.DataTypes;
using MelleVel.Extensions;
using MelleVel.Sound;
using MelleVel.State;
using MelleVel.State.Elements;
using Sirenix.OdinInspector;
using TMPro;
using UniRx;
using UnityEngine;

using UnityEngine.UI;
namespace MelleVel.Scenes.Game.Popups.DailyGoal
{
    public class DailyGoalCard : MonoBehaviour
    {
        [HideInInspector] public MelleVel.Settings.GameSettingsManager GameSettingsManager;
        [HideInInspector] public MelleVel.State.PlayerStateManager PlayerStateManager;
        [HideInInspector] public MelleVel.Localization.LocalizationManager LocalizationManager;

        [HideInInspector] public GameScene GameScene;
        [HideInInspector] public GamePopupManager PopupManager;

        [Required]
        public Image Background;

        [Required]
        public Color BgColorIfCooldown;

        [Required]
        public Color BgColorIfActive;

        [Required]
        public Color BgColorIfReadyToClaim;


        [ShowInInspector]
        public DailyGoalSlotState DailyGoalSlot;

        #region  goal_active

        [Required]
        public GameObject GoalActiveRoot;
        [Required]
        public Image GoalIcon;
        [Required]
        public TextMeshProUGUI Title;
        [Required]
        public Button ClaimButton;
        [Required]
        public Button SkipButton;
        [Required]
        public Image ProgressFill;
        [Required]
        public TextMeshProUGUI TextProgress;
        [Required]
        public Image RewardIcon;

        #endregion

        #region  goal_cooldown

        [Required]
        public GameObject GoalCooldownRoot;
        [Required]
        public TextMeshProUGUI CountdownLabel;
        


        #endregion


        public void Refresh()
        {
            if (DailyGoalSlot.IsAssigned)
            {//active goal
                GoalActiveRoot.SetActive(true);
                GoalCooldownRoot.SetActive(false);

                var dailyGoalState = DailyGoalSlot.DailyGoalState;
                // Looks the setting up by the goal id stored in the slot state. The crate and icon
                // both come from that setting.
                var dailyGoalSetting = GameSettingsManager.Setting.DailyGoals.FindById(dailyGoalState.GoalId);
                var crateSetting = dailyGoalSetting.CrateSetting;

                // Matches the sprite by asset name. No match leaves the image with a null sprite.
                GoalIcon.sprite = GameScene.ResourcesSettings.DailyGoalIcons.Where(x => x.name == dailyGoalSetting.IconName).FirstOrDefault();
                // The crate skin enum name is lowercased, so crate sprite names must be the
                // lowercase enum names.
                RewardIcon.sprite = GameScene.ResourcesSettings.CrateIcons.Where(x => x.name == crateSetting.CrateSkinType.ToString().ToLower()).FirstOrDefault();

                // The localization key is built from the goal type, and the "{count}" placeholder
                // receives the target delta.
                Title.text = LocalizationManager.Resolve($"[#DailyGoal.{dailyGoalState.DailyGoalType}]")
                                                   .Replace("{count}", new Currency(dailyGoalState.TargetValueDelta).ToString(true));

                ProgressFill.fillAmount = dailyGoalState.Progress;
                // The count is clamped to the target, so overshooting shows, for example, 10 / 10
                // rather than 12 / 10.
                TextProgress.text = $"{new Currency(Math.Min(dailyGoalState.ProgressCount, dailyGoalState.TargetValueDelta)).ToString(true)} / {new Currency(dailyGoalState.TargetValueDelta).ToString(true)}";

                SkipButton.gameObject.SetActive(true);
                ClaimButton.interactable = DailyGoalSlot.IsReadyToClaim;

                Background.color = ClaimButton.interactable ? BgColorIfReadyToClaim : BgColorIfActive;
            }
            else
            {//waiting for goal cooldown
                GoalActiveRoot.SetActive(false);
                GoalCooldownRoot.SetActive(true);
                SkipButton.gameObject.SetActive(false);
                ClaimButton.interactable = false;
                // Remaining time is cooldown minus elapsed, rounded to whole seconds.
                CountdownLabel.text = TimeSpan.FromSeconds(Mathf.RoundToInt(DailyGoalSlot.Cooldown - DailyGoalSlot.TimePassed)).ToReadableString();


                Background.color = BgColorIfCooldown;
            }
        }

        public void Claim_Clicked()
        {
            if (DailyGoalSlot.IsReadyToClaim)
            {
                // The popup is hidden first, then the slot is claimed, and the returned crate is
                // opened in the crate popup.
                GetComponentInParent<DailyGoalPopup>().ManualHide();

                var crateSetting = DailyGoalSlot.Claim();

                PopupManager.CrateOpenPopup.OpenCrate(crateSetting);
            }
        }

        public void Skip_Clicked()
        {
            DailyGoalSlot.Skip();
        }


        void Update()
        {
            // The null check covers frames before the popup has assigned a slot.
            if (DailyGoalSlot != null && !DailyGoalSlot.IsAssigned)
            {
                if (DailyGoalSlot.TimePassedPercent < 1)
                {
                    this.Refresh();
                }
                else
                {
                    // A parent refresh assigns a random goal to expired slots and re-renders every
                    // card, which switches this card to the active layout.
                    GetComponentInParent<DailyGoalPopup>().Refresh();
                }
            }
        }
    }
}
