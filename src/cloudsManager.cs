/*
 * Spawns, scrolls and removes cloud sprites on two parallax layers. Start seeds three clouds. Each
 * unpaused Update counts down the spawn and cull timers, then moves every cloud left by the
 * character's x speed, with layer 0 moving at a third of layer 1's rate. Clouds are parented under
 * the cloudSprite0 and cloudSprite1 objects and tracked in two lists, so they can be destroyed
 * once they are past the left screen edge.
 */
using UnityEngine;
using System.Collections.Generic;

public class cloudsManager : MonoBehaviour {
	public List<Sprite> m_cloudsSprites = new List<Sprite>();
	public List<Sprite> m_planetCloudsSprites = new List<Sprite>();
	List<GameObject> m_arrClouds0 = new List<GameObject>();
	List<GameObject> m_arrClouds1 = new List<GameObject>();
	GameObject m_lastCloud = null;
	CharManager m_charManager;
	GameSetting m_gameSetting;
	Vector3 cameraSize = new Vector3();
	int m_visibleOffset = 60;
	int m_cloudCrateOffset = 100;
	int m_offset = 100;
	int m_countCloud = 0;
	void Start(){
		// The viewport corner (1,1) converted to screen space gives the screen's pixel width and
		// height. The width is later used as the right edge.
		cameraSize = Camera.main.ViewportToScreenPoint(Vector3.one);
		m_charManager=GameObject.Find("CharManager").GetComponent<CharManager>();
		m_gameSetting=GameObject.Find("GameSetting").GetComponent<GameSetting>();
		CreateCloud(true);
		CreateCloud(true);
		CreateCloud(true);
	}
	void Update(){
		if (m_gameSetting.isGamePaused) {
			return;
		}
		UpdateCreateCloud();
		UpdateDestroyCloud();
		UpdateMoveClouds();
		UpdateVisible();
	}
	void UpdateVisible(){
	}
	void UpdateCreateCloud(){
		// The counter is compared before it drops, so two spawn attempts happen every 101 unpaused
		// frames.
		if(m_cloudCrateOffset--<=0){
			m_cloudCrateOffset=100;
			CreateCloud();
			CreateCloud();
			if(m_arrClouds1.Count>0){
				// The newest layer-1 cloud becomes the gate for CreateCloud: no cloud is made
				// while that cloud still lies right of the screen's right edge.
				m_lastCloud = m_arrClouds1[m_arrClouds1.Count - 1];
			}
		}
	}
	void UpdateDestroyCloud(){
		// Culling uses the same 101-frame rhythm. A cloud goes once its x is more than its own
		// width left of the screen's left edge.
		if(m_offset-->0){
			return;
		}
		m_offset=100;
		for(int i=0; i<m_arrClouds0.Count; i++){
			if(m_arrClouds0[i].transform.position.x< Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x-m_arrClouds0[i].GetComponent<Renderer>().bounds.size.x){
				DestroyCloud(0,i);
			}
		}
		for(int j=0; j<m_arrClouds1.Count; j++){
			if(m_arrClouds1[j].transform.position.x< Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x-m_arrClouds1[j].GetComponent<Renderer>().bounds.size.x){
				DestroyCloud(1,j);
			}
		}
	}
	void CreateCloud(bool _first = false){
		if(m_lastCloud){
			if(m_lastCloud.transform.position.x>Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x,0,0)).x){
				return;
			}
		}
		// The layer is 0 or 1 at random, because the integer Random.Range excludes its maximum.
		// Once layer 0 holds seven or more clouds, every new cloud goes to layer 1.
		int _layer = Random.Range(0,2);
		if(m_arrClouds0.Count>6){
			_layer = 1;
		}
		GameObject cloud = new GameObject();
		cloud.name ="cloud"+_layer;
		cloud.AddComponent<SpriteRenderer>();
		cloud.GetComponent<SpriteRenderer>().sprite=m_cloudsSprites[Random.Range(0,m_cloudsSprites.Count)];
		if(_layer==0){
			cloud.GetComponent<SpriteRenderer>().color = new Color(cloud.GetComponent<SpriteRenderer>().color.r, cloud.GetComponent<SpriteRenderer>().color.g, cloud.GetComponent<SpriteRenderer>().color.b, 0.5f);
		}
		Transform _cloudTransform = cloud.GetComponent<Transform>();
		cloud.transform.parent = GameObject.Find("cloudSprite"+_layer).GetComponent<Transform>();
		// The integer roll is 15..29. Layer 0 divides it by 20, giving 0.75..1.45, and layer 1
		// divides it by 10, giving 1.5..2.9.
		float _scale = Random.Range(15, 30);
		if(_layer==0){
			_scale /=20f;
		} else {
			_scale /=10f;
		}
		_cloudTransform.localScale = new Vector3(_scale, _scale,1);
		_cloudTransform.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Default"; 
		_cloudTransform.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
		Vector3 vec=new Vector3();
		// The counter wraps from 1001 back to 1, which keeps the z fraction in (0,1]. Layer 0 z
		// therefore stays within (13,14] and layer 1 z within (12,13], and each cloud gets a
		// slightly different depth.
		m_countCloud ++;
		if(m_countCloud>1000){
			m_countCloud=1;
		}
		// A new cloud starts at its parent's x plus 10 plus its own width. Its y falls between the
		// bottom border and the top border plus 3. Seeded clouds start 15 units further left, with
		// y up to the top border plus 1.
		vec.x=GameObject.Find("cloudSprite"+_layer).GetComponent<Transform>().position.x+10+cloud.GetComponent<Renderer>().bounds.size.x;
		vec.y=Random.Range(GameObject.Find ("borderBottom").transform.position.y - 3, GameObject.Find ("borderTop").transform.position.y) +3;
		if(_first){
			vec.x-=15;
			vec.y=Random.Range(GameObject.Find ("borderBottom").transform.position.y - 1, GameObject.Find ("borderTop").transform.position.y) +1;
		}
		if(_layer == 0){
			vec.z = 13+m_countCloud / 1000f;
		} else {
			vec.z = 12+m_countCloud / 1000f;
		}
		_cloudTransform.position = vec;
		if(_layer==0){
			m_arrClouds0.Add(cloud);
		} else {
			m_arrClouds1.Add(cloud);
		}
	}
	/// <summary>
	/// Removing an entry from its list shifts every later index in that list down by one.
	/// </summary>
	void DestroyCloud(int _layer,int _index){
		if(_layer == 0 ){
			Destroy(m_arrClouds0[_index]);
			m_arrClouds0.RemoveAt(_index);
		}
		if(_layer == 1 ){
			Destroy(m_arrClouds1[_index]);
			m_arrClouds1.RemoveAt(_index);
		}
	}
	void UpdateMoveClouds(){
		for(int i = 0; i<m_arrClouds0.Count; i++ ){
			m_cloudsPos.Set(m_arrClouds0[i].transform.position.x - m_charManager.speedVector.x/300f,m_arrClouds0[i].transform.position.y,m_arrClouds0[i].transform.position.z);
			m_arrClouds0[i].transform.position = m_cloudsPos;
		}
		for(int i = 0; i<m_arrClouds1.Count; i++ ){
			m_cloudsPos.Set(m_arrClouds1[i].transform.position.x - m_charManager.speedVector.x/100f,m_arrClouds1[i].transform.position.y,m_arrClouds1[i].transform.position.z);
			m_arrClouds1[i].transform.position = m_cloudsPos;
		}
	}
	Vector3 m_cloudsPos = new Vector3();
	//получаем список спрайтов для планеты
	public List<Sprite> GetCloudsSprites(){
		return m_planetCloudsSprites;
	}
}
