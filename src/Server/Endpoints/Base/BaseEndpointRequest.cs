using System;
using System.Collections.Generic;
using MelleVel.State;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zenject;

namespace MelleVel.Server.Endpoints.Base
{
	/// <summary>
	/// A request to the server: its Data is posted as JSON to its path, and the reply is parsed
	/// into TResp, or into a ServerError when the server was not reached or answered an error.
	/// </summary>
	public abstract class BaseEndpointRequest<TReq, TResp>
		where TReq : BaseEndpointRequest<TReq, TResp>
		where TResp : BaseEndpointResponse<TReq, TResp>, new()
	{
		protected Dictionary<string, object> Data = new Dictionary<string, object>();

		[Inject]
		protected PlayerStateManager PlayerStateManager;
		[Inject]
		protected ServerManager ServerManager;

		/// <summary>
		/// The path under the server URL.
		/// </summary>
		protected abstract string RequestPath { get; }

		public virtual void OnCreated()
		{
		}

		/// <summary>
		/// Runs right before the data is sent.
		/// </summary>
		protected virtual void Prepare()
		{
		}

		/// <summary>
		/// Sends the request; one of the callbacks runs later on the main thread.
		/// </summary>
		public void Call(Action<TReq, TResp> Success, Action<ServerError> Fail)
		{
			Prepare();
			ServerManager.Post(RequestPath, JsonConvert.SerializeObject(Data), (StatusCode, Text) =>
			{
				ServerError Error = ReadError(StatusCode, Text);
				if (Error != null)
				{
					Fail?.Invoke(Error);
					return;
				}

				TResp Response = JsonConvert.DeserializeObject<TResp>(Text);
				Response.ResponseContent = Text;
				Response.Process((TReq)this);
				Success?.Invoke((TReq)this, Response);
			});
		}

		/// <summary>
		/// Sends the request and yields its state each step, until and including the step where it
		/// is completed.
		/// </summary>
		public IEnumerator<EndpointCall<TResp>> Call()
		{
			EndpointCall<TResp> State = new EndpointCall<TResp>();
			Call(
				(Request, Response) => { State.Response = Response; State.IsCompleted = true; },
				Error => { State.Error = Error; State.IsCompleted = true; });

			while (!State.IsCompleted)
			{
				yield return State;
			}

			yield return State;
		}

		/// <summary>
		/// Status 0 is an unreached server; an error status, a reply that is not a JSON object or
		/// one with a non-zero "errorCode" is an error with the server's fields.
		/// </summary>
		private static ServerError ReadError(int StatusCode, string Text)
		{
			JObject Body = null;
			try
			{
				Body = StatusCode == 0 ? null : JObject.Parse(Text);
			}
			catch (JsonException)
			{
			}

			if (StatusCode >= 200 && StatusCode < 300 && Body != null && (int?)Body["errorCode"] is null or 0)
			{
				return null;
			}

			ServerError Error = Body?.ToObject<ServerError>() ?? new ServerError { ErrorMessage = Text };
			Error.ResponseStatusCode = StatusCode;
			return Error;
		}
	}
}
