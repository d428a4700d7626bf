/*
 * Starts the game through Program and works the title level by object names with Engine.Click and
 * Engine.Type. It then checks which screens exist, the open prompts and the server records. Title
 * looks the Canvas up afresh each time because failures reload the level and replace it.
 */
using System.Linq;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The title level as Main builds it, played through the host's clicks and typing.</summary>
public class TitleTests : GameTest
{
	static TitleScreen Title { get { return GameObject.Find("Canvas").GetComponent<TitleScreen>(); } }

	static string Field(string name) { return Title.accountScreen.transform.Find("Background/" + name).GetComponent<InputField>().text; }

	[Fact]
	public void NewDeviceGetsTheAccountForm()
	{
		StartGame();
		Assert.True(Shown("AccountScreen"));
		Assert.False(Shown("MainScreen"));
		// A new device already has a server record, with no scores, before any form is filled.
		Assert.True(Stored("player1").scores.Count == 0);
	}

	[Fact]
	public void ReturningPlayerWithSchoolLandsOnTheMainScreenWithTheFormFilled()
	{
		Seed("player1", "Amy", "建國中學");
		StartGame();
		Assert.True(Shown("MainScreen"));
		Assert.False(Shown("AccountScreen"));
		Assert.False(Shown("LoadingScreen"));
		Assert.Equal("Amy", Field("UserNameIF"));
		Assert.Equal("建國中學", Field("SchoolNameIF"));
	}

	[Fact]
	public void UnreachableServerAtSignInPromptsAndReloadsTheTitle()
	{
		GS.Available = false;
		StartGame();
		GameObject first = GameObject.Find("Canvas");
		// Within three seconds the prompt shows, the first Canvas is destroyed and a new title
		// stands in its place.
		Engine.Wait(3);
		Assert.StartsWith("無法連接到伺服器", Assert.Single(Prompts()));
		Assert.False(first);
		Assert.NotNull(GameObject.Find("Canvas").GetComponent<TitleScreen>());
	}

	[Fact]
	public void GoodNameAndSchoolAreStoredAndOpenTheMainScreen()
	{
		StartGame();
		Engine.Type("UserNameIF", "Amy");
		Engine.Type("SchoolNameIF", "建國中學");
		Engine.Click("SaveButton");
		Assert.Equal("Amy", Stored("player1").name);
		Assert.Equal("建國中學", Stored("player1").school);
		Assert.Equal(2, Prompts().Count);
		// Saving leaves two prompts open, the settings message being the newer one. The confirm
		// click closes the older prompt, leaving that message alone.
		Assert.StartsWith("玩家資訊設定完畢", Prompts()[1]);
		Assert.True(Shown("MainScreen"));
		Assert.False(Shown("AccountScreen"));
		Engine.Click("ComfirmButton");
		Assert.StartsWith("玩家資訊設定完畢", Assert.Single(Prompts()));
	}

	[Fact]
	public void BadNameOrSchoolGivesItsPromptAndStoresNothing()
	{
		StartGame();
		Engine.Type("SchoolNameIF", "建國中學");
		Engine.Click("SaveButton");
		Engine.Type("UserNameIF", "Amy");
		Engine.Type("SchoolNameIF", string.Empty);
		Engine.Click("SaveButton");
		Engine.Type("SchoolNameIF", "建國 中學");
		Engine.Click("SaveButton");
		// One prompt per failed save, in order: empty name, empty school, then a school with a
		// space.
		Assert.Equal(new[] { "暱稱長度過短", "學校名稱過短", "名稱內不可包含空格" }, Prompts());
		Assert.Null(Stored("player1").school);
		Assert.True(Shown("AccountScreen"));
	}

	[Fact]
	public void AccountSettingsChangeTheNameLater()
	{
		Seed("player1", "Amy", "建國中學");
		StartGame();
		Engine.Click("SettingsButton");
		Assert.False(Shown("MainScreen"));
		Assert.Equal("Amy", Field("UserNameIF"));
		Engine.Type("UserNameIF", "Ben");
		Engine.Click("SaveButton");
		Assert.Equal("Ben", Stored("player1").name);
		Title.OpenAccountSettings();
		// Opening settings directly, not through the settings button, leaves both fields empty.
		Assert.Equal(string.Empty, Field("UserNameIF"));
		Assert.Equal(string.Empty, Field("SchoolNameIF"));
	}

