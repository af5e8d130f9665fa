using MelleVel.Extensions;
using MelleVel.Server.Endpoints.Base.Wildcard;
using MelleVel.Server.Endpoints.Player.Response;
using Newtonsoft.Json.Linq;
using MelleVel.IAP;
using Zenject;

namespace MelleVel.Server.Endpoints.Player
{
    public class TrackSubscription : BaseWildcardEndpointRequest<TrackSubscription, TrackSubscriptionResponse>
    {

        public TrackSubscription() : base()
        {
        }

        #region CreateEndpoint

        public override string Endpoint
        {
            get {
                return "players/subscription/track";
            }
        }

        public TrackSubscription SetReceipt(IReceiptValidationResponse Receipt)
        {
            Data["receipt"] = Receipt;
            return this;
        }

        public override void OnCreated()
        {
            base.OnCreated();

            Data.Add("playerID", PlayerStateManager.GetPlayerID());
            Data.Add("idfa", MelleVel.Persisting.AnalyticsManager.DeviceID);
            
            string platform = null;
#if UNITY_ANDROID
            platform = "android";
#elif UNITY_IOS
            platform = "ios";
#endif
            Data.Add("platform", platform);
        }

        #endregion
    }
}
