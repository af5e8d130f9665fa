/*
 * Boost kinds with explicit integer values, so each member's number stays fixed.
 */
using UnityEngine;
using UniRx;

namespace MelleVel.SpecialOffers
{
    public enum SpecialOfferBoostType : int
    {
        DJProfit = 0,
        LEDProfit = 1,
        TimeSkip = 2,
        GiveJar = 3
    }
}
