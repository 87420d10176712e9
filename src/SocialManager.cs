/*
 * Wraps Unity's Social API and Google Play Games for sign-in, achievements and leaderboards. On
 * Android, Awake activates Play Games as the active Social platform, so later Social calls go to
 * Google Play; on iOS they go to Game Center. ConnectGameCenter authenticates the local user when
 * needed and reports the result through its callback.
 */
using UnityEngine;
using GooglePlayGames;

public class SocialManager : MonoSingleton<SocialManager> {

	[HideInInspector]
	public bool bFinishConnect;

	private void Awake()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			PlayGamesPlatform.Activate();
		}
		bFinishConnect = false;
        DontDestroyOnLoad(this.gameObject);
	}

	#region GOOGLE_SOCIAL

	public void SignOut()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			PlayGamesPlatform.Instance.SignOut();
		}
	}

	#endregion

	#region IOS_SOCIAL
	public void ConnectGameCenter(System.Action<bool> onConnected = null)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// An already authenticated user gets an immediate success callback without a new
			// sign-in. In the macOS editor, success is reported without any sign-in, and other
			// platforms get no callback at all.
			if(Social.localUser.authenticated )
			{
				if(onConnected != null)
					onConnected(true); // 성공했다고 한다.
				return;
			}
			Social.localUser.Authenticate(onConnected);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			if(Social.localUser.authenticated)
			{
				if(onConnected != null)
					onConnected(true);
				return;
			}
			Social.localUser.Authenticate(onConnected);
		}
		else if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if(onConnected != null)
				onConnected(true);
		}
	}

	public void ShowAchivement()
	{
		Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ ShowAchivement");
		Social.ShowAchievementsUI();
	}

	public void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}

	public void UnlockingAchivement()
	{
		Social.ReportProgress("Cfjewijawiu_QA" , 100.0, (bool success) => {});
	}


    public void IncrementingAchievement( string achiveID, int step)
    {
		PlayGamesPlatform.Instance.IncrementAchievement(achiveID, step, (bool success) => {});
    }
	
	public void PostingScore( int index, int score)
	{
		// Difficulty index 0 to 4 selects the leaderboard ID, from easy to master.
		string achiveDID = string.Empty;
		if( index == 0)
		{
			achiveDID = "LEADERBOARD_ID_EASY";
		}
		else if ( index == 1)
		{
			achiveDID = "LEADERBOARD_ID_MEDIUM";
		}
		else if ( index == 2)
		{
			achiveDID = "LEADERBOARD_ID_HARD";
		}
		else if ( index == 3)
		{
			achiveDID = "LEADERBOARD_ID_EXPERT";
		}
		else if ( index == 4)
		{
			achiveDID = "LEADERBOARD_ID_MASTER";
		}

		// The success result of the report is ignored.
		Social.ReportScore(score,achiveDID, (bool success) => {});
	}
	#endregion

}
