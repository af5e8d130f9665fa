/*
 * Base class for rows in the gift popup lists. GiftPopup creates each row through the DI
 * container, so Construct injects the services. An Assign call then links the parent popup and the
 * friend. Subclasses override Trigger_Clicked to act on the row.
 */
using Zenject;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using MelleVel.Persisting;
using MelleVel.Base;
using MelleVel.Localization;
using MelleVel.Facebook;
using MelleVel.Sound;
using MelleVel.State;

namespace MelleVel.Scenes.Game.Popups.Gift
{
	public class GiftItem : MonoBehaviour
	{
        /// <summary>
        /// Rows with State true are the ones GiftPopup.RefreshLayout shows. AssignParent sets it,
        /// and accepting or deleting the row clears it.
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

        public void AssignFriend(Friend Friend)
        {
            this.Friend = Friend;

            DownloadManager.LoadAvatar(Friend.ID, ProfileImage);
            // The name falls back to the text Friend only when both name and ID are empty; with
            // just an ID, the label keeps its current text.
            if (string.IsNullOrEmpty(Friend.Name) == false)
            {
                Name.SetLocalText(Friend.Name);
            }
            else if (string.IsNullOrEmpty(Friend.ID) == false)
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
