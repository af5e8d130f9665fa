using System;

namespace MelleVel.State
{
	/// <summary>
	/// What the game keeps about the save itself (PlayerStateMeta.json, beside the state).
	/// </summary>
	public partial class PlayerStateMeta
	{
		/// <summary>
		/// When the state was last written (UTC).
		/// </summary>
		public DateTime LastSaveTime { get; set; }
	}
}
