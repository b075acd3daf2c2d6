/*
 * Spawns and manages a scrolling field of planets placed ahead of a basket object; the planets
 * drift under a sideways physics gravity and are frozen in place after a step countdown.
 * FixedUpdate drives each step: it applies an extra pull toward one chosen planet, moves the
 * basket (with the character before the game starts, to the rightmost planet during play) while
 * spawning new batches, removes planets that fall behind the sun, then runs the freeze countdown
 * and shrinks planets as they near the screen, sometimes adding a coin ring. Each planet gets a
 * random radius whose range narrows with the character's distance, along with a texture, colors, a
 * highlight child, trees and sometimes clouds. The planet list and the restart flags are static,
 * so planets to the right of the basket can be carried through a scene reload and repositioned by
 * the next instance's Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Scene objects named CharManager, GameSetting, ColorManager, character, CloudsManager,
/// basketPlanet, sun_holder, preloader, borderTop, borderBottom and 1-mid must exist, since each is
/// looked up by name and used at once.
/// </summary>
public class planetManager : MonoBehaviour
{
    public GameObject prefab;
    public GameObject prefabBody;
    public GameObject prefabCoin;

    public GameObject m_planetBlendPrefab;
    public Texture m_planetBlendTexture;
    public Sprite orbitaSprite;

    public List<Texture> m_planetTextures = new List<Texture>();

    private GameObject basket;
    private GameObject character;

    private GameSetting m_gameSetting;
    private CharManager m_charManager;
    private ColorManager m_colorManager;

    /// <summary>
    /// Static, so it outlives this component and keeps carried-over planets across a scene reload;
    /// entries can become destroyed objects, which FixedUpdate prunes.
    /// </summary>
    private static List<GameObject> planets = new List<GameObject>();
    private GameObject m_prevPlanetWithCoin;
    private GameObject m_prevPlanetWithChain;

    [Header("Tree Sprites")]
    [Space(10)]
    public List<Sprite> m_treeSprites0 = new List<Sprite>();// Trees 0
    public List<Sprite> m_treeSprites1 = new List<Sprite>();// Trees 1
    public List<Sprite> m_treeSprites2 = new List<Sprite>();// Trees 2
    public List<Sprite> m_treeSprites3 = new List<Sprite>();// Trees 3
    public List<Sprite> m_treeSprites4 = new List<Sprite>();// Trees 4
    public List<Sprite> m_treeSprites5 = new List<Sprite>();// Trees 5
    public List<Sprite> m_treeSprites6 = new List<Sprite>();// Trees 6
    public List<Sprite> m_treeSprites7 = new List<Sprite>();// Trees 7
    public List<Sprite> m_treeSprites8 = new List<Sprite>();// Trees 8
    public List<Sprite> m_treeSprites9 = new List<Sprite>();// Trees 9
    public List<Sprite> m_treeSprites10 = new List<Sprite>(); // Trees 10
    public List<Sprite> m_treeSprites11 = new List<Sprite>(); // Trees 11
    public List<Sprite> m_treeSprites12 = new List<Sprite>(); // Trees 12
    public List<Sprite> m_treeSprites13 = new List<Sprite>(); // Trees 13
    public List<Sprite> m_treeSprites14 = new List<Sprite>(); // Trees 14
    public List<Sprite> m_treeSprites15 = new List<Sprite>(); // Trees 15
    public List<Sprite> m_treeSprites16 = new List<Sprite>(); // Trees 16

    /// <summary>
    /// Filled in Awake with the seventeen tree sets in order; FillTrees draws from one set per
    /// planet, so each set needs at least one sprite.
    /// </summary>
    private List<List<Sprite>> m_allTreeSprites = new List<List<Sprite>>();

    /// <summary>
    /// Every coin CreateCoin spawns, in creation order; UpdateStartPositon pairs it by index with
    /// m_arrCoinOffset, and DestroyPlanet removes a planet's coins from it.
    /// </summary>
    private List<GameObject> m_arrCoins = new List<GameObject>();

    private float minRadius = 0;
    private float maxRadius = 0;

    /// <summary>
    /// Planets spawned at the first Start; UpdateBasket adds m_countPlanet/5, which is 2, planets
    /// per batch.
    /// </summary>
    private int m_countPlanet = 10;

    private GameObject m_planetWithGravity;

    /// <summary>
    /// Viewport point (1,1,1) converted to screen pixels, so x is the screen width;
    /// UpdateScalePlanet converts it back to the world x of the right screen edge.
    /// </summary>
    private Vector3 cameraSize = new Vector3();

    private int m_visibleOffset = 60;

    private List<Sprite> m_arrCloudsSprite;

    /// <summary>
    /// Scratch vector shared by UpdateStartPositon and UpdateBasket; each use fills it before
    /// assigning a position.
    /// </summary>
    private Vector3 newPos = new Vector3();

    /// <summary>
    /// decriseRadius as read at Start; CreatePlanet recomputes the live value from this base and
    /// the distance travelled.
    /// </summary>
    private float m_startDecriseRadius = 0F;

    /// <summary>
    /// Per-planet x offsets from the basket, captured once when the start movement begins, in the
    /// same order as planets.
    /// </summary>
    private List<float> m_arrPlanetOffset = new List<float>();
    private List<float> m_arrCoinOffset = new List<float>();
    /// <summary>
    /// Indices into planets recorded by FindLastPlanet; FindLast3Planet grows and ScaleOldPlanet
    /// shrinks the planets at these indices.
    /// </summary>
    private List<int> m_lastPlanets = new List<int>();


    /// <summary>
    /// FixedUpdate steps left before UpdatePlanetFreez freezes the planets; UpdateBasket compares
    /// it with 145 down to 130 to time extra spawns.
    /// </summary>
    private int m_freezOffset = 150;
    private bool m_firstFreez = true;

    private Transform m_sunTransform;
    private Transform m_charTransform;

    private bool m_startMoving = false;
    /// <summary>
    /// True once the planets have lost their rigidbodies; UpdateBasket sets it false again when it
    /// starts a new wave.
    /// </summary>
    private bool m_isFreez = false;

    /// <summary>
    /// Toggled by every CreatePlanet, so successive planets alternate between a lower and an upper
    /// y band.
    /// </summary>
    private bool planetCreateSwitcher = false;

    private int m_craetePlanetOffset = 2;
    private int m_createdPlanet = 0;

    /// <summary>
    /// Step countdown before the character is made kinematic; only a positive value counts down, so
    /// -1 leaves it idle.
    /// </summary>
    private int m_offsetToKinematic = -1;

    /// <summary>
    /// Grows by 0.1 per step while below 5 once a gravity planet is set; mass1 stays 1 and mass2
    /// takes the planet's automatic mass.
    /// </summary>
    private float m_gravityConstarnt = 1f;
    private float mass1 = 1f;
    private float mass2 = 1f;
    private float m_distanceSqr;
    private float m_force;
    private Vector2 m_direction = new Vector2();
    private Vector2 m_forceVector = new Vector2();

    /// <summary>
    /// Planets at or left of the basket when SaveSomePlanetToNextLoad ran; DeleteOnRestart removes
    /// them from planets and destroys them.
    /// </summary>
    public static List<GameObject> m_planetsToDelete = new List<GameObject>();

    /// <summary>
    /// Static, so it survives the reload; once DeleteOnRestart clears it, the next Start skips the
    /// initial ten planets and repositions saved ones instead.
    /// </summary>
    private static bool m_isFirstGame = true;
    /// <summary>
    /// Scratch position shared by FillTrees and FillClouds.
    /// </summary>
    private Vector3 treePos = new Vector3();

    void Awake()
	{
        // Gravity points along negative x, so planets that keep their Rigidbody2D drift left until
        // UpdatePlanetFreez removes the body.
        Physics2D.gravity = new Vector2(-9.81f, 0);

        m_charManager = GameObject.Find("CharManager").GetComponent<CharManager>();

        // Initial values only; CreatePlanet recomputes both from the distance travelled before
        // each use.
        minRadius = GameObject.Find("GameSetting").GetComponent<GameSetting>().minStartRadius;
        maxRadius = GameObject.Find("GameSetting").GetComponent<GameSetting>().maxStartRadius;

        m_colorManager = GameObject.Find("ColorManager").GetComponent<ColorManager>();

        m_charTransform = GameObject.Find("character").transform;

        m_allTreeSprites.Add(m_treeSprites0);
        m_allTreeSprites.Add(m_treeSprites1);
        m_allTreeSprites.Add(m_treeSprites2);
        m_allTreeSprites.Add(m_treeSprites3);
        m_allTreeSprites.Add(m_treeSprites4);
        m_allTreeSprites.Add(m_treeSprites5);
        m_allTreeSprites.Add(m_treeSprites6);
        m_allTreeSprites.Add(m_treeSprites7);
        m_allTreeSprites.Add(m_treeSprites8);
        m_allTreeSprites.Add(m_treeSprites9);
        m_allTreeSprites.Add(m_treeSprites10);
        m_allTreeSprites.Add(m_treeSprites11);
        m_allTreeSprites.Add(m_treeSprites12);
        m_allTreeSprites.Add(m_treeSprites13);
        m_allTreeSprites.Add(m_treeSprites14);
        m_allTreeSprites.Add(m_treeSprites15);
        m_allTreeSprites.Add(m_treeSprites16);

        m_arrCloudsSprite = GameObject.Find("CloudsManager").GetComponent<cloudsManager>().GetCloudsSprites();
        cameraSize = Camera.main.ViewportToScreenPoint(Vector3.one);
    }

	void Start()
	{
        m_gameSetting = GameObject.Find("GameSetting").GetComponent<GameSetting>();

        basket = GameObject.Find("basketPlanet");
        character = GameObject.Find("character");

        m_startDecriseRadius = m_gameSetting.decriseRadius;

        // CreatePlanet reads basket and m_gameSetting, which are assigned just above; the start
        // planet gets a fixed spot, radius 4 and no rigidbody, so it never drifts.
        CreatePlanet(false, null, 0, 0, true);//стартовая планета
        if (m_isFirstGame)
        {
            for (int i = 0; i < m_countPlanet; ++i)
            {
                // xOffset 0, 5, ... 45 plus the 2 that CreatePlanet adds spreads the ten planets
                // from 2 to 47 units beyond the basket.
                CreatePlanet(false, null, 0, 5*i, false);
            }
        }
        else
        {
            // On a retry the saved planets already exist, so they are moved ahead of the new
            // basket and the freeze comes after 30 steps instead of 150.
            m_freezOffset = 30;
            MovePlanetToStartPos();
        }

        // Needed by the behind-the-sun check in FixedUpdate, which Unity runs only after Start.
        m_sunTransform = GameObject.Find("sun_holder").transform;
    }

    void Update()
	{
    }

    void FixedUpdate()
    {
        // Gravity, the kinematic countdown and the basket or start-position update run before the
        // isStopUpdate check, so they continue while the rest of the step is paused.
        UpdateGravity();
        UpdatePlaneToKinematic();

        if (m_gameSetting.isGameStart)
        {
            UpdateBasket();
        }
        else
        {
            UpdateStartPositon();
        }

        if (m_gameSetting.isStopUpdate) return;

        // A planet is destroyed once it is 5 or more units left of the sun; e.g. with the sun at x
        // 20, a planet at x 15 is removed.
        for(int i = 0; i < planets.Count; ++i)
        {
            if(planets[i] == null)
            {
                planets.RemoveAt(i);
                continue;
            }

            if (planets[i].GetComponent<Transform>().position.x - m_sunTransform.position.x <= -5)
            {
                DestroyPlanet(i);
            }
        }
        

        UpdatePlanet();

        UpdatePlanetFreez();
        UpdateScalePlanet();
    }
    #region UpdateStartPositon
    private void UpdateStartPositon()
    {
        // Offsets are captured once, on the first frozen step where the character comes within 13
        // units of the basket; from then on the whole layout is dragged along rigidly.
        if (m_isFreez && !m_startMoving)
        {
            if (basket.transform.position.x - character.transform.position.x <= 13)
            {
                m_startMoving = true;

                for(int i = 0; i < planets.Count; ++i)
                {
                    m_arrPlanetOffset.Add(planets[i].transform.position.x - basket.transform.position.x);
                }

                for(int i = 0; i < m_arrCoins.Count; ++i)
                {
                    if (m_arrCoins[i] != null)
                    {
                        m_arrCoinOffset.Add(m_arrCoins[i].transform.position.x - basket.transform.position.x);
                    }
                    else
                    {
                        // A destroyed coin keeps its slot, so the two coin lists stay in line; the
                        // move loop below skips it.
                        m_arrCoinOffset.Add(0f);
                    }
                }
            }
        }

        if (m_startMoving)
        {
            // The basket is held 13 units ahead of the character, and every planet and coin keeps
            // the x offset recorded above while its y and z stay untouched.
            newPos.x = character.transform.position.x + 13;
            newPos.y = basket.transform.position.y;
            newPos.z = basket.transform.position.z;
            basket.transform.position = newPos;

            for (int i = 0; i < planets.Count; ++i)
            {
                // m_arrPlanetOffset[i] was recorded for the planet then at index i, so this relies
                // on planets holding the same entries in the same order.
                newPos.x = basket.transform.position.x + m_arrPlanetOffset[i];
                newPos.y = planets[i].transform.position.y;
                newPos.z = planets[i].transform.position.z;
                planets[i].transform.position = newPos;
            }

            for (int i = 0; i < m_arrCoins.Count; ++i)
            {
                if (m_arrCoins[i] == null)
                    continue;

                newPos.x = basket.transform.position.x + m_arrCoinOffset[i];
                newPos.y = m_arrCoins[i].transform.position.y;
                newPos.z = m_arrCoins[i].transform.position.z;
                m_arrCoins[i].transform.position = newPos;
            }
        }
    }
    #endregion
    /// <summary>
    /// Returns the planet with the largest x above 0 and records its index; maxX starts at 0, so at
    /// least one planet must lie right of x 0 or index stays -1.
    /// </summary>
    private GameObject FindLastPlanet()
    {
        float maxX = 0;
        int index = -1;
        for (int i = 0; i < planets.Count; ++i)
        {
            if (planets[i].transform.position.x > maxX)
            {
                maxX = planets[i].transform.position.x;
                index = i;
            }
        }

        m_lastPlanets.Add(index);

        return planets[index];
    }

    /// <summary>
    /// Records indices through FindLastPlanet and enlarges those planets by decriseRadius, the
    /// inverse of ScaleOldPlanet.
    /// </summary>
    private void FindLast3Planet()
    {
        m_lastPlanets.Clear();

        FindLastPlanet();
        FindLastPlanet();
        FindLastPlanet();

        for (int i = 0; i < m_lastPlanets.Count; ++i)
        {
            planets[m_lastPlanets[i]].GetComponent<Transform>().localScale = new Vector3(planets[m_lastPlanets[i]].GetComponent<Transform>().localScale.x + m_gameSetting.decriseRadius, planets[m_lastPlanets[i]].GetComponent<Transform>().localScale.y + m_gameSetting.decriseRadius, planets[m_lastPlanets[i]].GetComponent<Transform>().localScale.z);
        }
    }

    /// <summary>
    /// Shrinks each planet recorded in m_lastPlanets by decriseRadius on x and y, leaving the z
    /// scale alone.
    /// </summary>
    private void ScaleOldPlanet()
    {
        for (int i = 0; i < m_lastPlanets.Count; ++i)
        {
            planets[m_lastPlanets[i]].GetComponent<Transform>().localScale = new Vector3(planets[m_lastPlanets[i]].GetComponent<Transform>().localScale.x - m_gameSetting.decriseRadius, planets[m_lastPlanets[i]].GetComponent<Transform>().localScale.y - m_gameSetting.decriseRadius, planets[m_lastPlanets[i]].GetComponent<Transform>().localScale.z);
        }
    }

    private void UpdatePlanetFreez()
    {
        if (!m_isFreez)
        {
            // Post-decrement: the check sees the old value, so starting from 150 the freeze fires
            // on the 151st call and leaves the counter at -1.
            if (m_freezOffset-- <= 0)
            {
                if (m_firstFreez)
                {
                    m_firstFreez = false;

                    // The preloader's hide trigger fires only on the first freeze of this
                    // instance; the level is ready for input from then on.
                    GameObject.Find("preloader").transform.GetChild(0).GetChild(0).gameObject.GetComponent<Animator>().SetTrigger("hide");
                    GameSetting.isPreloading = false;
                }

                m_isFreez = true;
                m_createdPlanet = 0;

                for (int i = 0; i < planets.Count; ++i)
                {
                    // Only main planets that still have a body are handled; secondary and start
                    // planets lost theirs at creation and never fall.
                    if (planets[i].GetComponent<Rigidbody2D>() && !planets[i].GetComponent<secondaryPlanet>().isSecondary)
                    {
                        // Planets that drifted more than 10 units above or below the basket's y
                        // are dropped; --i compensates for RemoveAt shifting the list.
                        if (planets[i].transform.position.y > basket.transform.position.y + 10 || planets[i].transform.position.y < basket.transform.position.y - 10)
                        {
                            DestroyPlanet(i);
                            --i;
                        }
                        else
                        {
                            // Removing the body pins the planet where it landed, and its rotation
                            // is overwritten with a default Quaternion.
                            Destroy(planets[i].GetComponent<Rigidbody2D>());
                            planets[i].transform.rotation = new Quaternion();
                        }
                    }
                }
            }
        }
    }

    private void ScalePlanet(int _index)
    {
        // Shrinks the visual scale and the stored radius by the same decriseRadius and sets
        // wasScaled, so UpdateScalePlanet scales each planet only once.
        planets[_index].GetComponent<Transform>().localScale = new Vector3(planets[_index].GetComponent<Transform>().localScale.x - m_gameSetting.decriseRadius, planets[_index].GetComponent<Transform>().localScale.y - m_gameSetting.decriseRadius, planets[_index].GetComponent<Transform>().localScale.z);
        planets[_index].GetComponent<planetSetting>().radius -= m_gameSetting.decriseRadius;
        planets[_index].GetComponent<planetSetting>().wasScaled = true;

        // Coin chance grows with distance divided by coinFactor and is clamped to the range
        // coinRateMin to coinRateMax.
        float minRate = (float)m_charManager.curretDistance / m_gameSetting.coinFactor;
        if (minRate < m_gameSetting.coinRateMin)
        {
            minRate = m_gameSetting.coinRateMin;
        }
        if(minRate > m_gameSetting.coinRateMax)
        {
            minRate = m_gameSetting.coinRateMax;
        }


        minRate = 100;

        // With minRate at 100, the integer roll of 1 to 99 always passes, so a coin ring depends
        // on CanCreateCoin and on being more than minCoinPlanetDist right of the last planet given
        // coins.
        if (UnityEngine.Random.Range(1, 100) < minRate && CanCreateCoin(planets[_index]))
        {
            if (prevPlanetWithCoin == null || planets[_index].transform.position.x - prevPlanetWithCoin.transform.position.x > m_gameSetting.minCoinPlanetDist)
            {
                // Each coin ring has three coins; CreateCoin reads this count.
                planets[_index].GetComponent<planetSetting>().coinCount = 3;
                CreateCoin(planets[_index]);
            }
        }
    }

    private void UpdateScalePlanet()
    {
        for (int i = 0; i < planets.Count; ++i)
        {

            // Skips planets already scaled, secondary planets and the start planet.
            if (planets[i].GetComponent<planetSetting>().wasScaled || planets[i].GetComponent<secondaryPlanet>().isSecondary || planets[i].GetComponent<planetSetting>().m_isStartPlanet)
            {
                continue;
            }

            // Scales a planet once its x falls below the right screen edge plus 7 units, that is,
            // shortly before it scrolls into view.
            if (planets[i].transform.position.x < Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x, 0, 0)).x + 7)
            {
                ScalePlanet(i);
            }
           
        }
    }

    private bool CanCreateCoin(GameObject _planet)
    {
        // A coin ring is allowed only if it fits between borderTop and borderBottom with the
        // planet radius, twice distansToCoin and 1 unit of margin on each side; e.g. top at 10,
        // radius 2 and distansToCoin 1 allow y up to 5.
        if (_planet.transform.position.y > GameObject.Find("borderTop").GetComponent<Transform>().position.y - _planet.GetComponent<planetSetting>().radius - m_gameSetting.distansToCoin * 2 - 1  || _planet.transform.position.y < GameObject.Find("borderBottom").GetComponent<Transform>().position.y + _planet.GetComponent<planetSetting>().radius + m_gameSetting.distansToCoin*2 + 1)
        {
            return false;
        }

        return true;
    }

    private void UpdatePlanet()
    {

    }

    private void CreatePlanet(bool secondary = false, GameObject _mainPlanet = null, int _secondaryIndex = 0, float _xOffset = 0, bool _isFirst = false)
    {
        GameObject planet = GameObject.Instantiate(prefab);
        planet.GetComponent<planetSetting>().m_isStartPlanet = _isFirst;

        // Radius bounds shrink as the character travels; e.g. minStartRadius 3, distance 1000 and
        // decriseFactor 500 give 1, after which the minEndRadius floor below applies.
        minRadius = m_gameSetting.minStartRadius - m_charManager.curretDistance / m_gameSetting.decriseFactor;
        maxRadius = m_gameSetting.maxStartRadius - m_charManager.curretDistance / m_gameSetting.decriseFactor;

        // Once decriseRadius reaches or drops below minDecriseRadius it stays pinned there,
        // because later calls never see it above the minimum again.
        if (m_gameSetting.decriseRadius > m_gameSetting.minDecriseRadius)
        {
            m_gameSetting.decriseRadius = m_startDecriseRadius - m_charManager.curretDistance / m_gameSetting.decriseRadiusFactor;
        }
        else
        {
            m_gameSetting.decriseRadius = m_gameSetting.minDecriseRadius;
        }

        if (minRadius < m_gameSetting.minEndRadius)
        {
            minRadius = m_gameSetting.minEndRadius;
        }
        if (maxRadius < m_gameSetting.maxEndRadius)
        {
            maxRadius = m_gameSetting.maxEndRadius;
        }

        float radius = UnityEngine.Random.Range(minRadius, maxRadius); 
        if (_isFirst)
        {
            radius = 4;
        }

        planetCreateSwitcher = !planetCreateSwitcher;
        float rnd = 0;

        // Integer Random.Range excludes its maximum, so y is -5 to 0 on one call and -1 to 4 on
        // the next, alternating planets low and high.
        if (planetCreateSwitcher)
        {
            rnd = UnityEngine.Random.Range(-5, 1);
        }
        else
        {
            rnd = UnityEngine.Random.Range(-1, 5);
        }

        // Random.Range(2, 3) on integers always returns 2, so x is the basket's x plus 2 plus
        // _xOffset.
        planet.GetComponent<Transform>().position = new Vector3(basket.GetComponent<Transform>().position.x + UnityEngine.Random.Range(2, 3) + _xOffset, rnd, 8);
        
        if (_isFirst)
        {
            planet.GetComponent<Transform>().position = new Vector3(-4.67f, -5, 8);
        }

        if (secondary)
        {
            // A secondary radius stays below decriseRadius minus 0.25; the planet starts 3 units
            // above its main planet, and its start angle spreads the secondaries by index around a
            // full circle.
            radius = UnityEngine.Random.Range(0.5f, m_gameSetting.decriseRadius - 0.25f);
            planet.GetComponent<Transform>().position = new Vector3(_mainPlanet.GetComponent<Transform>().position.x, _mainPlanet.GetComponent<Transform>().position.y + 3f, _mainPlanet.GetComponent<Transform>().position.z);

            planet.GetComponent<secondaryPlanet>().isSecondary = true;
            planet.GetComponent<secondaryPlanet>().mainPlanet = _mainPlanet;
            planet.GetComponent<secondaryPlanet>().m_startAngle = (360 / _mainPlanet.GetComponent<planetSetting>().secondaryPlanetCount) * _secondaryIndex;

            // Tracks the largest secondary radius so CreateOrbita can size the orbit ring to clear
            // it.
            if (_mainPlanet.GetComponent<planetSetting>().bigestSecPlanetRadius < radius)
            {
                _mainPlanet.GetComponent<planetSetting>().bigestSecPlanetRadius = radius;
            }
        }

        planet.GetComponent<planetSetting>().radius = radius;
        planet.GetComponent<Transform>().localScale = new Vector3(radius, radius, 1);


        // Renderer.material gives this renderer its own material instance, so the texture, colors
        // and offset set below affect only this planet.
        int rand = UnityEngine.Random.Range(0, m_planetTextures.Count);
        planet.GetComponent<MeshRenderer>().material.mainTexture = m_planetTextures[rand];


        List<Color> colors = ColorManager.GetColor(planet);
        for(int i = 0; i < colors.Count; ++i)
        {
            planet.GetComponent<planetSetting>().colors.Add(colors[i]);
        }
        

        // Needs at least three entries in the planet's color list; the first three feed the
        // shader's _ColorR, _ColorG and _ColorB.
        planet.GetComponent<MeshRenderer>().material.SetColor("_ColorR", planet.GetComponent<planetSetting>().colors[0]);
        planet.GetComponent<MeshRenderer>().material.SetColor("_ColorG", planet.GetComponent<planetSetting>().colors[1]);
        planet.GetComponent<MeshRenderer>().material.SetColor("_ColorB", planet.GetComponent<planetSetting>().colors[2]);

        planet.GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(UnityEngine.Random.Range(-0.23f, 0.23f), UnityEngine.Random.Range(-0.23f, 0.23f));

        //планеты
        planet.name = "planet";

        GameObject blick = GameObject.Instantiate(m_planetBlendPrefab);
        blick.transform.parent = planet.transform;
        blick.transform.localPosition = new Vector3(0, 0, -0.5f);
        blick.name = "blick";
        // The highlight is sized from the radius minus 0.05, doubled; e.g. radius 2 gives 3.9
        // times the prefab's scale, under a parent already scaled by 2.
        radius -= 0.05f;
        blick.transform.localScale = new Vector3(blick.transform.localScale.x * 2 * (radius), blick.transform.localScale.y * 2 * (radius), 1);

        planets.Add(planet);

        // Secondary and start planets lose their body at once, so gravity never moves them and the
        // freeze loop passes over them.
        if (secondary || _isFirst)
        {
            Destroy(planet.GetComponent<Rigidbody2D>());
        }

        if (!secondary)
        {
            FillTrees(planet);
            // Range(0, 100) yields 0 to 99, so clouds appear on about 20 of every 100 main planets
            // and never on the start planet.
            if (UnityEngine.Random.Range(0, 100) < 20 && !_isFirst)
            {
                FillClouds(planet);
            }
        }
    }

    private void UpdateColor()
    {
    }

    private void CreateCoin(GameObject _mainPlanet)
    {
        prevPlanetWithCoin = _mainPlanet;

        for (int i = 0; i < _mainPlanet.GetComponent<planetSetting>().coinCount; ++i)
        {
            GameObject coin = GameObject.Instantiate(prefabCoin);
            coin.name = "coin";
            // Coins are parented under 1-mid rather than the planet, so UpdateStartPositon has to
            // move them separately.
            coin.transform.parent = GameObject.Find("1-mid").GetComponent<Transform>();
            Vector3 newPos = new Vector3();

            // Coins are spread evenly on a circle distansToCoin beyond the planet radius; three
            // coins sit at 0, 120 and 240 degrees.
            float newAngle = (360 / _mainPlanet.GetComponent<planetSetting>().coinCount) * i * UnityEngine.Mathf.Deg2Rad;
            float newRadius = _mainPlanet.GetComponent<planetSetting>().radius + m_gameSetting.distansToCoin;

            newPos.z += 10;
            newPos.x = _mainPlanet.transform.position.x + newRadius * UnityEngine.Mathf.Cos(newAngle);
            newPos.y = _mainPlanet.transform.position.y + newRadius * UnityEngine.Mathf.Sin(newAngle);

            coin.GetComponent<Transform>().position = newPos;

            // The planet keeps its coins so DestroyPlanet can remove them together with it, and
            // each coin keeps a reference back to its planet.
            _mainPlanet.GetComponent<planetSetting>().AddCoin(coin);

            coin.GetComponent<CoinSetting>().m_planet = _mainPlanet;

            m_arrCoins.Add(coin);
        }
    }

    /// <summary>
    /// rate[0] holds the current percentages for one, two and three secondaries and rate[1] their
    /// limits; each call shifts the percentages by distance/5000, stores them back, then rolls.
    /// </summary>
    private int GetSecondaryPlanetCount()
    {
        List<float> rates = new List<float>();
        rates.Add(m_gameSetting.rate[0][0]);
        rates.Add(m_gameSetting.rate[0][1]);
        rates.Add(m_gameSetting.rate[0][2]);

        float offset = m_charManager.curretDistance / 5000f;

        // While the one-secondary share is above its floor it drops by offset; at the floor it is
        // pinned there and the two-secondary share drops instead.
        if (rates[0] > m_gameSetting.rate[1][0])
        {
            rates[0] = rates[0] - offset;
        }
        else
        {
            rates[0] = m_gameSetting.rate[1][0];
            rates[1] = rates[1] - offset;
        }

        // The removed share is handed on: 75/25 to two and three while one is over 50; while two
        // is over 50, either 50/50 or all of it to three, depending on whether one still exceeds
        // 10.
        if (rates[0] > 50)
        {
            rates[1] = rates[1] + offset * 0.75f;
            rates[2] = rates[2] + offset * 0.25f;
        }
        else if (rates[1] > 50)
        {
            if (rates[0] > 10)
            {
                rates[1] = rates[1] + offset * 0.5f;
                rates[2] = rates[2] + offset * 0.5f;
            }
            else
            {
                rates[2] = rates[2] + offset;
            }
        }
        else if (rates[0] > m_gameSetting.rate[1][0])
        {
            rates[1] = rates[1] + offset * 0.75f;
            rates[2] = rates[2] + offset * 0.25f;
        }
        else
        {
            rates[2] = rates[2] + offset;
        }

        // Caps: two at 100 and three at rate[1][2], and two is raised to rate[1][1] once three
        // passes 20.
        if (rates[1] > 100) rates[1] = 100;
        if (rates[2] > 20 && rates[1] < m_gameSetting.rate[1][1]) rates[1] = m_gameSetting.rate[1][1];
        if (rates[2] > m_gameSetting.rate[1][2]) rates[2] = m_gameSetting.rate[1][2];

        m_gameSetting.rate[0][0] = rates[0];
        m_gameSetting.rate[0][1] = rates[1];
        m_gameSetting.rate[0][2] = rates[2];

        // Roll 0 to 99: below rates[0] gives 1, between the bounds 2, above both 3; e.g. rates 60
        // and 30 map 0-59 to 1, 61-89 to 2 and 91-99 to 3, and a roll exactly on a bound returns
        // 0.
        int rand = UnityEngine.Random.Range(0, 100);

        if (rand < rates[0])
        {
            return 1;
        }
        else if (rand > rates[0] && rand < rates[0] + rates[1])
        {
            return 2;
        }
        else if (rand > rates[0] + rates[1] && rand < 100)
        {
            return 3;
        }



        return 0;
    }

    private void CreateSecondaryPlanet(GameObject _mainPlanet)
    {
    }

    /// <summary>
    /// Coins are removed from m_arrCoins and destroyed before the planet, then the planet leaves
    /// the list, so later indices shift down by one for the caller.
    /// </summary>
    private void DestroyPlanet(int _index)
    {
        for (int i = 0; i < planets[_index].GetComponent<planetSetting>().GetCoins().Count; ++i)
        {
            GameObject coin = planets[_index].GetComponent<planetSetting>().GetCoins()[i];
            m_arrCoins.Remove(coin);
            Destroy(planets[_index].GetComponent<planetSetting>().GetCoins()[i]);
        }

        Destroy(planets[_index]);
        planets.RemoveAt(_index);
    }

    private void UpdateBasket()
    {
        // When the character comes within 13 units of the basket, the basket jumps to the
        // rightmost planet and a new wave starts: two planets at offsets 10 and 20, the freeze
        // cancelled and the countdown reset to 150.
        if (basket.transform.position.x - character.transform.position.x <= 13)
        {
            if (!basket.GetComponent<BoxCollider2D>().isTrigger)
            {
                basket.GetComponent<BoxCollider2D>().isTrigger = true;
            }

            newPos = basket.transform.position;
            newPos.x = FindLastPlanet().transform.position.x;
            basket.transform.position = newPos;
            

            for (int i = 0; i < m_countPlanet/5; ++i)
            {
                CreatePlanet(false, null, 0, 10 + 10*i, false);
            }

            m_isFreez = false;
            m_freezOffset = 150;
        }

        // These checks see the countdown one step after UpdatePlanetFreez decrements it, spreading
        // four more batches over later steps further ahead. While updates are stopped the
        // countdown stands still, so no batch is spawned.
        if (m_gameSetting.isStopUpdate)
            return;

        // With two planets per batch, these spawn at offsets 10 and 30, then 20 and 40, 30 and 50,
        // and 40 and 60 beyond the moved basket, each plus the fixed 2.
        if (m_freezOffset == 145)
        {
            for (int i = 0; i < m_countPlanet/5; ++i)
            {
                CreatePlanet(false, null, 0, 10 + 20 * i, false);
            }
        }

        if (m_freezOffset == 140)
        {
            for (int i = 0; i < m_countPlanet / 5; ++i)
            {
                CreatePlanet(false, null, 0, 20 + 20 * i, false);
            }
        }

        if (m_freezOffset == 135)
        {
            for (int i = 0; i < m_countPlanet / 5; ++i)
            {
                CreatePlanet(false, null, 0, 30 + 20 * i, false);
            }
        }

        if (m_freezOffset == 130)
        {
            for (int i = 0; i < m_countPlanet/5; ++i)
            {
                CreatePlanet(false, null, 0, 40 + 20 * i, false);
            }
        }
    }

    /// <summary>
    /// Takes the planet that should pull the character; it stops the main update and gives the
    /// planet a body with automatic mass, which UpdateGravity then uses.
    /// </summary>
    public void NeedGravity(GameObject _planet)
    {
        m_planetWithGravity = _planet;
        m_gameSetting.isStopUpdate = true;

        Rigidbody2D pr = m_planetWithGravity.AddComponent<Rigidbody2D>();
        pr.useAutoMass = true;
        mass2 = pr.mass;
    }

    private void UpdateGravity()
    {
        if(m_planetWithGravity)
        {
            // Inverse-square pull: force = G * mass1 * mass2 / distance squared, along the unit
            // vector toward the planet; e.g. G 1, masses 1 and 2 and distance 4 give 2/16 = 0.125.
            m_distanceSqr = (m_planetWithGravity.transform.position - m_charTransform.position).sqrMagnitude;
            m_force = m_gravityConstarnt * (mass1 * mass2 / m_distanceSqr);

            m_direction = (m_planetWithGravity.transform.position - m_charTransform.position).normalized;

            m_forceVector = m_direction * m_force;

            m_charManager.m_character.GetComponent<Rigidbody2D>().AddForce(m_forceVector);
            // G climbs by 0.1 each step, so the pull strengthens over about 40 steps until G
            // reaches 5.
            if (m_gravityConstarnt < 5F)
            {
                m_gravityConstarnt = m_gravityConstarnt + 0.1f;
            }
        }
    }

    private void UpdatePlaneToKinematic()
    {
        if (m_offsetToKinematic > 0)
        {
            if (--m_offsetToKinematic == 0)
            {
                m_charManager.SetKinematic(true);
            }
        }
    }

    public GameObject prevPlanetWithCoin
    {
        get
        {
            return m_prevPlanetWithCoin;
        }

        set
        {
            m_prevPlanetWithCoin = value;
        }
    }

    public GameObject prevPlanetWithChain
    {
        get
        {
            return m_prevPlanetWithChain;
        }

        set
        {
            m_prevPlanetWithChain = value;
        }
    }

    private void FillTrees(GameObject _planet)
    {
        // One tree set per planet, with 10 to 19 trees drawn from it.
        int index = UnityEngine.Random.Range(0, m_allTreeSprites.Count);
        int spritesCount = UnityEngine.Random.Range(10, 20);

        int offset = 0;
        float scale = 0;
        for (int i = 0; i < spritesCount; ++i)
        {
            GameObject tree = new GameObject();
            tree.AddComponent<SpriteRenderer>();
            tree.GetComponent<SpriteRenderer>().sprite = m_allTreeSprites[index][UnityEngine.Random.Range(0, m_allTreeSprites[index].Count)];
            tree.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
            tree.transform.name = "tree" + i;
            tree.transform.parent = _planet.transform;

            scale = UnityEngine.Random.Range(0.3f, 1f);

            // Dividing by the planet's scale cancels the parent scale, so trees are 0.3 to 1 in
            // size regardless of the planet radius.
            tree.transform.localScale = new Vector3(scale / _planet.transform.localScale.x, scale / _planet.transform.localScale.y, 1);
            // z drops by 0.01 per tree, so each tree sits at its own depth.
            tree.transform.position = new Vector3(_planet.transform.position.x, _planet.transform.position.y, 10f - (float)i/100);

            // Angles start at 0 and grow by 10 to 49 degrees per tree, so with many trees the ring
            // can wrap past 360 and overlap.
            float newAngle = offset * UnityEngine.Mathf.Deg2Rad;
            offset += UnityEngine.Random.Range(10, 50);
            // Trees sit a third of the sprite height beyond the surface, and rotating by the angle
            // minus 90 degrees points each tree's up axis away from the centre.
            float newRadius = (_planet.GetComponent<planetSetting>().radius + tree.GetComponent<Renderer>().bounds.size.y/3);

            treePos.z = tree.transform.position.z;
            treePos.x = _planet.transform.position.x + newRadius * UnityEngine.Mathf.Cos(newAngle);
            treePos.y = _planet.transform.position.y + newRadius * UnityEngine.Mathf.Sin(newAngle);

            tree.transform.position = treePos;

            tree.transform.Rotate(new Vector3(0, 0, newAngle * UnityEngine.Mathf.Rad2Deg - 90));

            _planet.GetComponent<planetSetting>().AddTree(tree);
        }
    }

    private void FillClouds(GameObject _planet)
    {
        int index = UnityEngine.Random.Range(0, m_arrCloudsSprite.Count);
        // Each of the 5 to 9 clouds takes a sprite picked from the whole cloud list.
        int spritesCount = UnityEngine.Random.Range(5, 10);

        int offset = 0;
        float scale = 0;
        for (int i = 0; i < spritesCount; ++i)
        {
            GameObject cloud = new GameObject();
            cloud.AddComponent<SpriteRenderer>();
            cloud.GetComponent<SpriteRenderer>().sprite = m_arrCloudsSprite[UnityEngine.Random.Range(0, m_arrCloudsSprite.Count)];
            cloud.GetComponent<SpriteRenderer>().sortingOrder = 0;
            cloud.transform.name = "cloud" + i;
            cloud.transform.parent = _planet.transform;

            scale = UnityEngine.Random.Range(0.5f, 1f);

            cloud.transform.localScale = new Vector3(scale / _planet.transform.localScale.x, scale / _planet.transform.localScale.y, 1);
            // Clouds start at z 11 and step up by 0.01, deeper than the trees, which sit near z
            // 10.
            cloud.transform.position = new Vector3(_planet.transform.position.x, _planet.transform.position.y, 11f + (float)i / 100);

            float newAngle = offset * UnityEngine.Mathf.Deg2Rad;
            // Cloud angles advance 30 to 79 degrees each, and AddCloud receives the angle in
            // radians.
            offset += UnityEngine.Random.Range(30, 80);
            float newRadius = (_planet.GetComponent<planetSetting>().radius + cloud.GetComponent<Renderer>().bounds.size.y / 3);

            treePos.z = cloud.transform.position.z;
            treePos.x = _planet.transform.position.x + newRadius * UnityEngine.Mathf.Cos(newAngle);
            treePos.y = _planet.transform.position.y + newRadius * UnityEngine.Mathf.Sin(newAngle);

            cloud.transform.position = treePos;

            cloud.transform.Rotate(new Vector3(0, 0, newAngle * UnityEngine.Mathf.Rad2Deg - 90));

            _planet.GetComponent<planetSetting>().AddCloud(cloud, newAngle);
        }
    }

    private void CreateOrbita(GameObject _planet)
    {
        GameObject orbita = new GameObject();
        orbita.AddComponent<SpriteRenderer>();
        orbita.GetComponent<SpriteRenderer>().sprite = orbitaSprite;
        orbita.transform.name = "orbita";
        orbita.transform.parent = _planet.transform;

        Debug.Log(m_gameSetting.distansToSecondaryPlanet);

        // Dividing by the planet scale makes the world scale equal to the planet scale plus
        // distansToSecondaryPlanet plus the largest secondary radius; e.g. 2 + 1 + 0.8 gives local
        // 1.9 and world 3.8, with only x used for both axes.
        orbita.transform.localScale = new Vector3((_planet.transform.localScale.x + m_gameSetting.distansToSecondaryPlanet + _planet.GetComponent<planetSetting>().bigestSecPlanetRadius) / _planet.transform.localScale.x, (_planet.transform.localScale.x + m_gameSetting.distansToSecondaryPlanet + _planet.GetComponent<planetSetting>().bigestSecPlanetRadius) / _planet.transform.localScale.x, 1f);
        orbita.transform.position = new Vector3(_planet.transform.position.x, _planet.transform.position.y, 10f);
    }

    /// <summary>
    /// Sets the countdown to 0 and runs the freeze check at once, so the planets freeze within this
    /// call.
    /// </summary>
    public void ForcedFreez()
    {
        m_isFreez = false;
        m_freezOffset = 0;

        UpdatePlanetFreez();
    }

    /// <summary>
    /// Static, so it can run before the reload without an instance; planets right of the basket
    /// remember their distance to it and survive the load, and the rest are queued for
    /// DeleteOnRestart.
    /// </summary>
    public static void SaveSomePlanetToNextLoad()
    {
        for (int i = 0; i < planets.Count; ++i)
        {
            if (planets[i].transform.position.x > GameObject.Find("basketPlanet").transform.position.x)
            {
                planets[i].GetComponent<planetSetting>().m_distToBasket = planets[i].transform.position.x - GameObject.Find("basketPlanet").transform.position.x;
                planets[i].GetComponent<planetSetting>().m_saveFromLastTry = true;

                DontDestroyOnLoad(planets[i]);
            }
            else
            {
                m_planetsToDelete.Add(planets[i]);
            }
        }
    }

    public void DeleteOnRestart()
    {
        // Start reads this static flag, so the next instance that loads treats its run as a retry.
        m_isFirstGame = false;
        for (int i = 0; i < m_planetsToDelete.Count; ++i)
        {
            planets.Remove(m_planetsToDelete[i]);
            Destroy(m_planetsToDelete[i]);
        }
        m_planetsToDelete.Clear();
        m_planetsToDelete = new List<GameObject>();
    }

    /// <summary>
    /// Each carried-over planet is placed at the new basket's x plus its saved distance, keeping
    /// its y and z.
    /// </summary>
    public void MovePlanetToStartPos()
    {
        for (int i = 0; i < planets.Count; ++i)
        {
            if (!planets[i].GetComponent<planetSetting>().m_saveFromLastTry) continue;

            planets[i].transform.position = new Vector3(GameObject.Find("basketPlanet").transform.position.x + planets[i].GetComponent<planetSetting>().m_distToBasket, planets[i].transform.position.y, planets[i].transform.position.z);
        }
    }
}
