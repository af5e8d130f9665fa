namespace MelleVel.Settings.Elements.Cards.Base
{
	/// <summary>
	/// What a card is bought with; IAP means a store purchase.
	/// </summary>
	public enum CurrencyTypes
	{
		Money,
		Seeds,
		Gems,
		IAP
	}
}
