/*
 * Serializable pairing of a gift type with its display name and sprite.
 */
using System;
using UnityEngine;

namespace MelleVel.Scenes.Game.Popups.Gift
{
    [Serializable]
    public class GiftReceivedIconSetting
    {
        public GiftType ItemType;
        public string Name;
        public Sprite Sprite;
    }
}
