using MelleVel.Assets;
using MelleVel.Scenes.Game.Elements;
using MelleVel.Settings.Elements;
using UnityEngine.UI;
using Zenject;

namespace MelleVel.Common
{
	/// <summary>
	/// Shows a business's icon in an image. The icons are skin art, which this build does not
	/// have: the current skin gives a blank sprite named after the icon.
	/// </summary>
	public class StrainIcon
	{
		[Inject]
		protected GameSkinManager GameSkinManager;

		protected Image Image;

		public static StrainIcon Create(DiContainer container, AssetResources assetResources, Image image)
		{
			StrainIcon icon = container.Instantiate<StrainIcon>();
			icon.Image = image;
			return icon;
		}

		public void LoadIcon(BusinessSetting setting)
		{
			Image.sprite = GameSkinManager.CurrentSkin.FindSprite(setting.IconName);
		}
	}
}
