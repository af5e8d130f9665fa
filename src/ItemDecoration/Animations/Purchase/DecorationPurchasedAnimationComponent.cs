/*
 * Plays a one-off reward reveal for a purchased decoration. Show builds an instance from the asset
 * prefab, sets its localized title and places a copy of the reward preset under the reward
 * container. It then fades the reward in over 1.2 s, holds it for 1 s and fades it out over 0.3 s
 * before hiding it and running the caller's callback. The spawned instance is not destroyed by
 * that sequence; it is removed only when OnAnimationComplete is called, which the trigger
 * component forwards.
 */
using System;
using DG.Tweening;
using MelleVel.Assets;
using MelleVel.Common;
using MelleVel.Localization;
using TMPro;
using UnityEngine;

namespace MelleVel.ItemDecoration.Animations.Purchase
{
	public class DecorationPurchasedAnimationComponent : MonoBehaviour
	{
		// --------
		public TextMeshProUGUI TitleText;
		public Transform RewardContainer;
		public OpacityContainer RewardOpacityContainer;

		// --------
		public static void Show(string RewardText, GameObject RewardPreset, Action OnAnimationComplete)
		{
			var Reference = AssetResources.Instance.GetPrefab<DecorationPurchasedAnimationComponent>().gameObject;
			var Instance = Instantiate(Reference);
			Instance.transform.position = new Vector3(0.0f, 0.0f, -12.0f);

			var DecorationPurchased = Instance.GetComponent<DecorationPurchasedAnimationComponent>();
			DecorationPurchased.TitleText.SetLocalText(RewardText);

			// Parenting with worldPositionStays false and then zeroing the local position centres
			// the copy on the container.
			var Clone = Instantiate(RewardPreset, DecorationPurchased.RewardContainer, false);
			Clone.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        	DecorationPurchased.RewardOpacityContainer.Initialize();
			DecorationPurchased.RewardOpacityContainer.SetOpacity = 0.0f;
			DecorationPurchased.RewardOpacityContainer.gameObject.SetActive(true);

			DOTween.Sequence()
				.Append(DecorationPurchased.RewardOpacityContainer.DOOpacity(1.0f, 1.2f))
				.AppendInterval(1.0f)
				.Append(DecorationPurchased.RewardOpacityContainer.DOOpacity(0.0f, 0.3f))
				.AppendCallback(() =>
				{
					// Unity's overloaded null check skips hiding if the container is already
					// destroyed, but the callback still runs.
					if (DecorationPurchased.RewardOpacityContainer != null)
						DecorationPurchased.RewardOpacityContainer.gameObject.SetActive(false);

					// ----
					OnAnimationComplete?.Invoke();
				}).Play();

			Instance.gameObject.SetActive(true);
		}

		// -------- Animation Trigger Function
		public void OnAnimationTrigger()
		{
        	
		}

		public void OnAnimationComplete()
		{
			Destroy(gameObject);
		}
	}
}
