/*
 * A scene object that registers itself with GameScene each time it is enabled. When Refresh finds
 * Key in the player's rewarded platinum items, it swaps each renderer to the sprite at the same
 * index. A non-rewarded Refresh changes nothing, so earlier sprites stay in place.
 */
using MelleVel.Scenes.Game;
using MelleVel.State;
using UnityEngine;
using Zenject;

namespace MelleVel.Scenes.Game.Elements {
    public class PlatinumItemContainer : MonoBehaviour
    {
        public string Key;
        public SpriteRenderer[] SpriteRenderers;
        public Sprite[] Sprites;

        private GameScene GameScene;
        private PlayerStateManager PlayerStateManager;

        public void OnEnable()
        {
            GameScene.RegisterPlatinumItemContainer(this);
        }

        public void Refresh()
        {
            var reward = false;
            if (PlayerStateManager.State.PlatinumItemsRewarded.Contains(Key))
            {
                reward = true;
            }


            if (reward)
            {
                // Indexes Sprites by renderer position, so Sprites must be at least as long as
                // SpriteRenderers.
                for (int index = 0; index < SpriteRenderers.Length; index++)
                {
                    SpriteRenderers[index].sprite = Sprites[index];
                }
            }
        }
    
        [Inject]
        public void Construct(GameScene gameScene, PlayerStateManager playerStateManager) {
            this.GameScene = gameScene;
            PlayerStateManager = playerStateManager;
        
        }
    }
}
