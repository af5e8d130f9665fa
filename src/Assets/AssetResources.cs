using System.Collections.Generic;
using UnityEngine;

namespace MelleVel.Assets
{
	/// <summary>
	/// The prefabs the start registers, found by a component they carry.
	/// </summary>
	public class AssetResources
	{
		public static AssetResources Instance { get; private set; }

		protected readonly List<GameObject> Prefabs = new List<GameObject>();

		public AssetResources()
		{
			Instance = this;
		}

		public void RegisterPrefab(GameObject prefab)
		{
			Prefabs.Add(prefab);
		}

		/// <summary>
		/// The component T of the first registered prefab that has one; null when none has.
		/// </summary>
		public T GetPrefab<T>() where T : Component
		{
			foreach (GameObject prefab in Prefabs)
			{
				T component = prefab.GetComponent<T>();
				if (component != null)
				{
					return component;
				}
			}
			return null;
		}
	}
}
