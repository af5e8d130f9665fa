using UnityEngine;

namespace MelleVel.Common.Base
{
	/// <summary>
	/// Base of the game's own UI components.
	/// </summary>
	public class BaseComponent : MonoBehaviour
	{
	}
}
