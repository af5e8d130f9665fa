/*
 * Defines a purchasable special offer loaded from JSON and keeps its per-player state in
 * PlayerPrefs, under keys built from "off_" plus Key. The config fields set the boost, the coin
 * and cash reward rules, optional time-skip, gem and jar amounts, and the store product ids.
 * Computed getters turn zero or unparsable values into null and build the Currency, boost and
 * product objects lazily. CalculateCoinDrop and CalculateCashDrop derive a reward from the
 * player's current state, never let it fall below the configured minimum or the last saved value,
 * and save the result. Title and description come from LocalizationManager, keyed by boost type,
 * with the store's localized strings as fallback.
 */
using System;

using UnityEngine;
using UnityEngine.Purchasing;

using Newtonsoft.Json;

using UniRx;

using MelleVel.DataTypes;
using MelleVel.Localization;
using MelleVel.State;
using MelleVel.State.Elements;
using MelleVel.Utils;
namespace MelleVel.SpecialOffers
{
    public class SpecialOffer
    {


        #region Serializable Members


        [JsonProperty("key")]
        public String Key { get; set; }

        [JsonProperty("boostType")]
        public SpecialOfferBoostType SpecialOfferType { get; set; }

        [JsonProperty("boostValue")]
        public float SpecialOfferValue { get; set; }

        [JsonIgnore]
        protected SpecialOfferBoost mMainBoost = null;

        [JsonIgnore]
        public SpecialOfferBoost MainBoost
        {
            get
            {
                // Built on first read from the type and value at that moment. Later changes to
                // SpecialOfferType or SpecialOfferValue do not reach the cached boost.
                if (mMainBoost == null)
                    mMainBoost = new SpecialOfferBoost(SpecialOfferType, SpecialOfferValue);
                return mMainBoost;
            }
        }

        [JsonProperty("mainItemIcon")]
        public String MainItemIcon { get; set; }

        /// <summary>
        /// Raw coin minimum kept as a string; MinimumCoins parses it into a Currency.
        /// </summary>
        [JsonProperty("coinsMin")]
        public String mMinimumCoins { get; set; }


        [JsonIgnore]
        protected Currency _MinimumCoins = null;

        [JsonIgnore]
        public Currency MinimumCoins
        {
            get
            {
                // A failed cast leaves the cache null, so the parse is retried on each read and
                // the getter keeps returning null.
                if (_MinimumCoins == null)
                {
                    try
                    {
                        _MinimumCoins = (Currency)mMinimumCoins;
                    }
                    catch
                    {

                    }
                }
                return _MinimumCoins;
            }
        }

        [JsonProperty("coinSeconds")]
        public int CoinsSecondOfIncome { get; set; }

        [JsonProperty("cashPct")]
        public float CashPctOfStockpile { get; set; }

        [JsonProperty("cashMin")]
        public String mMinimumCash { get; set; }


        [JsonIgnore]
        protected Currency _MinimumCash = null;

        [JsonIgnore]
        public Currency MinimumCash
        {
            get
            {
                // Same lazy parse-and-cache rule as MinimumCoins, applied to mMinimumCash.
                if (_MinimumCash == null)
                {
                    try
                    {
                        _MinimumCash = (Currency)mMinimumCash;
                    }
                    catch
                    {

                    }
                }
                return _MinimumCash;
            }
        }

        [JsonProperty("timeSkip")]
        public Nullable<long> mTimeSkip { get; set; }

        [JsonIgnore]
        public Nullable<long> TimeSkip
        {
            get
            {
                if (mTimeSkip == null)
                    return null;

                // A zero from JSON is treated like a missing value, so callers need only a null
                // check.
                if (mTimeSkip == 0)
                    return null;

                return mTimeSkip;
            }
        }

        [JsonProperty("gems")]
        public Nullable<int> mGems { get; set; }

        [JsonIgnore]
        public Nullable<int> Gems
        {
            get
            {
                if (mGems == null)
                    return null;

                // Zero gems reads as null, the same as no value.
                if (mGems == 0)
                    return null;

                return mGems;
            }
        }

        [JsonProperty("jars")]
        public Nullable<int> mJars { get; set; }

