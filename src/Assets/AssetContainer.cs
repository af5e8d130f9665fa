using UnityEngine;

namespace MelleVel.Assets
{
	/// <summary>
	/// Base of the components that carry a piece of art (the remote decoration items).
	/// </summary>
	public abstract class AssetContainer : MonoBehaviour
	{
	}
}
