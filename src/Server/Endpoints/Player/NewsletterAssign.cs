/*
 * Builds the request sent to players/newsletter/assign. SetEmail adds the email and returns the
 * request for chaining, and OnCreated adds the player and device IDs after the base setup.
 */
using MelleVel.Persisting;
using MelleVel.Server.Endpoints.Base.Client;
using MelleVel.Server.Endpoints.Player.Response;

namespace MelleVel.Server.Endpoints.Player
{
	/// <summary>
	/// Tells the server which newsletter subscriber this player is.
	/// </summary>
	public class NewsletterAssign : BaseClientEndpointRequest<NewsletterAssign, NewsletterAssignResponse>
	{
		public override string Url
		{
			get
			{
				return "players/newsletter/assign";
			}
		}

		public NewsletterAssign SetEmail(string email)
		{
			AddToRequest("email", email);
			return this;
		}

		public override void OnCreated()
		{
			base.OnCreated();

			Data.Add("playerID", PlayerStateManager.GetPlayerID());
			Data.Add("deviceID", AnalyticsManager.DeviceID);
		}
	}
}
