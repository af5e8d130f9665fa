/*
 * A UniRx reactive property holding the current SpecialOffer, with a non-null check and a way to
 * republish the unchanged value.
 */
using UniRx;
using UnityEngine;

namespace MelleVel.SpecialOffers
{
    public class ReactiveSpecialOffer : ReactiveProperty<SpecialOffer>
    {

        public bool HasValidValue
        {
            get
            {
                if (!this.HasValue)
                    return false;

                if (this.Value == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// A plain assignment of an equal value would not reach subscribers; SetValueAndForceNotify
        /// pushes it to them anyway.
        /// </summary>
        public void ForceNotify()
        {
            this.SetValueAndForceNotify(this.Value);
        }

    }
}
