/*
 * Gift popup with an Inbox tab of received Facebook gift requests and a Send tab of the player's
 * active friends. Enabling it reloads both lists, shows the Inbox tab and watches connectivity.
 * When the connection drops, it hides itself and shows the must-be-online popup. Rows are
 * instantiated into ListElements and shown or hidden by their State flag through RefreshLayout,
 * which stacks the visible rows top to bottom. Sending writes wait times and totals to player
 * state, and SendTimeLeft reads them to drive each send row's countdown.
 */
using System;
using TMPro;
using Zenject;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using MelleVel.Facebook;
using MelleVel.Facebook.Elements;
using MelleVel.Persisting;
using MelleVel.Localization;
using MelleVel.Base;
using MelleVel.Settings;
using MelleVel.State;
using MelleVel.Scenes.Game.Menu.Buttons;
using MelleVel.Scenes.Game.Menu.Elements;
using MelleVel.Achievement;
using UniRx;

namespace MelleVel.Scenes.Game.Popups.Gift
{
    public class GiftPopup : BasePopup
    {
        public List<Tab> Tabs;
        public ListElements Inbox;
        public ListElements Send;
        public GiftReceievedPopupSetting GiftReceivedPopupSettings;

        private bool ContinueGivingGift;

        protected GameSettingsManager GameSettingsManager;
        protected PlayerStateManager PlayerStateManager;
        protected AchievementManager AchievementManager;
        protected AnalyticsManager AnalyticsManager;
        protected FacebookManager FacebookManager;
        protected DiContainer DiContainer;

        protected GameScene GameScene;

        /// <summary>
        /// Returns the index of the first active tab, or 0 when none is active. Setting it
        /// activates only the matching tab, so an out-of-range value deactivates them all.
        /// </summary>
        public int TabIndex
        {
            get
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (Tabs[i].Active)
                    {
                        return i;
                    }
                }