        [JsonIgnore]
        public Nullable<int> Jars
        {
            get
            {
                if (mJars == null)
                    return null;

                // Zero jars reads as null, the same as no value.
                if (mJars == 0)
                    return null;

                return mJars;
            }
        }

        [JsonProperty("display")]
        public String Display { get; set; }

        [JsonProperty("showAfterPlot")]
        public int ShowAfterPlot { get; set; }

        [JsonProperty("offerLifeTime")]
        public long OfferLifeTime { get; set; }

        [JsonProperty("cycleResetTime")]
        public long CycleResetTime { get; set; }


        [JsonProperty("googleID")]
        public string GoogleID { get; set; }

        [JsonProperty("appleID")]
        public string AppleID { get; set; }



        [JsonIgnore]
        public string ActiveID
        {
            // Returns GoogleID, which ProductDefinition and IsValidIAP use as the store product
            // id.
            get { return GoogleID; }
        }

        [JsonProperty("defaultPrice")]
        public float DefaultPrice { get; set; }

        #endregion

        #region Special Offer State

        public String OfferPrefKey
        {
            get
            {
                // Key "abc" gives "off_abc". The suffixes _cycle, _left, _coinDrop and _cashDrop
                // are appended to this, so offers that share a Key share all saved state.
                return String.Format("off_{0}", Key);
            }
        }

        public Nullable<float> CycleResetTimeLeft
        {
            get
            {
                // -1 marks "nothing stored". Any stored value at or below zero reads back as null,
                // and setting null writes -1.
                float value = PlayerPrefs.GetFloat(OfferPrefKey + "_cycle", -1);
                if (value <= 0)
                    return null;
                return value;
            }
            set
            {
                if (value == null)
                    PlayerPrefs.SetFloat(OfferPrefKey + "_cycle", -1f);
                else
                    PlayerPrefs.SetFloat(OfferPrefKey + "_cycle", value.Value);
            }
        }

        protected ReactiveFloat mOfferTimeLeft;

        public ReactiveFloat OfferTimeLeft
        {
            get
            {
                // Seeded once, on first access, with the saved time left.
                if (mOfferTimeLeft == null)
                    mOfferTimeLeft = new ReactiveFloat(OfferTimeLeftInternal);
                return mOfferTimeLeft;
            }
        }

        public float OfferTimeLeftInternal
        {
            get
            {
                // Falls back to the full OfferLifeTime, converted to float, until a value has been
                // saved.
                return PlayerPrefs.GetFloat(OfferPrefKey + "_left", OfferLifeTime);
            }
            set
            {
                PlayerPrefs.SetFloat(OfferPrefKey + "_left", value);
            }
        }

        public Currency mCalculatedCoinDrop
        {
            get
            {
                string strValue = PlayerPrefs.GetString(OfferPrefKey + "_coinDrop", String.Empty);
                // An empty or missing string means no drop has been saved yet.
                if (String.IsNullOrEmpty(strValue))
                    return null;
                return Currency.Parse(strValue);
            }
            set
            {
                // Written with ToString and read back with Currency.Parse, so the two must
                // round-trip.
                PlayerPrefs.SetString(OfferPrefKey + "_coinDrop", value.ToString());
            }
        }

        /// <summary>
        /// Returns null when the offer gives no coins, meaning CoinsSecondOfIncome is not positive
        /// or the minimum didn't parse. Otherwise the result is the largest of three values: the
        /// minimum (times TotalCashBonusActual when that bonus is positive), the income predicted
        /// over CoinsSecondOfIncome seconds, and the previously saved drop. For example, a minimum
        /// of 100 with a bonus of 2 gives 200; a prediction of 150 doesn't beat it, and a saved 180
        /// doesn't either, so 200 is returned and saved. Because the result is saved, the amount
        /// offered never shrinks from one call to the next.
        /// </summary>
        public Currency CalculateCoinDrop(PlayerStateManager PlayerStateManager)
        {
            if (CoinsSecondOfIncome <= 0 || MinimumCoins == null)
                return null;

            Currency calcDrop = MinimumCoins;

            if (PlayerStateManager.State.TotalCashBonusActual > 0)
                calcDrop *= PlayerStateManager.State.TotalCashBonusActual;

            Currency predict = PlayerStateManager.PredictIncomeBySeconds(CoinsSecondOfIncome);



            if (predict > calcDrop)
                calcDrop = predict;

            if (mCalculatedCoinDrop != null && mCalculatedCoinDrop > calcDrop)
                calcDrop = mCalculatedCoinDrop;

            mCalculatedCoinDrop = calcDrop;

            return calcDrop;
        }

