/*
 * Holds sprite references set in the Unity inspector for other code to read; it has no behavior of
 * its own.
 */
using UnityEngine;

namespace MelleVel.Scenes.Game.Popups.SpecialOffer
{
    public class SpecialOfferSkin : MonoBehaviour
    {
        public Sprite Ribbon;
        public Sprite Button;

        public Sprite LargeIconsArrow;
        public Sprite[] LargeIcons;
        public Sprite LargeIconHorizontalContainer;
        public Sprite LargeIconVerticalContainer;
    }
}
