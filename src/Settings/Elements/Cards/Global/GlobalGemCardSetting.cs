/*
 * Card setting for the Global card type paid in Gems; both values are fixed here.
 */
using MelleVel.Settings.Elements.Cards.Base;

namespace MelleVel.Settings.Elements.Cards.Global
{
	public class GlobalGemCardSetting : BaseCardSetting
	{
		public override CardTypes		CardType			{ get { return CardTypes.Global; } }
		public override CurrencyTypes	CurrencyType		{ get { return CurrencyTypes.Gems; } }
	}
}