        public Currency mCalculatedCashDrop
        {
            get
            {
                string strValue = PlayerPrefs.GetString(OfferPrefKey + "_cashDrop", String.Empty);
                if (String.IsNullOrEmpty(strValue))
                    return null;
                return Currency.Parse(strValue);
            }
            set
            {
                PlayerPrefs.SetString(OfferPrefKey + "_cashDrop", value.ToString());
            }
        }

        /// <summary>
        /// Follows the same pattern as CalculateCoinDrop. It returns null when CashPctOfStockpile
        /// is not positive or MinimumCash is missing. Otherwise it returns the largest of the
        /// minimum, the stockpile times CashPctOfStockpile, and the saved drop, then stores that
        /// value. For example, a minimum of 50, a stockpile of 1000 and 0.1 give 100, unless a
        /// larger value was saved earlier.
        /// </summary>
        public Currency CalculateCashDrop(PlayerStateManager PlayerStateManager)
        {
            if (CashPctOfStockpile <= 0 || MinimumCash == null)
                return null;

            Currency calcDrop = MinimumCash;


            Currency calculatedFromPercent = PlayerStateManager.State.CashStockpileFromBonus * new Currency(CashPctOfStockpile);

            if (calculatedFromPercent > calcDrop)
                calcDrop = calculatedFromPercent;

            if (mCalculatedCashDrop != null && mCalculatedCashDrop > calcDrop)
                calcDrop = mCalculatedCashDrop;


            mCalculatedCashDrop = calcDrop;
            return mCalculatedCashDrop;
        }

        #endregion

        #region IAP

        [JsonIgnore]
        protected ProductDefinition mProductDefinition = null;

        [JsonIgnore]
        public ProductDefinition ProductDefinition
        {
            get
            {
                // Created once as a consumable from ActiveID. If GoogleID changes afterwards, the
                // cached definition keeps the old id.
                if (mProductDefinition == null)
                {
                    mProductDefinition = new ProductDefinition(ActiveID, ProductType.Consumable);
                }

                return mProductDefinition;
            }
        }

        [JsonIgnore]
        public string LocalizedTitle { get; set; }

        [JsonIgnore]
        public string LocalizedDescription { get; set; }

        [JsonIgnore]
        public string LocalizedPriceString { get; set; }

        [JsonIgnore]
        public decimal LocalizedPrice { get; set; }

        /// <summary>
        /// Valid only when the store id used here, GoogleID, is not empty.
        /// </summary>
        public bool IsValidIAP()
        {
            var ActiveStoreID = ActiveID;
            if (String.IsNullOrEmpty(ActiveStoreID))
                return false;

            return true;
        }

        #endregion

        #region Update Target

        [JsonIgnore]
        public string Title
        {
            get
            {
                // With no LocalizationManager this falls back to the store-supplied title.
                // Otherwise a key such as "[#SpecialOffer.Title.<type>]" is resolved, using the
                // enum name of SpecialOfferType.
                if (LocalizationManager.Instance == null)
                    return LocalizedTitle;

                return LocalizationManager.Instance.Resolve(String.Format("[#SpecialOffer.Title.{0}]", SpecialOfferType));
            }
        }

        [JsonIgnore]
        public string MainItemText
        {
            get
            {
                // Same fallback and key scheme as Title, using the Description prefix and the
                // store-supplied description.
                if (LocalizationManager.Instance == null)
                    return LocalizedDescription;

                return LocalizationManager.Instance.Resolve(String.Format("[#SpecialOffer.Description.{0}]", SpecialOfferType));
            }
        }

        #endregion
    }
}
