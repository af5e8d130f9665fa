/*
 * A Unity ScriptableObject asset that holds three shared material references.
 */
using UnityEngine;

namespace MelleVel.Common
{
    public class ReferencesResourceData : ScriptableObject
    {
        public Material UIDisableMaterial;
        public Material SpriteDefault;
        public Material SpriteDisabled;
    }
}
