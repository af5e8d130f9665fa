/*
 * Data shape for one inbox entry read from JSON, with its sender held as a friend record and its
 * attached object as a nested entry.
 */
using System;
using Newtonsoft.Json;

namespace MelleVel.Facebook.Elements
{
    [Serializable]
    public class InboxItem
    {
        [JsonProperty("action_type")]
        public string ActionType;
        [JsonProperty("id")]
        public string ID;
        [JsonProperty("data")]
        public string Data;
        [JsonProperty("from")]
        public State.Friend From;
        [JsonProperty("object")]
        public InboxItemObject Object;
        [JsonProperty("created_time")]
        public string CreatedTime;
    }
}
