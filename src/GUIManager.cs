/*
 * Runs the game's interface. Awake finds and caches the menus and buttons once, then hides most of
 * them. After that, Update runs the same steps in a fixed order every frame: pause handling, the
 * HUD slide-in, the character-menu scroll, touch tracking and the reset key. Pausing sets the time
 * scale to zero and turns on a blur on the main camera, and the next click undoes both. A
 * screenshot takes two coroutines: TakeScreen renders the photo camera into a half-size render
 * texture, and RealShare later reads that texture back; on mobile it writes a PNG and opens the
 * Android share chooser. Restart clears static and pooled state before loading scene 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using UnityStandardAssets.ImageEffects;
using System.Collections.Generic;

public partial class GUIManager : MonoBehaviour
{
	/// <summary>
	/// Screen size in pixels, read once here. Half of its x, converted to world space, is the
	/// menu's centre line throughout these files.
	/// </summary>
	Vector3 cameraSize = new Vector3();
	public GoogleAnalyticsV3 googleAnalytics;
	/// <summary>
	/// Static. Awake parks it at x -2000 to move it off screen instead of deactivating it.
	/// </summary>
	[HideInInspector]public static GameObject m_lotteryMenu;
	int m_visibleOffset = 60;

	GameObject m_imgPause;
	public GameObject m_scoreGUI;
	public Material grayScaleMaterial;
	GameObject m_settingGUI;
	GameObject m_charMenuContaner;
	GameSetting m_gameSetting;
	GameObject m_distanceGUI;
	GameObject m_coinGUI;
	GameObject m_buttonPause;
	GameObject m_buttonBack;
	GameObject m_buttonChar;
	GameObject m_buttonAch;
	GameObject m_buttonBord;
	GameObject m_buttonScreenshot;
	GameObject m_buttonShare;
	/// <summary>
	/// Anchored x where the distance panel stops sliding. The coin panel stops at the negative of
	/// this value.
	/// </summary>
	int m_distGUIPos = 110;
	/// <summary>
	/// Pixels per frame that the HUD elements slide while they move into place.
	/// </summary>
	int m_speed = 15;
	GameObject m_firstChar;
	GameObject m_lastChar;
	Vector3 m_vecPos = new Vector3();
	bool m_isPause = false;
	bool m_isCharMenuShowing = false;
	/// <summary>
	/// World-unit spacing between neighbouring characters in the menu strip.
	/// </summary>
	float m_distBetweenChar = 4;
	/// <summary>
	/// Stays -1 until the strip is built. Then it holds 0 or 1, the variant picked for the
	/// "fakeBelkaStrelka" entry, and the enlarged centre copy uses the same variant.
	/// </summary>
	int m_belkaStrelkaIndex = -1;

	/// <summary>
	/// Set in the build loop to the doubled x scale of a strip character. The centred copy is
	/// scaled to twice this value.
	/// </summary>
	float m_originScale;
	
	Vector3 m_lastPos = new Vector3();
	bool m_isGUIInPlace = false;
	/// <summary>
	/// Divisor for the scroll delta in UpdateCharMenu. Each end bounce resets it to 1.
	/// </summary>
	float m_stoppingFactor = 1f;

	float m_charSpeed = 0.5f;
	/// <summary>
	/// How much the scroll delta moves toward zero each frame after release.
	/// </summary>
	float m_speedStopping = 1;
	
	/// <summary>
	/// One open flag per character, indexed like m_arrChar. CharInCenter refreshes it from
	/// CharManager.
	/// </summary>
	List<bool> m_opendChar;
	
	/// <summary>
	/// One-shot request. The next RealTakeScreen clears it and shows the photo card.
	/// </summary>
	bool m_needPhotoCard = false;
	GameObject m_photoCard = null;
	
	CharManager m_charManagar;
	
	Vector3 m_scaleVec = new Vector3();
	
	string mensaje;
	
	GameObject m_ingameGUI;
	
	GameObject m_preloaderBack;
	
	static GameObject m_charMenu = null;
	static GameObject m_openCharCanvas = null;
	static GameObject m_buttonChooseChar = null;
	static GameObject m_buttonBuy = null;
	static GameObject m_buttonLock = null;
	static Text m_charMenuCharName = null;

	/// <summary>
	/// Static, so it outlives a scene load; Restart clears it. Null entries keep its indices
	/// aligned with CharManager.m_arrCharacter.
	/// </summary>
	static List<GameObject> m_arrChar = new List<GameObject>();
	
	/// <summary>
	/// The static capture objects are kept between captures. Each new capture destroys and replaces
	/// them.
	/// </summary>
	static Texture2D screenTexture = null;
	static Camera photoCam = null;
	int m_screenWidth;
	int m_screenHeight;
	static RenderTexture photoCamRenderTexture = null;
	
	/// <summary>
	/// Set by MainDown while the character menu is open. m_isDown marks a held press, and
	/// m_updateStopping tells UpdateCharMenu to slow the scroll down after release.
	/// </summary>
	bool m_isDown = false;
	bool m_updateStopping = false;
	
	/// <summary>
	/// Static index of the strip character now enlarged in the centre. Other code reads it through
	/// CharIndexInCenter.
	/// </summary>
	static int m_indexCharInCenter = 0;
	static GameObject m_charInCenter = null;
	/// <summary>
	/// Records a press that began during preloading, so the next MainDown call after loading is
	/// ignored and does not change flight.
	/// </summary>
	bool m_clickWhilePreloading = false;
	
	/// <summary>
	/// The strip is built on the first ShowCharMenu call rather than in Awake.
	/// </summary>
	bool m_charMenuCreated = false;

	/// <summary>
	/// GameObject.Find only returns active objects, so each object is cached before it is
	/// deactivated. charName is looked up under the char menu before that menu is switched off.
	/// </summary>
	void Awake()
	{
        SettingMenu.Init();

        m_lotteryMenu = GameObject.Find("LotteryMenu").transform.Find("Canvas").gameObject;
        m_lotteryMenu.transform.localPosition = new Vector3(-2000, 0, 0);
        m_settingGUI = GameObject.Find("SettingMenu");
        m_settingGUI.SetActive(false);
		
		m_opendChar = GameObject.Find("CharManager").GetComponent<CharManager>().GetOpenedChar();
		
		cameraSize = Camera.main.ViewportToScreenPoint(Vector3.one);
		
        m_scoreGUI = GameObject.Find("ScoreMenu");

		m_charMenuContaner = GameObject.Find("CharMenuContaner");
		m_charMenuContaner.SetActive(false);
		m_charMenu = GameObject.Find("CharMenu");
		m_openCharCanvas = GameObject.Find("openCharCanvas");
		m_openCharCanvas.SetActive(false);
		m_charMenuCharName = m_charMenu.transform.Find("charName").GetComponent<Text>();
		m_imgPause = GameObject.Find("imagePause");
		m_imgPause.SetActive(false);
		m_buttonBack = GameObject.Find("buttonBack");
        m_buttonBack.SetActive(false);
		m_buttonChar = GameObject.Find("buttonChar");
        m_buttonChar.SetActive(true);
		m_gameSetting = GameObject.Find("GameSetting").GetComponent<GameSetting>();
		m_distanceGUI = GameObject.Find("leftBack");
		m_coinGUI = GameObject.Find("rightBack");

		m_buttonPause = GameObject.Find("buttonPause");
        m_buttonPause.SetActive(false);
		m_buttonChooseChar = GameObject.Find("buttonChooseChar");
		m_buttonChooseChar.SetActive(false);
		m_buttonBuy = GameObject.Find("buttonBuy");
		m_buttonBuy.SetActive(false);
		m_buttonLock = GameObject.Find("lockButton");
		m_buttonLock.SetActive(false);
		
		m_buttonBord = GameObject.Find("ButtonScores");
		m_buttonAch = GameObject.Find("ButtonAch");
		m_buttonScreenshot = GameObject.Find("ButtonShare");
		m_charManagar = GameObject.Find("CharManager").GetComponent<CharManager>();
		m_buttonShare = GameObject.Find("ButtonShare");
		
		m_charMenu.SetActive(false);
		
		m_ingameGUI = GameObject.Find("IngameMenu");
		
		m_preloaderBack = GameObject.Find("preloaderBack");
		m_preloaderBack.SetActive(false);

		// Keeps one of the two hand hints and destroys the other, based on the first-play flag.
		CreateHand();
	}

	/// <summary>
	/// With the time scale at zero, Update still runs, so the click check there can unpause. The
	/// pause button is made non-interactable so it can't fire again while paused.
	/// </summary>
	public void PauseButtonClick()
	{
		Time.timeScale = 0;
		m_isPause = true ;
        GameObject.Find("buttonPause").GetComponent<Button>().interactable = false;
		m_imgPause.SetActive(true);
		GameObject.Find("GameSetting").GetComponent<GameSetting>().isGamePaused = true;
		Camera.main.gameObject.GetComponent<BlurOptimized>().enabled = true;
	}

    /// <summary>
    /// Reverses each change that PauseButtonClick made, including the flag on GameSetting and the
    /// camera blur.
    /// </summary>
    void UnPauseButtonClick()
	{
		Time.timeScale = 1;
		m_isPause = false;
		m_imgPause.SetActive(false);
        GameObject.Find("buttonPause").GetComponent<Button>().interactable = true;
        GameObject.Find("GameSetting").GetComponent<GameSetting>().isGamePaused = false;
		Camera.main.gameObject.GetComponent<BlurOptimized>().enabled = false;
	}
	
	/// <summary>
	/// The unpause check runs before the other updates, so a click that resumes the game is seen by
	/// them in the same frame.
	/// </summary>
	void Update()
	{	
		if (m_isPause)
		{
			if (Input.GetMouseButtonDown(0))
            {
				UnPauseButtonClick();
            }
		}
		
		UpdateShowingGUI();
		UpdateCharMenu();
		UpdateTouch();
		
		UpdateReset();
		UpdateVisible();
    }
	
	public void UpdateVisible()
	{

	}
	
	/// <summary>
	/// The preloader is shown first. Planets to keep are saved before the planet manager deletes
	/// its own. Static lists, events, sounds and pooled characters are reset because statics
	/// survive the reload. The time scale goes back to 1 so a paused game doesn't load frozen.
	/// </summary>
	public void Restart()
	{
		m_preloaderBack.SetActive(true);
		planetManager.SaveSomePlanetToNextLoad();

		GameObject.Find("PlanetManager").GetComponent<planetManager>().DeleteOnRestart();
		Localization.Reset();
		GameSetting.isPreloading = true;
		Time.timeScale = 1f;
		AnimatorManager.ResetAnimArray();
		GameEventManager.ResetEvent();
		m_arrChar.Clear();
		
		Sounds.Reset();
		
		CharPool.ReturnAll();

		SceneManager.LoadScene(0);
	}
	
	/// <summary>
	/// The ingame and score GUIs take the settings menu's old state. Opening settings hides them
	/// and closing settings shows them again. Game data is saved each time the settings close.
	/// </summary>
	public void SettingClick()
	{
		m_ingameGUI.SetActive(m_settingGUI.activeSelf);
		m_scoreGUI.SetActive(m_settingGUI.activeSelf);
		m_settingGUI.SetActive(!m_settingGUI.activeSelf);
		
		if (!m_settingGUI.activeSelf)
		{
			GameControl.Save();
		}
	}
	
	/// <summary>
	/// Once the game has started, the distance panel and pause button move right by m_speed each
	/// frame and the coin panel moves left. For example, a distance panel at anchored x 100 reaches
	/// 115 on the next frame. That is at least 110, so all three snap: distance to 110, coins to
	/// -110, pause to 40. m_isGUIInPlace then stops the movement.
	/// </summary>
	private void UpdateShowingGUI()
	{
		if (m_gameSetting.isGameStart && !m_isGUIInPlace)
		{
			// On the first moving frame the panels are switched on. The pause button's state shows
			// whether that has already happened.
			if (!m_buttonPause.activeSelf)
			{
				m_distanceGUI.SetActive(true);
				m_coinGUI.SetActive(true);
				m_buttonPause.SetActive(true);
			}
			m_vecPos = m_distanceGUI.GetComponent<RectTransform>().localPosition;
			m_vecPos.x += m_speed; 
			m_distanceGUI.GetComponent<RectTransform>().localPosition = m_vecPos;
			
			m_vecPos = m_coinGUI.GetComponent<RectTransform>().localPosition;
			m_vecPos.x -= m_speed; 
			m_coinGUI.GetComponent<RectTransform>().localPosition = m_vecPos;
		
			m_vecPos = m_buttonPause.GetComponent<RectTransform>().localPosition;
			m_vecPos.x += m_speed; 
			m_buttonPause.GetComponent<RectTransform>().localPosition = m_vecPos;
			
			if (m_distanceGUI.GetComponent<RectTransform>().anchoredPosition.x >= m_distGUIPos)
			{
				m_vecPos = m_distanceGUI.GetComponent<RectTransform>().anchoredPosition;
				m_vecPos.x = m_distGUIPos;
				m_distanceGUI.GetComponent<RectTransform>().anchoredPosition = m_vecPos;
				
				m_vecPos = m_coinGUI.GetComponent<RectTransform>().anchoredPosition;
				m_vecPos.x = -m_distGUIPos;
				m_coinGUI.GetComponent<RectTransform>().anchoredPosition = m_vecPos;
				
				m_vecPos = m_buttonPause.GetComponent<RectTransform>().anchoredPosition;
				m_vecPos.x = 40;
				m_buttonPause.GetComponent<RectTransform>().anchoredPosition = m_vecPos;
				
				m_isGUIInPlace = true;
			}
		}
	}
	
	/// <summary>
	/// m_photoCard is only set by ShowMenu, so this needs ShowMenu to have run first.
	/// </summary>
	public void HidePhotoCard()
	{
		m_photoCard.SetActive(false);
	}

	public void NeedPhotoCard()
	{
		m_needPhotoCard = true;
	}

	
	
	public void ShowPhotoCard()
	{
		m_photoCard.SetActive(true);
		
		// The render texture of the latest capture replaces any earlier one on the card.
		if (m_photoCard.GetComponent<RectTransform>().Find("share").Find("Screen").GetComponent<RawImage>().texture != photoCamRenderTexture)
		{
			m_photoCard.GetComponent<RectTransform>().Find("share").Find("Screen").GetComponent<RawImage>().texture = photoCamRenderTexture;
		}
	}
	
	/// <summary>
	/// The capture runs as a coroutine so it can wait until the current frame has finished
	/// rendering.
	/// </summary>
	public void TakeScreen(bool _showPostCard = false)
	{
		StartCoroutine(RealTakeScreen(_showPostCard));
	}
	
	IEnumerator RealTakeScreen(bool _showPostCard = false)
	{
		yield return new WaitForEndOfFrame();

		// 1024/512 is integer division and equals 2, so the capture is half the screen size. A
		// 1920x1080 screen gives a 960x540 texture.
		m_screenHeight = Screen.height/ (1024/512);
		m_screenWidth = Screen.width/ (1024/512);
		
		// Camera.allCameras lists only enabled cameras, so the photo camera is enabled before the
		// search and disabled again after its render.
		GameObject.Find("photoCamera").GetComponent<Camera>().enabled = true;
		
		
			for (int i = 0; i < Camera.allCameras.Length; ++i)  {
				if (Camera.allCameras[i].name == "photoCamera")
				{
					photoCam = Camera.allCameras[i];
				}
			}
			
			// A new render texture is created on every capture, and the photo card shows whichever
			// one was made last; the one before it is destroyed.
			Destroy(photoCamRenderTexture);
			photoCamRenderTexture = new RenderTexture(m_screenWidth, m_screenHeight, 24, RenderTextureFormat.ARGB32);
			// The render texture is left active. RealShare reads from it and then clears it.
			RenderTexture.active = photoCamRenderTexture;
			
			photoCam.targetTexture  = photoCamRenderTexture;
			
			photoCam.Render();
		
			
		// A pending request and the argument each show the card. If both are set, the second call
		// just finds the card already showing.
		if (m_needPhotoCard)
		{
			m_needPhotoCard = false;
			ShowPhotoCard();
		}
		
		GameObject.Find("photoCamera").GetComponent<Camera>().enabled = false;
		
		if (_showPostCard)
		{
			ShowPhotoCard();
		}
	}
	
	public IEnumerator RealShare()
	{
		yield return new WaitForEndOfFrame();
		
		// The texture is sized from the last TakeScreen call, so TakeScreen must have run first or
		// width and height are zero. The texture of the last share is destroyed first.
		Destroy(screenTexture);
		screenTexture = new Texture2D( m_screenWidth, m_screenHeight, TextureFormat.RGB24, false );
		
		RenderTexture.active = photoCamRenderTexture;
		// Copies the whole render texture into the Texture2D at its origin. Apply uploads the
		// pixels.
		screenTexture.ReadPixels ( new Rect(0, 0, photoCamRenderTexture.width, photoCamRenderTexture.height), 0, 0 );
		screenTexture.Apply();
		
		// Detaches the photo camera and clears the active render target, so later rendering goes
		// to the screen again.
		photoCam.targetTexture = null;
		RenderTexture.active = null;
		
		
	
		
        // Off mobile, no file is written. The card just shows the render texture.
        if (!Application.isMobilePlatform)
        {
            m_photoCard.GetComponent<RectTransform>().Find("share").Find("Screen").GetComponent<RawImage>().texture = photoCamRenderTexture;
            yield break;
        }

		// On mobile the photo just read back is encoded and sent.
		byte[] dataToSave = screenTexture.EncodeToPNG();
		
		// coz can't save to Galary.
		string destination = System.IO.Path.Combine(Application.persistentDataPath, "temp.png");
		// The same file name is overwritten on every share.
		System.IO.File.WriteAllBytes(destination, dataToSave);

		
		
		// Builds an ACTION_SEND intent. The saved file's URI goes in as the stream and the current
		// and best distances go in as the text. setType is called twice, and the second type
		// replaces the first.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://"+ destination);
		
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		
		
		
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "I got "+ m_charManagar.curretDistance + " #FlyOn " + Localization.GetText("my_top_is") + " -->" + GameControl.gameData.m_distanceMax);
		
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
		intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
		
		
		// The chooser titled "Share Via" is started from Unity's current Android activity.
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
		currentActivity.Call("startActivity", jChooser);
		
	}
	
	public void Share()
	{
        StartCoroutine(RealShare());
	}

	/// <summary>
	/// During preloading it only records whether this call came with a mouse press this frame, then
	/// returns. After loading, the first call following such a press is used up clearing the flag.
	/// Outside the character menu the value sets flight. Inside the menu, a press cancels snapping
	/// and a release starts the scroll slowing down.
	/// </summary>
	public void MainDown(bool _val)
	{
			if (GameSetting.isPreloading)
			{
				if (Input.GetMouseButtonDown(0))
				{
					m_clickWhilePreloading = true;
				}
				else
				{
					m_clickWhilePreloading = false;
				}
				return;
			}
			
			if (!m_isCharMenuShowing)
			{
				if (!m_clickWhilePreloading)
				{
					m_gameSetting.isFlyUp = _val;
				}
				else
				{
					m_clickWhilePreloading = false;
				}
			}
			else
			{
				if (m_isMoveToCenter)
				{
					m_isMoveToCenter = false;
				}
				m_updateStopping = !_val ;
				m_isDown = _val;
			}
	}
}
