using System;
using System.Collections.Generic;
using Facebook.Unity;
using MelleVel.Facebook.Elements;
using MelleVel.State;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace MelleVel.Facebook
{
	/// <summary>
	/// The game's side of Facebook: the logged-in user, the friends (kept in the player's
	/// FriendsState), the inbox of app requests, sending requests and the avatars.
	/// </summary>
	public partial class FacebookManager
	{
		/// <summary>
		/// Signed in when the game starts if Facebook has a user.
		/// </summary>
		public FacebookManager()
		{
			IsLoggedIn = FB.IsLoggedIn;
		}

		public string FacebookID
		{
			get { return AccessToken.CurrentAccessToken?.UserId; }
		}

		public void LoadInbox(InboxSuccessCallBack success, FailedCallBack failed)
		{
			FB.API("/me/apprequests", HttpMethod.GET, result => Answer(result, failed, () => success?.Invoke(JsonConvert.DeserializeObject<InboxItemCollection>(result.RawResult))));
		}

		/// <summary>
		/// Adds the Facebook friends to the saved ones and renames those already there; saved
		/// friends gone from Facebook stay.
		/// </summary>
		public void SyncFriends(FriendsState friendsState, SyncSuccessCallBack success, FailedCallBack failed)
		{
			FB.API("/me/friends", HttpMethod.GET, result => Answer(result, failed, () =>
			{
				foreach (Friend friend in JsonConvert.DeserializeObject<Dictionary<string, List<Friend>>>(result.RawResult)["data"])
				{
					friendsState.AddNameToFriend(friend);
				}
				success?.Invoke();
			}));
		}

		public void SendAppRequest(string message, List<string> recipients, string data, AppRequestSuccessCallBack success, FailedCallBack failed)
		{
			FB.AppRequest(message, recipients, data: data, callback: result => Answer(result, failed, () => success?.Invoke(result)));
		}

		public void DeleteItem(string requestId)
		{
			FB.API("/" + requestId, HttpMethod.DELETE, null);
		}

		/// <summary>
		/// Puts the avatar into the image when there is one, and hands it (or null) to loaded.
		/// </summary>
		public void LoadAvatar(string facebookId, Image image, FailedCallBack failed, Action<Sprite> loaded)
		{
			FB.API("/" + facebookId + "/picture", HttpMethod.GET, result =>
			{
				Texture2D texture = string.IsNullOrEmpty(result.Error) ? result.Texture : null;
				Sprite sprite = texture == null ? null : Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
				if (sprite == null)
				{
					failed?.Invoke();
				}
				else if (image != null)
				{
					image.sprite = sprite;
				}
				loaded?.Invoke(sprite);
			});
		}

		static void Answer(IResult result, FailedCallBack failed, Action success)
		{
			if (string.IsNullOrEmpty(result.Error))
			{
				success();
			}
			else
			{
				failed?.Invoke();
			}
		}
	}
}
