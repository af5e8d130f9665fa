/*
 * Card setting for the Plot card type paid in Money; both values are fixed here.
 */
using MelleVel.Settings.Elements.Cards.Base;

namespace MelleVel.Settings.Elements.Cards.Plot
{
	public class PlotMoneyCardSetting : BaseCardSetting
	{
		public override CardTypes		CardType			{ get { return CardTypes.Plot; } }
		public override CurrencyTypes	CurrencyType		{ get { return CurrencyTypes.Money; } }
	}
}
