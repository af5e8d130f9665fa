using System.Collections.Generic;
using MelleVel.SpecialOffers;

namespace MelleVel.Settings
{
	public partial class GameSettings
	{
		/// <summary>
		/// In order of preference: the first one the player qualifies for is active.
		/// </summary>
		public List<SpecialOffer> SpecialOffers { get; set; } = new List<SpecialOffer>();
	}
}
