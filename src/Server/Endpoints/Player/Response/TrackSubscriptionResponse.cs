/*
 * Response type paired with the TrackSubscription request through the wildcard endpoint base; its
 * Process override takes the request and changes no state.
 */
using MelleVel.Extensions;
using MelleVel.Server.Endpoints.Base.Wildcard;
using Newtonsoft.Json.Linq;
using Zenject;

namespace MelleVel.Server.Endpoints.Player.Response
{
    public class TrackSubscriptionResponse : BaseWildcardEndpointResponse<TrackSubscription, TrackSubscriptionResponse>
    {
        public TrackSubscriptionResponse()
        {

        }

        public override void Process(TrackSubscription Request)
        {

        }
    }
}
