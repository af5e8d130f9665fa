/*
 * Card setting for the Business card type paid in Money; both values are fixed by this class.
 */
using MelleVel.Settings.Elements.Cards.Base;

namespace MelleVel.Settings.Elements.Cards.Business
{
	public class BusinessMoneyCardSetting : BaseCardSetting
	{
		public override CardTypes		CardType			{ get { return CardTypes.Business; } }
		public override CurrencyTypes	CurrencyType		{ get { return CurrencyTypes.Money; } }
	}
}
