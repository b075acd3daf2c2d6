/*
 * When an object named coin enters this trigger while the player is alive, tells the coin's planet
 * to update its coin chain and drop the coin. It then destroys the coin, adds one to the coin
 * total, and plays the get-coin animation unless the character is scared.
 */
using UnityEngine;
using UnityEngine.UI;


public class catchCoin : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D otherCollider) {
        if (otherCollider.gameObject.name == "coin" && (!GameObject.Find("CharManager").GetComponent<CharManager>().isDead)) {
            otherCollider.gameObject.GetComponent<CoinSetting>().m_planet.GetComponent<planetSetting> ().SetCoinChain ();
            otherCollider.gameObject.GetComponent<CoinSetting>().m_planet.GetComponent<planetSetting>().RemoveCoin(otherCollider.gameObject);
            Destroy (otherCollider.gameObject);
            CharManager.coin += 1;
            if (!GameObject.Find("CharManager").GetComponent<CharManager>().isScared)
                AnimatorManager.SetState(AnimatorManager.GET_COIN, true);
        }
	}
}
