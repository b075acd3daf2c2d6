/*
 * Drives the panels shown between runs and the gift, lottery and win-character screens they open.
 * When Init is called, CreateEvent picks which panels to show and appends up to three of them to
 * the shared static list m_arrEvent, and PlaceEvents gives each one a vertical slot. Each panel
 * starts squashed and shifted left, and once Showing(true) is called UpdateMove slides and grows
 * it into place frame by frame. The gift, lottery and win screens are shown by moving other GUI
 * objects 2000 units off screen and hidden by moving them back, so every show needs its matching
 * hide. Awake must run before Init, because the panels CreateEvent uses are the instances Awake
 * creates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.IO;
using Random = UnityEngine.Random;

public partial class GameEventManager : MonoBehaviour {

	/// <summary>
	/// Logs ad shows and clicks, and which offer led to a purchase.
	/// </summary>
	public GoogleAnalyticsV3 googleAnalytics;
	public GameObject m_coinAnim;

	/// <summary>
	/// Awake instantiates the ads, gift, like and buy prefabs once each. CreateTryChar instantiates
	/// the two try prefabs fresh on every call.
	/// </summary>
	[Space(10F)] public GameObject adsPref;
	public GameObject lotteryPref;
	public GameObject giftPref;
	public GameObject likePref;
	public GameObject buyCharPref;
	public GameObject tryCharMainPref;
	public GameObject tryCharPref;
	GameObject m_gameEventManager;
	/// <summary>
	/// Minimum seconds since the last ad click before CreateEvent may show the ad panel again. It
	/// is compared with TimeSpan.TotalSeconds.
	/// </summary>
	float adsTimer 		= 15f;
	/// <summary>
	/// Seconds between gifts. CreateEvent compares elapsed time with it, and GetGift schedules the
	/// gift notification this far ahead.
	/// </summary>
	float timeToPresent = 10f;
	/// <summary>
	/// Static so the values outlive this component. Init reloads both from saved game data.
	/// </summary>
	static DateTime m_lastAdsClick;
	static DateTime m_lastPresentClick;
	GameObject ads;
	GameObject lottery;
	GameObject gift;
	GameObject like;
	GameObject buyChar;
	GameObject tryChar;

	/// <summary>
	/// Coin bonus rolled by CreateBuyChar and paid out by BuyClick when the purchase goes through.
	/// </summary>
	static int m_addCoint 						= 0;
	/// <summary>
	/// Cached scene references. They are static so the static ShowChar can reach them. Several are
	/// filled lazily by Find and cleared again on close.
	/// </summary>
	static GameObject m_lotteryCharGUI 			= null;
	static GameObject m_signWindow 				= null;
	static GameObject m_lotteryButtonBack		= null; 
	static GameObject m_giftGUI 				= null;
	static GameObject m_getGiftButton 			= null;
	static GameObject m_closeGiftButton 		= null;
	static GameObject m_textTimeToNextGift		= null;
	static GameObject m_coinCanvas 				= null;
	static GameObject m_scoreGUI 				= null;
	static GameObject m_buttonPause				= null;
	static GameObject m_confettiWinChar 		= null;
	static GameObject m_ingameElemToHide		= null;
	static GameObject m_leftGUI					= null;
	static GameObject m_eventsGUI 				= null;
	static GameObject m_buttonsGUI 				= null;
	static GameObject m_lotteryRollButton		= null;

	[HideInInspector]
	public static List<GameObject> m_arrEvent = new List<GameObject> ();
	/// <summary>
	/// Set by CreateEvent when the gift timer has run out. GiftClick ignores taps while it is false
	/// unless the call comes from a notification.
	/// </summary>
	static bool m_isGiftReady = false;
	static GameObject m_giftEvent = null;
	/// <summary>
	/// Stops GetGift from paying twice. Awake resets it for each new instance.
	/// </summary>
	static bool m_giftWasClicked = false;
	CharManager m_charManager;
	/// <summary>
	/// Record which offer produced the buy panel, so that BuyChar can log the purchase source.
	/// </summary>
	bool m_isPromo 				= false;
	bool m_isFreeTry 			= false;
	static GameObject m_tempChild= null;
	/// <summary>
	/// Character instance on the lottery win screen. ShowChar does nothing while it exists, so it
	/// must be destroyed, as GoToLottery and LotteryShow(false) do, before the next win can be
	/// shown.
	/// </summary>
	static GameObject m_curreNewChar = null;
	/// <summary>
	/// Set by CreateLottery. GetGift adds a lottery panel only while this is still null.
	/// </summary>
	GameObject m_lotteryEvent   = null;
	static bool m_isPlaying 	= false;
	static GameObject m_charPlace= null;
	static bool m_winCharUpdate 		= false;
	/// <summary>
	/// True when the last lottery win unlocked a character the player did not own. CheckIsLogIn
	/// uses it to decide whether to ask for sign-in.
	/// </summary>
	static bool m_isNew 				= false;
	/// <summary>
	/// UpdateMove does nothing until Showing(true) sets this.
	/// </summary>
	static bool m_isShowing 			= false;
	/// <summary>
	/// Remembered from GiftClick so that GetGift and HideGiftGUI undo only the moves GiftClick made
	/// on that path.
	/// </summary>
	bool m_fromNotification 	= false;
	/// <summary>
	/// Set once a gift is paid, so that HideGiftGUI saves.
	/// </summary>
	bool m_needSave 			= false;
	/// <summary>
	/// State for the coin counter pulse in UpdateCoinCanvas: grow until the scale passes 1.3, then
	/// shrink back to 1.
	/// </summary>
	bool m_isUpdateCoinCanvas 	= false;
	bool m_coinCanvasScaleUp 	= false;
	bool m_coinCanvasScaleDown 	= false;
	bool m_isUpdateBonus 		= false;
	/// <summary>
	/// While set, UpdateMove stops every panel's canvas x at m_createTryCharOffset (0) instead of
	/// letting it ease past.
	/// </summary>
	bool m_isCreateTryChar 		= false;
	float m_createTryCharOffset = 0f;
	/// <summary>
	/// Frames since showing began. UpdateMove uses it to stagger the panels' entry.
	/// </summary>
	int m_movingFrame 			= 0;
	/// <summary>
	/// Last screenshot. ShareWinChar destroys it before making a new one.
	/// </summary>
	Texture2D screenTexture = null;
	GameObject tempChild	= null;

	static Action<bool> pl;
	static Action<bool> pm;

	static Action<bool> pn;


	Vector3 m_coinScale 		= new Vector3 ();
	/// <summary>
	/// Y slots from top to bottom for at most three panels. A lone panel takes the middle one, -20.
	/// </summary>
	int[] m_arrEventPos 		= new int[3]{50, -20, -90};
	Vector3 m_bonusPos 			= new Vector3 ();
	Vector3 m_tempBonusPos 		= new Vector3 ();
	Vector3 m_tempVec 			= new Vector3 ();
	Vector3 tempPos 			= new Vector3();
	Vector3 tempScale			= new Vector3();
	/// <summary>
	/// With m_speed 100, UpdateMove moves a canvas x by 100 * (-x / 500), which leaves 80% of the
	/// remaining distance each frame. m_offsetMove delays panel i until frame 2*i.
	/// </summary>
	int m_speed 				= 100;
	int m_offsetMove 			= 2;
	/// <summary>
	/// Pixel size of the share screenshot and of its render texture.
	/// </summary>
	int m_screenHeight			= 600;
	int m_screenWidth			= 960;



	/// <summary>
	/// Creates the reusable panels hidden under GameEventManager and caches the GUI objects the
	/// gift and lottery flows move.
	/// </summary>
	void Awake(){
		m_lotteryButtonBack= GameObject.Find("buttonBackLottery");
		ads = Instantiate (adsPref);
		ads.transform.SetParent(GameObject.Find("GameEventManager").transform);
		ads.SetActive(false);

		gift = Instantiate (giftPref);
		gift.transform.SetParent(GameObject.Find("GameEventManager").transform);
		gift.SetActive(false);

		like = Instantiate (likePref);
		like.transform.SetParent(GameObject.Find("GameEventManager").transform);
		like.SetActive(false);

		buyChar = Instantiate (buyCharPref);
		buyChar.transform.SetParent(GameObject.Find("GameEventManager").transform);
		buyChar.SetActive(false);

		m_getGiftButton 	= GameObject.Find("giftButton");
		m_closeGiftButton 	= GameObject.Find("CloseGetGUI");
		m_textTimeToNextGift= GameObject.Find("TimeToNextGift");
		// The countdown text starts 2000 units to the left. GetGift moves it 2000 back into view.
		m_textTimeToNextGift.transform.localPosition = new Vector3(m_textTimeToNextGift.transform.localPosition.x - 2000F, m_textTimeToNextGift.transform.localPosition.y, m_textTimeToNextGift.transform.localPosition.z);

		m_coinCanvas 		= GameObject.Find("CoinCanvas");
		m_scoreGUI			= GameObject.Find("ScoreMenu");
		m_buttonPause 		= GameObject.Find ("buttonPause");
		m_confettiWinChar	= GameObject.Find ("confettiWinChar");

		m_giftWasClicked = false;


		// The lottery panel is an object already in the scene, found by name rather than
		// instantiated. Its menu's raycasters stay off until LotteryShow(true), so the hidden menu
		// cannot catch taps.
		lottery = GameObject.Find ("gameEventLottery");
		RaycastLotter (false);
	}
		
	/// <summary>
	/// Restores the ad and gift timers from saved data, caches the GUI, then builds the panels.
	/// CreateEvent must run before PlaceEvents, since PlaceEvents only positions what is already in
	/// m_arrEvent.
	/// </summary>
	public void Init(){
		m_lastAdsClick 		= GameControl.gameData.m_lastAdsClick;
		m_lastPresentClick 	= GameControl.gameData.m_lastPresentClick;

		m_gameEventManager 	= GameObject.Find ("GameEventManager");
		m_giftGUI 			= GameObject.Find ("GiftGUI");
		m_charManager 		= GameObject.Find ("CharManager").GetComponent<CharManager>();
		m_ingameElemToHide 	= GameObject.Find ("IngameMenu").transform.Find ("toHide").gameObject;
		m_leftGUI 			= GameObject.Find ("leftBack");
		m_eventsGUI 		= GameObject.Find ("GameEventManager");
		m_buttonsGUI 		= GameObject.Find ("ScoreMenu").transform.Find ("Canvas").gameObject;

		CreateEvent ();
		PlaceEvents ();
	}


	/// <summary>
	/// Each of these animations is gated by its own flag and costs nothing while that flag is off.
	/// </summary>
	void Update(){
		UpdateCharMin ();
		UpdateMove ();
		UpdateWinChar ();
		UpdateCoinCanvas ();
		UpdateBonusLastChance ();
	}



//------------------------------------------------------------event create
	void CreateEvent(){

		// Asks for a photo card when the run beat the saved best distance. The panel choice
		// follows: a pending buy offer, a 20% try panel and a 30% promo each end the method alone.
		// Otherwise lottery, ad, gift and like may stack up, with share prompts when nothing else
		// was added.
		if (GameObject.Find ("CharManager").GetComponent<CharManager> ().curretDistance > GameControl.gameData.m_distanceMax) {
			GameObject.Find ("GUIManager").GetComponent<GUIManager> ().NeedPhotoCard ();
		}

		// An index other than -1 means a character was tried and not bought. It is offered again
		// with the try bonus until BuyClick clears it.
		if (GameControl.gameData.m_indexTempChar != -1) {
			CreateBuyChar (GameControl.gameData.m_indexTempChar, true);
			return;
		}

		// Range(0, 100) returns 0 to 99, so values below 20 give a 20% chance.
		if (UnityEngine.Random.Range (0, 100) < 20) {
			m_isFreeTry = true;
			CreateTryChar ();
			return;
		}

		//show promo
		if (m_arrEvent.Count == 0 && UnityEngine.Random.Range (0, 100) < 30) {
			// A promo is offered only when no panels are listed. If every character is already
			// owned, the method still returns, with no panel added.
			m_isPromo = true;
			GameObject closedChar = CharManager.GetRandomClosedChar ();
			if (closedChar != null) {
				CreateBuyChar (CharManager.GetRandomClosedChar ().GetComponent<CharData> ().m_index, false);
			}
			return;
		}

		// The lottery panel may appear even when the player cannot afford a roll. CreateLottery
		// then shows the shortfall instead.
		if (UnityEngine.Random.Range (0, 100) < 20) {
			CreateLottery ();
		}
			
		//show ads
		TimeSpan ts = DateTime.Now - m_lastAdsClick;
		// The ad panel appears only after the cooldown and only when an ad is loaded. Its canvas
		// is shifted 800 left and its height squashed to 0.05 so UpdateMove can slide and grow it
		// in.
		if (ts.TotalSeconds >= adsTimer && AdsManager.isLoaded ()) {
			googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory("ads").SetEventAction("show"));
			Vector3 tempPos = ads.transform.Find ("Canvas").localPosition;
			tempPos.x -= 800;
			ads.transform.Find ("Canvas").localPosition = tempPos;
			ads.transform.localScale = Vector3.one;
			ads.SetActive (true);
			ads.transform.localScale = new Vector3 (1, 0.05F, 1);
			ads.name = "gameEventAds";
			m_arrEvent.Add (ads);
		}

		//show gift
		int chanceToShow = 0;
		// Once the gift timer has run out, the gift is always offered and can be claimed. Before
		// that it is shown 20% of the time as a countdown only.
		ts = DateTime.Now - m_lastPresentClick;
		if (ts.TotalSeconds >= timeToPresent) {
			chanceToShow = 100;
			m_isGiftReady = true;
		} else {
			m_isGiftReady = false;
			chanceToShow = 20;
		}
		// The cap of three matches the three y slots in m_arrEventPos.
		if (m_arrEvent.Count < 3 && UnityEngine.Random.Range (0, 100) < chanceToShow) {
			
			Vector3 tempPos		= gift.transform.Find ("Canvas").localPosition;
			tempPos.x 			= tempPos.x - 800;
			gift.transform.Find ("Canvas").localPosition = tempPos;
			gift.name 			= "eventGift";
			gift.SetActive (true);
			gift.transform.localScale = new Vector3 (1, 0.05F, 1);

			m_arrEvent.Add (gift);

			// A gift that is not ready shows the remaining time and hides its image, and GiftClick
			// will ignore it.
			if (ts.TotalSeconds < timeToPresent) {
				gift.transform.Find ("Canvas").Find ("Text").GetComponent<Text>().text = "present_in " + (timeToPresent - ts.Seconds).ToString() + " hours";
				gift.transform.Find ("Canvas").Find ("img").gameObject.SetActive(false);
			}
		}

		//show like
		if (m_arrEvent.Count < 3 && !GameControl.gameData.m_isLiked && GameObject.Find ("CharManager").GetComponent<CharManager> ().curretDistance > GameControl.gameData.m_distanceMax * 0.75F && GameObject.Find ("CharManager").GetComponent<CharManager> ().curretDistance > 100) {
			// Like is offered only if not yet liked and the run passed both 75% of the best
			// distance and 100. Example: best 400, current 320 gives 320 > 300 and 320 > 100, so
			// it is shown.
			Vector3 tempPos 	= like.transform.Find ("Canvas").localPosition;
			tempPos.x 			= tempPos.x - 800;
			like.transform.Find ("Canvas").localPosition = tempPos;
			like.SetActive (true);
			like.transform.localScale = new Vector3 (1, 0.05F, 1);
			m_arrEvent.Add (like);
		}

		//show share
		if (m_arrEvent.Count == 0 && GameObject.Find ("CharManager").GetComponent<CharManager> ().curretDistance > GameControl.gameData.m_distanceMax * 0.75F && GameObject.Find ("CharManager").GetComponent<CharManager> ().curretDistance > 100) {
			// With no panels added, a long run asks GUIManager for a share screenshot, and any
			// empty result has a further 30% chance of one.
			GameObject.Find ("GUIManager").GetComponent<GUIManager> ().TakeScreen (true);
		}
		if (m_arrEvent.Count == 0 && UnityEngine.Random.Range (0, 100)  < 30) {
			GameObject.Find ("GUIManager").GetComponent<GUIManager> ().TakeScreen (true);
		}
	}

//------------------------------------------------------------

//------------------------------------------------------------lottery
	void CreateLottery(bool _fromPresent = false, Vector3 pos = new Vector3 ()){
		// When it replaces a gift, the lottery takes the gift's y and keeps its canvas where it
		// is. Otherwise it starts at slot 0 with its canvas set to x -800 to slide in.
		if (_fromPresent) {
			lottery.transform.localPosition = new Vector3 (0, pos.y, 0);
		} else {
			lottery.transform.localPosition 	= new Vector3 (0, 0, 0);
			Vector3 tempPos 					= lottery.transform.Find ("Canvas").localPosition;
			tempPos.x 							= -800;
			lottery.transform.Find ("Canvas").localPosition = tempPos;
		}
		lottery.name 										= "lottery";
		lottery.transform.localScale 						= new Vector3 (1, 0.05F, 1);
		// Both listed and remembered, so that GetGift can update its text later.
		m_arrEvent.Add (lottery);
		m_lotteryEvent 										= lottery;
		// Example: cost 100 and 40 coins shows "60" followed by the localized shortfall text, with
		// the image hidden.
		if (CharManager.coin < GameSetting.lotteryCost) {
			lottery.transform.Find ("Canvas").Find("text").GetComponent<Text>().text 			= (GameSetting.lotteryCost - CharManager.coin) + " " + Localization.GetText("more_needed", Language.NULL);
			lottery.transform.Find ("Canvas").Find ("img").gameObject.SetActive(false);
		}
	}
//------------------------------------------------------------

//------------------------------------------------------------presents
	public void GiftClick(bool _fromNotification = false){
		// Taps on a gift that is not ready do nothing. A notification can open the gift screen at
		// any time.
		if (!m_isGiftReady && !_fromNotification) {
			return;
		}
		m_fromNotification = _fromNotification;
		// On the notification path, the GUI references are found again rather than taken from the
		// cache Init filled.
		if (_fromNotification) {
			m_closeGiftButton 	= GameObject.Find("CloseGetGUI");
			m_giftGUI 			= GameObject.Find ("GiftGUI");
			m_ingameElemToHide 	= GameObject.Find ("IngameMenu").transform.Find ("toHide").gameObject;
			m_leftGUI 			= GameObject.Find ("leftBack");
			m_eventsGUI 		= GameObject.Find ("GameEventManager");
			m_buttonsGUI 		= GameObject.Find ("ScoreMenu").transform.Find ("Canvas").gameObject;
			m_buttonPause 		= GameObject.Find ("buttonPause");
		}
		// Opens the gift screen: the in-game GUI moves 2000 left and the gift falls in.
		// HideGiftGUI must reverse each of these moves.
		Vector3 tempPos 									= new Vector3 (-2000, 0, 0);
		m_closeGiftButton.transform.localPosition 			= new Vector3 (m_closeGiftButton.transform.localPosition.x - 2000, m_closeGiftButton.transform.localPosition.y, m_closeGiftButton.transform.localPosition.z);
		// Draws the coin counter above the gift screen while it is open. HideGiftGUI sets it back
		// to Default.
		GameObject.Find ("CoinCanvas").GetComponent<Canvas> ().sortingLayerName = "front2";
		// Found by the name CreateEvent gave the gift panel.
		m_giftEvent 										= GameObject.Find ("eventGift");
		m_giftGUI.transform.localPosition 					= new Vector3 (0, 0, 0);

		m_giftGUI.transform.Find ("gift_holder").Find ("gift_").gameObject.GetComponent<Animator> ().SetTrigger ("fall");
		m_ingameElemToHide.transform.localPosition = tempPos;
		// The left panel and pause button are moved only when not opened from a notification.
		// HideGiftGUI moves the left panel back under the same check.
		if (!_fromNotification) {
			m_leftGUI.transform.localPosition					= new Vector3 (m_leftGUI.transform.localPosition.x - 2000, m_leftGUI.transform.localPosition.y, m_leftGUI.transform.localPosition.z);
			m_buttonPause.transform.localPosition 				= tempPos;
		}
		m_eventsGUI.transform.localPosition					= new Vector3 (m_eventsGUI.transform.localPosition.x - 2000, m_eventsGUI.transform.localPosition.y, m_eventsGUI.transform.localPosition.z);
		m_buttonsGUI.transform.localPosition 				= new Vector3 (m_buttonsGUI.transform.localPosition.x - 2000, m_buttonsGUI.transform.localPosition.y, m_buttonsGUI.transform.localPosition.z);
	}

	/// <summary>
	/// Pays the gift once, swaps the button for the countdown, restarts the gift timer and updates
	/// any lottery panel for the new coin total.
	/// </summary>
	public void GetGift(){
		if (m_giftWasClicked) {
			return;
		}
		m_needSave = true;
		// From a notification no gift panel exists, so only the panel path removes one from the
		// list.
		if(!m_fromNotification) {			
			m_arrEvent.Remove (m_giftEvent);
			m_giftEvent.SetActive (false);
		}

		// Hides the get button and the second back button, and shows the countdown and the close
		// button in their place.
		m_getGiftButton.transform.localPosition 					= new Vector3 (m_getGiftButton.transform.localPosition.x - 2000, m_getGiftButton.transform.localPosition.y, m_getGiftButton.transform.localPosition.z);
		m_textTimeToNextGift.transform.localPosition 			= new Vector3 (m_textTimeToNextGift.transform.localPosition.x + 2000, m_textTimeToNextGift.transform.localPosition.y, m_textTimeToNextGift.transform.localPosition.z);
		m_closeGiftButton.transform.localPosition 				= new Vector3 (0, m_closeGiftButton.transform.localPosition.y, m_closeGiftButton.transform.localPosition.z);
		GameObject.Find ("ButtonGetGUIBack").transform.localPosition = new Vector3 (-2000, GameObject.Find ("ButtonGetGUIBack").transform.localPosition.y, GameObject.Find ("ButtonGetGUIBack").transform.localPosition.z);
		m_giftGUI.transform.Find ("gift_holder").Find ("gift_").gameObject.GetComponent<Animator> ().SetTrigger ("click");
		m_giftWasClicked = true;
		m_giftGUI.transform.Find ("giftButton").Find ("buttonText").GetComponent<Text>().text = "Play";
		//add coins
		int addCoint 	= 0;
		// The first gift pays exactly one lottery cost, so the player can afford a roll, and
		// reports an achievement. Later gifts pay Random.Range(20, 70), which is 20 to 69 coins.
		if (GameControl.gameData.m_isFirstPresent) {
			addCoint = GameSetting.lotteryCost;
			Social.ReportProgress("ACHIEVEMENT_FIRST_GIFT_ID", 100.0f, (bool success) => {});
		} else {
			addCoint = UnityEngine.Random.Range (20, 70);
		}
		CharManager.coin += addCoint; 
		GameObject.Find ("coinCount").GetComponent<Text>().text = CharManager.coin.ToString ();
		//save time to next gift
		m_lastPresentClick 	= DateTime.Now;
		GameControl.gameData.m_lastPresentClick = m_lastPresentClick;
		m_textTimeToNextGift.GetComponent<Text>().text = "present_in " + timeToPresent.ToString () + " hours";
		Localization.Relocalize(m_textTimeToNextGift);
		PushNotificationController.Gift (m_lastPresentClick.AddSeconds (timeToPresent));
		//create lottery
		if (CharManager.coin >= GameSetting.lotteryCost && m_lotteryEvent == null && !m_fromNotification) {
			
			// The new lottery panel takes the y position the gift panel just left.
			CreateLottery (true, m_giftEvent.transform.localPosition);
		}
		// Re-labels an existing lottery panel for the new total: a shortfall, or the prize text
		// with its image shown again.
		if (m_lotteryEvent != null) {
			if (CharManager.coin < GameSetting.lotteryCost) {
				m_lotteryEvent.transform.Find("Canvas").Find ("text").GetComponent<Text> ().text = (GameSetting.lotteryCost - CharManager.coin) + " more_needed";
			} else {
				m_lotteryEvent.transform.Find("Canvas").Find ("text").GetComponent<Text> ().text = "win_prize";
				lottery.transform.Find ("Canvas").Find ("img").gameObject.SetActive(true);
			}
			Localization.Relocalize (m_lotteryEvent.transform.Find("Canvas").Find ("text").gameObject);

		}

		//win animation
		m_isUpdateCoinCanvas 	= true;
		// Starts the pulse from the counter's current scale.
		m_coinCanvasScaleUp 	= true;
		m_coinScale 			= m_coinCanvas.transform.localScale;

		WinAnimation.Show (addCoint);
	}

	/// <summary>
	/// Only clears the first-present flag. It reaches storage only when a later save runs, such as
	/// the one HideGiftGUI makes after a paid gift.
	/// </summary>
	public void CheckIfFirstGift(){
		if (GameControl.gameData.m_isFirstPresent) {
			GameControl.gameData.m_isFirstPresent = false;
		}
		HideGiftGUI ();
	}
	/// <summary>
	/// Reverses GiftClick: the gift screen goes 2000 left, the shifted GUI comes 2000 right, and
	/// the hidden in-game group returns to the origin.
	/// </summary>
	public void HideGiftGUI(){
		GameObject.Find ("CoinCanvas").GetComponent<Canvas> ().sortingLayerName = "Default";
		m_giftGUI.transform.localPosition 					= new Vector3 (-2000, 0, 0);
		// GiftClick moves these off screen on both paths, so both bring them back.
		m_eventsGUI.transform.localPosition					= new Vector3 (m_eventsGUI.transform.localPosition.x + 2000, m_eventsGUI.transform.localPosition.y, m_eventsGUI.transform.localPosition.z);
		m_ingameElemToHide.transform.localPosition 			= new Vector3 (0, 0, 0);
		m_buttonsGUI.transform.localPosition 				= new Vector3 (m_buttonsGUI.transform.localPosition.x + 2000, m_buttonsGUI.transform.localPosition.y, m_buttonsGUI.transform.localPosition.z);
		if (!m_fromNotification) {
			m_leftGUI.transform.localPosition					= new Vector3 (m_leftGUI.transform.localPosition.x + 2000, m_leftGUI.transform.localPosition.y, m_leftGUI.transform.localPosition.z);
		}
		WinAnimation.Hide ();
		// Saves only when a gift was actually paid during this screen.
		if (m_needSave) {
			GameControl.Save ();
		}
	}

	/// <summary>
	/// Example: from scale 1, +0.04 per frame passes 1.3 on the 8th frame (1.32). It then shrinks
	/// by 0.02 per frame until it drops below 1, where it snaps to exactly one and stops.
	/// </summary>
	void UpdateCoinCanvas(){
		if (m_isUpdateCoinCanvas) {
			if (m_coinCanvasScaleUp) {
				m_coinScale.x += 0.04F;
				m_coinScale.y += 0.04F;
			}
			if (m_coinCanvasScaleDown) {
				m_coinScale.x -= 0.02F;
				m_coinScale.y -= 0.02F;
			}
			if (m_coinScale.x > 1.3) {
				m_coinCanvasScaleUp 	= false;
				m_coinCanvasScaleDown 	= true;
			}
			if (m_coinScale.x < 1F) {
				m_coinScale 			= Vector3.one;
				m_coinCanvasScaleDown 	= false;
				m_isUpdateCoinCanvas 	= false;
			}
			m_coinCanvas.transform.localScale = m_coinScale;
		}
	}
//------------------------------------------------------------

//------------------------------------------------------------event move
	void PlaceEvents(){
		// A single panel is centred in the middle slot. Otherwise panel i takes slot i from the
		// top.
		Vector3 tempPos = new Vector3 ();
		if (m_arrEvent.Count == 1) {
			tempPos			= m_arrEvent [0].transform.localPosition;
			tempPos.y 		= m_arrEventPos[1];
			m_arrEvent [0].transform.localPosition = tempPos;
		} else {
			for (int i = 0; i < m_arrEvent.Count; i++) {
				tempPos			= m_arrEvent [i].transform.localPosition;
				tempPos.y 		= m_arrEventPos[i];
				m_arrEvent [i].transform.localPosition = tempPos;
			}
		}
	}
//------------------------------------------------------------

//------------------------------------------------------------buy first char
	void CreateBuyChar(int _index, bool _fromTryChar = true){
		// Stored in saved data so an unbought offer comes back. CreateEvent checks it first and
		// BuyClick resets it to -1.
		GameControl.gameData.m_indexTempChar 				= _index;
		List<GameObject> charList = CharManager.m_arrCharacter;
		// The canvas is placed at x -800 for the slide-in. Scale is set to one before activation,
		// then squashed for the grow-in.
		buyChar.transform.Find ("Canvas").localPosition = new Vector3 (-800, 33, 0);
		buyChar.transform.localScale 						= Vector3.one;
		buyChar.SetActive (true);
		buyChar.transform.localScale 						= new Vector3 (1, 0.05F, 1);

		m_arrEvent.Add (buyChar);
		GameObject tempChar 								= null;
		// That entry is shown as one of the first two m_belkaStrelka prefabs; integer Range(0, 2)
		// gives 0 or 1.
		if (charList [_index].GetComponent<CharData> ().m_name == "fakeBelkaStrelka") {
			tempChar = Instantiate(m_charManager.m_belkaStrelka[Random.Range(0, 2)]);
		} else {
			tempChar = Instantiate (charList [_index]);
		}
		tempChar.transform.parent 							= buyChar.transform.Find ("Canvas").Find("ImagePlace");
		ChangeLayerAndPartSystem (tempChar, "1");
		tempChar.transform.localPosition 					= Vector3.zero;
		// Doubles the preview using its x scale for both axes, so the preview's x and y scales
		// come out equal.
		tempChar.transform.localScale 						= new Vector3 (tempChar.transform.localScale.x * 2f, tempChar.transform.localScale.x * 2f, 1F);
		GameObject coinBonus 								= buyChar.transform.Find ("Canvas").Find ("CoinBonus").gameObject;

		// Base bonus 50 to 99 coins. It stays as it is for a promo.
		m_addCoint 				 							= Random.Range (50, 100);

		// After a try, the bonus is doubled (100 to 198). It is tripled instead (150 to 297) and
		// shown shaking in red when CharManager flags a last chance, and that flag is cleared
		// here.
		if (_fromTryChar) {
			if (CharManager.m_lastChance) {
				CharManager.m_lastChance 			= false;
				m_addCoint 					 	   *= 3;
				coinBonus.GetComponent<Text>().text 			= Localization.GetText("last_chance", Language.NULL) + " " + Localization.GetText("get", Language.NULL) + " " + m_addCoint.ToString () + " " + Localization.GetText("coin", Language.NULL);
				m_bonusPos 						  = buyChar.transform.Find ("Canvas").Find ("CoinBonus").localPosition;
				buyChar.transform.Find ("Canvas").Find ("CoinBonus").GetComponent<Text>().color = Color.red;
				m_isUpdateBonus					  = true;
			} else {
				m_addCoint 					 	   *= 2;
				coinBonus.GetComponent<Text>().text 			= Localization.GetText("buy_now_and_get", Language.NULL) + " " + m_addCoint.ToString () + " " + Localization.GetText("coin", Language.NULL);

			}
		} else {
			coinBonus.GetComponent<Text>().text 			= Localization.GetText("buy_now_and_get", Language.NULL) + " " + m_addCoint.ToString () + " " + Localization.GetText("coin", Language.NULL);
		}

		// Name and price come from the preview instance, so the fake entry shows the name of the
		// prefab that was picked.
		buyChar.transform.Find ("Canvas").Find ("Description").GetComponent<Text>().text = tempChar.GetComponent<CharData> ().m_name;
		buyChar.transform.Find ("Canvas").Find ("buttonBuy").Find ("price").GetComponent<Text> ().text = Purchaser.GetPrice (tempChar.GetComponent<CharData> ().m_name);
	}
	/// <summary>
	/// Each frame puts the bonus text at a random offset from -1 to +2 on x and y around its saved
	/// position, giving a shake.
	/// </summary>
	void UpdateBonusLastChance(){
		if (m_isUpdateBonus) {
			m_tempBonusPos 	= m_bonusPos;
			m_tempBonusPos.x = Random.Range(m_bonusPos.x - 1, m_bonusPos.x + 2);
			m_tempBonusPos.y = Random.Range(m_bonusPos.y - 1, m_bonusPos.y + 2);
			buyChar.transform.Find ("Canvas").Find ("CoinBonus").localPosition = m_tempBonusPos;
		}
	}
	//----------------------------------------------------------
	//------------------------------------------------------------try char
	void CreateTryChar(){
		// Nothing is created when every character is already owned.
		List<GameObject> closedChar 						= GameObject.Find ("CharManager").GetComponent<CharManager> ().GetClosedChar ();
		if (closedChar.Count == 0) {
			return;
		}
		// Parent comes from Init, so Init must run before this.
		GameObject tempTryMain 								= Instantiate (tryCharMainPref);
		tempTryMain.transform.SetParent (m_gameEventManager.transform);
		tempTryMain.transform.localScale 					= Vector3.one;
		tempTryMain.transform.localPosition 				= Vector3.one;

		int count 											= 0;
		// At most three cards, or fewer when fewer closed characters exist.
		if (closedChar.Count > 3) {
			count = 3;
		} else {
			count = closedChar.Count;
		}

		for (int i = 0; i < count; i++) {
			// Each pick is removed from the list at the end of the loop, so one try panel never
			// repeats a character.
			int random 										= Random.Range (0, closedChar.Count);
			GameObject tempTry								= Instantiate(tryCharPref);
			tempTry.transform.SetParent (tempTryMain.transform.Find("Canvas"));
			tempTry.SetActive (true);
			tempTry.name = "tryChar";
			// X positions are 220 * (i - 1): -220, 0 and 220 for three cards. With fewer cards
			// they start from the left.
			tempTry.transform.localPosition 				= new Vector3 (220 * (i - 1), 50, 0);
			tempTry.transform.localScale 					= Vector3.one;
			GameObject tempChar 							= null;
			if (closedChar [random].GetComponent<CharData> ().m_name == "fakeBelkaStrelka") {
				tempChar 									= Instantiate(m_charManager.m_belkaStrelka[Random.Range(0, 2)]);
			} else {
				tempChar 									= CharPool.GetChar (closedChar [random].GetComponent<CharData> ().m_index);
			}
			tempChar.transform.SetParent (tempTry.transform.Find("ImagePlace"));
			ChangeLayerAndPartSystem (tempChar, "1");
			tempChar.transform.localPosition 				= Vector3.zero;
			tempChar.transform.localScale 					= new Vector3 (tempChar.transform.localScale.x * 1.5f, tempChar.transform.localScale.x * 1.5f, 1F);
			closedChar.RemoveAt (random);
		}
		// Squashed and shifted 800 left like the other panels. Setting m_isCreateTryChar makes
		// UpdateMove stop every canvas at x 0.
		tempTryMain.transform.localScale 					= new Vector3 (1, 0.05F, 1);
		Vector3 tempPos 									= tempTryMain.transform.Find("Canvas").localPosition;
		tempPos.x 											= tempPos.x - 800;
		tempTryMain.transform.Find("Canvas").localPosition = tempPos;
		m_arrEvent.Add (tempTryMain);

		m_isCreateTryChar 									= true;
		m_createTryCharOffset 								= 0f;
	}
	/// <summary>
	/// Recurses over every descendant but not the root itself. Each child goes to layer 5 and the
	/// given sorting layer, and its sorting order rises by _addOrderInLayer. Particle systems and
	/// trail renderers are destroyed so the preview stays still. The shared static m_tempChild is
	/// read only before each descent, so the recursion does not disturb the loop.
	/// </summary>
	static void ChangeLayerAndPartSystem(GameObject _parent, string _layer, int _addOrderInLayer = 0){
		for (int i = 0; i < _parent.transform.childCount; i++) {
			m_tempChild 							= _parent.transform.GetChild (i).gameObject;
			m_tempChild.layer 						= 5;
			if (m_tempChild.GetComponent<SpriteRenderer> ()) {
				m_tempChild.GetComponent<SpriteRenderer> ().sortingLayerName = _layer;
				SpriteRenderer tempRenderer 		= m_tempChild.GetComponent<SpriteRenderer> ();
				tempRenderer.sortingOrder = tempRenderer.sortingOrder + _addOrderInLayer;
			}
			if (m_tempChild.GetComponent<ParticleSystem> ()) {
				Destroy (m_tempChild.GetComponent<ParticleSystem> ());
			}
			if (m_tempChild.GetComponent<TrailRenderer> ()) {
				Destroy (m_tempChild.GetComponent<TrailRenderer> ());
			}
			ChangeLayerAndPartSystem (m_tempChild, _layer, _addOrderInLayer);
		}
	}

	/// <summary>
	/// The pending index is read before it is reset to -1. It is then selected, the rolled bonus is
	/// paid and saved, and the game restarts.
	/// </summary>
	public void BuyClick(){
		CharManager.OpenChar (GameControl.gameData.m_indexTempChar);
		int tempIndex = GameControl.gameData.m_indexTempChar;
		GameControl.gameData.m_indexTempChar = -1;
		GameObject.Find ("CharManager").GetComponent<CharManager> ().SetCharacterIndex (tempIndex);
		CharManager.coin += m_addCoint;
		GameControl.Save ();
		GameObject.Find ("GUIManager").GetComponent<GUIManager> ().Restart ();
	}

	/// <summary>
	/// Opens the app's store page.
	/// </summary>
	public void LikeClick(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.lanteno.flyplanets");
	}
		
	/// <summary>
	/// Every hovered object named tryChar sets its character as the temporary one. The game then
	/// restarts whether or not one was hit.
	/// </summary>
	public void TryCharClick(BaseEventData _data){
		PointerEventData tempData = _data as PointerEventData;
		for (int i = 0; i < tempData.hovered.Count; i++) {
			GameObject tempGO = tempData.hovered[i];
			if (tempGO.name == "tryChar") {
				Debug.Log (tempGO.transform.Find ("ImagePlace").GetChild (0).gameObject.GetComponent<CharData> ().m_index);
				GameObject.Find ("CharManager").GetComponent<CharManager> ().SetTempChar (tempGO.transform.Find ("ImagePlace").GetChild (0).gameObject.GetComponent<CharData> ().m_index);
			}
		}
		GameObject.Find ("GUIManager").GetComponent<GUIManager> ().Restart ();

	}

	/// <summary>
	/// The ad cooldown restarts and is saved on every click, even when no video was loaded to show.
	/// </summary>
	public void AdsClick(){
		googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory("ads").SetEventAction("click"));
		if (AdsManager.isLoaded ()) {
			AdsManager.ShowVideo ();
		} 

		m_lastAdsClick = DateTime.Now;
		GameControl.gameData.m_lastAdsClick = m_lastAdsClick;
		GameControl.Save ();
	}
//------------------------------------------------------------

//------------------------------------------------------------lottery
	public void LotteryShow(bool _val){
		// Opening is refused when a roll cannot be paid. Closing is always allowed.
		if (_val && CharManager.coin < GameSetting.lotteryCost) {
			return;
		}
		if (GameObject.Find ("machine")) {
			GameObject.Find ("machine").GetComponent<Animator> ().SetTrigger ("normal");
			GameObject.Find ("machine").GetComponent<Animator> ().ResetTrigger ("done");
		}
		// Opening enables the lottery raycasts and draws the coin counter above the menu with its
		// own raycaster off, so the counter does not block taps.
		if (_val) {
			RaycastLotter(true);

			GameObject.Find ("CoinCanvas").GetComponent<Canvas> ().sortingLayerName = "front2";
			GameObject.Find ("CoinCanvas").GetComponent<Canvas> ().sortingOrder		= 10;
			GameObject.Find ("CoinCanvas").GetComponent <GraphicRaycaster> ().enabled = false;
			m_isPlaying 															= false;

			ShowCoin ();
			// Win and sign-in screens are found once per opening. Closing clears this cache when
			// coins run short, so the next opening finds them again.
			if (m_lotteryCharGUI == null) {
				m_lotteryCharGUI = GameObject.Find ("winChar");
				m_signWindow 	 = GameObject.Find ("SignCanvas");
			}

			// Advancing the particles 10 seconds makes them appear already running instead of
			// starting empty.
			GameObject.Find ("lotteryParticle").GetComponent<ParticleSystem> ().Simulate (10f, true, false);
			GameObject.Find ("lotteryParticle").GetComponent<ParticleSystem> ().Play ();
			ShowScoreMenu(false);

			if (m_lotteryRollButton == null) {
				m_lotteryRollButton 					= GameObject.Find ("buttonLotteryRoll");
			}

			GUIManager.m_lotteryMenu.transform.localPosition = new Vector3(0, 0, 0);

			// Every -2000 move here has a matching +2000 in the close branch below.
			m_eventsGUI.transform.localPosition 		= new Vector3(m_eventsGUI.transform.localPosition.x - 2000, m_eventsGUI.transform.localPosition.y, m_eventsGUI.transform.localPosition.z);
			m_lotteryCharGUI.transform.localPosition 	= new Vector3(-2000, m_lotteryCharGUI.transform.localPosition.y, m_lotteryCharGUI.transform.localPosition.z);
			m_leftGUI.transform.localPosition			= new Vector3 (m_leftGUI.transform.localPosition.x - 2000, m_leftGUI.transform.localPosition.y, m_leftGUI.transform.localPosition.z);
			m_buttonPause.transform.localPosition 		= new Vector3 (m_buttonPause.transform.localPosition.x - 2000, m_buttonPause.transform.localPosition.y, m_buttonPause.transform.localPosition.z);
			m_buttonsGUI.transform.localPosition 		= new Vector3(m_buttonsGUI.transform.localPosition.x - 2000, m_buttonsGUI.transform.localPosition.y, m_buttonsGUI.transform.localPosition.z);
			m_lotteryButtonBack.transform.parent.localPosition = new Vector3 (0, 0, 0);
		} else {
			// GoToLottery uses the cached roll button, so that reference is cleared only after the
			// call.
			RaycastLotter(false);
			GoToLottery();
			m_lotteryRollButton 					= null;
			GameObject.Find ("CoinCanvas").GetComponent<Canvas> ().sortingLayerName = "Default";
			GameObject.Find ("CoinCanvas").GetComponent<Canvas> ().sortingOrder		= 0;
			GameObject.Find ("CoinCanvas").GetComponent <GraphicRaycaster> ().enabled = true;
			ShowScoreMenu(true);
			if (CharManager.coin < GameSetting.lotteryCost) {
				m_lotteryCharGUI 						= null;
			}

			m_isPlaying 								= false;
			Destroy (m_curreNewChar);

			GUIManager.m_lotteryMenu.transform.localPosition = new Vector3(-2000, 0, 0);

			m_eventsGUI.transform.localPosition 		= new Vector3(m_eventsGUI.transform.localPosition.x + 2000, m_eventsGUI.transform.localPosition.y, m_eventsGUI.transform.localPosition.z);
			m_leftGUI.transform.localPosition			= new Vector3 (m_leftGUI.transform.localPosition.x + 2000, m_leftGUI.transform.localPosition.y, m_leftGUI.transform.localPosition.z);
			m_buttonPause.transform.localPosition 		= new Vector3 (m_buttonPause.transform.localPosition.x + 2000, m_buttonPause.transform.localPosition.y, m_buttonPause.transform.localPosition.z);
			m_buttonsGUI.transform.localPosition 		= new Vector3(m_buttonsGUI.transform.localPosition.x + 2000, m_buttonsGUI.transform.localPosition.y, m_buttonsGUI.transform.localPosition.z);
		}
	}

	/// <summary>
	/// All four lottery canvases are switched together, so no part of the hidden menu stays
	/// clickable.
	/// </summary>
	void RaycastLotter(bool _val){
		GameObject.Find ("LotteryMenu").transform.Find ("Canvas").gameObject.GetComponent <GraphicRaycaster> ().enabled = _val;
		GameObject.Find ("LotteryMenu").transform.Find ("Canvas").Find("Canvas").gameObject.GetComponent < GraphicRaycaster> ().enabled = _val;
		GameObject.Find ("LotteryMenu").transform.Find ("Canvas").Find("winChar").gameObject.GetComponent <GraphicRaycaster> ().enabled = _val;
		GameObject.Find ("LotteryMenu").transform.Find ("Canvas").Find("SignCanvas").gameObject.GetComponent <GraphicRaycaster> ().enabled = _val;
	}
	/// <summary>
	/// Resets the win screen. With true it rolls again at once; otherwise the roll button comes
	/// back. Destroying the win character lets ShowChar run for the next roll.
	/// </summary>
	public void GoToLottery(bool _playLottery = false){
		m_confettiWinChar.GetComponent<ParticleSystem>().Stop();
		m_isPlaying = false;
		if (_playLottery) {
			LotteryRoll();
		} else {
			m_lotteryRollButton.transform.localPosition 	= new Vector3(0, m_lotteryRollButton.transform.localPosition.y, m_lotteryRollButton.transform.localPosition.z);
		}

		m_signWindow.transform.localPosition 				= new Vector3(-2000, m_signWindow.transform.localPosition.y, m_signWindow.transform.localPosition.z);
		m_lotteryCharGUI.transform.localPosition 			= new Vector3(-2000, m_lotteryCharGUI.transform.localPosition.y, m_lotteryCharGUI.transform.localPosition.z);
		m_lotteryButtonBack.transform.parent.localPosition 	= new Vector3(0, 0, 0);
		GameObject.Find ("machine").GetComponent<Animator>().SetTrigger("done");
		Destroy(m_curreNewChar);
	}

	/// <summary>
	/// Sign-in is asked for only after a new character is won while signed out. Otherwise play
	/// continues.
	/// </summary>
	public void CheckIsLogIn(){
		if (!googlePlay.IsLogIn () && m_isNew) {
			m_signWindow.transform.localPosition 		= new Vector3 (0, 0, 0);
		} else {
			GoToGame ();
		}
	}
	/// <summary>
	/// Play continues right after sign-in starts, without waiting for its result.
	/// </summary>
	public void LogIn() {
		googlePlay.LogIn (false, false);
		GoToGame ();
	}

	/// <summary>
	/// Needs the win character to still exist, since its index is what gets selected.
	/// </summary>
	public void GoToGame(){
		GameObject.Find ("CharManager").GetComponent<CharManager>().SetCharacterIndex (m_curreNewChar.GetComponent<CharData> ().m_index);
		GameObject.Find ("GUIManager").GetComponent<GUIManager> ().Restart ();
	}

	static void ShowCoin(){
	}
	public void LotteryRoll(){
		// This guard stops a second tap from charging for a roll before the machine finishes. It
		// is cleared when the lottery closes or the win screen resets. As when the lottery opens,
		// a roll that cannot be paid is refused.
		if (m_isPlaying || CharManager.coin < GameSetting.lotteryCost) {
			return;
		}
		m_isPlaying 										= true;
		// Hides the back and roll buttons, starts the machine animation, charges one lottery cost
		// and plays the lottery sound.
		m_lotteryButtonBack.transform.parent.position 		= new Vector3 (-2000, 0, 0);
		m_lotteryRollButton.transform.localPosition 		= new Vector3 (-2000, m_lotteryRollButton.transform.localPosition.y, m_lotteryRollButton.transform.localPosition.z);
		GameObject.Find ("machine").GetComponent<Animator>().SetTrigger ("isActive");
		CharManager.coin 			 	   	   			   -= GameSetting.lotteryCost;
		Camera.main.GetComponent<AudioSource> ().clip 		= Sounds.lottery;
		Camera.main.GetComponent<AudioSource> ().Play ();
	}
	/// <summary>
	/// Builds the lottery prize: a random character, scaled 4x on x and y and 2x on z, drawn on
	/// front2 at sorting order +150. OpenChar's result marks it as new or a repeat. A new character
	/// is saved at once, gets confetti, and reports achievements at exactly 3 and 12 owned
	/// characters.
	/// </summary>
	public static void ShowChar(){
		if (m_curreNewChar) {
			return;
		}
		m_lotteryButtonBack.transform.parent.localPosition = new Vector3 (0, 0, 0);
		m_lotteryCharGUI.transform.localPosition 			= Vector3.zero;
		ShowCoin ();
		m_winCharUpdate										= true;
		m_charPlace 										= m_lotteryCharGUI.transform.Find ("charPlace").gameObject;
		m_curreNewChar 										= Instantiate (CharManager.GetRandomChar());
		m_curreNewChar.transform.parent 					= m_charPlace.transform;
		m_curreNewChar.transform.localPosition 				= Vector3.zero;
		m_curreNewChar.transform.localScale 				= new Vector3 (m_curreNewChar.transform.localScale.x * 4f, m_curreNewChar.transform.localScale.y * 4f, m_curreNewChar.transform.localScale.z * 2f);
		m_isNew												= CharManager.OpenChar (m_curreNewChar.GetComponent<CharData> ().m_index);
		ChangeLayerAndPartSystem(m_curreNewChar, "front2", 150);
		m_lotteryCharGUI.transform.Find ("charName").gameObject.GetComponent<Text>().text = m_curreNewChar.GetComponent<CharData> ().m_name;
		if (m_isNew) {
			GameControl.Save ();
			m_lotteryCharGUI.transform.Find ("isNew").gameObject.GetComponent<Text>().text= Localization.GetText("new", Language.NULL);
			m_confettiWinChar.SetActive (true);
			m_confettiWinChar.transform.position = new Vector3(0, m_confettiWinChar.transform.position.y, m_confettiWinChar.transform.position.z);
			m_confettiWinChar.GetComponent<ParticleSystem>().Play();
			if (GameObject.Find("CharManager").GetComponent<CharManager>().GetOpenedChar().Count == 3) {
				Social.ReportProgress("ACHIEVEMENT_THREE_CHARS_ID", 100.0f, (bool success) => {});
			}
			if (GameObject.Find("CharManager").GetComponent<CharManager>().GetOpenedChar().Count == 12) {
				Social.ReportProgress("ACHIEVEMENT_TWELVE_CHARS_ID", 100.0f, (bool success) => {});
			}
		} else {
			m_lotteryCharGUI.transform.Find ("isNew").gameObject.GetComponent<Text>().text =Localization.GetText("try_again", Language.NULL);
			// On a repeat, the confetti is moved to x -20 and not played.
			m_confettiWinChar.transform.position = new Vector3(-20, m_confettiWinChar.transform.position.y, m_confettiWinChar.transform.position.z);
		}

		// When another roll cannot be afforded, the retry button is disabled and the lottery panel
		// is deactivated.
		if (CharManager.coin < GameSetting.lotteryCost) {
			m_lotteryCharGUI.transform.Find ("buttonLottery").gameObject.GetComponent<Button> ().interactable = false;
			GameObject.Find ("lottery").SetActive(false);
		}

		// Starts the prize at scale 0.1 for UpdateWinChar to grow.
		m_charPlace.GetComponent<RectTransform> ().localScale = new Vector3 (0.1F, 0.1F, 0.1F);

	}

	/// <summary>
	/// Example: 0.1 grows by 0.2 per frame to 0.3, 0.5, 0.7, 0.9 and 1.1, and is clamped to one on
	/// the fifth frame.
	/// </summary>
	void UpdateWinChar(){
		if (m_winCharUpdate) {
			Vector3 tempScale 							= m_charPlace.GetComponent<RectTransform> ().localScale;
			tempScale.x += 0.2F;
			tempScale.y += 0.2F;
			tempScale.z += 0.2F;
			if (tempScale.x >= 1F) {
				tempScale = Vector3.one;
				m_winCharUpdate = false;
			}
			m_charPlace.GetComponent<RectTransform> ().localScale = tempScale;
		}
	}
//------------------------------------------------------------

//------------------------------------------------------------move
	void UpdateCharMin(){
	}

	/// <summary>
	/// Panel i starts moving once m_movingFrame reaches 2 * i. Each frame its canvas keeps 80% of
	/// its distance to x 0 (-800, -640, -512 and so on), and its height grows by 0.2 from 0.05
	/// until clamped at 1.
	/// </summary>
	void UpdateMove(){
		if (!m_isShowing) {
			return;
		}
		if (m_arrEvent.Count > 0) {
			m_movingFrame++;		
			for (int i = 0; i < m_arrEvent.Count; i++) {
				if (m_offsetMove * i > m_movingFrame) {
					continue;
				}
				tempPos 				= m_arrEvent [i].transform.Find ("Canvas").localPosition;
				tempPos.x 			   += m_speed * (( - tempPos.x) / 500);
				tempScale		 		= m_arrEvent [i].transform.localScale;
				if (tempScale.y < 1) {
					tempScale.y		   += 0.2F;
				}
				if (tempScale.y > 1) {
					tempScale.y			= 1F;
				}
				if (m_isCreateTryChar && tempPos.x > m_createTryCharOffset) {
					tempPos.x 			= m_createTryCharOffset;
				}
				m_arrEvent [i].transform.Find ("Canvas").localPosition	= tempPos;
				m_arrEvent [i].transform.localScale				= tempScale;
				// The panel root is pinned to x 0, keeping the y slot PlaceEvents gave it.
				tempPos.x 										= 0;
				tempPos.y 										= m_arrEvent [i].transform.localPosition.y;
				tempPos.z 										= m_arrEvent [i].transform.localPosition.z;
				m_arrEvent [i].transform.localPosition			= tempPos;
			}
		}
	}

	/// <summary>
	/// Stops the animation and empties the list. The panel objects stay as they are.
	/// </summary>
	public static void ResetEvent(){
		m_isShowing = false;
		m_arrEvent.Clear ();
	}
	/// <summary>
	/// Marks the next gift as the first one again and saves, so it pays one lottery cost once more.
	/// </summary>
	public void Reset(){
		GameControl.gameData.m_isFirstPresent 				= true;
		GameControl.Save ();
	}
//------------------------------------------------------------

//------------------------------------------------------------share
	public void ShareWinChar(){
		// Shares the current lottery prize.
		ShareWinChar (m_curreNewChar);
	}
	/// <summary>
	/// Renders the character offscreen over a background sprite with a temporary orthographic
	/// camera and copies the result into screenTexture. The camera culls only the ScreenCamera
	/// layer, so that layer must be the 12 set on these objects for them to appear.
	/// </summary>
	public void ShareWinChar(GameObject _char){
		//take screenshot
		Destroy (screenTexture);
		screenTexture 										= new Texture2D (m_screenWidth, m_screenHeight, TextureFormat.ARGB32, false);
		GameObject backGround 								= new GameObject ();
		SpriteRenderer tempSprite 							= backGround.AddComponent<SpriteRenderer> ();
		tempSprite.sprite 									= Resources.Load<Sprite> ("backScreen");
		backGround.layer 									= 12;
		backGround.transform.position 						= new Vector3 (backGround.transform.position.x, backGround.transform.position.y, 10f);
		GameObject charTemp 								= Instantiate(_char);
		charTemp.layer 										= 12;
		charTemp.transform.localScale 						= new Vector3 (2f, 2f, 0f);
		charTemp.transform.position 						= new Vector3 (charTemp.transform.position.x, charTemp.transform.position.y, 5f);
		GameObject cameraShare	 							= new GameObject();
		Camera cameraTemp 									= cameraShare.AddComponent<Camera>();
		cameraTemp.orthographic 							= true;	
		cameraTemp.cullingMask 								= 1 << LayerMask.NameToLayer("ScreenCamera");
		cameraTemp.clearFlags 								= CameraClearFlags.Depth;
		cameraTemp.orthographicSize 						= 3f;
		ChangeChar (charTemp);
		RenderTexture renderTexture 						= new RenderTexture (m_screenWidth, m_screenHeight, 24, RenderTextureFormat.ARGB32);
		renderTexture.filterMode 							= FilterMode.Trilinear;
		renderTexture.antiAliasing 							= 8;
		renderTexture.Create ();
		// ReadPixels reads from the active render texture, so it is set before the read and
		// cleared afterwards.
		RenderTexture.active 								= renderTexture;
		cameraTemp.targetTexture 							= renderTexture;
		cameraTemp.Render ();
		screenTexture.ReadPixels (new Rect (0, 0, renderTexture.width, renderTexture.height), 0, 0);
		screenTexture.Apply ();
		cameraTemp.targetTexture 							= null;
		RenderTexture.active 								= null;

		// Every temporary object is destroyed. Only screenTexture outlives the call.
		Destroy (backGround);
		Destroy (charTemp);
		Destroy (cameraShare);
		Destroy (renderTexture);

		Share ();
	}
	/// <summary>
	/// Only on a mobile platform: writes the screenshot as temp.png in persistent data and opens
	/// the Android share chooser with the file attached through a file URI.
	/// </summary>
	void Share(){

		if (!Application.isMobilePlatform) {
			return;
		}

		byte[] bytes =  screenTexture.EncodeToPNG();
		string filePath = Path.Combine(Application.persistentDataPath, "temp.png");
		File.WriteAllBytes(filePath, bytes);
		AndroidJavaClass intentClass 					= new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject 					= new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));


		AndroidJavaClass uriClass 						= new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject 					= uriClass.CallStatic<AndroidJavaObject>("parse","file://"+filePath);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");

		//add data to the intent
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
		intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
		AndroidJavaClass unity									= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity						= unity.GetStatic<AndroidJavaObject>("currentActivity");
		//Share Title
		AndroidJavaObject chooser 								= intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
		currentActivity.Call("startActivity", chooser);
	}

	/// <summary>
	/// Moves every descendant to layer 12 and removes the Animator from each node that has
	/// children.
	/// </summary>
	void ChangeChar(GameObject _parent){
		for (int i = 0; i < _parent.transform.childCount; i++) {
			tempChild 									= _parent.transform.GetChild (i).gameObject;
			tempChild.layer 							= 12;
			if (_parent.GetComponent<Animator> ()) {
				Destroy (_parent.GetComponent<Animator> ());
			}
			ChangeChar (tempChild);
		}
	}
//------------------------------------------------------------

	public void BuyChar(){
		// Starts the store purchase, then logs whether the buy panel came from a promo or a free
		// try.
		PurchaserController.purchaser.Buy ("event", -1);
		if (m_isPromo) {
			googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory("purchase").SetEventAction("promo"));
		}
		if (m_isFreeTry) {
			googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory("purchase").SetEventAction("freeTry"));
		}
	}

	void ShowScoreMenu(bool _val){
	}


	/// <summary>
	/// Turns each listed ad panel into an "earned" notice. All of its canvas children are hidden,
	/// then only the text and coin are shown again.
	/// </summary>
	public static void ShowEarnedCoin(){
		for (int i = 0; i < m_arrEvent.Count; i++) {
			if (m_arrEvent [i].name == "gameEventAds") {
				for (int j = 0; j < m_arrEvent [i].transform.Find ("Canvas"). childCount; j++) {
					m_arrEvent [i].transform.Find ("Canvas").GetChild (j).gameObject.SetActive (false);
				}
				GameObject winText = m_arrEvent [i].transform.Find ("Canvas").Find ("winText").gameObject;
				GameObject coin = m_arrEvent [i].transform.Find ("Canvas").Find ("coin").gameObject;
				winText.SetActive (true);
				winText.GetComponent<Text> ().text = Localization.GetText("earned", Language.NULL) + " "+ GameSetting.moneyForAds.ToString ();
				// The coin sits 35 units past the text's right edge. Example: width 200 puts it at
				// -30 + 100 + 35 = 105.
				winText.GetComponent<RectTransform> ().sizeDelta = new Vector2 (winText.GetComponent<Text> ().preferredWidth, 57);
				winText.GetComponent<RectTransform> ().localPosition = new Vector3 (-30, 0, 0);
				coin.SetActive (true);
				coin.transform.localPosition = new Vector3 (
					winText.GetComponent<RectTransform> ().localPosition.x + winText.GetComponent<RectTransform> ().sizeDelta.x / 2 + 25 + 10, 
					0
				);
				WinAnimation.Show (0);
			}
		}
	}

	/// <summary>
	/// Starts or stops UpdateMove.
	/// </summary>
	public static void Showing(bool _val){
		m_isShowing = _val;
	}
}
