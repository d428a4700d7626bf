/*
 * Drives the title scene: on Start a coroutine authenticates the device with GameSparks. It then
 * either shows screen 0 or forces the account form. Confirming the form validates the names, then
 * sends the display-name change and the school event in sequence. Picking a passage stores its
 * title in PlayerPrefs, fetches up to 50 leaderboard entries into the LeaderboardData singleton
 * and the UI. The mode buttons set the "Hint" pref before loading a scene by index. loadingScreen
 * is shown around each server request and hidden when its callback finishes without reloading the
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using System;
using System.Collections.Generic;

public class TitleScreen : MonoBehaviour {
    /// <summary>
    /// Indexed by SwitchScreen; index 0 is the screen shown after authentication or account setup
    /// succeeds.
    /// </summary>
    public List<GameObject> screens = new List<GameObject>();
    public GameObject comfirmScreen;
    public GameObject loadingScreen;
    public GameObject accountScreen;
    public Text titleText;
    public Text leaderboardText;
    public Text myScoreText;
    public RectTransform lbEntryParent;
    public GameObject lbEntryPrefab;
    string passageTitle = null;
    /// <summary>
    /// Set by the two Change methods, filled from the server in Authenticate, and cleared by
    /// OpenAccountSettings.
    /// </summary>
    string playerName;
    string schoolName;
    public void ChangePlayerName(string newName) {
        playerName = newName;
    }
    public void ChangeSchoolName(string newName) {
        schoolName = newName;
    }
    public void ComfirmUserDataChange() {

        // Checks run in order and return at the first failure, so only one prompt appears per
        // attempt.
        if (playerName.Length < 1) {
            PromtWindow.Open("暱稱長度過短");
            return;
        }
        if (schoolName.Length < 1) {
            PromtWindow.Open("學校名稱過短");
            return;
        }
        // Only the plain space character is rejected; for example "Amy Lee" fails here.
        if (playerName.Contains(" ") || schoolName.Contains(" ")) {
            PromtWindow.Open("名稱內不可包含空格");
            return;
        }
        loadingScreen.SetActive(true);
        new ChangeUserDetailsRequest().SetDisplayName(playerName).Send((response) => {
            if (response.HasErrors) {
                PromtWindow.Open("錯誤：\n" + response.JSONString);
                loadingScreen.SetActive(false);
                return;
            }
            // The school event is sent only after the display-name change succeeds; on either
            // error the account screen stays open for another try.
            new LogEventRequest_SetSchool().Set_schoolName(schoolName).Send((res) => {
                if (res.HasErrors) {
                    PromtWindow.Open("錯誤：\n" + res.JSONString);
                    loadingScreen.SetActive(false);
                    return;
                }
                PromtWindow.Open("現在請選擇一篇熟悉的範文，\n然後挑戰競賽模式吧！");
                // Each Open creates its own prompt, so both messages remain until each is
                // dismissed.
                PromtWindow.Open("玩家資訊設定完畢。如需修正，請到 <i>設定>修改玩家資訊</i> 。");
                loadingScreen.SetActive(false);
                accountScreen.SetActive(false);
                SwitchScreen(0);               
            });
        });
    }
    public void OpenAccountSettings() {
        playerName = string.Empty;
        schoolName = string.Empty;
        // Clears every InputField under the account screen so the form matches the emptied names.
        foreach (InputField field in accountScreen.GetComponentsInChildren<InputField>()) {
            field.text = string.Empty;
        }
        accountScreen.SetActive(true);
        loadingScreen.SetActive(false);
    }
    IEnumerator Authenticate() {
        SwitchScreen(-1);
        loadingScreen.SetActive(true);

        // Waits once for 3 seconds if the SDK is not yet available, then sends the request either
        // way.
        if (!GameSparks.Core.GS.Available) {
            yield return new WaitForSeconds(3);
        }
        new DeviceAuthenticationRequest().SetDisplayName(string.Empty).Send((response) => {
            if (response.HasErrors) {
                PromtWindow.Open("無法連接到伺服器，重試中。如果還是無法連接的話，請嘗試重啟遊戲。詳細錯誤：\n" + response.JSONString);
                // Reloading scene 0 reruns Start and so retries authentication, while the prompt
                // survives because PromtWindow is kept across loads.
                Application.LoadLevel(0);
                return;
            }

            if (response.NewPlayer == true) {
                OpenAccountSettings();
            }
            else {

                playerName = response.DisplayName;

                schoolName = response.ScriptData.BaseData["school"].ToString();
                accountScreen.transform.Find("Background/UserNameIF").GetComponent<InputField>().text = playerName;
                accountScreen.transform.Find("Background/SchoolNameIF").GetComponent<InputField>().text = schoolName;
                // A returning player with an empty name or the "SCHOOL_NOT_FOUND" marker is sent
                // to the form, which clears the fields just filled.
                if (playerName != string.Empty && schoolName != "SCHOOL_NOT_FOUND") {
                    loadingScreen.SetActive(false);
                    SwitchScreen(0);
                }
                else
                    OpenAccountSettings();
            }
        });
    }

    #region MonoBehaviour Implementation
    // Use this for initialization
    void Start() {
        StartCoroutine(Authenticate());
    }
    #endregion

    #region Title Screen Show / Hide
    public void OpenAccountScreen() {

    }
    /// <summary>
    /// The default of -1 hides every screen and shows none; any other id must be a valid index into
    /// screens.
    /// </summary>
    public void SwitchScreen(int id = -1) {
        foreach (GameObject screen in screens) {
            screen.SetActive(false);
        }
        if (id != -1)
            screens[id].SetActive(true);

    }
    public void StartMultiplayer() {
        // Scene 1 serves both single player and practice, which differ only by this flag (0 or 1);
        // multiplayer loads scene 2 with the flag set to 1.
        PlayerPrefs.SetInt("Hint", 1);
        Application.LoadLevel(2);
    }
    public void StartSinglePlayer() {
        PlayerPrefs.SetInt("Hint", 0);
        Application.LoadLevel(1);
    }
    public void StartPractice() {
        PlayerPrefs.SetInt("Hint", 1);
        Application.LoadLevel(1);
    }
    public void SelectedLevel(string levelName) {
        loadingScreen.SetActive(true);
        this.passageTitle = levelName;
        PlayerPrefs.SetString("Title", passageTitle);
        titleText.text = levelName;
        comfirmScreen.SetActive(true);

        // Unity defers Destroy to the end of the frame, so removing children while iterating the
        // transform does not disturb the loop.
        foreach (Transform child in lbEntryParent.transform) {
            Destroy(child.gameObject);
        }
        LeaderboardData.instance.ClearLeaderboardData();
        leaderboardText.text = "正在獲取排行榜數據中";
        myScoreText.text = string.Empty;

        new LogEventRequest_GetLeaderboard().Set_passage(passageTitle).Set_entryCount(50).Send((response)=> {
            if (response.HasErrors) {
                // A failed fetch leaves the loading screen up and reloads scene 0, which restarts
                // authentication.
                PromtWindow.Open("無法取得排行榜數據，自動回到主畫面。詳細錯誤：\n" + response.JSONString);
                Application.LoadLevel(0);
                return;
            }

            leaderboardText.text = string.Empty;
            var leaderboard = response.ScriptData.GetGSDataList("leaderboard");
            
            if (leaderboard.Count > 0) {
                // A missing value becomes -1, and a score of -1 is treated as "not played yet".
                int myScore = response.ScriptData.GetInt("myScore") ?? -1;
                int myRank = response.ScriptData.GetInt("myRank") ?? -1;
                TimeSpan t = TimeSpan.FromMilliseconds(myScore);
                if (myScore != -1) {
                    // For example, 83456 ms gives Minutes 1, Seconds 23 and Milliseconds 456,
                    // which prints as "01:23:456"; hours are not shown.
                    myScoreText.text = "個人記錄：" + string.Format("{0:D2}:{1:D2}:{2:D3}", t.Minutes, t.Seconds, t.Milliseconds) + " 排名：" + myRank;
                    leaderboardText.text = string.Empty;
                }                    
                else
                    myScoreText.text = "你還沒有玩過這篇文章";

                for (int i = 0; i < leaderboard.Count; i++) {
                    var data = leaderboard[i];
                    string name = data.GetString("name");
                    string school = data.GetString("school");
                    // A missing score falls back to 9999999 ms for both the stored entry and the
                    // displayed time.
                    double score = data.GetDouble("score") ?? 9999999;
                    LeaderboardData.instance.AddLeaderboardEntry(score, name, school);

                    t = TimeSpan.FromMilliseconds(score);
                    GameObject entry = Instantiate(lbEntryPrefab);
                    RectTransform entryRT = entry.GetComponent<RectTransform>();
                    // The rank is taken from the entry's position in the returned list, not from
                    // any field in the data.
                    entryRT.Find("RankText").GetComponent<Text>().text = (i + 1).ToString();
                    entryRT.Find("EntryName").GetComponent<Text>().text = name;
                    entryRT.Find("EntrySchool").GetComponent<Text>().text = school;
                    entryRT.Find("EntryTime").GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}:{2:D3}", t.Minutes, t.Seconds, t.Milliseconds);

                    entry.transform.SetParent(lbEntryParent);
                    // SetParent keeps the world transform, which can change the local scale under
                    // a scaled canvas, so the scale is reset afterwards.
                    entryRT.localScale = Vector3.one;
                }
                lbEntryParent.anchoredPosition = new Vector2(0, -9999);
            }
            else {
                leaderboardText.text = "還沒有人玩過這篇文章";
                myScoreText.text = "你還沒有玩過這篇文章";
            }
            // Reached on both the filled and the empty branch once the UI is updated.
            loadingScreen.SetActive(false);
        });
    }
    public void CloseComfirmScreen() {
        comfirmScreen.SetActive(false);
    }
    #endregion
    #region Link to Fb, Email
    public void OpenFacebookPage() {
        Application.OpenURL("http://www.facebook.com/examplepage");
    }
    /// <summary>
    /// Unlike OpenAccountSettings, this keeps the current names and field text so they can be
    /// edited.
    /// </summary>
    public void ChangeUserSettings() {
        SwitchScreen(-1);
        accountScreen.SetActive(true);
    }
    /// <summary>
    /// Initiates an email form with device and style info
    /// </summary>
    public void SendEmail()
    {
        // This is where emails are set to be sent to
        string toAddress = "support@mail.example";

        // The email subject can be set here
		string subject = MyEscapeURL("範文爭霸查詢");
		string body = MyEscapeURL ("【設備型號】" + SystemInfo.deviceModel + "\n\n" + "【OS型號】" + SystemInfo.operatingSystem + "\n\n" + "【查詢內容】");
		// The subject and body are escaped before being joined into the mailto URL, so spaces,
		// newlines and Chinese text survive.
		Application.OpenURL("mailto:" + toAddress + "?subject=" + subject + "&body=" + body);
    }

    /// <summary>
    /// Encodes the URL with WWW.EscapeURL, with spaces encoded as '%20' instead of '+'
    /// </summary>
    private string MyEscapeURL(string url)
    {
        // WWW.EscapeURL will convert spaces to '+' which we don't want
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
    #endregion
}
