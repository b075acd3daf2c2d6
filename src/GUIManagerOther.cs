/*
 * Shows the end-of-run score menu with the best distance, and picks which hand hint to keep. On
 * first play the first-try hint stays, the flag is cleared and saved. Otherwise the regular hint
 * stays.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;


public partial class GUIManager
{
	public void ShowScoreMenu()
	{
		GameObject.Find("ScoreMenu").transform.Find("Canvas").localPosition = Vector3.zero;
		if (GameObject.Find("buttonPause"))
		GameObject.Find("buttonPause").SetActive(false);
		// Goes through the scene's GUIManager object rather than this instance.
		GameObject.Find("GUIManager").GetComponent<GUIManager>().ShowMenu();
		GameObject.Find("recordText").GetComponent<Text>().text =  GameControl.gameData.m_distanceMax.ToString();
	}
	
	private void CreateHand()
	{
		if (GameControl.gameData.m_isFirstPlay)
		{
			m_hand = GameObject.Find("handFirstTry");
			Destroy(GameObject.Find("handAnim"));
			GameControl.gameData.m_isFirstPlay = false;
			GameControl.Save();
		}
		else
		{
			m_hand = GameObject.Find("handAnim");
			Destroy(GameObject.Find("handFirstTry"));
		}
	}
	
	public void DeleteHand()
	{
		Destroy(m_hand);
		m_hand = null;
	}

}
