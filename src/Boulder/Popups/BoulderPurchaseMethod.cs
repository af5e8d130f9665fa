/*
 * Enumerates how a boulder purchase is paid, with None as the zero default.
 */
namespace MelleVel.Boulder.Popups
{
    public enum BoulderPurchaseMethod
    {
        None = 0,
        IAP = 1,
        Cash = 2,
        Gems = 3,
        Coins = 4,
    }
}
