using MelleVel.Settings.Elements.Cards.Global.Collections;

namespace MelleVel.Settings
{
	public partial class GameSettings
	{
		/// <summary>
		/// The cards sold in the store; a purchase is matched to them by product id.
		/// </summary>
		public GlobalIAPCardSettingCollection IAPCardSettingCollection { get; set; }
	}
}
