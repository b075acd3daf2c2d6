/*
 * Plays the win overlay: a confetti burst, a coin counter that pulses in, and fifteen coin sprites
 * spawned under ScoreMenu. Show and Hide move the coins and confetti objects on screen or far off
 * it and set static flags, which Update reads each frame to spawn coins and scale the counter.
 * Init, run from Start, must find winAnim before Show or Hide is called. Spawned coins sit in a
 * static list that DeleteCoin prunes every frame and empties once the overlay is hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class WinAnimation : MonoBehaviour {

	static GameObject     m_winAnim 	= null;
	static GameObject      m_coins 	= null;
	static GameObject   m_confetti 	= null;

	public GameObject 	m_coinAnim;
	private GameObject 	m_tempCoin;

	static bool   	m_isUpdateCoinAnim = false;
	static bool   	m_isShowing		   = false;
	static bool   	m_isUpdateCoin 	   = false;


	/// <summary>
	/// The counter pulse grows while up is set until the scale passes 1.3, then shrinks while down
	/// is set until it is under 1, where it settles at full size.
	/// </summary>
	static bool 	m_coinScaleUp   = false;
	static bool 	m_coinScaleDown = false;

	private Vector3 m_coinScale = new Vector3 ();
	/// <summary>
	/// Coins left to spawn this show, frames to wait before the next batch, and coins in the next
	/// batch.
	/// </summary>
	private int 	m_maxCoin 	= 15;
	private int 	m_toNextCoin = 5;
	private int 	m_coinInOneTime = 2;

	private static List<GameObject> m_arrCoins = new List<GameObject>();


	static void Init() {
		if (m_winAnim == null) {
			m_winAnim  = GameObject.Find ("winAnim");
			m_coins    = m_winAnim.transform.Find ("coins").gameObject;
			m_confetti = m_winAnim.transform.Find ("confetti").gameObject;
		}
		m_winAnim.transform.Find ("confetti").GetComponent<ParticleSystem> ().Stop ();
		// Parked far to the left rather than deactivated; Show brings both back to x = 0.
		m_coins.transform.localPosition    = new Vector3 (-2000, 0, m_winAnim.transform.position.z);
		m_confetti.transform.localPosition = new Vector3 (-4000, m_confetti.transform.localPosition.y, m_confetti.transform.localPosition.z);
	

		
	}

	public static void Show(int _coin = 0) {
		m_coins.transform.localPosition    = new Vector3 (0, 0, m_winAnim.transform.position.z);
		m_confetti.transform.localPosition = new Vector3 (0, m_confetti.transform.localPosition.y, m_confetti.transform.localPosition.z);
		m_winAnim.transform.Find ("confetti").GetComponent<ParticleSystem> ().Play ();
		m_isShowing = true;
		m_winAnim.transform.Find ("coins").Find("countCoinText").GetComponent<Text> ().text = _coin.ToString ();




		m_isUpdateCoinAnim = true;
		if(_coin > 0) {
			// Starts the counter pulse that UpdateCoins plays frame by frame. A counter hidden by
			// an earlier show without coins is shown again.
			m_coins.SetActive (true);
			m_coins.transform.localScale = new Vector3 (0.1f, 0.1f, 1);
			m_coinScaleUp   = true;
			m_isUpdateCoin  = true;
		} else {
			m_coins.SetActive (false);
		}
	}

	public static void Hide() {
		m_isShowing = false;
		m_isUpdateCoinAnim = false;
		m_isUpdateCoin     = false;

		m_coinScaleUp	   = false;
		m_coinScaleDown    = false;
		m_isUpdateCoin     = false;

		m_winAnim.transform.Find ("confetti").GetComponent<ParticleSystem> ().Stop ();
		m_coins.transform.localPosition    = new Vector3 (-2000, 0, m_winAnim.transform.position.z);
		m_confetti.transform.localPosition = new Vector3 (-4000, m_confetti.transform.localPosition.y, m_confetti.transform.localPosition.z);

		DeleteCoin ();
	}
		
	// Use this for initialization
	void Start () {
		Init ();
	}
	
	void  Update () {
		UpdateCoinAnim ();
		UpdateCoins ();
	}

	/// <summary>
	/// Steps are per frame. m_coinScale starts at zero and holds one after a finished pulse, so a
	/// pulse starting from 1 grows 0.06 a frame to about 1.36 after six frames. It then shrinks
	/// 0.04 a frame until under 1 and snaps to exactly 1. The 0.1 scale set in Show is overwritten
	/// on the first frame.
	/// </summary>
	private void UpdateCoins() {
		if (m_isUpdateCoin) {
			if(m_coinScaleUp) {
				m_coinScale.x += 0.06f;
				m_coinScale.y += 0.06f;
			}
			if(m_coinScaleDown) {
				m_coinScale.x -= 0.04f;
				m_coinScale.y -= 0.04f;
			}
			if(m_coinScale.x > 1.3) {
				m_coinScaleUp   = false;
				m_coinScaleDown = true;
			}
			if(!m_coinScaleUp && m_coinScale.x < 1) {
				m_coinScale = Vector3.one;
				m_coinScaleDown = false;
				m_isUpdateCoin 	= false;
			}
			m_coins.transform.localScale = m_coinScale;
		}

	}
	private void UpdateCoinAnim() {
		if (m_isUpdateCoinAnim) {
			// Counts frames down; the first batch, of two coins, spawns on the fifth frame after
			// Show.
			m_toNextCoin--;
			if (m_toNextCoin > 0) {
				return;
			}
			while(m_coinInOneTime > 0) {
				m_maxCoin--;
				m_coinInOneTime--;
		        m_tempCoin 	= Instantiate (m_coinAnim);
				m_tempCoin.transform.parent = GameObject.Find("ScoreMenu").transform;
				m_tempCoin.transform.localPosition = new Vector3 (Random.Range(-400, 400), Random.Range(-200, 200), 0);
				m_tempCoin.transform.localScale = new Vector3 (m_tempCoin.transform.localScale.x * 2, m_tempCoin.transform.localScale.y * 2, 1);
				m_arrCoins.Add (m_tempCoin);

			}
			// The int overload of Random.Range excludes the upper bound and always returns 1 here,
			// so the fifteen coins come as two, then thirteen more, one per frame.
			m_coinInOneTime = Random.Range (1, 2);
			m_toNextCoin    = Random.Range (1, 2);

			if (m_maxCoin <= 0) {
				m_isUpdateCoinAnim = false;
			}
		} else {
			// Between shows the counters start again, so every show spawns its fifteen coins.
			m_maxCoin 		= 15;
			m_toNextCoin 	= 5;
			m_coinInOneTime = 2;
		}
			DeleteCoin ();
	}




	/// <summary>
	/// Destroys coins whose first child's SpriteRenderer is disabled, or every coin once the
	/// overlay is hidden; coins already destroyed with an earlier scene are dropped. The i--
	/// revisits the slot that RemoveAt shifted down.
	/// </summary>
	private static void DeleteCoin() {
		if (m_arrCoins.Count > 0) {
			for(int i = 0; i < m_arrCoins.Count; i++) {
				if(m_arrCoins[i] == null || !m_arrCoins[i].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled || !m_isShowing) {
					Destroy(m_arrCoins[i]);
					m_arrCoins.RemoveAt(i);
					i--;
				}
			}
		}
	}
}
