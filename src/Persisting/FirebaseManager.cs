using System;
using Firebase.DynamicLinks;
using MelleVel.Server.Serializable;
using MelleVel.State;
using Zenject;

namespace MelleVel.Persisting
{
	public class FirebaseManager
	{
		protected PlayerStateManager PlayerStateManager;

		/// <summary>
		/// The dynamic link that brings this player back into the game from the newsletter sign-up.
		/// </summary>
		public void GetNewsletterURL(Action<string> CallBack)
		{
			var Firebase = ServerConfiguration.Instance.Firebase;
			var Link = new Uri(Firebase.Link + "?playerID=" + Uri.EscapeDataString(PlayerStateManager.GetPlayerID() ?? string.Empty));
			CallBack(new DynamicLinkComponents(Link, Firebase.DomainUriPrefix).LongDynamicLink.ToString());
		}

		[Inject]
		public void Construct(PlayerStateManager playerStateManager)
		{
			PlayerStateManager = playerStateManager;
		}
	}
}
