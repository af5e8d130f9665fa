namespace MelleVel.IAP
{
	/// <summary>
	/// Something sold in the store, at a USD price from settings.
	/// </summary>
	public interface IAPProduct
	{
		double DefaultPrice { get; }
	}
}
