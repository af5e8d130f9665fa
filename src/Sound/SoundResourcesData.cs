/*
 * Groups the game's audio clips into serializable containers, one for each feature area: currency
 * pickups, piece collection, crops, harvest, cards, player XP, light and music boosts, plots and
 * popups. SoundResourcesData is a ScriptableObject asset that holds one instance of each
 * container, plus the goal-reached clips and an array of crop sound sets. Clips are therefore
 * assigned in the Unity inspector and are not loaded by code. Array fields hold several variants
 * of one sound, and single fields hold exactly one clip.
 */
using UnityEngine;

namespace MelleVel.Sound
{
    /// <summary>
    /// Without Serializable, Unity would neither show nor save these plain nested classes inside
    /// the asset.
    /// </summary>
    [System.Serializable]
    public class CurrencyCollectionSound
    {
        public AudioClip[] Coin;
        public AudioClip[] Gem;
        public AudioClip[] Jar;
    }
    [System.Serializable]
    public class PieceCollectionSound
    {
        public AudioClip Silver;
        public AudioClip Bronz;
        public AudioClip Gold;
        public AudioClip DuplicatePiece;
        public AudioClip NewPiece;
        public AudioClip LevelUpPiece;
        public AudioClip FlyPiece;
        
    }
    [System.Serializable]
    public class CropSFXSound
    {
        public AudioClip[] MinimalCollection;
        public AudioClip[] DrumMachineCollection;
        public AudioClip[] ScratchCollection;

    }
    [System.Serializable]
    public class HarvestSound
    {
        public AudioClip HummerIdle;
        public AudioClip HummerMoveIn;
        public AudioClip HummerMoveOut;
        public AudioClip HarvestComplete;
        public AudioClip HarvestCash;
        public AudioClip[] PlotHarvest;
        public AudioClip SeedCollected;
    }
    [System.Serializable]
    public class CardsSound
    {
        public AudioClip[] MoneyCard;
        public AudioClip[] SeedCard;
        public AudioClip AddedToStack;
    }
    [System.Serializable]
    public class PlayerXPSound
    {
        public AudioClip[] PlayerLevelUp;
        public AudioClip[] XPCollected;
    }
    [System.Serializable]
    public class LightBoostSound
    {
        public AudioClip[] PopupSound;
        public AudioClip LedSound;
    }
    [System.Serializable]
    public class MusicBoostSound
    {
        public AudioClip PopupOpen;
        public AudioClip PopupClose;
        public AudioClip[] ProfitCollected;
    }
    [System.Serializable]
    public class PlotSound
    {
        public AudioClip Milestone;    
        public AudioClip PlotUnlocked;
    }
    [System.Serializable]
    public class PopupSound
    {
        public AudioClip PopupOpen;
        public AudioClip PopupClose;
    }
    /// <summary>
    /// As a ScriptableObject it lives as a project asset, so its clip references persist
    /// independently of any scene.
    /// </summary>
    public class SoundResourcesData : ScriptableObject
    {
        public AudioClip[] GoalReached;
        public CurrencyCollectionSound CurrencyCollectSFX;
        public PieceCollectionSound PiecesCollectSFX;       
        /// <summary>
        /// Each array entry carries its own three clip collections. Nothing here maps entries to
        /// particular items.
        /// </summary>
        public CropSFXSound[] StrainsSFX;
        public HarvestSound HarvestSFX;
        public CardsSound CardsSFX;    
        public PlayerXPSound PlayerXPSFX; 
        public LightBoostSound LightBoostSFX; 
        public MusicBoostSound MusicBoostSFX;
        public PlotSound PlotSFX;
        public PopupSound PopupSFX;
            
    }
}
