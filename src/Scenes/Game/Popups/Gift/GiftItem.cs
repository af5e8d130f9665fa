using Zenject;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using MelleVel.Persisting;
using MelleVel.Events;
using MelleVel.Scenes.Game.State;
using MelleVel.Buffs;
using MelleVel.Rewards;
using MelleVel.Offer;
using MelleVel.Base;
using MelleVel.Localization;
using MelleVel.Facebook;
using MelleVel.Sound;
using MelleVel.Friends;

namespace MelleVel.Scenes.Game.Popups.Gift
{
	/// <summary>
	/// Base row of the gift popup lists; RefreshLayout lays out only rows whose State is true.
	/// </summary>
	public class GiftItem : MonoBehaviour
	{
        /// <summary>
        /// True once the row joins a popup; false after the gift is accepted or the friend is
        /// deleted.
        /// </summary>
        [HideInInspector] public bool State = false;

		public Image ProfileImage;
		public TextMeshProUGUI Name;

		[HideInInspector] protected GiftPopup ParentPopup;

		[HideInInspector] public string ItemID;   
        [HideInInspector] public Friend Friend;

        protected DownloadManager DownloadManager;
        protected FacebookManager FacebookManager;
        protected SoundManager SoundManager;

        public virtual void OnEnable()
        {
			
        }

        public virtual void Trigger_Clicked()
        {

        }

        public void AssignID(string ID)
        {
			ItemID = ID;
        }

        /// <summary>
        /// Starts the avatar download and shows the Facebook name, or "Friend" when there is
        /// neither name nor ID; with only an ID the label keeps its current text.
        /// </summary>
        public void AssignFriend(Friend Friend)
        {
            this.Friend = Friend;

            DownloadManager.LoadAvatar(Friend.FacebookID, ProfileImage);
            if (string.IsNullOrEmpty(Friend.FacebookName) == false)
            {
                Name.SetLocalText(Friend.FacebookName);
            }
            else if (string.IsNullOrEmpty(Friend.FacebookID) == false)
            {
            }
            else
            {
                Name.SetLocalText("Friend");
            }
        }

        public void AssignParent(GiftPopup ParentPopup)
        {
            State = true;
            this.ParentPopup = ParentPopup;
        }

        [Inject]
        public void Construct(DownloadManager downloadManager, FacebookManager facebookManager, SoundManager soundManager)
        {
            DownloadManager = downloadManager;
            FacebookManager = facebookManager;
            SoundManager = soundManager;
        }
    }
}
