namespace MelleVel.Server.Endpoints.Base
{
	/// <summary>
	/// What a request's Call() routine yields: Response or Error is set once it is completed.
	/// </summary>
	public class EndpointCall<TResp>
	{
		public bool IsCompleted;
		public TResp Response;
		public ServerError Error;
	}
}
