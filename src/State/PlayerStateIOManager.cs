using System.Collections.Generic;
using System.IO;
using MelleVel.Utils;
using UnityEngine;

namespace MelleVel.State
{
	/// <summary>
	/// Reads and writes the state and its meta as JSON files in Application.persistentDataPath.
	/// </summary>
	public class PlayerStateIOManager
	{
		public const string StateFileName = "PlayerState.json";
		public const string MetaFileName = "PlayerStateMeta.json";

		public string StatePath { get { return Path.Combine(Application.persistentDataPath, StateFileName); } }

		public string MetaPath { get { return Path.Combine(Application.persistentDataPath, MetaFileName); } }

		/// <summary>
		/// The file's text, or null when there is none.
		/// </summary>
		public string Read(string path)
		{
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		public void Write(PlayerState state, PlayerStateMeta meta)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			WriteFile(StatePath, state.Serialize());
			WriteFile(MetaPath, meta.Serialize());
		}

		/// <summary>
		/// The saved state's text for the server backup (empty when there is no save) and a log of
		/// what was read.
		/// </summary>
		public LoadDataForBackupResult LoadDataForBackup()
		{
			string text = Read(StatePath);
			return new LoadDataForBackupResult
			{
				PlayerData = text ?? "",
				Log = new Dictionary<string, object>
				{
					{ "Path", StatePath },
					{ "Found", text != null },
					{ "Length", text == null ? 0 : text.Length },
				},
			};
		}

		/// <summary>
		/// Writes beside the file first, so a stop in the middle leaves the old save whole.
		/// </summary>
		private static void WriteFile(string path, string text)
		{
			File.WriteAllText(path + ".tmp", text);
			File.Move(path + ".tmp", path, true);
		}
	}
}
