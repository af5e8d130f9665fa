using MelleVel.Assets;
using MelleVel.Common;
using MelleVel.ItemDecoration;
using MelleVel.ItemDecoration.Animations.Purchase;
using UnityEngine;

namespace MelleVel.Scenes.Bootup
{
	public partial class BootupScene
	{
		/// <summary>
		/// The item decoration button: its container starts hidden and shows once the gold-bar HUD
		/// is unlocked.
		/// </summary>
		protected void AddItemDecorationButton()
		{
			GameObject button = NewChild(nameof(ItemDecorationButtonController), Hud.transform, false);
			Container.InstantiateComponent<ItemDecorationButtonController>(button).ParentContainer.SetActive(false);
			button.SetActive(true);
		}

		/// <summary>
		/// The purchased-decoration animation, kept under the hidden Prefabs object: the reward
		/// container sits in the opacity container, so the reward fades with it.
		/// </summary>
		protected void AddDecorationPurchasedAnimationPrefab()
		{
			var prefab = NewChild(nameof(DecorationPurchasedAnimationComponent), Prefabs.transform, true).AddComponent<DecorationPurchasedAnimationComponent>();
			prefab.RewardOpacityContainer = NewChild(nameof(prefab.RewardOpacityContainer), prefab.transform, false).AddComponent<OpacityContainer>();
			prefab.RewardContainer.SetParent(prefab.RewardOpacityContainer.transform);
			Container.Resolve<AssetResources>().RegisterPrefab(prefab.gameObject);
		}
	}
}
