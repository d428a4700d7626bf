/*
 * Keeps one leaderboard list alive across scene loads: the first instance persists and any later
 * copy destroys itself. Entries can be appended or cleared, or the whole list can be swapped.
 * GetLeaderboard returns that same list, not a copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardData : MonoBehaviour
{
	[System.Serializable]
	public class LeaderboardEntry
	{
		public double score;
		public string userName;
		public string schoolName;
		public LeaderboardEntry(double tScore, string tUserName, string tSchoolName) {
			score = tScore;
			userName = tUserName;
			schoolName = tSchoolName;
		}
	}

	public static LeaderboardData instance;

	public List<LeaderboardEntry> leaderboard = new List<LeaderboardEntry> ();

	void Awake()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	public void ClearLeaderboardData()
	{
		leaderboard.Clear ();
	}

	public void AddLeaderboardEntry(double score, string userName, string schoolName) {
		leaderboard.Add (new LeaderboardEntry(score, userName, schoolName));
	}

	public void SetLeaderboardEntry(List<LeaderboardEntry> list) {
		// The passed list is stored by reference, so later changes made by the caller show up
		// here.
		leaderboard = list;
	}

	public List<LeaderboardEntry> GetLeaderboard() {
		return leaderboard;
	}
}
