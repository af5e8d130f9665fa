/*
 * Data shape for the object attached to an inbox entry, read from JSON with its ID, creation time,
 * title and type.
 */
using System;
using Newtonsoft.Json;

namespace MelleVel.Facebook.Elements
{
    [Serializable]
    public class InboxItemObject
    {
        [JsonProperty("id")]
        public string ID;
        [JsonProperty("created_time")]
        public string CreatedTime;
        [JsonProperty("title")]
        public string Title;
        [JsonProperty("type")]
        public string Type;
    }
}
