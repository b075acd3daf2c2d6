using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings menu's sign-in button, turned off while the player is signed in.
/// </summary>
public class SettingMenu : MonoBehaviour {

	static Button m_signInButton = null;

	/// <summary>
	/// Runs while the "SettingMenu" object is still active, so the button can be found.
	/// </summary>
	public static void Init()
	{
		m_signInButton = GameObject.Find("SettingMenu").transform.Find("Canvas").Find("buttonSignIn").GetComponent<Button>();
		ChangeSingButton();
	}

	public static void ChangeSingButton()
	{
		m_signInButton.interactable = !googlePlay.IsLogIn();
	}
}
