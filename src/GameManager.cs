/*
 * Sets up a typing race for the passage chosen in PlayerPrefs by looking up the passage text by
 * title. It hands the text to one PlayerBoard, or in multiplayer also to a mirrored second board.
 * In single player it relays board events to the RaceManager. Boards call back when ready, when
 * the countdown ends and on each correct pick. In single player the finished time is posted to
 * GameSparks and the returned rank is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameSparks.Api.Requests;

public class GameManager : MonoBehaviour {

	[System.Serializable]
	public class Passage {
		public string title;
		[Multiline] public string content;
	}

	public static GameManager instance;	
	public bool isMultiplayer;
	public List<Passage> passages = new List<Passage> ();
	public List<PlayerBoard> players = new List<PlayerBoard> ();
	public GameObject connectingScreen;
	public Text finalRankText;
	public string currentTitle = string.Empty;
	public string currentContent = string.Empty;
	RaceManager rm;

	void Awake() {
		instance = this;
	}

	void Start() {

		rm = RaceManager.instance;

		// With no stored title, "Test Mode" is used, and it must match a Passage title in the list
		// or setup stops below.
		currentTitle = PlayerPrefs.GetString ("Title", "Test Mode");
		if(!isMultiplayer) {
			GameObject.Find ("PassageText").GetComponent<TextMesh> ().text = currentTitle;
		}
		bool hint = PlayerPrefs.GetInt ("Hint", 0) == 1;
		currentContent = string.Empty;
		foreach (Passage tPassage in passages) {
			if (tPassage.title == currentTitle) {
				currentContent = tPassage.content;
				break;
			}
		}
		// An unmatched title leaves content empty and returns here, so no board is initialized.
		if (currentContent == string.Empty) {
			Debug.LogError ("Cant find passage");
			return;
		}
		GameObject mainBoard = GameObject.Find ("PlayerBoard");
		players.Add (mainBoard.GetComponent<PlayerBoard> ());
		if (isMultiplayer) {
			// The clone of the first board is rotated 180 degrees and moved up by half its height,
			// giving a second board turned the other way under the same parent.
			GameObject secondBoard = GameObject.Instantiate(mainBoard);
			secondBoard.transform.SetParent (mainBoard.transform.parent);
			RectTransform rt = secondBoard.GetComponent<RectTransform> ();
			rt.localScale = Vector3.one;
			rt.Rotate (0, 0, 180);
			rt.anchoredPosition = new Vector2 (0, rt.sizeDelta.y / 2);
			players.Add(secondBoard.GetComponent<PlayerBoard>());
			players [1].playerID = 1;
		}
		foreach(PlayerBoard pb in players) {
			pb.hintMode = hint;
			pb.InitGame (currentTitle, currentContent);
		}

		if (!isMultiplayer) {
			// stepCount is the passage length without punctuation or whitespace, so the race has
			// one step per correct character.
			rm.Init (players[0].stepCount);
		}
	}

	public void OnPlayerReady() {
		bool check = true;
		foreach (PlayerBoard pb in players) {
			if (!pb.isReady) {
				check = false;
			}
		}
		if (check) {
			foreach (PlayerBoard pb in players) {
				pb.StartCountdown ();
			}
		}
		if(!isMultiplayer) {
			StartCoroutine(rm.ReadyGame());
		}
	}

	public void OnCountdownFinished() {
		if (!isMultiplayer) {
			rm.StartGame ();
		}
	}

	public void OnPlayerCorrect(int playerID) {
		if (!isMultiplayer) {
			rm.NextStep ();
		}
	}

	public void SubmitScore(float timeInSecond) {
		connectingScreen.SetActive (true);
		Debug.Log ("TrySubmitScore");
		// 12.345 s becomes 12345, and any fraction of a millisecond is dropped.
		int timeInMilliseconds = (int)(timeInSecond * 1000);
		new GameSparks.Api.Requests.LogEventRequest_PostScore()
			.Set_score(timeInMilliseconds)
			.Set_passage(currentTitle)
			.Send((response) => {
				connectingScreen.SetActive (false);
				// On error the prompt shows the raw response and scene 0 is loaded, so the clear
				// screen is never shown.
				if (response.HasErrors) {
					PromtWindow.Open ("遞交分數失敗，自動回到主畫面。詳細錯誤：\n" + response.JSONString);
					Application.LoadLevel (0);
					return;
				}
				finalRankText.text = "本次排名：" + response.ScriptData.GetInt ("rank").ToString ();
				players[0].SwitchClearScreen ();
			});
	}

	public void OnPlayerWrong(int playerID) {
		
	}
}
