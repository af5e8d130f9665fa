using System.Collections.Generic;

namespace MelleVel.State
{
	public partial class GrowLocationState
	{
		public int GoldJars { get; set; }

		/// <summary>
		/// The businesses unlocked here by key, with what unlocked them.
		/// </summary>
		public Dictionary<string, UnlockedBusinessFrom> UnlockedBusinesses { get; set; } = new Dictionary<string, UnlockedBusinessFrom>();

		/// <summary>
		/// A business already unlocked stays as it was.
		/// </summary>
		public void UnlockBusiness(string key, UnlockedBusinessFrom from)
		{
			UnlockedBusinesses.TryAdd(key, from);
		}
	}
}
