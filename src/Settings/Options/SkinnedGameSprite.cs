using System;
using UnityEngine;
using UnityEngine.UI;

namespace MelleVel.Settings.Options
{
	/// <summary>
	/// An image whose sprite follows the game's skin; tells its listeners when the sprite was swapped.
	/// </summary>
	public class SkinnedGameSprite : MonoBehaviour
	{
		public Image Image;

		public event Action<Image> OnImageChanged;

		public void SetSprite(Sprite Sprite)
		{
			Image.sprite = Sprite;
			if (OnImageChanged != null)
			{
				OnImageChanged(Image);
			}
		}
	}
}
