namespace MelleVel.IAP
{
	/// <summary>
	/// A store receipt as validated; sent whole to the server when a subscription is tracked.
	/// </summary>
	public interface IReceiptValidationResponse
	{
	}
}
