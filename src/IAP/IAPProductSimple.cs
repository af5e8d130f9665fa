using UnityEngine.Purchasing;

namespace MelleVel.IAP
{
	/// <summary>
	/// A store product that is told how its purchase ended.
	/// </summary>
	public interface IAPProductSimple : IAPProduct
	{
		void OnPurchasedComplete();
		void OnPurchasedFailed(PurchaseFailureReason FailureReason);
	}
}
