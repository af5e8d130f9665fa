using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MelleVel.Server.Endpoints.Base;
using MelleVel.Server.Serializable;
using UnityEngine;
using Zenject;

namespace MelleVel.Server
{
	/// <summary>
	/// Creates the server requests and posts them. Replies come back on a worker thread and are
	/// handed to the requests in Update, on the main thread.
	/// </summary>
	public class ServerManager : MonoBehaviour
	{
		private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

		private readonly ConcurrentQueue<Action> Replies = new ConcurrentQueue<Action>();

		/// <summary>
		/// The server the requests go to: ServerConfiguration's URL unless set. Set empty, there is
		/// no server and every request fails as not reached.
		/// </summary>
		public static string ServerUrl;

		protected DiContainer Container;

		/// <summary>
		/// The request is made through the container, so its injected members are set before
		/// OnCreated fills its data.
		/// </summary>
		public TReq Create<TReq, TResp>()
			where TReq : BaseEndpointRequest<TReq, TResp>
			where TResp : BaseEndpointResponse<TReq, TResp>, new()
		{
			TReq Request = Container.Instantiate<TReq>();
			Request.OnCreated();
			return Request;
		}

		/// <summary>
		/// Posts the JSON to the path under the server URL; Completed gets the status code (0 when
		/// the server was not reached) and the reply's text.
		/// </summary>
		public void Post(string path, string json, Action<int, string> Completed)
		{
			string url = (ServerUrl ?? ServerConfiguration.Instance.Url).TrimEnd('/') + "/" + path;
			Task<HttpResponseMessage> Request;
			try
			{
				Request = Client.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json"));
			}
			catch (InvalidOperationException e)
			{
				Request = Task.FromException<HttpResponseMessage>(e);
			}

			Request.ContinueWith(Task =>
			{
				int StatusCode = 0;
				string Text = Task.IsFaulted ? Task.Exception.GetBaseException().Message : "Timed out";
				if (Task.IsCompletedSuccessfully)
				{
					StatusCode = (int)Task.Result.StatusCode;
					Text = Task.Result.Content.ReadAsStringAsync().Result;
				}

				Replies.Enqueue(() => Completed(StatusCode, Text));
			}, TaskContinuationOptions.ExecuteSynchronously);
		}

		public void Update()
		{
			Action Reply;
			while (Replies.TryDequeue(out Reply))
			{
				Reply();
			}
		}

		[Inject]
		public void Construct(DiContainer container)
		{
			Container = container;
		}
	}
}
