/*
 * Holds the server's reply to a tournament leaderboard request: a result string, the player's own
 * rank and score, the top entries and the entries around the player. Json.NET binds each field to
 * the named JSON key, and Process does nothing with the request.
 */
using System.Collections.Generic;
using MelleVel.Server.Endpoints.Base.Client;
using MelleVel.Utils;
using Newtonsoft.Json;
using UnityEngine;

namespace MelleVel.Server.Endpoints.Player.Response
{
    public class TournamentLeaderboardResponse : BaseClientEndpointResponse<TournamentLeaderboard, TournamentLeaderboardResponse>
    {
	    [JsonProperty("result")]
	    public string Result;
	    
	    [JsonProperty("playerRank")]
	    public int PlayerRank;

	    [JsonProperty("playerScore")]
	    public int PlayerScore;

	    [JsonProperty("top")]
	    public List<TournamentLeaderboardEntry> TopPlayers;

	    [JsonProperty("surrounding")]
	    public List<TournamentLeaderboardEntry> SurroundingPlayers;
	    
	    public TournamentLeaderboardResponse()
	    {
	    }

	    public override void Process (TournamentLeaderboard Request)
	    {
	    }
    }
}
