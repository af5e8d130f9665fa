/*
 * Send-list row for one friend. While the row is enabled, a coroutine asks the parent popup each
 * second how much of the friend's send wait is left. Until the wait ends, the send button is
 * swapped for a disabled one with a countdown. CanSendTo, set by that check, gates both a single
 * send and the Send All button. A delete step hides the friend after confirmation.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using MelleVel.Base;
using MelleVel.Localization;
using MelleVel.State;
using MelleVel.Persisting;
using MelleVel.Sound;
using Zenject;
using MelleVel.Facebook;
using MelleVel.Extensions;

namespace MelleVel.Scenes.Game.Popups.Gift
{
    public class SendGiftItem : GiftItem
    {
        public GameObject PrimaryContent;
        public GameObject DeleteUserContent;
        public Button SendButton;
        public Image SendButtonDisabled;
        public TextMeshProUGUI SendButtonDisabledTimeLeft;

        [HideInInspector] public bool CanSendTo;

		public override void Trigger_Clicked()
        {
            if (CanSendTo)
            {
                ParentPopup.SendGifts(Friend.ID);
            }
        }

        public void DeleteClicked()
        {
            SoundManager.TriggerEvent("OnPopupClose");
			PrimaryContent.gameObject.SetActive(false);
            DeleteUserContent.gameObject.SetActive(true);
        }

        public void DeleteConfirmClicked()
        {
            SoundManager.TriggerEvent("OnPopupClose");
			// Clearing State and setting StatusDeleted both drop the row from the layout and from
			// Send All in GiftPopup.
			State = false;
            Friend.StatusDeleted = true;
            ParentPopup.RefreshLayout(ParentPopup.Send);
        }

        public void DeleteCancelClicked()
        {
            SoundManager.TriggerEvent("OnPopupClose");
            PrimaryContent.gameObject.SetActive(true);
            DeleteUserContent.gameObject.SetActive(false);
        }

        public override void OnEnable()
        {
            base.OnEnable();

            // Each enable resets the row to its main view, dropping any pending delete
            // confirmation.
            PrimaryContent.gameObject.SetActive(true);
            DeleteUserContent.gameObject.SetActive(false);

            // Unity stops this coroutine when the row is disabled, so each enable starts one fresh
            // timer. The timer reads ParentPopup and Friend, which Assign sets.
            StartCoroutine(AsyncTimer());
        }

        public void Assign(Friend Friend, GiftPopup ParentPopup)
        {
            AssignParent(ParentPopup);
            AssignFriend(Friend);
        }

        protected IEnumerator AsyncTimer()
        {
            while(true)
            {
                TimeSpan timeLeft = ParentPopup.SendTimeLeft(Friend);
                // A wait of exactly zero or less counts as ready.
                if (timeLeft > TimeSpan.Zero)
                {
                    HideSendButton(timeLeft);
                }
                else
                {
                    ShowSendButton();
                }
                // Polling once a second keeps the countdown text current without doing work every
                // frame.
                yield return new WaitForSeconds(1f);
            }
        }

        private void ShowSendButton()
        {
            CanSendTo = true;
            SendButtonDisabled.gameObject.SetActive(false);
            SendButtonDisabledTimeLeft.gameObject.SetActive(false);
            SendButton.gameObject.SetActive(true);
        }

        protected void HideSendButton(TimeSpan timeSpan)
        {
            CanSendTo = false;
            SendButton.gameObject.SetActive(false);
            SendButtonDisabled.gameObject.SetActive(true);
            SendButtonDisabledTimeLeft.gameObject.SetActive(true);
            SendButtonDisabledTimeLeft.SetLocalText(timeSpan.ToReadableHoursMaxString());
        }
    }
}
