/*
 * Sends each request type directly, switching the device with As, and reads the typed answers. Log
 * and the other callers read the answer right after Send, so they rely on the callback running
 * inside Send.
 */
using System.Linq;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using Xunit;

/// <summary>The request classes sent to the server stand-in, their typed answers read back.</summary>
public class ServerTests : GameTest
{
	static LogEventResponse Log(LogEventRequest_PostScore request)
	{
		LogEventResponse answer = null;
		request.Send(r => answer = r);
		return answer;
	}

	[Fact]
	public void EventsAndTheirChallengeTwinsReachTheServer()
	{
		LogChallengeEventResponse answer = null;
		As("p1", () => new LogEventRequest_SetSchool().Set_schoolName("建國中學").Send(r => { }));
		As("p2", () => new LogChallengeEventRequest_SetSchool().SetChallengeInstanceId("c1").Set_schoolName("北一女中").Send(r => { }));
		As("p2", () => new LogChallengeEventRequest_PostScore().SetChallengeInstanceId("c1").Set_passage("春曉").Set_score(4000).Send(r => answer = r));
		Assert.Equal(1, answer.ScriptData.GetInt("rank"));
		// p2's 4000 ms through the challenge twin is rank 1. p1's 5000 ms comes second. A slower
		// 6000 ms leaves p1's stored 5000 in place, and 憫農 keeps a separate ranking where p1 is
		// first.
		As("p1", () => Assert.Equal(2, Log(new LogEventRequest_PostScore().Set_passage("春曉").Set_score(5000)).ScriptData.GetInt("rank")));
		As("p1", () => Assert.Equal(2, Log(new LogEventRequest_PostScore().Set_passage("春曉").Set_score(6000)).ScriptData.GetInt("rank")));
		As("p1", () => Assert.Equal(1, Log(new LogEventRequest_PostScore().Set_passage("憫農").Set_score(9000)).ScriptData.GetInt("rank")));
		Assert.Equal(5000, Stored("p1").scores["春曉"]);

		LogEventResponse board = null;
		As("p1", () => new LogEventRequest_GetLeaderboard().Set_passage("春曉").Set_entryCount(1).Send(r => board = r));
		Assert.Equal("北一女中", Assert.Single(board.ScriptData.GetGSDataList("leaderboard")).GetString("school"));
		Assert.Equal(5000, board.ScriptData.GetInt("myScore"));
		Assert.Equal(2, board.ScriptData.GetInt("myRank"));
		// This request goes out as player1, who has no score, so myScore is null, and the rows
		// list times fastest first.
		new LogChallengeEventRequest_GetLeaderboard().SetChallengeInstanceId("c1").Set_passage("春曉").Set_entryCount(5).Send(r => answer = r);
		Assert.Equal(new double?[] { 4000, 5000 }, answer.ScriptData.GetGSDataList("leaderboard").Select(row => row.GetDouble("score")));
		Assert.Null(answer.ScriptData.GetInt("myScore"));

		LogEventResponse school = null;
		new LogEventRequest_GetSchool().Set_uid("p1").Send(r => school = r);
		Assert.Equal("建國中學", school.ScriptData.GetString("school"));
		new LogChallengeEventRequest_GetSchool().SetChallengeInstanceId("c1").Set_uid("p2").Send(r => answer = r);
		Assert.Equal("北一女中", answer.ScriptData.GetString("school"));
		GameSparks.Core.GS.Available = false;
		new LogEventRequest_GetSchool().Set_uid("p1").Send(r => school = r);
		Assert.True(school.HasErrors);
	}

	[Fact]
	public void PassageLeaderboardReadsPagesAndTheWindowAroundThePlayer()
	{
		for (int i = 1; i <= 5; i++)
			Seed("p" + i, "P" + i, "S", i == 5 ? "憫農" : "春曉", i * 1000);
		LeaderboardDataResponse_PassageLB page = null;
		// With scores 1000 to 5000 in seed order, offset 1 skips the best row, so two entries give
		// 2000 and 3000. The first entry is 1000, and the last two are p4's 春曉 and p5's 憫農, so
		// this leaderboard ranks both passages together.
		new LeaderboardDataRequest_PassageLB().SetEntryCount(2).SetOffset(1).SetIncludeFirst(1).SetIncludeLast(2).Send(r => page = r);
		Assert.Equal(new long?[] { 2000, 3000 }, page.Data_PassageLB.Select(row => row.score));
		Assert.Equal(new long?[] { 1000 }, page.First_PassageLB.Select(row => row.score));
		Assert.Equal(new[] { "春曉", "憫農" }, page.Last_PassageLB.Select(row => row.passage));

		AroundMeLeaderboardResponse_PassageLB around = null;
		As("p4", () => new AroundMeLeaderboardRequest_PassageLB().SetEntryCount(3).SetIncludeFirst(2).Send(r => around = r));
		// Around p4 the three rows centre on its 4000. Around p2 the window cannot start above the
		// best row, so it shifts to 1000 to 3000.
		Assert.Equal(new long?[] { 3000, 4000, 5000 }, around.Data_PassageLB.Select(row => row.score));
		Assert.Equal(new long?[] { 1000, 2000 }, around.First_PassageLB.Select(row => row.score));
		As("p2", () => new AroundMeLeaderboardRequest_PassageLB().SetEntryCount(3).Send(r => around = r));
		Assert.Equal(new long?[] { 1000, 2000, 3000 }, around.Data_PassageLB.Select(row => row.score));
	}
}
