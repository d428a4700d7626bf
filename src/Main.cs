/*
 * Builds the game's three levels and a prompt prefab in code, then drives them from commands on
 * standard input. Start registers a builder for each level index and the prompt resource with
 * Engine, and only then asks for level 0, because a level load calls the builder stored under that
 * index. The builders make named GameObject trees through the helpers Node, Label, Press and
 * Field, then wire the scripts' public fields and button listeners to those objects. Names and
 * nesting matter because objects are found by name or by path ending. Passages is shared: the
 * title screen makes one button per passage, and the race level's GameManager gets the same list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The program's start. In Unity the three levels, their prefabs and the SingleButtonPromt resource
/// were engine data; here they are built in code, plainly, with the names and links the scripts
/// look up, and the engine stand-in's host loop plays them from standard input.
/// </summary>
public static class Program {

	/// <summary>
	/// The list order sets the order of the title buttons. Each title is used both as its button's
	/// name and as the argument to SelectedLevel, and the "\n" in content separates the two lines
	/// of a poem.
	/// </summary>
	public static readonly List<GameManager.Passage> Passages = new List<GameManager.Passage> {
		new GameManager.Passage { title = "春曉", content = "春眠不覺曉，處處聞啼鳥。\n夜來風雨聲，花落知多少。" },
		new GameManager.Passage { title = "登鸛雀樓", content = "白日依山盡，黃河入海流。\n欲窮千里目，更上一層樓。" },
		new GameManager.Passage { title = "憫農", content = "鋤禾日當午，汗滴禾下土。\n誰知盤中飧，粒粒皆辛苦。" },
	};

	public static void Main() {
		// This must run before Run, because Run's first Frame is what loads the pending level.
		Start();
		Engine.Run(Console.In);
	}

	/// <summary>Registers the levels and the resource, then loads level 0.</summary>
	public static void Start() {
		// Engine runs these builders with its building flag set, so components added inside them
		// get Awake only after the whole level exists.
		Engine.RegisterLevel(0, BuildTitle);
		Engine.RegisterLevel(1, () => BuildRace(false));
		Engine.RegisterLevel(2, () => BuildRace(true));
		// This runs outside any level build, so the prompt's components get Awake at once. After
		// MakeAsset the prompt is left out of Live, which means it gets no Update and is never
		// killed by a later level load.
		Engine.RegisterResource("SingleButtonPromt", BuildPromt());
		Application.LoadLevel(0);
	}

	/// <summary>
	/// With a null parent the node is a root, and roots not marked kept are killed on the next
	/// level load. An inactive node hides its whole subtree from Find and Click.
	/// </summary>
	static GameObject Node(string name, Transform parent, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, Transform parent, string text = "") {
		Text label = Node(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The child label is named "Text", which lets Engine.Click find the button by its label. A
	/// null onClick leaves the button with no listener.
	/// </summary>
	static Button Press(string name, Transform parent, string label, Action onClick) {
		Button button = Node(name, parent).AddComponent<Button>();
		Label("Text", button.transform, label);
		if (onClick != null) {
			button.onClick.AddListener(onClick);
		}
		return button;
	}

	static void Field(string name, Transform parent, Action<string> onEndEdit) {
		Node(name, parent).AddComponent<InputField>().onEndEdit.AddListener(onEndEdit);
	}

	static GameObject BuildPromt() {
		GameObject promt = Node("SingleButtonPromt", null);
		// This builds the path
		// SingleButtonPromt/PromtBackground/BlackPanel/PromtText/ButtonGroup/ComfirmButton, with
		// the button group nested under the text node.
		Transform panel = Node("BlackPanel", Node("PromtBackground", promt.transform).transform).transform;
		Transform text = Label("PromtText", panel).transform;
		Press("ComfirmButton", Node("ButtonGroup", text).transform, "確定", null);
		return promt;
	}

	static void BuildTitle() {
		Transform canvas = Node("Canvas", null).transform;
		TitleScreen title = canvas.gameObject.AddComponent<TitleScreen>();

		Transform main = Node("MainScreen", canvas).transform;
		foreach (GameManager.Passage passage in Passages) {
			string passageTitle = passage.title;
			// Each lambda passes the title of its own passage, for example "春曉" for the first
			// button.
			Press(passageTitle, main, passageTitle, () => title.SelectedLevel(passageTitle));
		}
		Press("SettingsButton", main, "修改玩家資訊", title.ChangeUserSettings);
		Press("FacebookButton", main, "Facebook", title.OpenFacebookPage);
		Press("EmailButton", main, "Email", title.SendEmail);
		// Only the main screen is added to screens. The confirm, loading and account screens are
		// reached only through their own fields.
		title.screens.Add(main.gameObject);

		// This screen starts inactive, so its buttons cannot be clicked until it is switched on.
		Transform comfirm = Node("ComfirmScreen", canvas, false).transform;
		title.comfirmScreen = comfirm.gameObject;
		title.titleText = Label("TitleText", comfirm);
		title.leaderboardText = Label("LeaderboardText", comfirm);
		title.myScoreText = Label("MyScoreText", comfirm);
		// GetComponent finds a RectTransform here because every GameObject gets one when it is
		// created.
		title.lbEntryParent = Node("LeaderboardEntries", comfirm).GetComponent<RectTransform>();
		Press("SinglePlayerButton", comfirm, "競賽模式", title.StartSinglePlayer);
		Press("PracticeButton", comfirm, "練習模式", title.StartPractice);
		Press("MultiplayerButton", comfirm, "雙人模式", title.StartMultiplayer);
		Press("CloseButton", comfirm, "返回", title.CloseComfirmScreen);

		title.loadingScreen = Node("LoadingScreen", canvas, false);
		Label("Text", title.loadingScreen.transform, "載入中");

		Transform account = Node("AccountScreen", canvas, false).transform;
		title.accountScreen = account.gameObject;
		Transform background = Node("Background", account).transform;
		Field("UserNameIF", background, title.ChangePlayerName);
		Field("SchoolNameIF", background, title.ChangeSchoolName);
		Press("SaveButton", background, "儲存", title.ComfirmUserDataChange);

		// The entry template is made as a root and then turned into an asset, so its Text
		// components never get Awake, Update, or a kill at level load. Only clones of it take part
		// in the level.
		GameObject entry = new GameObject("LeaderboardEntry");
		foreach (string part in new[] { "RankText", "EntryName", "EntrySchool", "EntryTime" }) {
			Label(part, entry.transform);
		}
		title.lbEntryPrefab = Engine.MakeAsset(entry);

		Node("LeaderboardData", null).AddComponent<LeaderboardData>();
		Node("GameSparksManager", null).AddComponent<GameSparksManager>();
	}

	/// <summary>Level 1 (solo, with the race) or level 2 (multiplayer, no race).</summary>
	static void BuildRace(bool isMultiplayer) {
		Transform canvas = Node("Canvas", null).transform;
		GameManager gm = Node("GameManager", null).AddComponent<GameManager>();
		gm.isMultiplayer = isMultiplayer;
		gm.passages = Passages;
		// The connecting screen starts inactive.
		gm.connectingScreen = Node("ConnectingScreen", canvas, false);

		PlayerBoard board = Node("PlayerBoard", canvas).AddComponent<PlayerBoard>();
		board.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 960);
		Transform countDown = Node("CountDownScene", board.transform).transform;
		board.countDownScene = countDown.gameObject;
		board.titleText = Label("TitleText", countDown);
		board.countDownText = Label("CountDownText", countDown);
		board.countDownText.gameObject.SetActive(false);
		board.readyButton = Press("ReadyButton", countDown, "準備", board.ReadyButtonPressed);

		Transform game = Node("GameScene", board.transform, false).transform;
		board.gameScene = game.gameObject;
		board.timeText = Label("TimeText", game);
		board.scoreText = Label("ScoreText", game);
		board.leftText = Label("LeftText", game);
		board.rightText = Label("RightText", game);
		board.centerText = Label("CenterText", game);
		board.buttonPanel = Node("ButtonPanel", game).transform;
		// board.buttons starts empty. Button1 to Button3 are made under buttonPanel with empty
		// labels and no listeners.
		board.buttons = new List<Button>();
		for (int i = 1; i <= 3; i++) {
			Press("Button" + i, board.buttonPanel, string.Empty, null);
		}

		Transform result = Node("ResultScene", board.transform, false).transform;
		board.resultScene = result.gameObject;
		board.finishTimeText = Label("FinishTimeText", result);
		board.finishTitleText = Label("FinishTitleText", result);
		// finalRankText is a GameManager field, even though the label sits in the board's result
		// scene.
		gm.finalRankText = Label("FinalRankText", result);
		Press("HomeButton", result, "回到主畫面", board.ReturnToHome);
		board.blockMask = Node("BlockMask", board.transform, false);
		// Level 2 returns here, so it has no RaceManager, camera, prefabs or PassageText.
		if (isMultiplayer) {
			return;
		}

		RaceManager race = Node("RaceManager", null).AddComponent<RaceManager>();
		// Prefabs are assets, so they stay idle until cloned, and the clones get Awake.
		race.playerPrefab = Engine.MakeAsset(new GameObject("Player"));
		GameObject ghost = new GameObject("Ghost");
		Node("Name", ghost.transform).AddComponent<TextMesh>();
		race.ghostPrefab = Engine.MakeAsset(ghost);
		race.goalPrefab = Engine.MakeAsset(new GameObject("Goal"));
		race.buildingPrefab = Engine.MakeAsset(new GameObject("Building"));
		// Clone copies public fields, so a clone made with Instantiate(original) keeps x = 20.
		// Instantiate with a position overwrites it.
		race.buildingPrefab.transform.position = new Vector3(20, 0, 0);
		race.followOffset = new Vector3(0, 5, -20);
		// The camera starts at followOffset, (0, 5, -20).
		Node("Camera", null).AddComponent<Camera>().transform.position = race.followOffset;
		Node("PassageText", null).AddComponent<TextMesh>();
	}
}
