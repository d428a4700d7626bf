/*
 * Runs one player's character-picking race over a passage. InitGame strips punctuation and
 * whitespace to get the sequence of target characters. The player must pick each next character
 * from a row of buttons, one random button of which is set to it. The ready button, a three-second
 * countdown and then a timer drive play, and a wrong pick locks input for a second. Clearing the
 * passage stops the timer and either shows the result or submits the time through GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class PlayerBoard : MonoBehaviour
{

	[Multiline]
	public string testPassage;

	public GameObject countDownScene;
	public GameObject gameScene;
	public GameObject resultScene;
	public GameObject blockMask;
	public Text titleText;
	public Text countDownText;
	public Button readyButton;
	public Text timeText;
	public Text scoreText;
	public Text leftText;
	public Text rightText;
	public Text centerText;
	public Text finishTimeText;
	public Text finishTitleText;
	public Transform buttonPanel;
	public List<Button> buttons;
	public string rawPassage;
	public string noPunchPassage;
	public string remainNPPassage;
	public int passageLength;
	public bool isReady;
	public bool hintMode;
	float startTime;
	float finalTime;
	bool isPlaying;
	bool isPenalty;
	int currentPointer;
	public int playerID;
	public int stepCount;
	public static float inGameTime;

	IEnumerator CountDown()
	{
		int time = 3;
		while (time > 0) {

			countDownText.text = time.ToString ();
			yield return new WaitForSeconds (1);
			time--;
		}
		GameManager.instance.OnCountdownFinished ();
		StartGame ();
	}

	IEnumerator StartTimer()
	{
		startTime = Time.time;
		while (isPlaying) {
			// For example, 75.25 s shows as 01:15:250, and minutes wrap at 60 since hours are not
			// shown.
			TimeSpan t = TimeSpan.FromSeconds (Time.time - startTime);
			inGameTime = (float)t.TotalSeconds;
			timeText.text = string.Format ("{0:D2}:{1:D2}:{2:D3}", t.Minutes, t.Seconds, t.Milliseconds);
			yield return new WaitForEndOfFrame ();
		}
	}

	IEnumerator DoPenalty()
	{
		isPenalty = true;
		blockMask.SetActive (true);
		yield return new WaitForSeconds (1f);
		blockMask.SetActive (false);
		isPenalty = false;
	}

	public void InitGame(string title, string passage) {
		titleText.text = title;
		finishTitleText.text = title;
		leftText.text = string.Empty;
		rightText.text = string.Empty;
		centerText.text = string.Empty;
		currentPointer = 0;
		inGameTime = 0;
		noPunchPassage = string.Empty;
		// Punctuation is removed first and whitespace afterwards; rawPassage keeps its punctuation
		// so the left and right strips can show it.
		for (int i = 0; i < passage.Length; i++) {
			if (!char.IsPunctuation (passage [i])) {
				noPunchPassage += passage [i];
			}
		}
		rawPassage = passage.Replace("\n", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty).Replace(" ", string.Empty);
		noPunchPassage = noPunchPassage.Replace("\n", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty).Replace(" ", string.Empty);
		remainNPPassage = noPunchPassage;
		stepCount = noPunchPassage.Length;
		buttons.AddRange (buttonPanel.GetComponentsInChildren<Button> ());
		foreach (Button b in buttons) {
			b.onClick.AddListener (() => {
				this.OnButtonPressed (b.GetComponentInChildren<Text> ());
			});
		}
		RefreshButtons ();
		scoreText.text = remainNPPassage.Length.ToString ();
		if (hintMode) {
			// Hint mode shows everything after the first raw character on the right, with the
			// first target in the center.
			rightText.text = rawPassage.Remove (0, 1);
		}
		centerText.text = noPunchPassage [0].ToString ();
	}

	public void StartCountdown() {
		countDownText.gameObject.SetActive (true);
		titleText.gameObject.SetActive (false);
		StartCoroutine (CountDown ());
	}

    public void ReadyButtonPressed() {
		isReady = true;
		readyButton.gameObject.SetActive (false);
		GameManager.instance.OnPlayerReady ();
    }

	public void StartGame() {
		countDownScene.SetActive (false);
		gameScene.SetActive (true);
		isPlaying = true;
		StartCoroutine (StartTimer ());
	}

	public void RefreshButtons() {
		// One random slot gets the next needed character; the rest get random passage characters,
		// which may also match it.
		int rand = UnityEngine.Random.Range (0, buttons.Count);
		for (int i = 0; i < buttons.Count; i++) {
			buttons [i].enabled = true;
			Text t = buttons [i].GetComponentInChildren<Text> ();
			if (i == rand) {
				t.text = remainNPPassage [0].ToString ();
			} else {
				t.text = noPunchPassage [UnityEngine.Random.Range (0, noPunchPassage.Length)].ToString ();
			}
		}
	}

    public void OnButtonPressed(Text t) {

		if (isPenalty || !isPlaying) {
			return;
		}
		// Matching is by label text, so any button showing the needed character counts as correct.
		if (t.text == remainNPPassage[0].ToString()) {
			OnCorrectAnswer ();
		} else {
			OnWrongAnswer (t);
		}

	}

	public void OnWrongAnswer(Text t) {
		StartCoroutine (DoPenalty ());
		t.GetComponentInParent<Button> ().enabled = false;
		t.text = "X";
		GameManager.instance.OnPlayerWrong (playerID);
	}

	public void OnCorrectAnswer() {
		GameManager.instance.OnPlayerCorrect (playerID);

		// With one character left, this pick is the last one and ends the game instead.
		if (remainNPPassage.Length >= 2) {
			centerText.text = hintMode ? remainNPPassage [1].ToString () : string.Empty;
			if (leftText.text.Length > 5) {
				leftText.text = leftText.text.Remove (0, 1);
			}
			// Appends the current raw character plus any punctuation right after it and stops
			// before the next non-punctuation character; each appended character also trims one
			// off the hint strip.
			while (currentPointer < rawPassage.Length) {
				leftText.text = leftText.text + rawPassage [currentPointer];
				if (hintMode) {
					rightText.text = rightText.text.Remove (0, 1);
				}
				currentPointer++;
				if (!char.IsPunctuation (rawPassage [currentPointer])) {
					break;
				}
			}

			remainNPPassage = remainNPPassage.Remove (0, 1);
			scoreText.text = remainNPPassage.Length.ToString ();
		} else {
			OnClearGame ();
			return;
		}

		RefreshButtons ();
	}

	void Update() {

		// Only player 0 gets keyboard input: A, S and D press the first three buttons if they are
		// enabled.
		if (playerID == 0) {
			if (Input.GetKeyDown (KeyCode.A) && buttons [0].enabled) {
				Debug.Log ("TRy down");
				buttons [0].onClick.Invoke ();
			}
			if (Input.GetKeyDown (KeyCode.S) && buttons [1].enabled) {
				buttons [1].onClick.Invoke ();
			}
			if (Input.GetKeyDown (KeyCode.D) && buttons [2].enabled) {
				buttons [2].onClick.Invoke ();
			}
		}

	}

	//遊戲結束，計算時間
	public void OnClearGame() {
		//計時結束
		gameScene.SetActive(false);

		// startTime is set when the timer coroutine starts, so the countdown is not counted.
		finalTime = Time.time - startTime;

		isPlaying = false;

		if (GameManager.instance.isMultiplayer) {
			// Multiplayer shows the result at once; single player waits for GameManager to submit
			// the score and then call SwitchClearScreen.
			SwitchClearScreen ();
		} else {
			GameManager.instance.SubmitScore (finalTime);
		}
	}

	//鳴柷演出
	public void SwitchClearScreen() {
		resultScene.SetActive(true);
		TimeSpan t = TimeSpan.FromSeconds (finalTime);
		finishTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D3}", t.Minutes, t.Seconds, t.Milliseconds);
	}

	public void ReturnToHome() {
		Application.LoadLevel (0);
	}
}
