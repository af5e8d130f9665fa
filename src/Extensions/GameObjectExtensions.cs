using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelleVel.Extensions
{
	public static class GameObjectExtensions
	{
		/// <summary>
		/// SetActive only when the state changes, so OnEnable/OnDisable do not run again.
		/// </summary>
		public static void SetActiveOptimized(this GameObject gameObject, bool active)
		{
			if (gameObject.activeSelf != active)
			{
				gameObject.SetActive(active);
			}
		}

		public static void SetActiveOptimized(this Component component, bool active)
		{
			component.gameObject.SetActiveOptimized(active);
		}
	}

	public static class DisposableExtensions
	{
		/// <summary>
		/// Disposes when there is something to dispose.
		/// </summary>
		public static void SafeDispose(this IDisposable disposable)
		{
			disposable?.Dispose();
		}
	}

	public static class DictionaryExtensions
	{
		/// <summary>
		/// Adds or overwrites each entry of the other dictionary.
		/// </summary>
		public static void AddDictionary(this Dictionary<string, object> dictionary, Dictionary<string, object> other)
		{
			foreach (KeyValuePair<string, object> pair in other)
			{
				dictionary[pair.Key] = pair.Value;
			}
		}
	}
}
