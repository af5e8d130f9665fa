/*
 * Reads the email field from the server's JSON reply; Process does nothing with it.
 */
using MelleVel.Server.Endpoints.Base.Client;
using Newtonsoft.Json;

namespace MelleVel.Server.Endpoints.Player.Response
{
	public class NewsletterAssignResponse : BaseClientEndpointResponse<NewsletterAssign, NewsletterAssignResponse>
	{
		[JsonProperty("email")]
		public string Email;

		public override void Process(NewsletterAssign Request)
		{
		}
	}
}