                return 0;
            }
            set
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tabs[i].Active = i == value;
                }
            }
        }

        public void OnEnable()
        {
            LoadInbox();
            LoadFriends();
            OnSwitchToInbox();
            GiftReceivedPopupSettings.Container.SetActive(false);

            // Each enable subscribes until the next disable.
            PlayerStateManager.IsConnectedToInternetReactive.TakeUntilDisable(this).Subscribe(OnIsConnectedToInternetChanged).AddTo(this);
        }

        protected void OnIsConnectedToInternetChanged(bool Status)
        {
            // Only a drop to offline while the popup is visible in the hierarchy reacts; coming
            // back online does nothing here.
            if(gameObject.activeInHierarchy == true && Status == false)
            {
                AutoHide();
                GameScene.ControllerSettings.PopupManager.MustBeOnlinePopup.Show(true);
            }
        }

        protected void LoadInbox()
		{
			Inbox.ContainerContent.gameObject.SetActive(false);
			Inbox.ContainerNoContent.gameObject.SetActive(false);
            Inbox.Loader.gameObject.SetActive(true);
            // The failure callback passes an empty collection, so the loader still hides and the
            // empty-inbox view appears.
            FacebookManager.LoadInbox(OnInboxLoaded, () => OnInboxLoaded(new InboxItemCollection()));
        }

        protected void OnInboxLoaded(InboxItemCollection response)
        {
            Inbox.Loader.gameObject.SetActive(false);
            ClearList(Inbox);
            // A null Data is read as an empty inbox and a null sender as a blank Friend, so every
            // request still gets a row.
            foreach (InboxItem item in response.Data ?? new InboxItem[0])
            {
                CreateReceiveItem(item.ID, item.From ?? new Friend());
            }
            RefreshLayout(Inbox);
        }

        /// <summary>
        /// Brings the Facebook friends into the saved ones, then lists the active ones (the saved
        /// ones alone when Facebook fails).
        /// </summary>
        protected void LoadFriends()
        {
            FacebookManager.SyncFriends(PlayerStateManager.State.Friends, OnFriendsLoaded, OnFriendsLoaded);
        }

        protected void OnFriendsLoaded()
        {
            // The Send list is rebuilt from scratch on each load, so rows from an earlier load are
            // destroyed first.
            ClearList(Send);
            foreach (Friend friend in PlayerStateManager.State.Friends.GetActiveFriends())
            {
                CreateSendItem(friend);
            }
            RefreshLayout(Send);
        }

        /// <summary>
        /// One gift request to all the recipients; once Facebook has sent it, each recipient's
        /// wait starts and every gift counts as sent.
        /// </summary>
        public void SendGifts(params string[] recipients)
        {
            // No failure callback is passed, so a failed request starts no wait and counts
            // nothing.
            FacebookManager.SendAppRequest("A gift for you!", recipients.ToList(), "gift", response =>
            {
                PlayerStateManager.State.Friends.SendGiftToFriends(recipients);
                PlayerStateManager.State.TotalGiftsSent += recipients.Length;
            }, null);
        }

        /// <summary>
        /// Time until the friend can get another gift: the send wait setting after the last gift,
        /// zero or less when a gift can be sent.
        /// </summary>
        public TimeSpan SendTimeLeft(Friend friend)
        {
            if (friend.LastGiftSent == null)
            {
                return TimeSpan.Zero;
            }
            // Example: with GiftSendWait 86400 and the last gift at 10:00 UTC, at 20:00 UTC this
            // returns 14 hours.
            return friend.LastGiftSent.Value.AddSeconds(GameSettingsManager.Setting.Defaults.GiftSendWait) - DateTime.UtcNow;
        }

        public void GiftAccepted(ReceiveGiftItem giftItem)
		{
			if(giftItem != null)
			{
				// Acceptance counts toward the current location's received total and the
				// gift-received achievement.
				PlayerStateManager.CurrentLocationState.TotalGiftsReceived += 1;
				AchievementManager.Processor.OnGiftReceived();

				// Clearing State hides the row on the next RefreshLayout; the row object stays in
				// ItemsCollection until the list is rebuilt.
				giftItem.State = false;
				if (string.IsNullOrEmpty(giftItem.ItemID) == false)
				{
					FacebookManager.DeleteItem(giftItem.ItemID);
				}
				RefreshLayout(Inbox);
			}
        }

		public void OnSendAllButtonClicked()
		{
            List<GiftItem> items = Send.ItemsCollection.ToList();

            // Keeps rows that are still shown, not deleted, have a friend ID and have no send wait
            // left. The cast holds because CreateSendItem adds only SendGiftItem rows to Send.
            List<SendGiftItem> sendGiftItems = items
				.Where(x => x.State && x.Friend.StatusDeleted == false)
				.Where(x => x != null && x.Friend != null && string.IsNullOrEmpty(x.Friend.ID) == false)
				.Cast<SendGiftItem>().Where(x => x.CanSendTo)
				.ToList();

            List<string> recipients = sendGiftItems.Select(x => x.Friend.ID).ToList();

			// All chosen friends go into one request, and nothing is sent when none qualify.
			if(sendGiftItems.Count > 0)
			{
                SendGifts(recipients.ToArray());
            }
		}

		public void OnSwitchToInbox()
		{
			TabIndex = 0;
		}

		public void OnSwitchToSend()
		{
			TabIndex = 1;
		}

		protected void CreateReceiveItem(string ItemID, Friend Friend)
		{
            ReceiveGiftItem Item = DiContainer.InstantiatePrefabForComponent<ReceiveGiftItem>(Inbox.Preset, Inbox.List);
            Item.Assign(ItemID, Friend, this);
            Inbox.ItemsCollection.Add(Item);
        }

		protected void CreateSendItem(Friend Friend)
		{
            SendGiftItem Item = DiContainer.InstantiatePrefabForComponent<SendGiftItem>(Send.Preset, Send.List);
            Item.Assign(Friend, this);
            Send.ItemsCollection.Add(Item);
        }

        protected void ClearList(ListElements Tab)
		{
			// The first clear creates the list; later clears destroy each row's GameObject before
			// emptying it.
			if (Tab.ItemsCollection == null)
			{
				Tab.ItemsCollection = new List<GiftItem>();
			}
			else
			{
				for (int i = 0; i < Tab.ItemsCollection.Count; i++)
				{
					Destroy(Tab.ItemsCollection[i].gameObject);
				}
				Tab.ItemsCollection.Clear();
			}
		}

        public void RefreshLayout(ListElements Tab)
        {
			// All rows are hidden first, so rows with State false stay hidden after this pass.
			for(int i = 0; i < Tab.ItemsCollection.Count; i++)
			{
                Tab.ItemsCollection[i].gameObject.SetActive(false);
            }

			List<GiftItem> ItemsToAssign = Tab.ItemsCollection.Where(x => x.State == true).ToList();

			float YDistance = 0;
			int childCount = ItemsToAssign.Count;
            for (int i = 0; i < ItemsToAssign.Count; i++)
            {
                RectTransform rectTransform = ItemsToAssign[i].transform as RectTransform;
                rectTransform.anchoredPosition = new Vector2(0, -YDistance);
                // Each shown row moves down by the prefab's height. With 3 rows and a preset 120
                // tall, they sit at 0, -120 and -240, and List gets height 360.
                YDistance += (Tab.Preset.transform as RectTransform).sizeDelta.y;

                ItemsToAssign[i].gameObject.SetActive(true);
            }

            // The empty view replaces the content view when no row is shown.
            Tab.ContainerContent.gameObject.SetActive(childCount != 0);
            Tab.ContainerNoContent.gameObject.SetActive(childCount == 0);
            Tab.List.sizeDelta = new Vector2(-40f, YDistance);
        }

        [Inject]
        public void Construct(GameSettingsManager gameSettingsManager, PlayerStateManager playerStateManager, AchievementManager achievementManager, AnalyticsManager analyticsManager, FacebookManager facebookManager, DiContainer diContainer, GameScene gameScene)
        {
            GameSettingsManager = gameSettingsManager;
            PlayerStateManager = playerStateManager;
            AchievementManager = achievementManager;
            AnalyticsManager = analyticsManager;
            FacebookManager = facebookManager;
            DiContainer = diContainer;
            GameScene = gameScene;
        }
    }
}
