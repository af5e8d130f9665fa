using MelleVel.SpecialOffers;
using Newtonsoft.Json;

namespace MelleVel.State
{
	public partial class PlayerStateMeta
	{
		/// <summary>
		/// Admin gift waiting to be shown in its location; AdminGiftController clears it once shown.
		/// </summary>
		[JsonProperty("cacheGift")]
		public AdminGift CacheGift { get; set; }
	}
}
