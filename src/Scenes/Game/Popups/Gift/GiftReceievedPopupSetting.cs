/*
 * Inspector-set icon settings for the reward kinds shown when a gift is received, plus the
 * container, icon image and message text. GiftPopup hides Container each time it is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace MelleVel.Scenes.Game.Popups.Gift
{
    [Serializable]
    public class GiftReceievedPopupSetting
    {
        public GiftReceivedIconSetting Coins;
        public GiftReceivedIconSetting Gems;
        public GiftReceivedIconSetting Cash;
        public GiftReceivedIconSetting Jars;
        public GiftReceivedIconSetting GoldJar;
        public GiftReceivedIconSetting DJProfit;
        public GiftReceivedIconSetting LEDProfit;

        public GameObject Container;
        public Image GiftIcon;
        public TextMeshProUGUI GiftMessage;
    }
}
