/*
 * Provides a loopback HTTP server for tests and uses it to check each server request the game
 * builds. Loopback answers every request on a background thread with a reply chosen by path, and
 * records the path and the parsed body. It points the game's server URL at itself until disposed;
 * the URL then goes back to empty, so requests fail at once. RunUntil and Call pump engine frames
 * until a request completes. LoopbackGameTest pairs a server with captured console output for
 * tests that watch the game's bootup.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using MelleVel.IAP;
using MelleVel.Persisting;
using MelleVel.Scenes.Game.Popups;
using MelleVel.Server;
using MelleVel.Server.Endpoints.Base;
using MelleVel.Server.Endpoints.Player;
using MelleVel.Server.Endpoints.Player.Response;
using MelleVel.State;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace MelleVel.Tests
{
	/// <summary>
	/// A server on a free 127.0.0.1 port that keeps each request (path and JSON body) and answers
	/// with the status and text given for its path (default: 200 and "{}").
	/// </summary>
	public sealed class Loopback : IDisposable
	{
		private readonly HttpListener Listener = new HttpListener();
		public readonly ConcurrentQueue<(string Path, JObject Body)> Received = new ConcurrentQueue<(string, JObject)>();
		/// <summary>
		/// Keys are paths without leading or trailing slashes, because Run trims them; a path with
		/// no entry gets 200 and "{}".
		/// </summary>
		public readonly ConcurrentDictionary<string, (int, string)> Replies = new ConcurrentDictionary<string, (int, string)>();
		public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";

		/// <summary>
		/// Tests that start no server of their own have none: their requests fail at once.
		/// </summary>
		[ModuleInitializer]
		internal static void NoServer()
		{
			// An empty URL is the no-server state; RunUntil checks for it to skip its real-time
			// sleep.
			ServerManager.ServerUrl = "";
		}

		public Loopback()
		{
			Listener.Prefixes.Add(Url);
			Listener.Start();
			new Thread(Run) { IsBackground = true }.Start();
			ServerManager.ServerUrl = Url;
		}

		public static int FreePort()
		{
			// Binding port 0 makes the OS pick an unused port. The socket is stopped right away,
			// so the port is free for HttpListener, or refuses connections when no one takes it,
			// as in the not-reachable checks.
			var socket = new TcpListener(IPAddress.Loopback, 0);
			socket.Start();
			int port = ((IPEndPoint)socket.LocalEndpoint).Port;
			socket.Stop();
			return port;
		}

		private void Run()
		{
			try
			{
				while (true)
				{
					// GetContext blocks until a request arrives. After Dispose closes the listener
					// it throws, and the empty catch ends the thread quietly.
					var context = Listener.GetContext();
					string path = context.Request.Url.AbsolutePath.Trim('/');
					Received.Enqueue((path, JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd())));
					var (status, text) = Replies.TryGetValue(path, out var reply) ? reply : (200, "{}");
					byte[] bytes = Encoding.UTF8.GetBytes(text);
					context.Response.StatusCode = status;
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
			}
			catch (Exception)
			{
			}
		}

		public void Dispose()
		{
			Listener.Close();
			NoServer();
		}

		/// <summary>
		/// Runs frames until the condition holds, in real time while a server is set; fails after 5 s.
		/// </summary>
		public static void RunUntil(Func<bool> done)
		{
			// The clock runs in real time, so a condition that never holds fails the test after 5
			// seconds, however many frames have run.
			var clock = Stopwatch.StartNew();
			while (!done())
			{
				Assert.True(clock.Elapsed.TotalSeconds < 5, "Timed out: no answer within 5 s.");
				Engine.Tick(0.02f);
				// With a server set, answers arrive on another thread in real time, so a short
				// sleep gives them time instead of spinning frames. With no server, requests fail
				// within frames and no wait is needed.
				if (ServerManager.ServerUrl != "")
				{
					Thread.Sleep(5);
				}
			}
		}

		/// <summary>
		/// Calls the request and waits for its answer.
		/// </summary>
		public static EndpointCall<TResp> Call<TReq, TResp>(BaseEndpointRequest<TReq, TResp> request)
			where TReq : BaseEndpointRequest<TReq, TResp>
			where TResp : BaseEndpointResponse<TReq, TResp>, new()
		{
			var routine = request.Call();
			RunUntil(() => routine.MoveNext() && routine.Current.IsCompleted);
			return routine.Current;
		}
	}

	/// <summary>
	/// Each request sends its fields to its URL and hands back the parsed reply or the error.
	/// </summary>
	public class ServerCallTests : IDisposable
	{
		private readonly Loopback Server;
		private readonly ServerManager Manager;

		public ServerCallTests()
		{
			// The save gives the request builders their player, season, save id and joined
			// tournament. The game starts before the Loopback exists, so anything sent during
			// bootup goes to the empty URL and never appears in Received.
			GameStart.Run("{ \"playerID\": \"p1\", \"season\": 6, \"saveID\": 4, \"goalTournamentState\": { \"joinedTime\": 100, \"joinedLeaderboardId\": \"goals-2\" } }");
			Manager = GameStart.Get<ServerManager>();
			Server = new Loopback();
		}

		public void Dispose()
		{
			Server.Dispose();
		}

		private JObject Sent(string path)
		{
			// Dequeues the oldest recorded request, so each test reads its requests in the order
			// they were made.
			Assert.True(Server.Received.TryDequeue(out var request));
			Assert.Equal(path, request.Path);
			return request.Body;
		}

		[Fact]
		public void SessionResumeSendsThePlayer()
		{
			Server.Replies["players/session/resume"] = (200, "{\"serverTime\": 1700000000}");
			var call = Loopback.Call(Manager.Create<SessionResume, SessionResumeResponse>());
			Assert.Equal("p1", (string)Sent("players/session/resume")["playerID"]);
			Assert.Equal("{\"serverTime\": 1700000000}", call.Response.ResponseContent);
		}

		[Fact]
		public void SessionStartSendsBuildSessionAndDevice()
		{
			Server.Replies["players/session/start"] = (200, "{\"playerID\": \"p1\", \"sessionCount\": 3, \"serverTime\": 5}");
			var response = Loopback.Call(Manager.Create<SessionStart, SessionStartResponse>()).Response;
			JObject sent = Sent("players/session/start");
			Assert.Equal(("1", "1.0.0", "p1", AnalyticsManager.DeviceID), ((string)sent["buildID"], (string)sent["version"], (string)sent["playerID"], (string)sent["deviceID"]));
			Assert.Equal(GameStart.Get<PlayerStateManager>().StateMeta.SessionID, (string)sent["sessionID"]);
			// The timestamp is compared with the clock within 5 seconds, since the exact send time
			// is not known.
			Assert.True(Math.Abs((long)sent["timestamp"] - DateTimeOffset.UtcNow.ToUnixTimeSeconds()) < 5);
			Assert.Equal("{\"playerID\": \"p1\", \"sessionCount\": 3, \"serverTime\": 5}", response.ResponseContent);
		}

		[Fact]
		public void StateSaveSendsTheActionAndState()
		{
			Server.Replies["players/state/save"] = (200, "{\"result\": \"conflict\", \"conflictingStates\": [{\"hash\": \"h2\", \"saveID\": 9}]}");
			var conflict = new StateSaveResponseElements.ConflictingState { Hash = "h1" };
			// ForceLoad sends the action "load" with the conflicting state's hash as actionData;
			// the reply's own conflicting states are checked only as raw text.
			var response = Loopback.Call(Manager.Create<StateSave, StateSaveResponse>().SetAction(StateSaveAction.ForceLoad(conflict)).SetGameData("{}")).Response;
			JObject sent = Sent("players/state/save");
			Assert.Equal(("load", "h1", "{}", "p1", 4L), ((string)sent["action"], (string)sent["actionData"], (string)sent["gameData"], (string)sent["playerID"], (long)sent["saveID"]));
			// The JObject indexer gives null only when the key is absent, so facebookID is not
			// sent at all.
			Assert.Null(sent["facebookID"]);
			Assert.Equal("{\"result\": \"conflict\", \"conflictingStates\": [{\"hash\": \"h2\", \"saveID\": 9}]}", response.ResponseContent);
		}

		[Fact]
		public void TournamentJoinSendsTheActiveEventAndTier()
		{
			Server.Replies["players/tournament/join"] = (200, "{\"eventID\": \"goals\", \"leaderboardID\": \"goals-2\"}");
			var response = Loopback.Call(Manager.Create<TournamentJoin, TournamentJoinResponse>()).Response;
			JObject sent = Sent("players/tournament/join");
			Assert.Equal(("p1", "goals", 2, 1), ((string)sent["playerID"], (string)sent["eventID"], (int)sent["tierID"], (int)sent["buildID"]));
			Assert.Equal("{\"eventID\": \"goals\", \"leaderboardID\": \"goals-2\"}", response.ResponseContent);
		}

		private class Receipt : IReceiptValidationResponse
		{
			/// <summary>
			/// The receipt is serialized with its public field, so ProductID shows up under
			/// "receipt"; idfa carries the analytics device id.
			/// </summary>
			public string ProductID = "sub.monthly";
		}

		[Fact]
		public void TrackSubscriptionSendsTheReceipt()
		{
			var call = Loopback.Call(Manager.Create<TrackSubscription, TrackSubscriptionResponse>().SetReceipt(new Receipt()));
			JObject sent = Sent("players/subscription/track");
			Assert.Equal(("sub.monthly", "p1", AnalyticsManager.DeviceID), ((string)sent["receipt"]["ProductID"], (string)sent["playerID"], (string)sent["idfa"]));
			Assert.Equal("{}", call.Response.ResponseContent);
		}

		[Fact]
		public void TournamentScoreAndLeaderboardSendTheJoinedLeaderboard()
		{
			Server.Replies["players/tournament/leaderboard"] = (200, "{\"result\":\"ok\",\"playerRank\":2,\"playerScore\":3,\"top\":[{\"playerID\":\"p9\",\"score\":5,\"rank\":1}],\"surrounding\":[]}");
			// No reply is set for the score path, so it gets the default 200 and "{}"; the sent
			// leaderboardID matches the one joined in the save.
			Loopback.Call(Manager.Create<TournamentScore, TournamentScoreResponse>());
			JObject score = Sent("players/tournament/score");
			Assert.Equal("goals", (string)score["eventID"]);
			Assert.Equal("goals-2", (string)score["leaderboardID"]);
			Assert.True(Math.Abs((long)score["stamp"] - DateTimeOffset.UtcNow.ToUnixTimeSeconds()) < 5);

			var board = Loopback.Call(Manager.Create<TournamentLeaderboard, TournamentLeaderboardResponse>()).Response;
			JObject sent = Sent("players/tournament/leaderboard");
			Assert.Equal("goals", (string)sent["eventID"]);
			Assert.Equal("p1", (string)sent["playerID"]);
			// The leaderboard reply is parsed into the player's rank, a single top player and an
			// empty surrounding list.
			Assert.Equal(2, board.PlayerRank);
			Assert.Single(board.TopPlayers);
			Assert.Empty(board.SurroundingPlayers);
		}

		[Fact]
		public void ErrorsCarryTheServersFieldsAndType()
		{
			// A 500 status is classed ServerCrashed and still carries the code and message from
			// the body.
			Server.Replies["players/session/resume"] = (500, "{\"errorCode\": 7, \"errorMessage\": \"down\"}");
			ServerError error = Loopback.Call(Manager.Create<SessionResume, SessionResumeResponse>()).Error;
			Assert.Equal((ServerErrorType.ServerCrashed, 500, 7, "down"), (error.ErrorType, error.ResponseStatusCode, error.ErrorCode, error.ErrorMessage));

			// A 200 reply that has an errorCode is classed ServerHandled.
			Server.Replies["players/session/resume"] = (200, "{\"errorCode\": 1, \"errorMessage\": \"playerID missing\"}");
			error = Loopback.Call(Manager.Create<SessionResume, SessionResumeResponse>()).Error;
			Assert.Equal((ServerErrorType.ServerHandled, 1), (error.ErrorType, error.ErrorCode));

			// A port that was just freed has no listener, so the connection fails and the error is
			// NotReachable; Dispose then resets the URL.
			ServerManager.ServerUrl = "http://127.0.0.1:" + Loopback.FreePort() + "/";
			error = Loopback.Call(Manager.Create<SessionResume, SessionResumeResponse>()).Error;
			Assert.Equal(ServerErrorType.NotReachable, error.ErrorType);
		}
	}
}

namespace MelleVel.Tests
{
	/// <summary>
	/// A test with its own loopback server that reads what the game prints.
	/// </summary>
	public abstract class LoopbackGameTest : IDisposable
	{
		/// <summary>
		/// Field initializers run before the constructor body, so the server is listening and the
		/// original console writer is saved before output is redirected.
		/// </summary>
		protected readonly Loopback Server = new Loopback();
		protected readonly StringWriter Output = new StringWriter();
		private readonly TextWriter Console = System.Console.Out;

		protected LoopbackGameTest()
		{
			// Everything the game prints during the test goes to Output, which the tests search
			// for analytics and OpenURL lines.
			System.Console.SetOut(Output);
		}

		public void Dispose()
		{
			System.Console.SetOut(Console);
			Server.Dispose();
		}
	}

	/// <summary>
	/// The bootup backs the save up, or recovers a lost one as the admin gift.
	/// </summary>
	public class BackupTests : LoopbackGameTest
	{

		[Fact]
		public void ReturningPlayersSaveReachesTheServerAsBackup()
		{
			// The save has a player id, so bootup uploads the whole save as a backup named
			// "Backup".
			Server.Replies["players/data/saveData"] = (200, "{\"filePath\": \"players/p1/Backup.json\"}");
			string dir = GameStart.Run("{ \"playerID\": \"p1\", \"cash\": 70 }");
			Assert.True(Server.Received.TryDequeue(out var sent));
			Assert.Equal(("players/data/saveData", "Backup", "p1"), (sent.Path, (string)sent.Body["fileName"], (string)sent.Body["playerID"]));
			Assert.Contains("\"cash\": 70", (string)sent.Body["gameData"]);
			// After the upload, the meta file is marked as a data backup.
			Assert.Contains("\"isDataBackup\": true", File.ReadAllText(Path.Combine(dir, PlayerStateIOManager.MetaFileName)));
			Assert.Contains("Analytics Backup", Output.ToString());
		}

		[Fact]
		public void LostSaveIsRecoveredAsTheAdminGift()
		{
			Server.Replies["players/data/recoverFromDataLoss"] = (200, "{\"adminGift\": {\"title\": \"Sorry\", \"message\": \"Back\", \"locationID\": \"Home\", \"gifts\": [{\"type\": \"Coin\", \"count\": \"500\"}]}}");
			// Only meta data with a cached player id is given, with no save, so bootup asks the
			// server to recover the lost data.
			GameStart.Run(metaJson: "{ \"cachedPlayerID\": \"p1\" }");
			Assert.True(Server.Received.TryDequeue(out var sent));
			Assert.Equal(("players/data/recoverFromDataLoss", "p1"), (sent.Path, (string)sent.Body["playerID"]));
			// The gift from the reply is shown in the admin gift popup, and no cached copy is left
			// in the meta state.
			Assert.Null(GameStart.Get<PlayerStateManager>().StateMeta.CacheGift);
			Assert.Equal("Sorry", GameStart.Get<GamePopupManager>().AdminGiftPopup.TitleLabel.text);
			Assert.Contains("Analytics Data Loss Recover Success", Output.ToString());
		}

		[Fact]
		public void BootupCompletesWithTheServerDown()
		{
			// The URL points at a free port with nobody listening, so recovery fails, yet bootup
			// still reaches the game scene.
			ServerManager.ServerUrl = "http://127.0.0.1:" + Loopback.FreePort() + "/";
			GameStart.Run(metaJson: "{ \"cachedPlayerID\": \"p1\" }");
			Assert.Contains("Analytics Data Loss Recover Fail", Output.ToString());
			Assert.NotNull(GameStart.Find<MelleVel.Scenes.Game.GameScene>());
		}

		[Fact]
		public void NewInstallAsksNothing()
		{
			// A fresh install has neither a player id nor a cached one, so bootup sends no
			// request.
			GameStart.Run();
			Assert.Empty(Server.Received);
		}
	}
}
