/*
 * Shows or hides a group of scene objects depending on which game interface is active and whether
 * the player is currently visiting another location. SwitchInterface asks HasInterface for a
 * single yes/no answer and applies it to every entry in Elements. HasInterface reads visiting
 * state from a LocationManager that Zenject supplies through Construct. That injection must happen
 * before any switch while a Hide flag is set.
 */
using UnityEngine;
using Zenject;
using MelleVel.Location;

namespace MelleVel.Scenes.Game.Elements
{
    /// <summary>
    /// Each value is matched against exactly one boolean flag on the container in HasInterface.
    /// </summary>
    public enum GameInterfaceType 
    {
        Gameplay,
        Planting,
        Menu,
        Harvesting,
        Friends,
        PopupCropCollection,
        PopupGrowGoals,
        PopupOpenCrate,
		Other,
		InstantHarvest,
        PlotUpgrades
    }

    public class GameInterfaceBasedVisibilityContainer : MonoBehaviour
    {
        /// <summary>
        /// Each Mode flag makes the elements visible for its matching interface value;
        /// PopupCrateOpen pairs with PopupOpenCrate.
        /// </summary>
        public bool GameplayMode;
        public bool PlantingMode;
        public bool MenuMode;
        public bool HarvestingMode;
        public bool FriendsMode;
        public bool PopupCropCollectionMode;
        public bool PopupGrowGoalsMode;
        public bool PopupCrateOpen;
        public bool OtherMode;
        public bool InstantHarvestMode;
        /// <summary>
        /// These Hide flags take priority over every Mode flag: when one applies, the elements are
        /// hidden whatever the interface.
        /// </summary>
        public bool HideWhenVisitingDestination;
        public bool HideWhenVisitingEvent;
        public bool HideWhenVisitingBoulder;
        public bool Verbose;
        public bool PlotUpgradesMode;

        /// <summary>
        /// All elements share one visibility state; there is no per-element setting.
        /// </summary>
        public GameObject[] Elements;

        protected MelleVel.Location.LocationManager LocationManager;

        public void SwitchInterface(GameInterfaceType gameInterfaceType)
        {
            // Computed once before the loop, so every element gets the same result.
            var hasInterface = HasInterface(gameInterfaceType);

            for(int i=0; i<Elements.Length; i++)
            {
                if(Elements[i] != null)
                {
                    Elements[i].SetActive(hasInterface);
                }
                else
                {
                    // A null slot is skipped rather than throwing, so the remaining elements still
                    // switch.
                    Debug.LogWarning(name+" - GameInterfaceBasedVisibility references null element");
                }
            }
        }

        public bool HasInterface( GameInterfaceType gameInterfaceType)
        {
            // Because && short-circuits, LocationManager is only dereferenced when the
            // corresponding Hide flag is set.
            if(HideWhenVisitingDestination && LocationManager.IsVisiting)
            {
                return false;
            }
            if(HideWhenVisitingEvent && LocationManager.IsVisitingEvent)
            {
                return false;
            }
            if(HideWhenVisitingBoulder && LocationManager.IsVisitingBoulder)
            {
                return false;
            }
            
            // For example, Planting with PlantingMode true and no visit check triggered returns
            // true. With PlantingMode false, none of these checks match and the method returns
            // false.
            if(gameInterfaceType == GameInterfaceType.Gameplay && GameplayMode)
            {
                return true;
            }
            if (gameInterfaceType == GameInterfaceType.Planting && PlantingMode)
            {
                return true;
            }
            if (gameInterfaceType == GameInterfaceType.Menu && MenuMode)
            {
                return true;
            }
            if (gameInterfaceType == GameInterfaceType.Harvesting && HarvestingMode)
            {
                return true;
            }
            if (gameInterfaceType == GameInterfaceType.Friends && FriendsMode)
            {
                return true;
            }
            if (gameInterfaceType == GameInterfaceType.PopupCropCollection && PopupCropCollectionMode)
            {
                return true;
            }
            if (gameInterfaceType == GameInterfaceType.PopupGrowGoals && PopupGrowGoalsMode)
            {
                return true;
            }
            if (gameInterfaceType == GameInterfaceType.PopupOpenCrate && PopupCrateOpen)
            {
                return true;
            }
            if (gameInterfaceType == GameInterfaceType.Other && OtherMode)
            {
                return true;
            }
            if (gameInterfaceType == GameInterfaceType.InstantHarvest && InstantHarvestMode)
            {
                return true;
            }
            if (gameInterfaceType == GameInterfaceType.PlotUpgrades && PlotUpgradesMode)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Zenject calls this during injection to hand over the shared LocationManager.
        /// </summary>
        [Inject]
        public void Construct(MelleVel.Location.LocationManager locationManager)
        {
            LocationManager = locationManager;
        }
    }
}
