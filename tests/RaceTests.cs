/*
 * Plays the race levels through the host. ToRace seeds the server, starts the game and picks 春曉
 * and a mode on the title. Started also clicks Ready and waits out the three-second countdown. Tap
 * clicks a button whose label is, or is not, the next character still owed. Positions are read
 * along z, where the tests expect 75 units a character, and finished runs are checked in the
 * server store through Stored.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The solo and multiplayer levels as Main builds them, reached from the title.</summary>
public class RaceTests : GameTest
{
	static PlayerBoard Board(string name = "PlayerBoard") { return GameObject.Find(name).GetComponent<PlayerBoard>(); }

	static float Z(string name) { return GameObject.Find(name).transform.position.z; }

	/// <summary>Signs in, chooses 春曉 on the title (Ben's 10 s run on its leaderboard) and starts a mode.</summary>
	static PlayerBoard ToRace(string modeButton)
	{
		// The seeds go in before StartGame so the server already holds them. Amy has no score,
		// which leaves Ben's 10000 ms as the only 春曉 entry.
		Seed("player1", "Amy", "建國中學");
		Seed("player2", "Ben", "北一女中", "春曉", 10000);
		StartGame();
		Engine.Click("春曉");
		Engine.Click(modeButton);
		return Board();
	}

	static PlayerBoard Started(string modeButton)
	{
		PlayerBoard board = ToRace(modeButton);
		Engine.Click("ReadyButton");
		Engine.Wait(3);
		return board;
	}

	static Button Tap(PlayerBoard board, bool right = true)
	{
		// remainNPPassage starts with the character the board wants next; when right is false,
		// fits accepts any other label. RefreshButtons runs until some button fits, and the click
		// uses the board's own path so it works for either multiplayer board.
		string next = board.remainNPPassage[0].ToString();
		System.Func<Button, bool> fits = b => (b.GetComponentInChildren<Text>().text == next) == right;
		while (!board.buttons.Any(fits))
			board.RefreshButtons();
		Button button = board.buttons.First(fits);
		Engine.Click(board.gameObject.name + "/GameScene/ButtonPanel/" + button.gameObject.name);
		return button;
	}

	[Fact]
	public void SetUpFindsThePassageAndPlacesTheGoalAndGhosts()
	{
		PlayerBoard board = ToRace("PracticeButton");
		Assert.Equal("春曉", Text("CountDownScene/TitleText"));
		Assert.Equal("春曉", GameObject.Find("PassageText").GetComponent<TextMesh>().text);
		Assert.Equal("春", board.centerText.text);
		// 20 is the count of characters left to tap: the passage's 24 less its four punctuation
		// marks.
		Assert.Equal("20", board.scoreText.text);
		Assert.Equal("眠不覺曉，處處聞啼鳥。夜來風雨聲，花落知多少。", board.rightText.text);
		// 20 characters times 75 units puts the goal at 1500.
		Assert.Equal(20 * 75f, Z("Goal(Clone)"));
		Assert.Equal("Ben", GameObject.Find("Ghost(Clone)/Name").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void UnknownTitleLogsAndSetsNothingUp()
	{
		PlayerPrefs.SetString("Title", "無此文");
		Program.Start();
		LoadLevel(1);
		Assert.Contains("Cant find passage", output.ToString());
		Assert.Equal(string.Empty, Board().titleText.text);
		Assert.False(Shown("Goal(Clone)"));
	}

	[Fact]
	public void ReadyCountsDownThenRunsTheTimerAndTheRace()
	{
		PlayerBoard board = ToRace("SinglePlayerButton");
		Assert.Equal(string.Empty, board.rightText.text);
		Engine.Click("ReadyButton");
		Assert.False(Shown("ReadyButton"));
		Assert.False(Shown("CountDownScene/TitleText"));
		foreach (string count in new[] { "3", "2", "1" })
		{
			Assert.Equal(count, Text("CountDownText"));
			Assert.False(Shown("GameScene"));
			Engine.Wait(1);
		}
		Assert.False(Shown("CountDownScene"));
		Assert.True(RaceManager.instance.started);
		Engine.Wait(1.005f);
		// Times read minutes:seconds:milliseconds, as 12345 ms shows as 00:12:345 elsewhere, so
		// 1.005 s into the race allows 00:01:000 to 00:01:099.
		Assert.Matches(new Regex("^00:01:0[0-9]{2}$"), Text("TimeText"));
	}

	[Fact]
	public void RightTapsMoveTheTextAndStepTheRunner()
	{
		PlayerBoard board = Started("PracticeButton");
		for (int i = 0; i < 5; i++)
			Tap(board);
		// Five taps also carry the comma after 曉 into leftText, so punctuation passes with the
		// character before it.
		Assert.Equal("春眠不覺曉，", board.leftText.text);
		Assert.Equal("15", Text("ScoreText"));
		Assert.Equal("處", board.centerText.text);
		Assert.Equal("處聞啼鳥。夜來風雨聲，花落知多少。", board.rightText.text);
		Assert.Contains(board.buttons, b => b.GetComponentInChildren<Text>().text == "處");
		Engine.Wait(2);
		// After five steps the runner must be within one unit short of 375.
		Assert.InRange(Z("Player(Clone)"), 5 * 75f - 1, 5 * 75f);

		int right = board.buttons.FindIndex(b => b.GetComponentInChildren<Text>().text == "處");
		// A, S and D press the first, second and third button.
		Engine.Key(new[] { KeyCode.A, KeyCode.S, KeyCode.D }[right]);
		Assert.Equal("14", Text("ScoreText"));
		// leftText drops 春 and keeps only the last six characters passed.
		Assert.Equal("眠不覺曉，處", board.leftText.text);
	}

	[Fact]
	public void WrongTapMarksXAndBlocksTheBoardForASecond()
	{
		PlayerBoard board = Started("SinglePlayerButton");
		Button wrong = Tap(board, false);
		Assert.Equal("X", wrong.GetComponentInChildren<Text>().text);
		Assert.False(wrong.enabled);
		Assert.True(Shown("BlockMask"));
		Tap(board);
		// A tap made while the mask is up leaves the score at 20.
		Assert.Equal("20", Text("ScoreText"));
		Engine.Wait(1);
		Assert.False(Shown("BlockMask"));
		Tap(board);
		Assert.Equal("19", Text("ScoreText"));
		Assert.True(wrong.enabled);
	}

	[Fact]
	public void FinishPostsTheTimeShowsTheRankAndReturnsHome()
	{
		Seed("player3", "Cat", "成功高中", "春曉", 100);
		PlayerBoard board = Started("SinglePlayerButton");
		Engine.Wait(1);
		while (board.remainNPPassage.Length > 0 && Shown("GameScene"))
			Tap(board);
		Assert.Equal("本次排名：2", Text("FinalRankText"));
		long ms = Stored("player1").scores["春曉"];
		// Amy waited 1 s before tapping, so her time is just over a second. Cat's 100 ms is faster
		// and Ben's 10000 ms slower, giving rank 2.
		Assert.InRange(ms, 1300, 1400);
		// ms - 1000 is the millisecond part, valid while ms lies between 1000 and 1999.
		Assert.Equal(string.Format("00:01:{0:D3}", ms - 1000), Text("FinishTimeText"));
		Assert.Equal("春曉", Text("FinishTitleText"));
		Assert.False(Shown("ConnectingScreen"));

		Engine.Click("HomeButton");
		Assert.NotNull(GameObject.Find("Canvas").GetComponent<TitleScreen>());
	}

	[Fact]
	public void ServerErrorOnPostingPromptsAndReturnsToTheTitle()
	{
		PlayerBoard board = Started("SinglePlayerButton");
		while (board.remainNPPassage.Length > 1)
			Tap(board);
		GS.Available = false;
		Tap(board);
		Assert.StartsWith("遞交分數失敗", Assert.Single(Prompts()));
		Assert.NotNull(GameObject.Find("Canvas").GetComponent<TitleScreen>());
		Assert.False(Stored("player1").scores.ContainsKey("春曉"));
	}

	[Fact]
	public void TheCameraFollowsBuildingsMoveAheadAndGhostsRunTheirTimes()
	{
		PlayerBoard board = Started("SinglePlayerButton");
		Assert.Equal(400f, Z("Building(Clone)"));
		Tap(board);
		Tap(board);
		Engine.Wait(2);
		Assert.InRange(Z("Camera"), Z("Player(Clone)") - 20.5f, Z("Player(Clone)") - 19.5f);
		// Ben's ghost covers the 1500-unit course in his 10 s, so at inGameTime t it should be
		// near t / 10 * 1500, for example 225 at 1.5 s, trailing by at most 3.
		Assert.InRange(Z("Ghost(Clone)"), PlayerBoard.inGameTime / 10 * 1500 - 3, PlayerBoard.inGameTime / 10 * 1500);
	}

	[Fact]
	public void MultiplayerBoardsWaitForBothAndPlayOnTheirOwn()
	{
		PlayerPrefs.SetString("Title", "春曉");
		PlayerPrefs.SetInt("Hint", 1);
		Program.Start();
		LoadLevel(2);
		PlayerBoard first = Board(), second = Board("PlayerBoard(Clone)");
		Assert.Equal(1, second.playerID);
		Assert.Equal(180f, second.transform.eulerAngles.z);
		Assert.Equal("春", second.centerText.text);

		Engine.Click("PlayerBoard/CountDownScene/ReadyButton");
		// One ready board alone starts no countdown; both count from 3 together once the second is
		// ready.
		Assert.False(Shown("CountDownText"));
		Engine.Click("PlayerBoard(Clone)/CountDownScene/ReadyButton");
		Assert.Equal("3", Text("PlayerBoard/CountDownScene/CountDownText"));
		Assert.Equal("3", Text("PlayerBoard(Clone)/CountDownScene/CountDownText"));
		Engine.Wait(3);
		Tap(second);
		Assert.Equal("19", second.scoreText.text);
		Assert.Equal("20", first.scoreText.text);
		while (Shown("PlayerBoard(Clone)/GameScene"))
			Tap(second);
		Assert.True(Shown("PlayerBoard(Clone)/ResultScene"));
		Assert.False(Shown("PlayerBoard/ResultScene"));
		// A finished multiplayer run posts nothing to the server store.
		Assert.Empty(GameServer.Load());
	}
}
