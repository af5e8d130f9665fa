/*
 * Inbox row for one received gift request. Assign links the popup, sender and request ID, and a
 * click passes the row to GiftPopup.GiftAccepted, which counts the gift and hides the row.
 */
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

namespace MelleVel.Scenes.Game.Popups.Gift
{
    public class ReceiveGiftItem : GiftItem
    {
        public Button AcceptButton;

        public override void Trigger_Clicked()
        {
            ParentPopup.GiftAccepted(this);
        }

        public void Assign(string ID, Friend Friend, GiftPopup ParentPopup)
        {
            AssignParent(ParentPopup);
            AssignFriend(Friend);
            AssignID(ID);
        }
    }
}
