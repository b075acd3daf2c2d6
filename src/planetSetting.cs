/*
 * Keeps per-planet state: the coins, trees and clouds placed on it, plus the coin-chain flag.
 * Clouds are stored in four parallel lists indexed together and are moved around the planet each
 * unpaused frame. planetManager.prevPlanetWithChain holds a single chained planet. Setting the
 * chain on a new planet breaks the chain on the previous one, and a broken planet no longer awards
 * the all-coins bonus.
 */
using UnityEngine;
using System.Collections.Generic;

public class planetSetting : MonoBehaviour {

	[HideInInspector]
	public float m_distToBasket = 0;

	public bool m_isStartPlanet = false;
	public bool m_saveFromLastTry = false;

	public float angle = 0;
	public float addAngle = 0;
	public int colorIndex = 0;
	public int secondaryPlanetCount = 0;

	[HideInInspector]
	public float bigestSecPlanetRadius = 0;

	[HideInInspector]
	public bool wasScaled = false;

	public int coinCount = 0;

	public float radius = 1;

	/// <summary>
	/// Set by RemoveCoinChain. Nothing in this class clears it again, so a broken chain stays
	/// broken for this planet.
	/// </summary>
	[HideInInspector]
	public bool m_chainFailed = false;

	private GameSetting m_gameSetting = null;

	public List<Color> colors = new List<Color>();

	// Dynamic Object
	private List<GameObject> m_arrCoins = new List<GameObject>();
	private List<GameObject> m_arrTrees = new List<GameObject>();
	private List<GameObject> m_arrClouds = new List<GameObject>();
	private List<float> m_arrCloudsAngle = new List<float>();
	private List<float> m_arrCloudsAngleSpeed = new List<float>();
	private List<Vector3> m_arrCloudsSize = new List<Vector3>();

	private Vector3 m_cloudPos = new Vector3(0, 0, 0);

	void Start () {

		m_gameSetting = GameObject.Find("GameSetting").GetComponent<GameSetting>();
	}

	void Update () {

		if(m_gameSetting != null && m_gameSetting.isGamePaused)
			return;

		UpdateClouds();
	}

	public void AddCoin(GameObject _coin){

		m_arrCoins.Add(_coin);
	}

	public void RemoveCoin(GameObject _coin){

		m_arrCoins.Remove(_coin);

		// The bonus fires only for the coin that empties the list. Every other pickup, and any
		// pickup on a broken chain, plays the single-coin clip.
		if(m_chainFailed == false && m_arrCoins.Count == 0){
			GameObject.Find("CharManager").GetComponent<CharManager>().TakeAllCoin();

			// GetComponent returns the camera's first AudioSource, not the music source that
			// Sounds.Music uses at index 1.
			Camera.main.gameObject.GetComponent<AudioSource>().clip = Sounds.takeAllCoin;
			Camera.main.gameObject.GetComponent<AudioSource>().Play();
		}
		else{
			Camera.main.gameObject.GetComponent<AudioSource>().clip = Sounds.takeCoin;
			Camera.main.gameObject.GetComponent<AudioSource>().Play();
		}
	}

	public void SetCoinChain(){

		// Breaks the chain on the previously chained planet, unless that planet is this one.
		if(GameObject.Find("PlanetManager").GetComponent<planetManager>().prevPlanetWithChain != null &&
		   GameObject.Find("PlanetManager").GetComponent<planetManager>().prevPlanetWithChain != gameObject){
		
			GameObject.Find("PlanetManager").GetComponent<planetManager>().prevPlanetWithChain.GetComponent<planetSetting>().RemoveCoinChain();
		}

		// A planet whose chain was already broken clears the pointer instead of claiming the
		// chain.
		if(m_chainFailed){
			GameObject.Find("PlanetManager").GetComponent<planetManager>().prevPlanetWithChain = null;
			return;
		}

		for(int i = 0; i < m_arrCoins.Count; i++){
			// Swaps each coin to its chain sprite to show that the chain is active.
			m_arrCoins[i].GetComponent<SpriteRenderer>().sprite = m_arrCoins[i].GetComponent<CoinSetting>().m_coinInChainSprite;
		}

		GameObject.Find("PlanetManager").GetComponent<planetManager>().prevPlanetWithChain = gameObject;
	}

	public void RemoveCoinChain(){

		m_chainFailed = true;
		for(int i = 0; i < m_arrCoins.Count; i++){
			m_arrCoins[i].GetComponent<SpriteRenderer>().sprite = m_arrCoins[i].GetComponent<CoinSetting>().m_coinNormalSprite;
		}
	}

	public List<GameObject> GetCoins(){

		// Returns the list itself, so changes made by the caller affect this planet's coins.
		return m_arrCoins;
	}

	public void AddTree(GameObject _tree){

		// Picks one of the first three colours, so colors needs at least three entries. Each
		// channel is then lightened by 100/255.
		int i = Random.Range(0, 3);
		Color color = colors[i];
		color.r += 100.0f/255.0f;
		color.g += 100.0f/255.0f;
		color.b += 100.0f/255.0f;
		_tree.GetComponent<SpriteRenderer>().color = color;
		m_arrTrees.Add(_tree);
	}

	public void RemoveTree(GameObject _tree){

		m_arrTrees.Remove(_tree);
	}

	public void AddCloud(GameObject _cloud, float _angle){

		m_arrCloudsAngle.Add(_angle);
		// Speed is 0.1 to 0.4 degrees per frame, stored in radians because UpdateClouds passes the
		// angle to Cos and Sin.
		m_arrCloudsAngleSpeed.Add(Random.Range(0.1f*Mathf.Deg2Rad, 0.4f*Mathf.Deg2Rad));
		m_arrClouds.Add(_cloud);
		// Size is sampled once here, so later rescaling of the cloud is not picked up.
		m_arrCloudsSize.Add(_cloud.GetComponent<Renderer>().bounds.size);
	}

	public void RemoveCloud(GameObject _cloud){

		// The cloud's entries in the parallel lists go with it.
		int i = m_arrClouds.IndexOf(_cloud);
		if(i >= 0){
			m_arrCloudsAngle.RemoveAt(i);
			m_arrCloudsAngleSpeed.RemoveAt(i);
			m_arrCloudsSize.RemoveAt(i);
		}
		m_arrClouds.Remove(_cloud);
	}

	void UpdateClouds(){

		if(m_gameSetting.isGamePaused)
			return;

		for(int i = 0; i < m_arrClouds.Count; i++){

			m_arrCloudsAngle[i] += m_arrCloudsAngleSpeed[i];

			// Keeps the cloud's centre a third of its height outside the planet surface. With
			// radius 1 and height 0.6, it orbits at 1.2.
			float dist = radius + m_arrCloudsSize[i].y/3.0f;
			// Z comes from the cloud itself, so its depth ordering is preserved.
			m_cloudPos.z = m_arrClouds[i].transform.position.z;
			m_cloudPos.x = gameObject.transform.position.x + dist * Mathf.Cos(m_arrCloudsAngle[i]);
			m_cloudPos.y = gameObject.transform.position.y + dist * Mathf.Sin(m_arrCloudsAngle[i]);
			m_arrClouds[i].transform.position = m_cloudPos;
		}
	}
}
