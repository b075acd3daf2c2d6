/*
 * Keeps the click, coin, lottery, sun and music clips in static fields so ordinary classes can
 * play them without a reference to this component. The first Awake copies the inspector clips into
 * the statics and then nulls the instance fields. Later instances skip the copy because m_init
 * stays true across scene loads. Music picks a random menu or game track and plays it on the main
 * camera's second AudioSource.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sounds : MonoBehaviour {

	public const string MENU = "menu";
	public const string GAME = "game";

	[Tooltip("Клик по кнопкам")]
	public AudioClip m_clickDown;
	[Tooltip("Клик по кнопкам")]
	public AudioClip m_clickUp;

	[Tooltip("Подобрал монетку")]
	[Space(10)]
	public AudioClip m_takeCoin;

	[Tooltip("Подобрал все монетки")]
	public AudioClip m_takeAllCoin;

	[Tooltip("Монетки за просмотр рекламы")]
	public AudioClip m_coinForAds;

	[Tooltip("Лотерея, звук автомата")]
	[Space(10)]
	public AudioClip m_lottery;

	[Tooltip("Солнце догнало")]
	public AudioClip m_sunCatch;

	[Tooltip("Музыка")]
	[Space(10)]
	public List<AudioClip> m_musicMenu = new List<AudioClip>();
	public List<AudioClip> m_musicGame = new List<AudioClip>();

	//==========================================================================
	// все саунды перепиисани в static для скриптов обычных классов

	public static AudioClip takeCoin = null;
	public static AudioClip takeAllCoin = null;
	public static AudioClip coinForAds = null;
	public static AudioClip lottery = null;
	public static AudioClip sunCatch = null;
	public static AudioClip clickDown = null;
	public static AudioClip clickUp = null;

	public static List<AudioClip> musicMenu = new List<AudioClip>();
	public static List<AudioClip> musicGame = new List<AudioClip>();
	//==========================================================================

	public static bool m_init = false; // для инициализации статик звуков

	void Awake () {

		if(m_init == false){ // инициализация статик звуков, они не уничтожаются при перезагрузки сцен, поэтому из обычные все зареза будут дублироватся
			Init();
		}

		// Runs on every Awake, so the saved sound setting is applied again each time a scene
		// loads.
		SoundButtonInit();
	}

	// инициализация статик звуков
	void Init(){

		takeCoin = m_takeCoin;
		takeAllCoin = m_takeAllCoin;
		coinForAds = m_coinForAds;
		lottery = m_lottery;
		sunCatch = m_sunCatch;
		clickDown = m_clickDown;
		clickUp = m_clickUp;
		
		musicGame = m_musicGame;
		musicMenu = m_musicMenu;

		m_takeCoin = null;
		m_takeAllCoin = null;
		m_coinForAds = null;
		m_lottery = null;
		m_sunCatch = null;
		m_clickDown = null;
		m_clickUp = null;

		m_musicGame = null;
		m_musicMenu = null;

		m_init = true;
	}

	// инициализация состояние музыкального бокса
	void SoundButtonInit(){

		if(GameControl.gameData.m_soundOn == false){
			// AudioListener.volume is global, so this mutes or restores every source in the scene
			// at once.
			AudioListener.volume = 0;
		}
		else{
			AudioListener.volume = 1;
		}
	}

	public static void Music(string _type){

		// для некоторых сцен не нужна музыка
		if(Camera.main == null)
			return;

		// Falls back to the object named Sounds when music is requested before any Awake has
		// copied the clips.
		if(m_init == false){

			GameObject.Find("Sounds").GetComponent<Sounds>().Init();
		}
			
		if(_type == MENU){
			// Random.Range with int bounds excludes the maximum, so with three tracks the index is
			// 0, 1 or 2. The list must not be empty.
			Camera.main.GetComponents<AudioSource>()[1].clip = musicMenu[Random.Range(0, musicMenu.Count)];
		}
		else {
			Camera.main.GetComponents<AudioSource>()[1].clip = musicGame[Random.Range(0, musicGame.Count)];
		}

		Camera.main.GetComponents<AudioSource>()[1].Play();
	}

	/// <summary>
	/// Clearing the flag makes the next Awake copy that instance's clips into the statics again.
	/// </summary>
	public static void Reset(){
		m_init = false;
	}
}
