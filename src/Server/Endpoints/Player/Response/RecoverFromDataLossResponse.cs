using MelleVel.Scenes.Game.Logics.Tasks.Data;
using MelleVel.State;

using MelleVel.Server.Endpoints.Base.Client;
using MelleVel.Server.Endpoints.Player.Serialized;
using Newtonsoft.Json;
using MelleVel.SpecialOffers;

namespace MelleVel.Server.Endpoints.Player.Response
{
    /// <summary>
    /// Reply to RecoverFromDataLoss; GiftFromAdmin maps "adminGift" and stays null when the field
    /// is absent.
    /// </summary>
    public class RecoverFromDataLossResponse : BaseClientEndpointResponse<RecoverFromDataLoss, RecoverFromDataLossResponse>
    {
        [JsonProperty("adminGift")] public AdminGiftSetting GiftFromAdmin;

        public override void Process(RecoverFromDataLoss Request)
        {

        }
    }
}
