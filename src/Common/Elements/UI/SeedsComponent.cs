/*
 * Displays the player's cash value as localized text on the attached text component, and updates
 * it whenever the cash observable emits while the component is enabled.
 */
using TMPro;
using UnityEngine;
using UniRx;
using MelleVel.Common.Base;
using MelleVel.State;
using Zenject;
using MelleVel.Settings;
using MelleVel.GameTime;
using MelleVel.DataTypes;
using MelleVel.Localization;

namespace MelleVel.Common.Elements.UI
{
    /// <summary>
    /// The attribute guarantees that the GetComponent call in SeedsChanged finds a text component.
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class SeedsComponent : BaseComponent
    {
        private PlayerStateManager PlayerStateManager;
 
        [Inject]
        public void Construct(PlayerStateManager playerStateManager) {
            PlayerStateManager = playerStateManager;
        }

        /// <summary>
        /// Injection through Construct has to happen before the first enable, because this
        /// dereferences PlayerStateManager.
        /// </summary>
        public void OnEnable()
        {
            // Each enable subscribes until the next disable.
            PlayerStateManager.State.Cash
                    .TakeUntilDisable(this)
                    .Subscribe(SeedsChanged)
                    .AddTo(this);
        }

        public void SeedsChanged(Currency Money)
        {
            GetComponent<TextMeshProUGUI>().SetLocalText(Money.ToString(true));
        }
    }
}
