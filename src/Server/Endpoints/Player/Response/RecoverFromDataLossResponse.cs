/*
 * Response to RecoverFromDataLoss carrying the adminGift JSON value. Process does nothing, and
 * BackupUserDataLoader treats a missing or empty gift as a failed recovery.
 */
using MelleVel.State;

using MelleVel.Server.Endpoints.Base.Client;
using Newtonsoft.Json;
using MelleVel.SpecialOffers;

namespace MelleVel.Server.Endpoints.Player.Response
{
    public class RecoverFromDataLossResponse : BaseClientEndpointResponse<RecoverFromDataLoss, RecoverFromDataLossResponse>
    {
        [JsonProperty("adminGift")] public AdminGift GiftFromAdmin;

        public override void Process(RecoverFromDataLoss Request)
        {

        }
    }
}
