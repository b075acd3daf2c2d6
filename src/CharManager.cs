/*
 * Manages the player character. Awake loads saved game data, decides between the saved character
 * and a temporary trial character, and instantiates that character's animated prefab under the
 * "character" physics object. Each frame it updates the distance label, switches the scared state
 * by distance to the sun, and cleans up finished coin and dust effects and fading trails. Dead
 * runs once per life: it saves the best distance, shows the score menu and, for non-planet deaths,
 * lets the body fall until FixedUpdate sees it leave the screen. m_arrOpenedChar must already be
 * filled, through SetOpenCharArray, when SetCharacterData indexes it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class CharManager : MonoBehaviour {
    public GoogleAnalyticsV3 googleAnalytics;
    /// <summary>
    /// Character prefabs, one per slot, copied from the inspector list in Awake. Slot 0 has no
    /// fixed character: CreateCharAnim turns it into a random pick among the opened ones.
    /// </summary>
    public static List<GameObject> m_arrCharacter = new List<GameObject>();
    public List<GameObject> m_arrCharacterInspector = new List<GameObject>();
    [Space(10)]
    public List<GameObject> m_belkaStrelka = new List<GameObject>();
    /// <summary>
    /// Static alias of m_belkaStrelka, so the static GetRandomChar can reach the two variants.
    /// </summary>
    public static List<GameObject> m_belkaStrelkaStatic = new List<GameObject>();
    /// <summary>
    /// -1 means no trial character. SetTempChar writes it.
    /// </summary>
    private int m_indexTempCharacter = -1;


    /// <summary>
    /// Backing field for the coin property.
    /// </summary>
    private static int m_coin = 0;

    /// <summary>
    /// One open flag per slot of m_arrCharacter. It is null until SetOpenCharArray runs, which
    /// trims or pads it to the character count.
    /// </summary>
    private static List<bool> m_arrOpenedChar = null;

    /// <summary>
    /// Set in Awake when the trial character has one try left.
    /// </summary>
    public static bool m_lastChance = false;

	
	/// <summary>
	/// Label whose Text the coin setter rewrites, so Awake finds it before the first assignment to
	/// coin.
	/// </summary>
	private static GameObject m_coinObj = null;



	[HideInInspector]
	public bool m_isFalling = false;
    private int m_indexCharacter = 0;
    public GameObject m_dustParticleSystem;
    [Space(10)]
	public GameObject m_currentCharacter = null;
	[HideInInspector]
	public GameObject m_character = null;
    /// <summary>
    /// First child of m_charAnim, carrying the Animator and AnimatorManager. HideChar toggles it.
    /// </summary>
    private GameObject m_characterAnim = null;
    private GameSetting m_setting = null;
	private Text m_distanceText = null;
    private int m_startDistence = 0;
    /// <summary>
    /// Root of the instantiated character prefab.
    /// </summary>
    private GameObject m_charAnim = null; 
	public GameObject m_takeAllCoin;
    private GameObject m_sun = null;

    private SoundManger m_soundManaget;

    private GameSetting m_gameSetting;

    private bool m_isDead = false;

    [HideInInspector]
    public static bool m_isScared = false;

    /// <summary>
    /// Set by Dead and re-set by TrailOff while any trail still has time left, so the fade advances
    /// one step per frame.
    /// </summary>
    private bool m_updatetrailOff = false;

    private GameObject m_currentAllCoinSystem;
    /// <summary>
    /// Frame countdown before the take-all-coin effect may be destroyed. It is reset to 10 after
    /// each destroy.
    /// </summary>
    private int m_coinSystemOffsetDel = 10;

    private float m_prevAngle = 0f;
    /// <summary>
    /// Tries granted to a trial character. SetTempChar stores one more than this because every
    /// Awake subtracts one.
    /// </summary>
    private int m_countTempTry = 3;
    /// <summary>
    /// Dust particle systems still alive. UpdateDustParticleSystem prunes them.
    /// </summary>
    private List<ParticleSystem> m_arrDust = new List<ParticleSystem>();

	// Use this for initialization
	void Awake () {
		m_coinObj = GameObject.Find ("coinCount");
        m_belkaStrelkaStatic = m_belkaStrelka;

        m_arrCharacter = m_arrCharacterInspector;
        // FillPool returns at once when its pool is non-empty, so reloading the scene does not
        // instantiate the characters again.
        CharPool.FillPool(m_arrCharacter);

        // Must run before any read of GameControl.gameData below.
        GameControl.Load();

        // Each load uses up one trial try. Example: SetTempChar stores 4, and later Awakes see 3,
        // 2, then 1 (flagged as last chance), then 0, which clears the trial so the saved
        // character returns.
        if(GameControl.gameData.m_indexTempChar != -1)
        {
            GameControl.gameData.m_tryCount--;
            if (GameControl.gameData.m_tryCount <= 0)
            {
                GameControl.gameData.m_indexTempChar = -1;
            }
            if (GameControl.gameData.m_tryCount == 1)
            {
                m_lastChance = true;
            }
        }

        m_gameSetting = GameObject.Find("GameSetting").GetComponent<GameSetting>();

        coin = GameControl.gameData.m_coinCount;

        // An active trial character takes priority over the saved selection.
        if (GameControl.gameData.m_indexTempChar == -1)
        {
            m_indexCharacter = GameControl.gameData.m_currentCharIndex;
        }
        else
        {
            m_indexCharacter = GameControl.gameData.m_indexTempChar;
        }

        m_setting = GameObject.Find("GameSetting").GetComponent<GameSetting>();

		m_character = GameObject.Find ("character");
		m_distanceText = GameObject.Find ("distance").GetComponent<Text>();

        m_sun = GameObject.Find("sun_holder");

        m_soundManaget = m_character.GetComponent<SoundManger>();

        // Writes index, open flag and displayed name into each prefab's CharData, adding the
        // component where it is missing.
        SetCharacterData();

        SetCharacter(m_indexCharacter);
        Sounds.Music(Sounds.MENU);
    }

    // Update is called once per frame
    void Update () {
		if(m_setting.isGameStart && !m_gameSetting.isStopUpdate)
		{
		    // Distances behind the start point are shown as 0.
		    m_distanceText.text = curretDistance > 0 ? curretDistance.ToString() : 0.ToString();
        }

        UpdateScaredState();
        UpdateParticleSystem();
        UpdateDustParticleSystem();
        UpdateTrailOff();
    }

    /// <summary>
    /// Hides only the animated child. The physics body keeps running.
    /// </summary>
    public void HideChar(bool _val)
    {
        m_characterAnim.SetActive(!_val);
    }


	void FixedUpdate()
	{
		UpdateFalling();
	}

	
    public int startDistance
    {
        get { return m_startDistence; }
        set { m_startDistence = value; }
    }

    /// <summary>
    /// Truncated x of the body minus the start x. Example: x 123.7 with start 20 gives 103.
    /// </summary>
    public int curretDistance
    {
        get
        {
            return (int)m_character.transform.position.x - m_startDistence;
        }
    }

	/// <summary>
	/// The setter updates the label and the game data. Nothing is written to storage until a later
	/// GameControl.Save.
	/// </summary>
	public static int coin
	{
		get{
			return m_coin;
		}
		set{
			m_coin = value;
			m_coinObj.GetComponent<Text>().text = m_coin.ToString();

            GameControl.gameData.m_coinCount = m_coin;
		}
	}

	public void SetTrigger(bool _val)
	{
		m_character.GetComponent<BoxCollider2D>().isTrigger = _val;
	}

	public void SetKinematic(bool _val)
	{
		m_character.GetComponent<Rigidbody2D>().isKinematic = _val;
	}	

    /// <summary>
    /// The m_isDead guard makes this run only once per life. Both distance achievements are
    /// reported at 100% when both thresholds are passed, e.g. at 350.
    /// </summary>
    public void Dead(bool _isPlanet, string _name = "")
    {
        if (m_isDead)
            return;

        if (curretDistance > 100)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_DISTANCE_100", 100.0, (bool success) => { });
        }
        if (curretDistance > 300)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_DISTANCE_300", 100.0, (bool success) => { });
        }

        m_soundManaget.StopSound(SoundManger.ANY);
        Sounds.Music(Sounds.MENU);

        m_isDead = true;
        

        GameObject.Find("GUIManager").GetComponent<GUIManager>().TakeScreen(false);
        GameObject.Find("GUIManager").GetComponent<GUIManager>().ShowScoreMenu();

        
        // The record label changes only when the record is beaten, but Save runs every time so the
        // coin count and other data are stored too.
        if (GameControl.gameData.m_distanceMax < curretDistance)
        {
            GameControl.gameData.m_distanceMax = curretDistance;

            GameObject.Find("recordText").GetComponent<Text>().text = GameControl.gameData.m_distanceMax.ToString();
        }
        GameControl.Save();

		// Switches the animator to DEAD, stops game updates and freezes the planets before the
		// body is released from kinematic.
		AnimatorManager.SetState (AnimatorManager.UP, false);

		AnimatorManager.SetState(AnimatorManager.DEAD, true);
		GameObject.Find ("GameSetting").GetComponent<GameSetting> ().isStopUpdate = true;

        characterAnim.GetComponent<Animator>().SetBool(AnimatorManager.DEAD, true);
		GameObject.Find ("PlanetManager").GetComponent<planetManager> ().ForcedFreez ();

		SetKinematic (false);


		// For non-planet deaths, global gravity is reset to point down and motion is zeroed.
		// Camera follow stops, and the body moves 5 units back in z and becomes a trigger so it
		// drops through other colliders until UpdateFalling halts it.
		if (!_isPlanet) {

			Physics2D.gravity = new Vector2 (0f, -9.81f);			
			m_character.GetComponent<Rigidbody2D> ().gravityScale = 1f;
			m_character.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
			m_character.GetComponent<Rigidbody2D> ().angularVelocity = 0f;
			GameObject.Find ("MovingManager").GetComponent<movingManager> ().m_isUpdateCamera = false;
			m_isFalling = true;

			m_character.transform.position = new Vector3 (m_character.transform.position.x, m_character.transform.position.y, m_character.transform.position.z - 5f);

			SetTrigger (true);
		} 



        // The sun has its own death sound; every other death plays the common one.
        if(_name != "sun")
            m_soundManaget.PlaySound(SoundManger.DEAD);
        else
            m_soundManaget.PlaySound(SoundManger.SUN_DEAD);

        // The trail fade starts on the next Update.
        m_updatetrailOff = true;

        moveSun.Touch();

        GameObject.Find ("GameEventManager").GetComponent<GameEventManager> ().Init ();
    }

    void UpdateTrailOff()
    {
        if(m_updatetrailOff)
        {
            m_updatetrailOff = false;
            TrailOff(m_charAnim);
        }
    }

    /// <summary>
    /// Walks every descendant recursively. Each pass lowers every positive TrailRenderer time by
    /// 0.1 and removes trails already at or below zero. Example: 0.35 becomes 0.25, 0.15, 0.05 and
    /// then -0.05, and the trail is destroyed on the fifth pass.
    /// </summary>
    void TrailOff(GameObject _parent)
    {
        for(int i = 0; i < _parent.transform.childCount; ++i)
        {
            if(_parent.transform.GetChild(i).gameObject.GetComponent<TrailRenderer>())
            {
                if(_parent.transform.GetChild(i).gameObject.GetComponent<TrailRenderer>().time > 0f)
                {
                    _parent.transform.GetChild(i).gameObject.GetComponent<TrailRenderer>().time -= 0.1f;
                    m_updatetrailOff = true;
                }
                else
                {
                    Destroy(_parent.transform.GetChild(i).gameObject.GetComponent<TrailRenderer>());
                }
            }

            TrailOff(_parent.transform.GetChild(i).gameObject);
        }
    }

    public bool isDead
    {
        get { return m_isDead; }
    }


	/// <summary>
	/// Once the body's screen y drops below -100 pixels, it is frozen by removing gravity and
	/// making it kinematic.
	/// </summary>
	void UpdateFalling()
	{
		if (m_isFalling) {
			if (Camera.main.WorldToScreenPoint (m_character.transform.position).y < -100) {
				m_character.GetComponent<Rigidbody2D>().gravityScale = 0f;
				m_character.GetComponent<Rigidbody2D>().isKinematic = true;
				m_isFalling = false;
			}
		}
	}

    public GameObject characterAnim
    {
        get { return m_characterAnim; }
    }

	/// <summary>
	/// Only one effect exists at a time. A call while one is alive is ignored and adds no coin.
	/// </summary>
	public void TakeAllCoin()
	{
		if (m_currentAllCoinSystem != null)
			return;

        

        m_currentAllCoinSystem = Instantiate(m_takeAllCoin);

        coin++;
		m_currentAllCoinSystem.transform.parent = m_character.transform;
		// Parented to the body at local (0, 0, -1), so it follows the character and sits in front
		// of it.
		m_currentAllCoinSystem.transform.localPosition = Vector3.back;
	}

	/// <summary>
	/// Because of the post-decrement, the counter is checked at 10 down to -1. Destruction comes no
	/// earlier than the 12th frame, and only once the system has no particles left.
	/// </summary>
	void UpdateParticleSystem()
	{
		if (m_currentAllCoinSystem) {
			if (m_coinSystemOffsetDel-- < 0 && m_currentAllCoinSystem.GetComponent<ParticleSystem> ().particleCount == 0) {
				m_coinSystemOffsetDel = 10;
				Destroy (m_currentAllCoinSystem);
				m_currentAllCoinSystem = null;
			}
		}
	}
   
    public Vector2 speedVector
    {
        get { return m_character.GetComponent<Rigidbody2D>().velocity; }
    }

    /// <summary>
    /// Uses hysteresis: scared starts when the body is less than 10 units ahead of the sun in the
    /// NORMAL state, and ends only past 11 units. The 1-unit gap keeps the state from toggling at a
    /// single boundary.
    /// </summary>
    void UpdateScaredState()
    {
        if (!m_isScared)
        {
            if(m_character.transform.position.x - m_sun.transform.position.x < 10f && AnimatorManager.currentState == AnimatorManager.NORMAL)
            {
                AnimatorManager.SetState(AnimatorManager.SCARED, true);
                moveSun.Approach(true);
                m_isScared = true;

                m_soundManaget.PlaySound(SoundManger.SCARE);
            }
        }

        if (m_isScared)
        {
            if (m_character.transform.position.x - m_sun.transform.position.x > 11f)
            {
                m_isScared = false;

                AnimatorManager.SetState(AnimatorManager.SCARED, false);
                moveSun.Approach(false);

                m_soundManaget.StopSound(SoundManger.SCARE);
            }
        }
    }

    public List<bool> GetOpenedChar()
    {
        return m_arrOpenedChar;
    }

    /// <summary>
    /// Starts at slot 1, so the random slot 0 is never a candidate, and skips null slots. Slot 1 is
    /// kept open by ResetData, CloseAllChar and the default list, so the result normally holds at
    /// least one entry.
    /// </summary>
    private List<GameObject> GetOpenedCharArray()
    {
        List<GameObject> _array = new List<GameObject>();
        for (int i = 1; i < m_arrCharacter.Count; ++i)
        {
            if (m_arrCharacter[i] == null)
                continue;

            if (m_arrOpenedChar[i])
            {
                _array.Add(m_arrCharacter[i]);
            }
        }

        return _array;
    }

    /// <summary>
    /// Returns true only when the slot was closed and is now opened. Only that case saves; an
    /// already open slot returns false with no save. Throws for an index outside the flag list.
    /// </summary>
    public static bool OpenChar(int _index)
    {
        bool result = false;
        if (_index < 0 || _index >= m_arrOpenedChar.Count)
        {
            throw new System.ArgumentOutOfRangeException("_index", "_index is out of range");
        }

        result = !m_arrOpenedChar[_index];

        if (m_arrOpenedChar[_index])
        {
            return result;
        }

        m_arrOpenedChar[_index] = true;

        // The same list object is shared with the game data, so Save writes the new flag.
        GameControl.gameData.m_arrOpenedChar = m_arrOpenedChar;
        GameControl.Save();

        return result;        
    }

    /// <summary>
    /// A null or empty list becomes the default: slots 0 and 1 open, the rest closed. Any list is
    /// then trimmed or padded with false to the character count. Example: with 5 characters, a
    /// saved list of 7 loses its last 2 and a list of 3 gains two false entries. The passed list
    /// itself is modified and kept.
    /// </summary>
    public static void SetOpenCharArray(List<bool> _arr)
    {
        if (_arr == null || _arr.Count == 0)
        {
            _arr = new List<bool>();
            _arr.Add(true);
            _arr.Add(true);
            for (int i = 2; i < m_arrCharacter.Count; ++i)
            {
                _arr.Add(false);
            }
        }

        if(_arr.Count > m_arrCharacter.Count)
        {
            int _t = _arr.Count - m_arrCharacter.Count;
            _arr.RemoveRange(_arr.Count - _t, _t);
        }

        if(_arr.Count < m_arrCharacter.Count)
        {
            int _t = m_arrCharacter.Count - _arr.Count;
            for (int i = 0; i < _t; ++i)
            {
                _arr.Add(false);
            }
        }

        m_arrOpenedChar = _arr;
    }

    /// <summary>
    /// Ignored while a trial is active, so the trial never replaces the saved choice.
    /// </summary>
    public void SetCharacterIndex(int _index)
    {
        if (GameControl.gameData.m_indexTempChar == -1)
        {
            GameControl.gameData.m_currentCharIndex = _index;
            GameControl.Save();
        }
    }

    /// <summary>
    /// Slot 0 picks a random opened character. An entry named "fakeBelkaStrelka" stands for a pair
    /// and is replaced by one of the two m_belkaStrelka prefabs; Range(0, 2) yields 0 or 1.
    /// </summary>
    private void CreateCharAnim(int _index)
    {
        if (_index == 0)
        {
            List<GameObject> _array = GetOpenedCharArray();
            int _idx = UnityEngine.Random.Range(0, _array.Count);

            if (_array[_idx].GetComponent<CharData>().m_name == "fakeBelkaStrelka")
            {
                m_charAnim = Instantiate(m_belkaStrelka[UnityEngine.Random.Range(0, 2)]);
            }
            else
            {
                m_charAnim = Instantiate(_array[_idx]);
            }
        }
        else
        {
            if (m_arrCharacter[_index].GetComponent<CharData>().m_name == "fakeBelkaStrelka")
            {
                int _idx = UnityEngine.Random.Range(0, 2);

                m_charAnim = Instantiate(m_belkaStrelka[_idx]);
            }
            else
            {
                m_charAnim = Instantiate(m_arrCharacter[_index]);
            }
        }
    }

    /// <summary>
    /// The first call uses m_currentCharacter when it is set. Later calls destroy the previous
    /// instances and reset the AnimatorManager array before creating the new one.
    /// </summary>
    public void SetCharacter(int _index)
    {
        

        if (m_charAnim == null)
        {
            if (m_currentCharacter)
            {
                m_charAnim = Instantiate(m_currentCharacter);
            }
            else
            {
                CreateCharAnim(_index);
            }            
        }
        else
        {
            AnimatorManager.ResetAnimArray();

            Destroy(m_charAnim);
            Destroy(m_characterAnim);

            CreateCharAnim(_index);            
        }

        m_charAnim.transform.position = m_character.GetComponent<Transform>().position;
        m_charAnim.transform.parent = m_character.GetComponent<Transform>();

        m_character.GetComponent<SpriteRenderer>().enabled = false;

        // The prefab's first child must be the animated part, since AnimatorManager.Init is called
        // on it below.
        m_characterAnim = m_charAnim.transform.GetChild(0).gameObject;

        // Defaults come first so that any clip left null in CharData falls back to the default
        // sound in SetSound.
        m_soundManaget.SetDefaultSound();

        SetSound();



        // The saved index is updated only outside a trial, but Save runs in both cases.
        if (GameControl.gameData.m_indexTempChar == -1)
        {
            GameControl.gameData.m_currentCharIndex = _index;
        }
        GameControl.Save();

        
        m_charAnim.transform.GetChild(0).gameObject.GetComponent<AnimatorManager>().Init();

        // Rewinds all animators to "normal" and stops them, along with particles, until something
        // calls this with _play true.
        CharngeAnimationChar(m_charAnim, false);

        
        googleAnalytics.LogEvent(new EventHitBuilder()
           .SetEventCategory("chars")
           .SetEventAction(m_charAnim.GetComponent<CharData>().m_name));
    }

    /// <summary>
    /// Like CloseAllChar, slots 0 and 1 stay open, so index 0 still has a character to pick.
    /// </summary>
    public static void ResetData()
    {
        m_arrOpenedChar[0] = true;
        m_arrOpenedChar[1] = true;

        for (int i = 2; i < m_arrOpenedChar.Count; ++i)
        {
            m_arrOpenedChar[i] = false;
        }

        // Index 0 is the random slot, so after a reset the player starts on a random opened
        // character.
        GameControl.gameData.m_arrOpenedChar = m_arrOpenedChar;


        GameControl.gameData.m_currentCharIndex = 0;
        GameControl.Save();
    }

    /// <summary>
    /// Displayed names take the form name(language). The two pair variants get the slot index of
    /// the "fakeBelkaStrelka" entry, so picking either maps back to that one slot.
    /// </summary>
    private void SetCharacterData()
    {
        for (int i = 0; i < m_arrCharacter.Count; ++i)
        {
            if (m_arrCharacter[i] == null)
                continue;

            if(m_arrCharacter[i].GetComponent<CharData>() == null)
            {
                m_arrCharacter[i].AddComponent<CharData>();
            }

            m_arrCharacter[i].GetComponent<CharData>().m_index = i;
            m_arrCharacter[i].GetComponent<CharData>().m_isOpen = m_arrOpenedChar[i];

            if (m_arrCharacter[i].GetComponent<CharData>().m_name == "fakeBelkaStrelka")
            {
                m_belkaStrelka[0].GetComponent<CharData>().m_index = i;
                m_belkaStrelka[1].GetComponent<CharData>().m_index = i;
                m_belkaStrelka[0].GetComponent<CharData>().m_displayedName = m_belkaStrelka[0].GetComponent<CharData>().m_name + "(" + Localization.currentLanguage.ToString() + ")";
                m_belkaStrelka[1].GetComponent<CharData>().m_displayedName = m_belkaStrelka[1].GetComponent<CharData>().m_name + "(" + Localization.currentLanguage.ToString() + ")";
            }

            

            m_arrCharacter[i].GetComponent<CharData>().m_displayedName = m_arrCharacter[i].GetComponent<CharData>().m_name + "(" + Localization.currentLanguage.ToString() + ")";
        }
    }

    /// <summary>
    /// Starts at slot 1 and skips null slots, so slot 0 is never offered as closed.
    /// </summary>
    public List<GameObject> GetClosedChar()
    {
        List<GameObject> _array = new List<GameObject>();

        for (int i = 1; i < m_arrCharacter.Count; ++i)
        {
            if (m_arrCharacter[i] == null)
                continue;

            if (!m_arrOpenedChar[i])
            {
                _array.Add(m_arrCharacter[i]);
            }
        }

        return _array;
    }

    public void SetTempChar(int _index)
    {
        m_indexTempCharacter = _index;

        // Stores one extra try to cover the decrement made by the next Awake.
        GameControl.gameData.m_tryCount = m_countTempTry + 1;
        GameControl.gameData.m_indexTempChar = _index;
        GameControl.Save();
    }

    /// <summary>
    /// Ignores open flags: any non-null slot from 1 upward may be returned, with the pair entry
    /// resolved to one of its two variants.
    /// </summary>
    public static GameObject GetRandomChar()
    {
        List<GameObject> _array = new List<GameObject>();        

        for (int i = 1; i < m_arrCharacter.Count; ++i)
        {
            if(m_arrCharacter[i] != null)
            {
                _array.Add(m_arrCharacter[i]);
            }            
        }

        int _idx = UnityEngine.Random.Range(0, _array.Count);



        if (_array[_idx].GetComponent<CharData>().m_name == "fakeBelkaStrelka")
        {
            return m_belkaStrelkaStatic[UnityEngine.Random.Range(0, 2)];
        }

        return _array[_idx];
    }

    /// <summary>
    /// Returns null when every slot from 1 up is open. The manager is looked up by the object name
    /// "CharManager".
    /// </summary>
    public static GameObject GetRandomClosedChar()
    {
        List<GameObject> _array = GameObject.Find("CharManager").GetComponent<CharManager>().GetClosedChar();
        if (_array.Count == 0)
            return null;

        int _idx = UnityEngine.Random.Range(0, _array.Count);

        return _array[_idx];
    }


    public void Move(bool _val)
    {
        m_character.GetComponent<move>().Move(_val);
    }

    /// <summary>
    /// Returns the prefab's m_name, not the localized displayed name.
    /// </summary>
    public static string GetNameByIndex(int _index)
    {
        return m_arrCharacter[_index].GetComponent<CharData>().m_name;
    }

    public bool isScared
    {
        get { return m_isScared; }
    }

    /// <summary>
    /// Starts at 1, so the random slot 0 is never counted.
    /// </summary>
    public int GetNumOpenChar()
    {
        int _count = 0;
        for(int i = 1; i < m_arrOpenedChar.Count; ++i)
        {
            if (m_arrOpenedChar[i])
                _count++;
        }

        return _count;
    }

    /// <summary>
    /// Unlike GetNumOpenChar, this also sets slot 0.
    /// </summary>
    public void OpenAllChar()
    {
        for (int i = 0; i < m_arrOpenedChar.Count; ++i)
        {
            m_arrOpenedChar[i] = true;
        }

        GameControl.gameData.m_arrOpenedChar = m_arrOpenedChar;
        GameControl.Save();
    }

    public void CloseAllChar()
    {
        m_arrOpenedChar[0] = true;
        m_arrOpenedChar[1] = true;
        for (int i = 2; i < m_arrOpenedChar.Count; ++i)
        {
            m_arrOpenedChar[i] = false;
        }

        GameControl.gameData.m_arrOpenedChar = m_arrOpenedChar;
        GameControl.gameData.m_currentCharIndex = 0;
        GameControl.Save();
    }


    public void CreateDust(Vector2 _pos, Vector2 _normal, GameObject _planet)
    {
        GameObject _newObj = Instantiate(m_dustParticleSystem);
        // The dust is placed at the contact point with z fixed at 7.
        Vector3 _worldPos = _pos;
        _worldPos.z = 7;

        _newObj.transform.position = _worldPos;
        m_arrDust.Add(_newObj.GetComponent<ParticleSystem>());
    }

    /// <summary>
    /// After RemoveAt, the next element shifts into slot i, so i is stepped back to check it too.
    /// </summary>
    void UpdateDustParticleSystem()
    {
        for (int i = 0; i < m_arrDust.Count; ++i)
        {
            if(!m_arrDust[i].IsAlive())
            {
                Destroy(m_arrDust[i].gameObject);
                m_arrDust[i] = null;
                m_arrDust.RemoveAt(i);
                --i;
            }
        }
    }

    /// <summary>
    /// Only clips set in the character's CharData replace the defaults from SetDefaultSound.
    /// </summary>
    private void SetSound()
    {
        CharData _charData = m_charAnim.GetComponent<CharData>();

        if (_charData.m_flyingUp != null)
        {
            m_soundManaget.SetCurrentFlyingUpSFX(_charData.m_flyingUp);
        }
        if (_charData.m_flyingDown != null)
        {
            m_soundManaget.SetCurrentFlyingDownSFX(_charData.m_flyingDown);
        }
        if (_charData.m_flyingDownLoop != null)
        {
            m_soundManaget.SetCurrentFlyingDownLoopSFX(_charData.m_flyingDownLoop);
        }
        if (_charData.m_scare != null)
        {
            m_soundManaget.SetCurrentScareSFX(_charData.m_scare);
        }
        if (_charData.m_dead != null)
        {
            m_soundManaget.SetCurrentDeadSFX(_charData.m_dead);
        }
        if (_charData.m_sunDead != null)
        {
            m_soundManaget.SetCurrentSunDeadSFX(_charData.m_sunDead);
        }        
    }

    public void PlaySound(int _sound)
    {
        m_soundManaget.PlaySound(_sound);
    }

    /// <summary>
    /// Recurses over all descendants and puts every one on layer 12. Animators restart "normal" at
    /// time 0; with _play false they get speed 0 and are disabled. Particle systems are played or
    /// stopped to match.
    /// </summary>
    public void CharngeAnimationChar(GameObject _parent, bool _play = true)
    {
        for(int i = 0; i < _parent.transform.childCount; ++i)
        {
            GameObject _tempChild = _parent.transform.GetChild(i).gameObject;

            _tempChild.layer = 12;

            if (_tempChild.GetComponent<Animator>())
            {
                _tempChild.GetComponent<Animator>().Play("normal", 0, 0f);
                if(_play)
                    _tempChild.GetComponent<Animator>().speed = 1f;
                else
                    _tempChild.GetComponent<Animator>().speed = 0f;
                _tempChild.GetComponent<Animator>().enabled = _play;
            }

            if (_tempChild.GetComponent<ParticleSystem>())
            {
                if(_play)
                    _tempChild.GetComponent<ParticleSystem>().Play();                
                else
                    _tempChild.GetComponent<ParticleSystem>().Stop();
            }

            
            CharngeAnimationChar(_tempChild, _play);
        }
    }
}
