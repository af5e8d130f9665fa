/*
 * Response base for client requests, adding nothing to BaseEndpointResponse.
 */
namespace MelleVel.Server.Endpoints.Base.Client
{
	public abstract class BaseClientEndpointResponse<TReq, TResp> : BaseEndpointResponse<TReq, TResp>
	{
	}
}
