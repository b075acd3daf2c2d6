/*
 * Shows the score menu and the platform's social screens. ScoreMenuShow moves the score canvas and
 * GameEventManager to the origin or parks them at x -2000 instead of deactivating them. The
 * leaderboard and achievements buttons start a login if needed, then open the platform UI on
 * mobile only.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;


public partial class GUIManager : MonoBehaviour
{
	private void ScoreMenuShow(bool _val)
	{
        GameEventManager.Showing(_val);

        if (_val)
        {
            GameObject.Find("GameEventManager").transform.localPosition = Vector3.zero;
            GameObject.Find("ScoreMenu").transform.Find("Canvas").localPosition = Vector3.zero;
        }
        else
        {
            GameObject.Find("GameEventManager").transform.localPosition = new Vector3(-2000, 0, 0);
            GameObject.Find("ScoreMenu").transform.Find("Canvas").localPosition = new Vector3(-2000, 0, 0);
        }
	}
	
	public void ScoresShow()
	{
        // The leaderboard and achievement buttons pass different flags to LogIn.
        if (!googlePlay.IsLogIn())
        {
            googlePlay.LogIn(false, true);
        }

        if (Application.isMobilePlatform)
        {
            googlePlay.PostScore();
		    Social.ShowLeaderboardUI();
        }
	}
	
	public void AchShow()
	{
		if (!googlePlay.IsLogIn())
        {
            googlePlay.LogIn(true, false);
        }

        if (Application.isMobilePlatform)
        {
            Social.ShowAchievementsUI();
        }
	}
	
	public void LoginFromMenu()
	{
		googlePlay.LogIn(false, false);
	}
	
	public void ShareChar()
	{
		Postcard.ShareChar(m_charInCenter);
	}
}
