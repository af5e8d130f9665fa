using System;
using Newtonsoft.Json;

namespace MelleVel.State
{
	public partial class PlayerStateMeta
	{
		/// <summary>
		/// The player's ID as last known; kept here so a lost state can be recovered under it.
		/// </summary>
		public string CachedPlayerID { get; set; }

		/// <summary>
		/// True once the save reached the server as a backup.
		/// </summary>
		public bool IsDataBackup { get; set; }

		/// <summary>
		/// This run of the game; not saved.
		/// </summary>
		[JsonIgnore]
		public string SessionID { get; } = Guid.NewGuid().ToString("N");
	}
}
