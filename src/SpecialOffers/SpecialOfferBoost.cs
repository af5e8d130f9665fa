/*
 * Pairs a special-offer boost type with its numeric value, as SpecialOffer.MainBoost builds it.
 */
using UnityEngine;

namespace MelleVel.SpecialOffers
{
    public class SpecialOfferBoost
    {
        public SpecialOfferBoost(SpecialOfferBoostType boostType, float boostValue)
        {
            BoostType = boostType;
            Value = boostValue;
        }

        public SpecialOfferBoostType BoostType { get; set; }
        public float Value { get; set; }
    }
}
