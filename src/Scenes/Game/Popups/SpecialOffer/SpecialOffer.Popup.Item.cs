/*
 * A plain data holder that pairs a sprite with a text string.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MelleVel.Scenes.Game.Popups.SpecialOffer
{
    public class OfferItem
    {
        public Sprite Sprite;
        public string Text;
    }
}
