/*
 * Card setting for the Plot card type paid in Seeds; both values are fixed here.
 */
using MelleVel.Settings.Elements.Cards.Base;

namespace MelleVel.Settings.Elements.Cards.Plot
{
	public class PlotSeedCardSetting : BaseCardSetting
	{
		public override CardTypes		CardType			{ get { return CardTypes.Plot; } }
		public override CurrencyTypes	CurrencyType		{ get { return CurrencyTypes.Seeds; } }
	}
}
