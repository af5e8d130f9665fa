// Stands in for the game's server: an HttpListener on 127.0.0.1 answering the endpoints the client posts to.
// It keeps what it is sent per player under its data folder and answers from it:
//   players/<player>/<fileName>.json  saved game data (saveData)
//   players/<player>/player.json      sessions, state, tournament, subscriptions, newsletter e-mail
//   gifts/<playerID or deviceID>.json an admin gift a person put there, answered once by recoverFromDataLoss
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public class Server
	{
		/// <summary>
		/// A request the server understood and declines: answered with status 200 and an error code.
		/// </summary>
		private class HandledException : Exception
		{
			public HandledException(string message) : base(message) { }
		}

		private readonly HttpListener Listener = new HttpListener();

		public readonly string Url;
		public readonly string DataPath;

		public Server(int port, string dataPath)
		{
			Url = "http://127.0.0.1:" + port + "/";
			DataPath = Path.GetFullPath(dataPath);
			Listener.Prefixes.Add(Url);
		}

		public void Start()
		{
			Directory.CreateDirectory(Path.Combine(DataPath, "gifts"));
			Listener.Start();
			new Thread(Run) { IsBackground = true }.Start();
		}

		private void Run()
		{
			while (Listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = Listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}

				Handle(context);
			}
		}

		private void Handle(HttpListenerContext context)
		{
			int status = 200;
			JsonObject reply;
			string path = context.Request.Url.AbsolutePath.Trim('/');
			try
			{
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				Console.WriteLine(path + " " + body);
				JsonObject request = JsonNode.Parse(body) as JsonObject;
				if (request == null)
				{
					throw new FormatException("The body is not a JSON object");
				}

				reply = Answer(path, request);
				if (reply == null)
				{
					status = 404;
					reply = Error(status, status, "Unknown endpoint " + path);
				}
			}
			catch (HandledException e)
			{
				reply = Error(status, 1, e.Message);
			}
			catch (Exception e)
			{
				status = 400;
				reply = Error(status, status, e.Message);
			}

			byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		private JsonObject Answer(string path, JsonObject request)
		{
			switch (path)
			{
				case "players/data/saveData": return SaveData(request);
				case "players/data/recoverFromDataLoss": return RecoverFromDataLoss(request);
				case "players/session/start": return Session(request, "sessions");
				case "players/session/resume": return Session(request, "resumes");
				case "players/state/save": return StateSave(request);
				case "players/tournament/join": return TournamentJoin(request);
				case "players/tournament/score": return TournamentScore(request);
				case "players/tournament/leaderboard": return TournamentLeaderboard(request);
				case "players/subscription/track": return TrackSubscription(request);
				case "players/newsletter/assign": return NewsletterAssign(request);
			}

			return null;
		}

		private static JsonObject Error(int status, int code, string message)
		{
			return new JsonObject { ["statusCode"] = status, ["errorCode"] = code, ["errorMessage"] = message };
		}

		private static string Text(JsonObject request, string key)
		{
			return request[key] == null ? null : request[key].ToString();
		}

		private static string Required(JsonObject request, string key)
		{
			string value = Text(request, key);
			if (string.IsNullOrEmpty(value))
			{
				throw new HandledException(key + " missing");
			}

			return value;
		}

		/// <summary>
		/// Players are kept under their player ID, or their device ID while they have none.
		/// </summary>
		private static string PlayerKey(JsonObject request)
		{
			string key = Text(request, "playerID");
			key = string.IsNullOrEmpty(key) ? Required(request, "deviceID") : key;
			return string.Concat(key.Split(Path.GetInvalidFileNameChars()));
		}

		private string PlayerFile(string key, string name)
		{
			string folder = Path.Combine(DataPath, "players", key);
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, name);
		}

		private JsonObject LoadPlayer(string key)
		{
			string file = PlayerFile(key, "player.json");
			return File.Exists(file) ? (JsonObject)JsonNode.Parse(File.ReadAllText(file)) : new JsonObject { ["playerID"] = key };
		}

		private void SavePlayer(string key, JsonObject player)
		{
			File.WriteAllText(PlayerFile(key, "player.json"), player.ToJsonString());
		}

		private IEnumerable<JsonObject> AllPlayers()
		{
			string folder = Path.Combine(DataPath, "players");
			if (!Directory.Exists(folder))
			{
				return Enumerable.Empty<JsonObject>();
			}

			return Directory.GetDirectories(folder)
				.Where(dir => File.Exists(Path.Combine(dir, "player.json")))
				.Select(dir => (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "player.json"))));
		}

		private static long Number(JsonNode node)
		{
			return node == null ? 0 : long.Parse(node.ToString());
		}

		private static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		private JsonObject SaveData(JsonObject request)
		{
			string fileName = Required(request, "fileName") + ".json";
			File.WriteAllText(PlayerFile(PlayerKey(request), fileName), Required(request, "gameData"));
			return new JsonObject { ["filePath"] = "players/" + PlayerKey(request) + "/" + fileName };
		}

		private JsonObject RecoverFromDataLoss(JsonObject request)
		{
			foreach (string id in new[] { Text(request, "playerID"), Text(request, "deviceID") })
			{
				string file = string.IsNullOrEmpty(id) ? null : Path.Combine(DataPath, "gifts", id + ".json");
				if (file != null && File.Exists(file))
				{
					JsonNode gift = JsonNode.Parse(File.ReadAllText(file));
					File.Move(file, file + ".given", true);
					return new JsonObject { ["adminGift"] = gift };
				}
			}

			return new JsonObject();
		}

		private JsonObject Session(JsonObject request, string counter)
		{
			string key = PlayerKey(request);
			JsonObject player = LoadPlayer(key);
			player[counter] = Number(player[counter]) + 1;
			player["lastSeen"] = Now();
			SavePlayer(key, player);
			return new JsonObject { ["playerID"] = key, ["sessionCount"] = Number(player["sessions"]), ["serverTime"] = Now() };
		}

		/// <summary>
		/// Keeps one state per player. An older save than the kept one conflicts unless the client
		/// forces "save"; "load" answers the kept state with the chosen hash.
		/// </summary>
		private JsonObject StateSave(JsonObject request)
		{
			string key = PlayerKey(request);
			JsonObject player = LoadPlayer(key);
			JsonObject kept = player["state"] as JsonObject;
			string action = Text(request, "action");
			if (action == "load")
			{
				if (kept == null || Text(kept, "hash") != Required(request, "actionData"))
				{
					throw new HandledException("No state with that hash");
				}

				return new JsonObject { ["result"] = "load", ["hash"] = Text(kept, "hash"), ["gameData"] = Text(kept, "gameData") };
			}

			long saveID = Number(request["saveID"]);
			if (kept != null && action != "save" && Number(kept["saveID"]) > saveID)
			{
				JsonObject conflict = new JsonObject { ["hash"] = Text(kept, "hash"), ["saveID"] = Number(kept["saveID"]), ["deviceName"] = Text(kept, "deviceName") };
				return new JsonObject { ["result"] = "conflict", ["conflictingStates"] = new JsonArray(conflict) };
			}

			string gameData = Text(request, "gameData") ?? string.Empty;
			string hash = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(gameData))).ToLower();
			player["state"] = new JsonObject { ["hash"] = hash, ["saveID"] = saveID, ["deviceName"] = Text(request, "deviceName"), ["gameData"] = gameData };
			SavePlayer(key, player);
			return new JsonObject { ["result"] = "saved", ["hash"] = hash };
		}

		private JsonObject TournamentJoin(JsonObject request)
		{
			string key = PlayerKey(request);
			JsonObject player = LoadPlayer(key);
			string leaderboardID = Required(request, "eventID") + "-" + Required(request, "tierID");
			player["facebookID"] = Text(request, "facebookID");
			player["tournament"] = new JsonObject { ["eventID"] = Text(request, "eventID"), ["leaderboardID"] = leaderboardID, ["score"] = 0, ["joinedTime"] = Now() };
			SavePlayer(key, player);
			return new JsonObject { ["eventID"] = Text(request, "eventID"), ["leaderboardID"] = leaderboardID, ["joinedTime"] = Now() };
		}

		private JsonObject JoinedTournament(JsonObject request, JsonObject player)
		{
			JsonObject tournament = player["tournament"] as JsonObject;
			if (tournament == null || Text(tournament, "leaderboardID") != Required(request, "leaderboardID"))
			{
				throw new HandledException("Not joined to that leaderboard");
			}

			return tournament;
		}

		/// <summary>
		/// Each score report counts one point for the player, stamped with the client's time.
		/// </summary>
		private JsonObject TournamentScore(JsonObject request)
		{
			string key = PlayerKey(request);
			JsonObject player = LoadPlayer(key);
			JsonObject tournament = JoinedTournament(request, player);
			tournament["score"] = Number(tournament["score"]) + 1;
			tournament["stamp"] = Text(request, "stamp");
			SavePlayer(key, player);
			return new JsonObject { ["playerScore"] = Number(tournament["score"]) };
		}

		private JsonObject TournamentLeaderboard(JsonObject request)
		{
			string key = PlayerKey(request);
			JoinedTournament(request, LoadPlayer(key));
			string leaderboardID = Text(request, "leaderboardID");
			List<JsonObject> entries = AllPlayers()
				.Where(player => player["tournament"] is JsonObject tournament && Text(tournament, "leaderboardID") == leaderboardID)
				.OrderByDescending(player => Number(player["tournament"]["score"]))
				.Select((player, index) => new JsonObject
				{
					["playerID"] = Text(player, "playerID"),
					["facebookID"] = Text(player, "facebookID"),
					["score"] = Number(player["tournament"]["score"]),
					["rank"] = index + 1,
				})
				.ToList();
			int rank = entries.FindIndex(entry => Text(entry, "playerID") == key);
			return new JsonObject
			{
				["result"] = "ok",
				["playerRank"] = rank + 1,
				["playerScore"] = Number(entries[rank]["score"]),
				["top"] = new JsonArray(entries.Take(10).Select(entry => entry.DeepClone()).ToArray()),
				["surrounding"] = new JsonArray(entries.Skip(Math.Max(0, rank - 2)).Take(5).Select(entry => entry.DeepClone()).ToArray()),
			};
		}

		private JsonObject TrackSubscription(JsonObject request)
		{
			string key = PlayerKey(request);
			JsonObject player = LoadPlayer(key);
			Required(request, "receipt");
			JsonArray subscriptions = player["subscriptions"] as JsonArray ?? new JsonArray();
			subscriptions.Add(new JsonObject { ["receipt"] = request["receipt"].DeepClone(), ["platform"] = Text(request, "platform"), ["time"] = Now() });
			player["subscriptions"] = subscriptions;
			SavePlayer(key, player);
			return new JsonObject { ["subscriptions"] = subscriptions.Count };
		}

		private JsonObject NewsletterAssign(JsonObject request)
		{
			string key = PlayerKey(request);
			JsonObject player = LoadPlayer(key);
			player["newsletterEmail"] = Required(request, "email");
			SavePlayer(key, player);
			return new JsonObject { ["playerID"] = key, ["email"] = Text(player, "newsletterEmail") };
		}
	}
}
