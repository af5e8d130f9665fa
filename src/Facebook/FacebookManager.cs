using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MelleVel.State;
using MelleVel.Facebook.Elements;
using Facebook.Unity;
using Newtonsoft.Json;

namespace MelleVel.Facebook
{
    /// <summary>
    /// Callbacks for the social layer; only the request and inbox callbacks carry a result, and
    /// failure gives no detail.
    /// </summary>
    public delegate void LoginSuccessCallBack();

    public delegate void FailedCallBack();

    public delegate void AppRequestSuccessCallBack(IAppRequestResult response);

    public delegate void SyncSuccessCallBack();

    public delegate void ActionSuccessCallBack();

    public delegate void InboxSuccessCallBack(MelleVel.Facebook.Elements.InboxItemCollection response);

    /// <summary>
    /// The game's side of Facebook: the logged-in user, the friends (kept in the player's
    /// FriendsState), the inbox of app requests, sending requests and the friends' avatars.
    /// </summary>
    public class FacebookManager
    {
        public bool IsLoggedIn => FB.IsLoggedIn;

        public string FacebookID => AccessToken.CurrentAccessToken?.UserId;

        public void LoadInbox(InboxSuccessCallBack success, FailedCallBack failed)
        {
            FB.API("/me/apprequests", HttpMethod.GET, result => Answer(result, failed, () => success?.Invoke(JsonConvert.DeserializeObject<InboxItemCollection>(result.RawResult))));
        }

        /// <summary>
        /// Adds the Facebook friends to the saved ones, renaming those already there; friends
        /// kept in the state but gone from Facebook stay.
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
        /// Puts the avatar into the image when there is one and hands it (or null) to loaded.
        /// </summary>
        public void LoadAvatar(string facebookId, Image image, FailedCallBack failed, Action<Sprite> loaded)
        {
            FB.API("/" + facebookId + "/picture", HttpMethod.GET, result =>
            {
                Sprite sprite = string.IsNullOrEmpty(result.Error) ? result.Picture : null;
                if (sprite != null && image != null)
                {
                    image.sprite = sprite;
                }
                else
                {
                    failed?.Invoke();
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
