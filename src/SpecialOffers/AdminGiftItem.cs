/*
 * One gift entry whose amount arrives in JSON as a string. IsValid parses that string according to
 * Type, storing either a Currency or an int together with a display string. The Parsed properties
 * stay at their defaults until IsValid has run.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using MelleVel.DataTypes;
using MelleVel.Settings;
using MelleVel.State;
using MelleVel.Utils;
using MelleVel.Scenes.Game.Popups.Gift;
namespace MelleVel.SpecialOffers
{
    public class AdminGiftItem
    {

        /// currency,jar,gem
        [JsonProperty("type")]
        public GiftType Type { get; set; }

        [JsonProperty("count")]
        public string Count { get; set; }

        [JsonIgnore]
        public Currency ParsedCurrency { get; set; }

        [JsonIgnore]
        public int ParsedInt { get; set; }

        [JsonIgnore]
        public string ParsedString { get; set; }

        /// <summary>
        /// Returns true only for a type listed in the switch whose Count parses. Any exception from
        /// the Currency cast or from Convert.ToInt32 is caught and yields false, and so does any
        /// unlisted type.
        /// </summary>
        public bool IsValid()
        {
            bool isValid = false;
            try
            {
                switch (Type)
                {
                    case GiftType.Coin:
                    case GiftType.Seed:
                        ParsedCurrency = (Currency)Count;
                        ParsedString = ParsedCurrency.ToString(true);
                        isValid = true;
                        break;
                    case GiftType.Gem:
                    case GiftType.Jar:
                    case GiftType.Season:
                    case GiftType.Level:
                    case GiftType.GemProfitMultiplier:
                    case GiftType.TimeSpent:
                        // "12" gives 12, but "1.5" or a number beyond int range throws and makes
                        // the item invalid. A null Count converts to 0 and counts as valid.
                        ParsedInt = Convert.ToInt32(Count);
                        ParsedString = ParsedInt.ToString();
                        isValid = true;
                        break;
                    
                }
            } catch (Exception)
            {

            }
            return isValid;
        }

    }
}
