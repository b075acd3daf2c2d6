using UnityEngine;

/// <summary>
/// The level's tuning and the run's state flags, on the "GameSetting" object.
/// </summary>
public class GameSetting : MonoBehaviour {

	/// <summary>
	/// Set while the level is reloaded after a restart; taps are not taken until the first freeze.
	/// </summary>
	public static bool isPreloading = false;
	public static int moneyForAds = 50;
	public static int lotteryCost = 100;

	[HideInInspector] public bool isGameStart = false;
	[HideInInspector] public bool isStopUpdate = false;
	[HideInInspector] public bool isGamePaused = false;
	public bool ignorePlanet = false;
	public bool ignoreSun = false;
	/// <summary>
	/// True on press, false on release, null once move has taken the input.
	/// </summary>
	[HideInInspector] public bool? isFlyUp = null;

	[Header("Sun")]
	public float maxDistansToChar = 20f;
	public float sunSpeed = 1.6f;

	[Header("Planets")]
	public float minStartRadius = 3f;
	public float maxStartRadius = 4f;
	public float minEndRadius = 1.5f;
	public float maxEndRadius = 2.5f;
	public float decriseRadius = 1f;
	public float minDecriseRadius = 0.8f;
	public float decriseRadiusFactor = 1000f;
	public float decriseFactor = 500f;
	public float distansToSecondaryPlanet = 0.5f;

	[Header("Coins")]
	public int coinFactor = 50;
	public float coinRateMin = 30f;
	public float coinRateMax = 90f;
	public float distansToCoin = 1f;
	public float minCoinPlanetDist = 10f;

	/// <summary>
	/// Cumulative percentages for one, two and three secondary planets: the current ones, then
	/// their limits.
	/// </summary>
	public float[][] rate = new float[][] { new float[] { 70f, 25f, 5f }, new float[] { 30f, 50f, 20f } };
}
