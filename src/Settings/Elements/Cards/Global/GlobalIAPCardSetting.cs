using MelleVel.Settings.Elements.Cards.Base;
using Newtonsoft.Json;

namespace MelleVel.Settings.Elements.Cards.Global
{
	/// <summary>
	/// A card sold in the store; a purchase of ActiveID is linked to it at IAPPrice (USD).
	/// </summary>
	public class GlobalIAPCardSetting : BaseCardSetting
	{
		[JsonIgnore] public override CardTypes		CardType			{ get { return CardTypes.Global; } }
		[JsonIgnore] public override CurrencyTypes	CurrencyType		{ get { return CurrencyTypes.IAP; } }

		[JsonProperty("googleID")]		public string			GoogleID	{ get; set; }
		[JsonProperty("price")]			public double			IAPPrice	{ get; set; }

		/// <summary>
		/// Always the Google ID, as SpecialOffer.ActiveID.
		/// </summary>
		[JsonIgnore] public string ActiveID								{ get { return GoogleID; } }
	}
}
