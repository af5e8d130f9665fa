/*
 * Relays the start and completion calls to the parent reward component, so completion destroys
 * that component's object.
 */
using UnityEngine;

namespace MelleVel.ItemDecoration.Animations.Purchase
{
	public class DecorationPurchasedAnimationTrigger : MonoBehaviour
	{
		public DecorationPurchasedAnimationComponent ParentComponent;

		public void OnAnimationTrigger()
		{
			ParentComponent.OnAnimationTrigger();
		}

		public void OnAnimationCompleted()
		{
			ParentComponent.OnAnimationComplete();
		}
	}
}
