// Stand-in for the GameSparks cloud game server: one plain in-process server that answers the
// game's requests from what they send and what its store holds. Players and scores live in a JSON
// file (GS_STORE, default a file in the temp folder); the player is this device's (GS_DEVICE_ID,
// default the machine's name), so runs with other device ids share one leaderboard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameSparks.Core
{
	public static class GameServer
	{
		public class Player
		{
			public string name { get; set; }
			public string school { get; set; }
			/// <summary>The best (lowest) score in ms for each passage.</summary>
			public Dictionary<string, long> scores { get; set; } = new Dictionary<string, long>();
		}

		const string NoSchool = "SCHOOL_NOT_FOUND";

		static string DeviceId { get { return Environment.GetEnvironmentVariable("GS_DEVICE_ID") ?? Environment.MachineName; } }

		public static string StorePath
		{
			get { return Environment.GetEnvironmentVariable("GS_STORE") ?? Path.Combine(Path.GetTempPath(), "passage-race-server.json"); }
		}

		public static Dictionary<string, Player> Load()
		{
			return File.Exists(StorePath)
				? JsonSerializer.Deserialize<Dictionary<string, Player>>(File.ReadAllText(StorePath))
				: new Dictionary<string, Player>();
		}

		internal static Dictionary<string, object> Handle(GSData request)
		{
			if (!GS.Available)
				return Error("connection", "lost");
			Dictionary<string, Player> players = Load();
			Dictionary<string, object> answer = Answer(request, players);
			File.WriteAllText(StorePath, JsonSerializer.Serialize(players));
			return answer;
		}

		static Dictionary<string, object> Error(string key, string value)
		{
			return new Dictionary<string, object> { ["error"] = new Dictionary<string, object> { [key] = value } };
		}

		static Dictionary<string, object> Script(Dictionary<string, object> scriptData)
		{
			return new Dictionary<string, object> { ["scriptData"] = scriptData };
		}

		static Dictionary<string, object> Answer(GSData request, Dictionary<string, Player> players)
		{
			string id = DeviceId;
			bool newPlayer = !players.ContainsKey(id);
			// Any request type from an unknown device creates its player here. The GameSparks
			// service instead rejects requests until the player has authenticated.
			if (newPlayer)
				players[id] = new Player { name = request.GetString("displayName") ?? string.Empty };
			Player me = players[id];
			switch (request.GetString("requestType"))
			{
				case "DeviceAuthenticationRequest":
					Dictionary<string, object> auth = Script(new Dictionary<string, object> { ["school"] = me.school ?? NoSchool });
					auth["newPlayer"] = newPlayer;
					auth["displayName"] = me.name;
					auth["userId"] = id;
					return auth;
				case "ChangeUserDetailsRequest":
					me.name = request.GetString("displayName");
					return new Dictionary<string, object>();
				case "LogEventRequest":
				case "LogChallengeEventRequest":
					return Event(request, players, me);
				case "LeaderboardDataRequest":
				case "AroundMeLeaderboardRequest":
					return Leaderboard(request, players, id);
			}
			return Error("requestType", "UNKNOWN");
		}

		static List<Player> Ranked(Dictionary<string, Player> players, string passage)
		{
			return players.Values.Where(p => p.scores.ContainsKey(passage)).OrderBy(p => p.scores[passage]).ToList();
		}

		static Dictionary<string, object> Event(GSData request, Dictionary<string, Player> players, Player me)
		{
			string passage = request.GetString("passage");
			switch (request.GetString("eventKey"))
			{
				case "SetSchool":
					me.school = request.GetString("schoolName");
					return new Dictionary<string, object>();
				case "GetSchool":
					players.TryGetValue(request.GetString("uid") ?? string.Empty, out Player player);
					return Script(new Dictionary<string, object> { ["school"] = player?.school ?? NoSchool });
				case "PostScore":
					long score = request.GetNumber("score").Value;
					if (!me.scores.TryGetValue(passage, out long best) || score < best)
						me.scores[passage] = score;
					return Script(new Dictionary<string, object> { ["rank"] = Ranked(players, passage).IndexOf(me) + 1 });
				case "GetLeaderboard":
					List<Player> ranked = Ranked(players, passage);
					Dictionary<string, object> data = new Dictionary<string, object>
					{
						["leaderboard"] = ranked.Take((int)request.GetNumber("entryCount").Value).Select(p => new Dictionary<string, object>
						{
							["name"] = p.name, ["school"] = p.school, ["score"] = p.scores[passage]
						}).ToList()
					};
					if (me.scores.ContainsKey(passage))
					{
						data["myScore"] = me.scores[passage];
						data["myRank"] = ranked.IndexOf(me) + 1;
					}
					return Script(data);
			}
			return Error("eventKey", "UNKNOWN");
		}

		/// <summary>PassageLB: every player's best per passage, best first.</summary>
		static Dictionary<string, object> Leaderboard(GSData request, Dictionary<string, Player> players, string id)
		{
			if (request.GetString("leaderboardShortCode") != "PassageLB")
				return Error("leaderboardShortCode", "UNKNOWN");
			var rows = players.SelectMany(p => p.Value.scores.Select(s => new { id = p.Key, p.Value.name, passage = s.Key, score = s.Value }))
				.OrderBy(r => r.score).ToList();
			List<Dictionary<string, object>> all = rows.Select((r, i) => new Dictionary<string, object>
			{
				["userId"] = r.id, ["userName"] = r.name, ["rank"] = i + 1, ["score"] = r.score, ["passage"] = r.passage
			}).ToList();
			int count = (int)(request.GetNumber("entryCount") ?? all.Count);
			int start = (int)(request.GetNumber("offset") ?? 0);
			if (request.GetString("requestType") == "AroundMeLeaderboardRequest")
				start = Math.Max(0, Math.Min(rows.FindIndex(r => r.id == id) - count / 2, all.Count - count));
			Dictionary<string, object> answer = new Dictionary<string, object> { ["data"] = all.Skip(start).Take(count).ToList() };
			if (request.GetNumber("includeFirst") is long first)
				answer["first"] = all.Take((int)first).ToList();
			if (request.GetNumber("includeLast") is long last)
				answer["last"] = all.Skip(Math.Max(0, all.Count - (int)last)).ToList();
			return answer;
		}
	}
}
