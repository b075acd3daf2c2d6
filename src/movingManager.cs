/*
 * Makes the main camera and the backdrop follow the character each physics step. The photo camera
 * is always placed on the character, and the rest runs only while m_isUpdateCamera is true. The
 * camera leads the character in x and follows it in y until a border would come on screen, and
 * then it locks. The sky, the borders and the cloud parents are slid to the character's x. Update
 * moves two meteor groups in turns, so that one stays ahead.
 */
using UnityEngine;

public class movingManager : MonoBehaviour {
	Transform cameraTransform;
	GameObject cameraWithoutGUI;
	Transform skyTransform;
	Transform charTransform;
	Transform borderTopTransform;
	Transform borderBottomTransform;
	Transform cloudSprite0Transform;
	Transform cloudSprite1Transform;
	Transform meteorsTransform;
	Transform m_meteor0,m_meteor1;
	Transform cameraPhotoCamera;
	Vector3 cameraPos = new Vector3();
	Vector3 skyPos = new Vector3();
	Vector3 borderTopPos = new Vector3();
	Vector3 borderBottomPos = new Vector3();
	Vector3 cloudPos = new Vector3();
	Vector3 cameraSize = new Vector3();
	bool  cameraFixedTop;
	bool  cameraFixedBottom;
	
	Vector3 m_photoCamPos = new Vector3();
	
	[HideInInspector]
	public bool m_isUpdateCamera = true;
	
	void Start () {
		charTransform = GameObject.Find("character").GetComponent<Transform>();
		cameraTransform = GameObject.Find("Main Camera").GetComponent<Transform>();
		cameraPhotoCamera = GameObject.Find("photoCamera").GetComponent<Transform>();
		skyTransform = GameObject.Find("sky").GetComponent<Transform>();
		borderTopTransform = GameObject.Find("borderTop").GetComponent<Transform>();
		borderBottomTransform = GameObject.Find("borderBottom").GetComponent<Transform>();
		cloudSprite0Transform = GameObject.Find("cloudSprite0").GetComponent<Transform>();
		cloudSprite1Transform = GameObject.Find("cloudSprite1").GetComponent<Transform>();
		cloudSprite1Transform = GameObject.Find("cloudSprite1").GetComponent<Transform>();
		meteorsTransform = GameObject.Find("meteors").GetComponent<Transform>();
		cameraSize = Camera.main.ViewportToScreenPoint(Vector3.one);
		cameraWithoutGUI = GameObject.Find("CameraWithoutBlur");
		m_meteor0 = GameObject.Find("meteors0").transform;
		m_meteor1 = GameObject.Find("meteors1").transform;
		m_currentFirstMeteor = m_meteor0;
	}
	void FixedUpdate()
	{
		m_photoCamPos.Set(charTransform.position.x, charTransform.position.y,0);
		cameraPhotoCamera.position = m_photoCamPos;
		if(!m_isUpdateCamera){
			return;
		}
		// The lead shrinks as speed rises: a character at x 100 with speed.x 10 puts the camera at
		// 100 - 0.2 + 2.5 = 102.3.
		cameraPos.x = charTransform.position.x - charTransform.gameObject.GetComponent<move>().speed.x/50f + 2.5f;
		//clovuds processing
		skyPos.Set(charTransform.position.x,skyTransform.position.y,skyTransform.position.z);
		borderTopPos.Set(charTransform.position.x,borderTopTransform.position.y,borderTopTransform.position.z);
		borderBottomPos.Set(charTransform.position.x,borderBottomTransform.position.y,borderBottomTransform.position.z);
		// Only x changes here. The y and z of cloudPos stay zero, and the result is applied as a
		// local position to both cloud parents.
		cloudPos.Set(skyPos.x,cloudPos.y,cloudPos.z);
		//camera processing
		if(cameraFixedTop){
			if(Camera.main.WorldToScreenPoint(charTransform.position).y < cameraSize.y/2){
				cameraPos.y = charTransform.position.y;
				cameraFixedTop = false;
			}
		}
		if(cameraFixedBottom){
			if(Camera.main.WorldToScreenPoint(charTransform.position).y > cameraSize.y/2){
				cameraPos.y = charTransform.position.y;
				cameraFixedBottom = false;
			}
		}
		// The camera follows in y while the top border is above the screen's top edge. Once the
		// border shows, the top lock is set and cameraPos.y keeps its last value. The
		// bottom-border check mirrors this.
		if(!cameraFixedBottom){
			if(Camera.main.WorldToScreenPoint(borderTopTransform.position).y > cameraSize.y){
				cameraPos.y = charTransform.position.y;
			} else {
				if(!cameraFixedBottom){
					cameraFixedTop = true;
				}
			}
		}
		if(!cameraFixedTop){
			if(Camera.main.WorldToScreenPoint(borderBottomTransform.position).y < 0){
				cameraPos.y = charTransform.position.y;
			} else {
				if(!cameraFixedTop){
					cameraFixedBottom = true;
				}
			}
		}
		Camera.main.transform.position = cameraPos;
		cameraWithoutGUI.transform.position = cameraPos;
		//clovuds processing
		skyTransform.position = skyPos;
		borderTopTransform.position = borderTopPos;
		borderBottomTransform.position = borderBottomPos;
		cloudSprite0Transform.localPosition = cloudPos;
		cloudSprite1Transform.localPosition = cloudPos;
	}
	
	// Update is called once per frame
	void Update () {
		UpdateMeteors();
	}
	Transform m_currentFirstMeteor;
	Vector3 meteorsPos = new Vector3();
	void UpdateMeteors(){
		// When the leading group is more than 55 units left of the screen's left edge, it jumps 80
		// units right and the other group leads, so the two keep alternating.
		if(Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x-m_currentFirstMeteor.position.x>55){
			meteorsPos = m_currentFirstMeteor.position;
			meteorsPos.x+=80;
			m_currentFirstMeteor.position = meteorsPos;
			if(m_currentFirstMeteor == m_meteor0){
				m_currentFirstMeteor = m_meteor1;
			} else {
				m_currentFirstMeteor = m_meteor0;
			}
		}
	}
}