	[Fact]
	public void ChoosingAPassageShowsItsLeaderboardAndKeepsTheRows()
	{
		Seed("player1", "Amy", "建國中學");
		Seed("player2", "Ben", "北一女中", "春曉", 12345);
		Seed("player3", "Cat", "成功高中", "春曉", 61005);
		StartGame();
		Engine.Click("春曉");
		Assert.Equal("春曉", Text("ComfirmScreen/TitleText"));
		Assert.Equal("你還沒有玩過這篇文章", Text("MyScoreText"));
		Transform rows = Title.lbEntryParent;
		Assert.Equal(2, rows.Cast<Transform>().Count());
		Transform first = rows.Find("LeaderboardEntry(Clone)");
		// Each row shows rank, name, school and time; 12345 ms reads as 00:12:345.
		Assert.Equal(new[] { "1", "Ben", "北一女中", "00:12:345" }, System.Array.ConvertAll(first.GetComponentsInChildren<Text>(), t => t.text));
		Assert.Equal(2, LeaderboardData.instance.leaderboard.Count);
		Assert.Equal("Cat", LeaderboardData.instance.leaderboard[1].userName);

		Engine.Click("CloseButton");
		Assert.False(Shown("ComfirmScreen"));
		As("player1", () => new GameSparks.Api.Requests.LogEventRequest_PostScore().Set_passage("春曉").Set_score(20000).Send(r => { }));
		Engine.Click("春曉");
		// player1's 20000 ms falls between Ben's 12345 and Cat's 61005, giving rank 2. Rows go
		// from two to three, so the list is rebuilt rather than appended to.
		Assert.Equal("個人記錄：00:20:000 排名：2", Text("MyScoreText"));
		Assert.Equal(3, LeaderboardData.instance.leaderboard.Count);
		Assert.Equal(3, rows.Cast<Transform>().Count());

		Engine.Click("CloseButton");
		Engine.Click("登鸛雀樓");
		Assert.Equal("還沒有人玩過這篇文章", Text("LeaderboardText"));
		Assert.Equal("你還沒有玩過這篇文章", Text("MyScoreText"));
		// A passage nobody has played gives the empty-board text and an empty stored list.
		Assert.Empty(LeaderboardData.instance.leaderboard);
	}

	[Fact]
	public void ServerErrorOnChoosingAPassagePromptsAndReloadsTheTitle()
	{
		Seed("player1", "Amy", "建國中學");
		StartGame();
		GameObject first = GameObject.Find("Canvas");
		GS.Available = false;
		Engine.Click("春曉");
		Assert.StartsWith("無法取得排行榜數據", Assert.Single(Prompts()));
		Assert.False(first);
		Assert.False(Shown("ComfirmScreen"));
	}

	[Fact]
	public void EachModeSetsItsHintAndLoadsItsLevel()
	{
		Seed("player1", "Amy", "建國中學");
		StartGame();
		foreach ((string button, int hint, bool race) in new[] { ("SinglePlayerButton", 0, true), ("PracticeButton", 1, true), ("MultiplayerButton", 1, false) })
		{
			// Each mode leaves the title, so the loop reloads level 0 first.
			LoadLevel(0);
			Engine.Click("春曉");
			Engine.Click(button);
			Assert.Equal(hint, PlayerPrefs.GetInt("Hint", -1));
			Assert.Equal("春曉", PlayerPrefs.GetString("Title", null));
			// Single and practice load a level with a RaceManager; only multiplayer sets
			// isMultiplayer and has none.
			Assert.Equal(!race, GameObject.Find("GameManager").GetComponent<GameManager>().isMultiplayer);
			Assert.Equal(race, Shown("RaceManager"));
		}
	}

	[Fact]
	public void ContactButtonsOpenTheirUrls()
	{
		Seed("player1", "Amy", "建國中學");
		StartGame();
		Engine.Click("FacebookButton");
		Engine.Click("EmailButton");
		// The OpenURL stub writes its marker and the address to output. Splitting on that marker
		// gives earlier output at 0, Facebook at 1 and email at 2.
		string[] urls = output.ToString().Split("OpenURL ");
		Assert.StartsWith("http://www.facebook.com/examplepage", urls[1]);
		Assert.StartsWith("mailto:support@mail.example?subject=%e7%af%84%e6%96%87%e7%88%ad%e9%9c%b8%e6%9f%a5%e8%a9%a2&body=%e3%80%90", urls[2]);
		// The body holds the device model, PC in the stub, followed by two encoded newlines, and
		// the operating system with spaces as %20. No '+' may appear, although the stub's
		// EscapeURL encodes spaces as '+'.
		Assert.Contains("PC%0a%0a", urls[2]);
		Assert.Contains(System.Web.HttpUtility.UrlEncode(SystemInfo.operatingSystem).Replace("+", "%20"), urls[2]);
		Assert.DoesNotContain("+", urls[2]);
	}

	[Fact]
	public void APromptShowsItsMessageUntilConfirmed()
	{
		StartGame();
		PromtWindow.Open("你好");
		Assert.Equal("你好", Assert.Single(Prompts()));
		Engine.Click("確定");
		Assert.Empty(Prompts());
	}
}
