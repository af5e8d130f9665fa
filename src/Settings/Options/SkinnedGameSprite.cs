using System;
using UnityEngine;
using UnityEngine.UI;

namespace MelleVel.Settings.Options
{
	/// <summary>
	/// An image whose sprite follows the game's skin; listeners hear of a swapped sprite (no code
	/// swaps one, so the event is never raised).
	/// </summary>
	public class SkinnedGameSprite : MonoBehaviour
	{
		public event Action<Image> OnImageChanged;
	}
}
