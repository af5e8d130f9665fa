using Newtonsoft.Json;

namespace MelleVel.Server.Endpoints.Base
{
	public abstract class BaseEndpointResponse<TReq, TResp>
	{
		/// <summary>
		/// The reply's text as the server sent it.
		/// </summary>
		[JsonIgnore]
		public string ResponseContent { get; set; }

		public abstract void Process(TReq Request);
	}
}
