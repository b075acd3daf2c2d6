/*
 * At Start, gives this object's TrailRenderer the sprite's sorting layer, or m_sortingLayer when
 * there is no SpriteRenderer, together with m_sortingOrder. Without a TrailRenderer, nothing
 * changes.
 */
using UnityEngine;

public class TrailLayer : MonoBehaviour {

	public int m_sortingOrder = 0;
	public string m_sortingLayer = "Default";

	void Start () {
	
		if(gameObject.GetComponent<TrailRenderer>()){

			if(gameObject.GetComponent<SpriteRenderer>()){
				gameObject.GetComponent<TrailRenderer>().sortingLayerName = gameObject.GetComponent<SpriteRenderer>().sortingLayerName;
			}
			else{
				gameObject.GetComponent<TrailRenderer>().sortingLayerName = m_sortingLayer;
			}
			gameObject.GetComponent<TrailRenderer>().sortingOrder = m_sortingOrder;
		}
	}
}
