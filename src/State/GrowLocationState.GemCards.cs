using System.Collections.Generic;
using MelleVel.Settings.Elements.Cards.Global;

namespace MelleVel.State
{
	public partial class GrowLocationState
	{
		/// <summary>
		/// Titles of the gem cards bought in this location, one entry per purchase.
		/// </summary>
		public List<string> GemCards { get; set; } = new List<string>();

		public void AddGemCard(GlobalGemCardSetting CardSetting)
		{
			GemCards.Add(CardSetting.Title);
		}
	}
}
