// The game's scenes, built in code as the engine would load them: the objects the scripts look
// up, with their components, children, prefabs, inspector values and the handlers the scene wires.
// Art is blank; sounds are blank clips.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds both scenes in code. Handlers are bound with persistent listeners and EventTrigger
/// entries, and Host reaches them by firing those entries, so the object names and parent names
/// given here are what its commands look up.
/// </summary>
public static class Scenes
{
	/// <summary>The characters, in the order of the menu; index 0 stands for a random opened one.</summary>
	static readonly string[] Characters = { "random", "cow", "fakeBelkaStrelka", "jelly", "rabbit", "ship", "sushi", "parrot", "Bat", "Cat", "Owl", "Panda" };

	/// <summary>
	/// The scene indices match the numbers given to --scene: 0 is the game and 1 the colour tools.
	/// </summary>
	public static void Register()
	{
		// The types are handed to Player in this order, GameControl first and GUIManager last.
		Player.SetExecutionOrder(typeof(GameControl), typeof(Localization), typeof(Sounds), typeof(PurchaserController), typeof(CharManager), typeof(GameEventManager), typeof(GUIManager));
		Player.RegisterScene(0, BuildGame);
		Player.RegisterScene(1, BuildColourTools);
	}

	/// <summary>
	/// One blank sprite is created on the first call and shared by every renderer that uses Blank.
	/// It is a 100 by 100 texture at 100 pixels per unit, so it is one world unit across with a
	/// centred pivot.
	/// </summary>
	static Sprite s_sprite;
	static Sprite Blank()
	{
		if (s_sprite == null) s_sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100);
		return s_sprite;
	}
	/// <summary>
	/// Each call makes a new one-sample, mono, 44.1 kHz clip, so no two fields share a clip.
	/// </summary>
	static AudioClip Clip(string name) { return AudioClip.Create(name, 1, 1, 44100, false); }

	/// <summary>
	/// SetParent with worldPositionStays false keeps the local transform at identity, so positions
	/// set later by At are relative to the parent.
	/// </summary>
	static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}
	/// <summary>
	/// Sets the local position and returns the same object, so creation and placement chain; for
	/// root objects local and world positions are the same.
	/// </summary>
	static GameObject At(GameObject go, float x, float y, float z = 0)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
	/// <summary>
	/// RectTransform is put first in the component list, ahead of the callers' types.
	/// </summary>
	static GameObject Ui(string name, Transform parent, params Type[] components)
	{
		return Obj(name, parent, new[] { typeof(RectTransform) }.Concat(components).ToArray());
	}
	/// <summary>
	/// When localize is true, LocalizeThis is added after the text is set, so it finds the given
	/// text already in place.
	/// </summary>
	static Text Label(string name, Transform parent, string text, bool localize = false)
	{
		GameObject go = Ui(name, parent, typeof(Text));
		go.GetComponent<Text>().text = text;
		if (localize) go.AddComponent<LocalizeThis>();
		return go.GetComponent<Text>();
	}
	/// <summary>
	/// The optional child label is named after the button plus "Text" and is always localized, so
	/// buttonRestart gets a buttonRestartText child holding "restart".
	/// </summary>
	static GameObject Btn(string name, Transform parent, UnityAction onClick, string text = null)
	{
		GameObject go = Ui(name, parent, typeof(Image), typeof(Button));
		go.GetComponent<Button>().onClick.AddPersistentListener(onClick);
		if (text != null) Label(name + "Text", go.transform, text, true);
		return go;
	}
	/// <summary>
	/// An existing EventTrigger is reused, so several calls on one object add entries to a single
	/// list, which Host.Trigger walks in insertion order.
	/// </summary>
	static void On(GameObject go, EventTriggerType type, UnityAction<BaseEventData> call)
	{
		EventTrigger trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
		entry.callback.AddPersistentListener(call);
		trigger.triggers.Add(entry);
	}
	/// <summary>
	/// playOnAwake defaults to true, but most callers in this class pass false.
	/// </summary>
	static ParticleSystem Particles(GameObject go, int count, float lifetime, bool loop, bool playOnAwake = true)
	{
		ParticleSystem p = go.AddComponent<ParticleSystem>();
		p.maxParticles = count;
		p.startLifetime = lifetime;
		p.loop = loop;
		p.playOnAwake = playOnAwake;
		return p;
	}
	/// <summary>
	/// The controller takes the object's name, so the lottery's "machine" gets a controller named
	/// "machine".
	/// </summary>
	static Animator Anim(GameObject go)
	{
		Animator a = go.AddComponent<Animator>();
		a.runtimeAnimatorController = new RuntimeAnimatorController { name = go.name };
		return a;
	}

	/// <summary>
	/// The hierarchy is name/anim/{body, trail, sparks}. The index is stored as both m_index and
	/// m_atlasIndex, and the root is passed through Player.MakeAsset and that result is returned.
	/// </summary>
	static GameObject Character(string name, int index)
	{
		GameObject root = Obj(name, null);
		CharData data = root.AddComponent<CharData>();
		data.m_name = name;
		data.m_index = index;
		data.m_atlasIndex = index;
		GameObject anim = Obj("anim", root.transform);
		Anim(anim);
		anim.AddComponent<AnimatorManager>();
		Obj("body", anim.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Blank();
		GameObject trail = Obj("trail", anim.transform, typeof(TrailRenderer), typeof(TrailLayer));
		trail.GetComponent<TrailLayer>().m_sortingLayer = "front";
		// The sparks hold 5 particles with a 1 s lifetime and loop, but do not start when they
		// wake.
		Particles(Obj("sparks", anim.transform), 5, 1f, true, false);
		return Player.MakeAsset(root);
	}

	/// <summary>
	/// A root with a Canvas and one empty label per name; BuildEvents reaches the labels by paths
	/// such as "Canvas/text".
	/// </summary>
	static GameObject Panel(string name, params string[] texts)
	{
		GameObject root = Obj(name, null);
		GameObject canvas = Ui("Canvas", root.transform, typeof(Canvas));
		foreach (string t in texts) Label(t, canvas.transform, "");
		return root;
	}

	static void BuildGame()
	{
		// This one analytics component is handed to PushNotificationController, move, CharManager,
		// GUIManager and GameEventManager, so they all share it.
		GameObject analyticsObject = Obj("GoogleAnalytics", null, typeof(GoogleAnalyticsV3));
		GoogleAnalyticsV3 analytics = analyticsObject.GetComponent<GoogleAnalyticsV3>();
		Obj("GameControl", null, typeof(GameControl));
		Obj("Localization", null, typeof(Localization));
		Obj("GameSetting", null, typeof(GameSetting));
		Obj("CharPool", null, typeof(CharPool));
		Obj("PurchaserController", null, typeof(PurchaserController));
		Obj("googlePlay", null, typeof(googlePlay));
		Obj("ColorManager", null, typeof(ColorManager));
		Obj("AdsManager", null, typeof(AdsManager)).GetComponent<AdsManager>().m_adUnitId = "interstitial";
		Obj("PushNotificationController", null, typeof(PushNotificationController)).GetComponent<PushNotificationController>().m_googleAnalytics = analytics;
		Obj("FPSDisplay", null, typeof(FPSDisplay), typeof(frameRateManager), typeof(HeyzapManager), typeof(moveCamera));
		Obj("circle", null, typeof(MeshCollider), typeof(MeshFilter), typeof(MeshRenderer), typeof(circleMesh));

		Sounds sounds = Obj("Sounds", null, typeof(Sounds)).GetComponent<Sounds>();
		sounds.m_clickDown = Clip("clickDown");
		sounds.m_clickUp = Clip("clickUp");
		sounds.m_takeCoin = Clip("takeCoin");
		sounds.m_takeAllCoin = Clip("takeAllCoin");
		sounds.m_coinForAds = Clip("coinForAds");
		sounds.m_lottery = Clip("lottery");
		sounds.m_sunCatch = Clip("sunCatch");
		sounds.m_musicMenu.Add(Clip("menu"));
		sounds.m_musicGame.Add(Clip("game"));

		// Cameras
		GameObject mainCamera = Obj("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(AudioSource), typeof(BlurOptimized));
		// The MainCamera tag is what lets Camera.main return this camera.
		mainCamera.tag = "MainCamera";
		mainCamera.GetComponent<BlurOptimized>().enabled = false;
		// At z = -10 the camera is ten units from the z = 0 plane where the character sits.
		At(mainCamera, 0, 0, -10);
		At(Obj("CameraWithoutBlur", null, typeof(Camera)), 0, 0, -10);
		Obj("photoCamera", null, typeof(Camera)).GetComponent<Camera>().enabled = false;

		// The world
		Obj("sky", null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Blank();
		// The top and bottom borders sit at y = 12 and y = -14 and are 200 wide and 1 high.
		At(Obj("borderTop", null, typeof(BoxCollider2D)), 0, 12).GetComponent<BoxCollider2D>().size = new Vector2(200, 1);
		At(Obj("borderBottom", null, typeof(BoxCollider2D)), 0, -14).GetComponent<BoxCollider2D>().size = new Vector2(200, 1);
		// A thin 1 by 40 collider at x = 20, 8 units deep.
		At(Obj("basketPlanet", null, typeof(BoxCollider2D)), 20, 0, 8).GetComponent<BoxCollider2D>().size = new Vector2(1, 40);
		Obj("cloudSprite0", null);
		Obj("cloudSprite1", null);
		GameObject meteors = Obj("meteors", null);
		// The two meteor layers sit 40 units apart on x.
		At(Obj("meteors0", meteors.transform, typeof(SpriteRenderer)), 0, 0, 20);
		At(Obj("meteors1", meteors.transform, typeof(SpriteRenderer)), 40, 0, 20);
		Particles(At(Obj("frontClouds", null), 15, 0, -2), 20, 5f, true, false);
		Obj("1-mid", null);

		// The sun holder starts at x = -23. Its body is a 4 by 40 collider under sun_eye_holder1,
		// a tall band rather than a disc.
		GameObject sun = At(Obj("sun_holder", null, typeof(moveSun)), -23, 0, 5);
		GameObject sunBody = Obj("sun", Obj("sun_eye_holder1", sun.transform).transform, typeof(BoxCollider2D));
		sunBody.GetComponent<BoxCollider2D>().size = new Vector2(4, 40);
		Anim(sunBody);
		Anim(Obj("eye_anim0", Obj("sun_eye_holder", sun.transform).transform));
		Anim(Obj("sun_mouth", Obj("sun_mouth_holder", sun.transform).transform));
		Anim(Obj("hand_anim", Obj("sun_hand_holder", sun.transform).transform));
		// Two objects named hand_anim exist, so a bare name is ambiguous and FindActive needs
		// "sun_hand_holder1/hand_anim" to get the second one.
		Anim(Obj("hand_anim", Obj("sun_hand_holder1", sun.transform).transform));

		// Kinematic with zero gravity, so physics never moves the character and only scripts
		// position it; the trigger collider reports overlaps without pushing anything.
		GameObject character = At(Obj("character", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D)), -4.67f, 0.5f, 0);
		character.GetComponent<Rigidbody2D>().isKinematic = true;
		character.GetComponent<Rigidbody2D>().gravityScale = 0f;
		character.GetComponent<BoxCollider2D>().isTrigger = true;
		// Seven AudioSources are added on top of the SoundManger clips below.
		for (int i = 0; i < 7; i++) character.AddComponent<AudioSource>();
		SoundManger soundManager = character.AddComponent<SoundManger>();
		soundManager.m_defaultFlyingUpSFX = Clip("up");
		soundManager.m_defaultFlyingDownSFX = Clip("down");
		soundManager.m_defaultFlyingDownLoopSFX = Clip("downLoop");
		soundManager.m_defaultScareSFX = Clip("scare");
		soundManager.m_defaultDeadSFX = Clip("dead");
		soundManager.m_defaultMainSFX = Clip("main");
		soundManager.m_defaultSunDeadSFX = Clip("sunDead");
		character.AddComponent<move>().googleAnalytics = analytics;
		character.AddComponent<restrat>();
		character.AddComponent<catchCoin>();
		character.AddComponent<Dust>();

		GameObject preloader = Obj("preloader", null);
		Anim(Obj("anim", Obj("holder", preloader.transform).transform));

		// Prefabs
		GameObject planet = Obj("planet", null, typeof(MeshFilter), typeof(MeshRenderer), typeof(planetMesh), typeof(planetSetting), typeof(secondaryPlanet), typeof(Rigidbody2D), typeof(CircleCollider2D));
		planet.GetComponent<MeshRenderer>().material = new Material(Shader.Find("Planet"));
		planet.GetComponent<CircleCollider2D>().radius = 1f;
		Player.MakeAsset(planet);
		GameObject coin = Player.MakeAsset(Obj("coin", null, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(CoinSetting)));
		coin.GetComponent<SpriteRenderer>().sprite = Blank();
		coin.GetComponent<CircleCollider2D>().isTrigger = true;
		coin.GetComponent<CoinSetting>().m_coinNormalSprite = Blank();
		// The chain sprite is a separate sprite, not the shared Blank one, so the two coin states
		// can be told apart by reference.
		coin.GetComponent<CoinSetting>().m_coinInChainSprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100);
		GameObject blick = Player.MakeAsset(Obj("blick", null, typeof(SpriteRenderer)));
		GameObject dust = Obj("dust", null);
		Particles(dust, 5, 0.5f, false);
		Player.MakeAsset(dust);
		GameObject coinBurst = Obj("takeAllCoin", null);
		Particles(coinBurst, 20, 0.5f, false);
		Player.MakeAsset(coinBurst);
		GameObject flyingCoin = Obj("coinAnim", null);
		Obj("sprite", flyingCoin.transform, typeof(SpriteRenderer));
		Player.MakeAsset(flyingCoin);

		planetManager planets = Obj("PlanetManager", null, typeof(planetManager)).GetComponent<planetManager>();
		planets.prefab = planet;
		planets.prefabCoin = coin;
		planets.m_planetBlendPrefab = blick;
		planets.orbitaSprite = Blank();
		// One planet texture, and one blank sprite in each of the 17 tree lists, 0 to 16.
		planets.m_planetTextures.Add(new Texture2D(64, 64));
		foreach (List<Sprite> trees in new[] { planets.m_treeSprites0, planets.m_treeSprites1, planets.m_treeSprites2, planets.m_treeSprites3, planets.m_treeSprites4, planets.m_treeSprites5, planets.m_treeSprites6, planets.m_treeSprites7, planets.m_treeSprites8, planets.m_treeSprites9, planets.m_treeSprites10, planets.m_treeSprites11, planets.m_treeSprites12, planets.m_treeSprites13, planets.m_treeSprites14, planets.m_treeSprites15, planets.m_treeSprites16 })
			trees.Add(Blank());
		cloudsManager clouds = Obj("CloudsManager", null, typeof(cloudsManager)).GetComponent<cloudsManager>();
		clouds.m_cloudsSprites.Add(Blank());
		clouds.m_planetCloudsSprites.Add(Blank());
		Obj("MovingManager", null, typeof(movingManager));

		CharManager chars = Obj("CharManager", null, typeof(CharManager)).GetComponent<CharManager>();
		chars.googleAnalytics = analytics;
		// Menu indices follow the Characters array, so "random" is 0, "cow" is 1 and "Panda" is
		// 11.
		for (int i = 0; i < Characters.Length; i++) chars.m_arrCharacterInspector.Add(Character(Characters[i], i));
		// Belka and Strelka both carry index 2, the same as "fakeBelkaStrelka", but go into their
		// own list rather than the menu list.
		chars.m_belkaStrelka.Add(Character("Belka", 2));
		chars.m_belkaStrelka.Add(Character("Strelka", 2));
		chars.m_dustParticleSystem = dust;
		chars.m_takeAllCoin = coinBurst;

		BuildMenus(analytics, chars, flyingCoin);
	}

	static void BuildMenus(GoogleAnalyticsV3 analytics, CharManager chars, GameObject flyingCoin)
	{
		GUIManager gui = Obj("GUIManager", null, typeof(GUIManager)).GetComponent<GUIManager>();
		gui.googleAnalytics = analytics;
		gui.grayScaleMaterial = new Material(Shader.Find("GrayScale"));

		// The play area takes the taps and the drags of the character menu.
		GameObject area = Ui("playArea", null);
		// Press calls MainDown(true) and release calls MainDown(false); the Drag entry hands the
		// event data, with its delta, to DragMenu.
		On(area, EventTriggerType.PointerDown, d => gui.MainDown(true));
		On(area, EventTriggerType.PointerUp, d => gui.MainDown(false));
		On(area, EventTriggerType.Drag, gui.DragMenu);

		GameObject coinCanvas = Ui("CoinCanvas", null, typeof(Canvas), typeof(GraphicRaycaster));
		// The coin counter sits at (300, 250) in its canvas, top right, opposite leftBack at
		// (-300, 250).
		GameObject rightBack = At(Ui("rightBack", coinCanvas.transform), 300, 250);
		Label("coinCount", rightBack.transform, "0").gameObject.AddComponent<TextFont>();

		GameObject ingame = Ui("IngameMenu", null, typeof(Canvas));
		GameObject toHide = Ui("toHide", ingame.transform);
		GameObject leftBack = At(Ui("leftBack", toHide.transform, typeof(ChangeIngmaeInfo)), -300, 250);
		Label("distance", leftBack.transform, "0");
		Ui("line", Ui("mask", leftBack.transform).transform);
		GameObject pause = At(Btn("buttonPause", toHide.transform, gui.PauseButtonClick), -440, 250);
		pause.AddComponent<ClickButton>();
		// The label has the same name as its parent, so FindActive("imagePause") can return either
		// one.
		Label("imagePause", Ui("imagePause", ingame.transform, typeof(Image)).transform, "pause", true);
		Label("handFirstTryText", Ui("handFirstTry", ingame.transform, typeof(Image)).transform, "tap_to_fly", true);
		Label("handAnimText", Ui("handAnim", ingame.transform, typeof(Image)).transform, "tap", true);
		Ui("preloaderBack", ingame.transform, typeof(Image));

		GameObject score = Ui("ScoreMenu", null);
		GameObject scoreCanvas = Ui("Canvas", score.transform, typeof(Canvas));
		// buttonChar has both onClick and trigger entries. Host.Click fires down, up and click
		// before onClick, so ButtonDown and ButtonUp run before ShowCharMenu(true).
		GameObject charButton = Btn("buttonChar", scoreCanvas.transform, () => gui.ShowCharMenu(true), "characters");
		charButton.AddComponent<ButtonTextStates>().m_color = new Color(0.5f, 0.5f, 0.5f);
		On(charButton, EventTriggerType.PointerDown, d => charButton.GetComponent<ButtonTextStates>().ButtonDown());
		On(charButton, EventTriggerType.PointerUp, d => charButton.GetComponent<ButtonTextStates>().ButtonUp());
		Btn("ButtonScores", scoreCanvas.transform, gui.ScoresShow, "scores");
		Btn("ButtonAch", scoreCanvas.transform, gui.AchShow, "achievements");
		Btn("buttonRestart", scoreCanvas.transform, gui.Restart, "restart");
		Btn("buttonSetting", scoreCanvas.transform, gui.SettingClick, "settings");
		Label("record", scoreCanvas.transform, "record", true);
		Label("recordText", scoreCanvas.transform, "0");

		GameObject settings = Ui("SettingMenu", null);
		GameObject settingsCanvas = Ui("Canvas", settings.transform, typeof(Canvas));
		Btn("buttonSignIn", settingsCanvas.transform, gui.LoginFromMenu, "sign_in");
		// Both buttonSetting and buttonClose call gui.SettingClick.
		Btn("buttonClose", settingsCanvas.transform, gui.SettingClick, "close");

		// The character menu
		// The carousel and the centred character go with the camera; the carousel moves in its
		// canvas's units, a hundredth of the world's.
		Transform view = GameObject.Find("Main Camera").transform;
		// The chained expression scales CharMenuCanvas, the parent of CharMenuContaner, to 0.01,
		// so 100 canvas units make one world unit; at z = 10 under the camera it lies on the
		// world's z = 0 plane.
		Obj("CharMenuContaner", At(Obj("CharMenuCanvas", view), 0, 0, 10).transform).transform.parent.localScale = new Vector3(0.01f, 0.01f, 1);
		GameObject charMenu = At(Ui("CharMenu", view), 0, 0, 10);
		Label("charName", charMenu.transform, "");
		Btn("ButtonShare", charMenu.transform, gui.ShareChar, "share");
		GameObject openChar = Ui("openCharCanvas", null, typeof(Canvas));
		Label("openChar", openChar.transform, "0");
		Label("allChar", openChar.transform, "0");
		Btn("buttonBack", null, () => gui.ShowCharMenu(false), "back");
		Btn("buttonChooseChar", null, gui.ChooseClick, "choose");
		// The price label is a child of this buttonBuy; the buyChar panel has another buttonBuy,
		// and the parent name is what tells them apart.
		Label("price", Btn("buttonBuy", null, gui.BuyChar).transform, "");
		Btn("lockButton", null, gui.LoginFromMenu, "sign_in");
		GameObject slider = Ui("coinSlider", null, typeof(Slider));
		// The slider starts at 1. It has no Button, so a click reaches only its triggers, and the
		// PointerUp entry passes the slider, still at 1 unless changed, to CoinSetting.
		slider.GetComponent<Slider>().value = 1;
		On(slider, EventTriggerType.PointerUp, d => gui.CoinSetting(slider.GetComponent<Slider>()));
		Btn("buttonReset", null, gui.ResetCharMenu);
		// These two buttons call CharManager directly rather than going through GUIManager.
		Btn("buttonOpenAll", null, chars.OpenAllChar);
		Btn("buttonCloseAll", null, chars.CloseAllChar);

		BuildEvents(analytics, gui);

		GameObject win = Ui("winAnim", null, typeof(WinAnimation));
		win.GetComponent<WinAnimation>().m_coinAnim = flyingCoin;
		Label("countCoinText", Ui("coins", win.transform).transform, "0");
		// 30 confetti particles with a 2 s lifetime, looping, not started on wake.
		Particles(Ui("confetti", win.transform), 30, 2f, true, false);
	}

	static void BuildEvents(GoogleAnalyticsV3 analytics, GUIManager gui)
	{
		// Parked at x = -2000, so Host.Show leaves out its texts and those of every child.
		GameObject events = At(Ui("GameEventManager", null, typeof(GameEventManager)), -2000, 0);
		GameEventManager manager = events.GetComponent<GameEventManager>();
		manager.googleAnalytics = analytics;
		GameObject card = Ui("photoCardCanvas", events.transform, typeof(Canvas));
		Ui("Screen", Ui("share", card.transform).transform, typeof(RawImage));
		Btn("buttonShareCard", card.transform, gui.Share, "share");
		Btn("buttonHideCard", card.transform, gui.HidePhotoCard, "close");

		GameObject ads = Panel("ads", "text", "winText");
		ads.transform.Find("Canvas/text").GetComponent<Text>().text = "watch_video";
		ads.transform.Find("Canvas/text").gameObject.AddComponent<LocalizeThis>();
		// winText is deactivated, so AllActive and FindActive skip it.
		ads.transform.Find("Canvas/winText").gameObject.SetActive(false);
		Ui("coin", ads.transform.Find("Canvas"), typeof(Image));
		Btn("buttonAds", ads.transform.Find("Canvas"), manager.AdsClick);
		// The panels are stored on the manager as prefabs after MakeAsset.
		manager.adsPref = Player.MakeAsset(ads);

		GameObject gift = Panel("gift", "Text");
		gift.transform.Find("Canvas/Text").GetComponent<Text>().text = "gift_ready";
		gift.transform.Find("Canvas/Text").gameObject.AddComponent<LocalizeThis>();
		Ui("img", gift.transform.Find("Canvas"), typeof(Image));
		Btn("buttonGift", gift.transform.Find("Canvas"), () => manager.GiftClick(false));
		manager.giftPref = Player.MakeAsset(gift);

		GameObject like = Panel("like", "Text");
		like.transform.Find("Canvas/Text").GetComponent<Text>().text = "like_us";
		like.transform.Find("Canvas/Text").gameObject.AddComponent<LocalizeThis>();
		Btn("buttonLike", like.transform.Find("Canvas"), manager.LikeClick);
		manager.likePref = Player.MakeAsset(like);

		GameObject buy = Panel("buyChar", "CoinBonus", "Description");
		Ui("ImagePlace", buy.transform.Find("Canvas"));
		Label("price", Btn("buttonBuy", buy.transform.Find("Canvas"), manager.BuyChar).transform, "");
		manager.buyCharPref = Player.MakeAsset(buy);

		manager.tryCharMainPref = Player.MakeAsset(Panel("tryCharMain"));
		GameObject tryChar = Ui("tryChar", null);
		Ui("ImagePlace", tryChar.transform);
		Label("tryText", tryChar.transform, "try_it", true);
		// tryChar has no Button; it answers only to PointerClick, which Host.Click fires, passing
		// the event data to TryCharClick.
		On(tryChar, EventTriggerType.PointerClick, manager.TryCharClick);
		manager.tryCharPref = Player.MakeAsset(tryChar);

		GameObject lottery = Ui("gameEventLottery", events.transform);
		// This canvas is offset -2000 inside the parked manager, so it sits at x = -4000 in the
		// world.
		GameObject lotteryCanvas = At(Ui("Canvas", lottery.transform), -2000, 0);
		Label("text", lotteryCanvas.transform, "win_prize", true);
		Ui("img", lotteryCanvas.transform, typeof(Image));
		Btn("buttonLottery", lotteryCanvas.transform, () => manager.LotteryShow(true));

		// The gift screen
		GameObject giftGui = At(Ui("GiftGUI", null), -2000, 0);
		Anim(Ui("gift_", Ui("gift_holder", giftGui.transform).transform));
		Label("buttonText", Btn("giftButton", giftGui.transform, manager.GetGift).transform, "open", true);
		Btn("CloseGetGUI", giftGui.transform, manager.CheckIfFirstGift, "close");
		Label("TimeToNextGift", giftGui.transform, "present_in 10 hours", true);
		Btn("ButtonGetGUIBack", giftGui.transform, manager.HideGiftGUI, "back");

		// The lottery
		GameObject lotteryMenu = Ui("LotteryMenu", null);
		// Two nested canvases are both named "Canvas", as are several others in the scene, so
		// buttons are looked up by their own parent, for example "Canvas/buttonLotteryRoll".
		GameObject outer = Ui("Canvas", lotteryMenu.transform, typeof(Canvas), typeof(GraphicRaycaster));
		GameObject inner = Ui("Canvas", outer.transform, typeof(Canvas), typeof(GraphicRaycaster));
		Btn("buttonLotteryRoll", inner.transform, manager.LotteryRoll, "roll");
		Btn("buttonBackLottery", Ui("backHolder", inner.transform).transform, () => manager.LotteryShow(false), "close");
		Animator machine = Anim(Ui("machine", inner.transform));
		// The clip event at the end of the roll's animation shows the prize.
		machine.AddClipEvent("isActive", 60, GameEventManager.ShowChar);
		Particles(Ui("lotteryParticle", inner.transform), 20, 3f, true, false);
		// The win screen and SignCanvas below are parked at x = -2000 inside the outer canvas.
		GameObject winChar = At(Ui("winChar", outer.transform, typeof(Canvas), typeof(GraphicRaycaster)), -2000, 0);
		Ui("charPlace", winChar.transform);
		Label("charName", winChar.transform, "");
		Label("isNew", winChar.transform, "");
		// The second buttonLottery calls GoToLottery(true), while the first calls
		// LotteryShow(true); "winChar/buttonLottery" and "Canvas/buttonLottery" pick between them.
		Btn("buttonLottery", winChar.transform, () => manager.GoToLottery(true), "roll");
		Btn("buttonShareWin", winChar.transform, manager.ShareWinChar, "share");
		Btn("buttonPlay", winChar.transform, manager.CheckIsLogIn, "play");
		Btn("buttonBackWin", winChar.transform, () => manager.GoToLottery(false), "back");
		GameObject sign = At(Ui("SignCanvas", outer.transform, typeof(Canvas), typeof(GraphicRaycaster)), -2000, 0);
		// This button is created at the root, not inside SignCanvas.
		Btn("buttonResetGift", null, manager.Reset);
		Btn("buttonSignInLottery", sign.transform, manager.LogIn, "sign_in");
		Btn("buttonNo", sign.transform, manager.GoToGame, "play");
		Particles(Ui("confettiWinChar", null), 30, 2f, true, false);
	}

	/// <summary>
	/// Scene 1 has the wheel at the origin and, beside it, a creater with m_angle 10 between Temp1
	/// at x = -2 and Temp2 at x = 2.
	/// </summary>
	static void BuildColourTools()
	{
		Obj("wheel", null, typeof(MeshFilter), typeof(MeshRenderer), typeof(ColorWheel));
		At(Obj("creater", null, typeof(SpriteRenderer), typeof(ColorCreater)), 0, 0).GetComponent<ColorCreater>().m_angle = 10f;
		At(Obj("Temp1", null, typeof(SpriteRenderer)), -2, 0);
		At(Obj("Temp2", null, typeof(SpriteRenderer)), 2, 0);
	}

	/// <summary>What the colour tools computed: the wheel's mesh and the three sprites' colours.</summary>
	public static void ShowColours()
	{
		Mesh mesh = GameObject.Find("wheel").GetComponent<MeshFilter>().mesh;
		Console.WriteLine("wheel: " + mesh.vertices.Length + " vertices");
		for (int i = 0; i <= 100; i += 20) Console.WriteLine("wheel colour " + i + ": " + mesh.colors[i]);
		foreach (string name in new[] { "creater", "Temp1", "Temp2" })
			Console.WriteLine(name + ": " + GameObject.Find(name).GetComponent<SpriteRenderer>().color);
	}
}
