/*
 * JSON wrapper holding the array of inbox entries under "data".
 */
using System;
using Newtonsoft.Json;

namespace MelleVel.Facebook.Elements
{
    [Serializable]
    public class InboxItemCollection
    {
        [JsonProperty("data")]
        public InboxItem[] Data;
    }
}
