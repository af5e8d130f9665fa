/*
 * Deserialized from JSON: a titled message with a list of gift items and a location id.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace MelleVel.SpecialOffers
{
    public class AdminGift
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("gifts")]
        public AdminGiftItem[] Gifts { get; set; }

        [JsonProperty("locationID")]
        public string LocationID { get; set; }

    }
}
