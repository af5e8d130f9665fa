namespace MelleVel.Settings.Elements.Cards.Base
{
	/// <summary>
	/// Where a card's upgrade applies: the whole location, one business or one plot.
	/// </summary>
	public enum CardTypes
	{
		Global,
		Business,
		Plot
	}
}
