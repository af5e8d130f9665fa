/*
 * Inspector-set parts of one gift list tab. ItemsCollection is hidden from the inspector and
 * filled with rows at runtime by GiftPopup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelleVel.Scenes.Game.Popups.Gift
{
    [Serializable]
    public class ListElements
    {
        public GameObject Preset;
        public GameObject Loader;
        public GameObject ContainerContent;
        public GameObject ContainerNoContent;
        public RectTransform List;
        [HideInInspector] public List<GiftItem> ItemsCollection;
    }
}
