/*
 * A Unity ScriptableObject asset that holds a default profile sprite.
 */
using UnityEngine;

namespace MelleVel.Facebook {
    public class FacebookResourcesData : ScriptableObject {
        public Sprite DefaultProfileSprite;
    }
}
