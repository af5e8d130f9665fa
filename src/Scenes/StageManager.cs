using UnityEngine;

namespace MelleVel.Scenes
{
	/// <summary>
	/// Knows the scene in front: the bootup scene, then the game scene.
	/// </summary>
	public class StageManager
	{
		public MonoBehaviour ActiveScene { get; set; }
	}
}
