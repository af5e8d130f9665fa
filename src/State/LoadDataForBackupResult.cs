/*
 * Save text loaded for backup, plus a log that is sent as analytics.
 */
using System.Collections.Generic;
using MelleVel.Extensions;
using MelleVel.Persisting;
using UnityEngine;

namespace MelleVel.State
{
	public class LoadDataForBackupResult
	{
		public Dictionary<string, object> Log { get; set; }
		public string PlayerData { get; set; }
	}
}
