/*
 * Response to DataSave, mapping the filePath JSON key. Process does nothing, and the loader reads
 * only ResponseContent for its analytics log.
 */
using MelleVel.Server.Endpoints.Base.Client;
using MelleVel.Server.Endpoints.Player;
using MelleVel.State;

using Newtonsoft.Json;

namespace MelleVel.Server.Endpoints.Player.Response
{
    public class DataSaveResponse : BaseClientEndpointResponse<DataSave, DataSaveResponse>
    {
        [JsonProperty("filePath")]
        public string FilePath { get; set; }

        public override void Process(DataSave Request)
        {

        }
    }
}
