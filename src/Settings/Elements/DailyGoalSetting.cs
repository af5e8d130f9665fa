/*
 * Describes one daily goal as read from game settings JSON: its type, a range from which a random
 * target is drawn, an icon, and the id of a crate reward. randomValue draws a new rounded target
 * on every read. CrateSetting resolves CrateId against the crate list held by
 * GameSettingsManager.Instance, logging a warning and returning null when the lookup can't run or
 * finds nothing. DailyGoalSettingCollection finds a setting by its Id.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

using MelleVel.DailyGoal;
using MelleVel.Settings.Elements.Crates;
using MelleVel.Settings.Elements.Serialization;
using MelleVel.Utils.Attributes;
using MelleVel.Collections;

namespace MelleVel.Settings.Elements
{
    /// <summary>
    /// Daily Goal settings for an individual daily goal
    /// </summary>
    [JsonConverter(typeof(DailyGoalSettingConverter))]
    public class DailyGoalSetting
    {
        [JsonProperty("id")]
        public String Id { get; set; }

        [JsonProperty("dailyGoalType")]
        public DailyGoalType DailyGoalType { get; set; }

        [JsonProperty("minValue")]
        public int minValue { get; set; }

        [JsonProperty("maxValue")]
        public int maxValue { get; set; }

        [JsonProperty("roundToNearest")]
        public int roundToNearest { get; set; }

        [JsonProperty("iconName")]
        public string IconName { get; set; }

        [JsonProperty("crateId")]
        public string CrateId { get; set; }

        [JsonProperty("minProfitMult")]
        public double MinProfitMultiplier { get; set; }

        /// <summary>
        /// Not serialized, and each get draws again, so a caller that needs a stable target must
        /// keep the result, as DailyGoalState.CreateDefault does.
        /// </summary>
        [JsonIgnore]
        public int randomValue
        {
            get
            {
                // Unity's integer Range excludes its upper bound, so adding 1 makes maxValue
                // itself a possible draw.
                int randomValue = UnityEngine.Random.Range(minValue, maxValue + 1);
                // Rounds the draw to the nearest multiple of roundToNearest. For example, a draw
                // of 23 with a step of 5 gives RoundToInt(4.6) = 5, then 5 * 5 = 25. The rounded
                // value can land outside minValue..maxValue: a range of 11 to 12 with a step of 5
                // yields 10.
                return Mathf.RoundToInt((float)randomValue / roundToNearest) * roundToNearest;
            }
        }

        [JsonIgnore]
        public CrateSetting CrateSetting
        {
            get
            {
                // Checks every link in the chain before FindById, so reading this before settings
                // are loaded gives a warning and null instead of a null dereference.
                if (GameSettingsManager.Instance == null || GameSettingsManager.Instance.Setting == null || GameSettingsManager.Instance.Setting.Crates == null)
                {
                    Debug.LogWarning("Failed to load crate settings from GameSettingsManager.  DailygGoalSetting " + Id);
                    return null;
                }

                if (string.IsNullOrEmpty(CrateId))
                {
                    Debug.LogWarning("Attempt to return CrateSetting for invalid CrateId in DailyGoalSetting " + Id);
                    return null;
                }

                CrateSetting setting = GameSettingsManager.Instance.Setting.Crates.FindById(CrateId);
                if (setting == null)
                {
                    Debug.LogWarning("Failed to find crate by id: " + CrateId);

                }
                // A crate that isn't found is only logged, and the null from FindById is still
                // returned.
                return setting;
            }
        }


    }


    /// <summary>
    /// Daily Goal Collection element
    /// </summary>
    [ListDefination("DailyGoalSettingCollection", typeof(DailyGoalSetting))]
    public class DailyGoalSettingCollection : BaseListCollection<DailyGoalSetting>
    {

        #region Find

        public DailyGoalSetting FindById(String id)
        {
            // Ids are compared with string ==, which is ordinal and case-sensitive.
            return Find((DailyGoalSetting s) => s.Id == id);
        }

        #endregion
    }


}
