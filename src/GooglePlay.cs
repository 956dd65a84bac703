/*
 * Wraps Unity's Social API for sign-in state, leaderboard display and score posting, with Start
 * filling the four leaderboard ids that PostScore indexes by board number 0 to 3.
 */
using UnityEngine;

public class GooglePlay : MonoBehaviour {

	int Score;
  private static System.Action<bool> cv;
   string[] leaderBoardIds = new string[4];
	// Use this for initialization
	void Start () {
		leaderBoardIds[0] = "LEADERBOARD_ID_1";
		leaderBoardIds[1] = "LEADERBOARD_ID_2";
		leaderBoardIds[2] = "LEADERBOARD_ID_3";
		leaderBoardIds[3] = "LEADERBOARD_ID_4";
	}
	
	// Update is called once per frame
	void Update () {

	}

	public string GetUserName()
	{
		 return Social.localUser.userName;	               
	}
	public bool IsAuthenticated()
	{
		
		return Social.localUser.authenticated;                   
	}

	public void LoadLeaderboard()
	{
		Debug.Log("Google Play Class");
		Social.ShowLeaderboardUI();
	}
	
	public void LoadLeaderboardById(int lBord)
	{
	}

	public void PostScore(string score, int LBoardId)
	{
		string[] splits = new string[3];
		splits = score.Split(new char[] { ':' });
		// Converts minutes:seconds:hundredths to total hundredths, e.g. "1:23:45" gives
		// (1*60+23)*100+45 = 8345; fewer than three parts throws.
		this.Score = (((int.Parse(splits[0].Trim()) * 60) + int.Parse(splits[1].Trim())) * 100) + int.Parse(splits[2].Trim());
		this.SetPreference("lBoard", LBoardId);
		Social.ReportScore(Score, leaderBoardIds[LBoardId], delegate(bool success) { });
	}
	private int GetPreference(string key)
	{
		// A missing key is first stored as 0, so reads never fall back to the default.
		if (!PlayerPrefs.HasKey(key))
		{
			this.SetPreference(key, 0);
		}
		return PlayerPrefs.GetInt(key);
	}

	private void SetPreference(string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
	}

}
