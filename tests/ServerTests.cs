using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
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
		public readonly ConcurrentDictionary<string, (int, string)> Replies = new ConcurrentDictionary<string, (int, string)>();
		public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";

		/// <summary>
		/// Where the game's requests go in tests that start no server of their own.
		/// </summary>
		public static readonly Loopback Shared = new Loopback();

		[ModuleInitializer]
		internal static void PointTheGameAtTheSharedLoopback()
		{
			ServerManager.ServerUrl = Shared.Url;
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
			ServerManager.ServerUrl = Shared.Url;
		}

		/// <summary>
		/// Runs frames in real time until the condition holds (5 s at most).
		/// </summary>
		public static void RunUntil(Func<bool> done)
		{
			var clock = Stopwatch.StartNew();
			while (!done() && clock.Elapsed.TotalSeconds < 5)
			{
				Engine.Tick(0.02f);
				Thread.Sleep(5);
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
	/// J15: each request sends its fields to its URL and hands back the parsed reply or the error.
	/// </summary>
	public class ServerCallTests : IDisposable
	{
		private readonly Loopback Server = new Loopback();
		private readonly ServerManager Manager;
		private readonly PlayerStateManager Players;

		public ServerCallTests()
		{
			GameStart.Run("{ \"playerID\": \"p1\", \"season\": 6, \"saveID\": 4, \"goalTournamentState\": { \"joinedTime\": 100, \"joinedLeaderboardId\": \"goals-2\" } }");
			Manager = GameStart.Get<ServerManager>();
			Players = GameStart.Get<PlayerStateManager>();
		}

		public void Dispose()
		{
			Server.Dispose();
		}

		private JObject Sent(string path)
		{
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
			Assert.Equal(1700000000, call.Response.ServerTime);
			Assert.Equal("{\"serverTime\": 1700000000}", call.Response.ResponseContent);
		}

		[Fact]
		public void TournamentScoreAndLeaderboardSendTheJoinedLeaderboard()
		{
			Server.Replies["players/tournament/leaderboard"] = (200, "{\"result\":\"ok\",\"playerRank\":2,\"playerScore\":3,\"top\":[{\"playerID\":\"p9\",\"score\":5,\"rank\":1}],\"surrounding\":[]}");
			Loopback.Call(Manager.Create<TournamentScore, TournamentScoreResponse>());
			JObject score = Sent("players/tournament/score");
			Assert.Equal("goals", (string)score["eventID"]);
			Assert.Equal("goals-2", (string)score["leaderboardID"]);
			Assert.True(Math.Abs((long)score["stamp"] - DateTimeOffset.UtcNow.ToUnixTimeSeconds()) < 5);

			var board = Loopback.Call(Manager.Create<TournamentLeaderboard, TournamentLeaderboardResponse>()).Response;
			JObject sent = Sent("players/tournament/leaderboard");
			Assert.Equal("goals", (string)sent["eventID"]);
			Assert.Equal("p1", (string)sent["playerID"]);
			Assert.Equal(2, board.PlayerRank);
			Assert.Equal("p9", board.TopPlayers[0].PlayerID);
			Assert.Empty(board.SurroundingPlayers);
		}

		[Fact]
		public void ErrorsCarryTheServersFieldsAndType()
		{
			Server.Replies["players/session/resume"] = (500, "{\"errorCode\": 7, \"errorMessage\": \"down\"}");
			ServerError error = Loopback.Call(Manager.Create<SessionResume, SessionResumeResponse>()).Error;
			Assert.Equal((ServerErrorType.ServerCrashed, 500, 7, "down"), (error.ErrorType, error.ResponseStatusCode, error.ErrorCode, error.ErrorMessage));

			Server.Replies["players/session/resume"] = (200, "{\"errorCode\": 1, \"errorMessage\": \"playerID missing\"}");
			error = Loopback.Call(Manager.Create<SessionResume, SessionResumeResponse>()).Error;
			Assert.Equal((ServerErrorType.ServerHandled, 1), (error.ErrorType, error.ErrorCode));

			ServerManager.ServerUrl = "http://127.0.0.1:" + Loopback.FreePort() + "/";
			error = Loopback.Call(Manager.Create<SessionResume, SessionResumeResponse>()).Error;
			Assert.Equal(ServerErrorType.NotReachable, error.ErrorType);
		}
	}
}
