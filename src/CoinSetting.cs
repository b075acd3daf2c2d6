/*
 * Holds a coin's planet and its normal and in-chain sprites.
 */
using UnityEngine;

public class CoinSetting : MonoBehaviour {

	[HideInInspector]
	public GameObject m_planet = null;

	public Sprite m_coinNormalSprite = null;
	public Sprite m_coinInChainSprite = null;
}
