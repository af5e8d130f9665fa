/*
 * Response base for wildcard requests, adding nothing to BaseEndpointResponse.
 */
namespace MelleVel.Server.Endpoints.Base.Wildcard
{
	public abstract class BaseWildcardEndpointResponse<TReq, TResp> : BaseEndpointResponse<TReq, TResp>
	{
	}
}
