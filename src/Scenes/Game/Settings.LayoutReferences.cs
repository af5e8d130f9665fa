/*
 * Serializable references, assigned in the inspector, to game scene HUD objects, buttons, boost
 * triggers and the special offer container, plus sprite arrays for icons. DailyGoalCard looks up
 * DailyGoalIcons and CrateIcons by sprite name. DailyDoublePopup uses CenterScreenPosition as the
 * jar drop point.
 */
using MelleVel.Sound;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace MelleVel.Scenes.Game {
    [System.Serializable]
    public class GameSceneLayoutReferences
    {
        public GameObject Hud;

        public GameObject HudTop;
        public GameObject HudTopLeft;
        public GameObject HudTopRight;

        public GameObject HudBottom;
        public GameObject HudBottomLeft;
        public GameObject HudBottomRight;

        public GameObject FriendsButton;
        public GameObject CropsButton;
        public GameObject DailyGoalButton;

        public GameObject MoneyCountDisplay;
        public GameObject GemCountDisplay;
        public GameObject SeedCountDisplay;
        public GameObject GiftCountDisplay;

        /// <summary>
        /// Found by hierarchy position: the third child, then its first child. Reordering the
        /// display's children changes which object is returned, or throws when fewer children
        /// exist.
        /// </summary>
        public GameObject GemCountDisplayPlusButton => GemCountDisplay.transform.GetChild(2).GetChild(0).gameObject;
        public GameObject SeedCountDisplayPlusButton => SeedCountDisplay.transform.GetChild(2).GetChild(0).gameObject;
        public GameObject GiftCountDisplayPlusButton => GiftCountDisplay.transform.GetChild(2).GetChild(0).gameObject;

        public GameObject MenuButtonPlaceHolder;
        public GameObject PlantingButtonPlaceHolder;


        public GameObject MenuButton;
        public GameObject PlantingButton;
        public Transform PlantingButtonShine;

        public GameObject LightBoostTutorialReference;


        public GameObject LightBoostTrigger;
        public GameObject MusicBoostTrigger;
        public GameObject GiftingTrigger;
        public GameObject HarvestTrigger;

        public GameObject SpecialOfferContainer;

        /// <summary>
        /// Returns the main camera's world position, and depends on a camera tagged as main being
        /// present.
        /// </summary>
        public Vector3 CenterScreenPosition => Camera.main.transform.position;

    }

    [System.Serializable]
    public class GameSceneResourcesSettings
    {
        public Sprite[] CurrencyIcons;
        public Sprite[] BoostIcons;
        public Sprite[] BusinessIcons;
        public Sprite[] GemsIcons;
        public Sprite[] DailyGoalIcons;
        public Sprite[] CrateIcons;
    }
}
