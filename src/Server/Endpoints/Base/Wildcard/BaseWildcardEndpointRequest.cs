/*
 * Wildcard requests use the subclass's Endpoint as their path. Their response type must be a
 * wildcard response with a parameterless constructor.
 */
namespace MelleVel.Server.Endpoints.Base.Wildcard
{
	public abstract class BaseWildcardEndpointRequest<TReq, TResp> : BaseEndpointRequest<TReq, TResp>
		where TReq : BaseWildcardEndpointRequest<TReq, TResp>
		where TResp : BaseWildcardEndpointResponse<TReq, TResp>, new()
	{
		public abstract string Endpoint { get; }

		protected override string RequestPath
		{
			get
			{
				return Endpoint;
			}
		}
	}
}
