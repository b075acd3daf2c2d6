/*
 * Moves the sun after the camera once the game has started. The sun creeps right by sunSpeed/10
 * per physics step but never trails the camera by more than maxDistansToChar, and its y follows
 * the camera. Approach and Touch drive the animators on the sun's face and hand parts, which are
 * found by name.
 */
using UnityEngine;

public class moveSun : MonoBehaviour {
	Transform m_sunTransform;
	Transform m_charTransform;
	GameSetting m_gameSetting;
	float prevPos;
	Vector3 m_sunPos = new Vector3();
	void Start () {
		m_sunTransform = gameObject.GetComponent<Transform>();
		m_charTransform = GameObject.Find("character").transform;
		m_sunPos = m_sunTransform.position;
		m_gameSetting = GameObject.Find("GameSetting").GetComponent<GameSetting>();
	}
	void FixedUpdate () {
		if(!m_gameSetting.isGameStart){
			return;
		}
		// A gap larger than the maximum snaps the sun to exactly that distance. For example,
		// camera x 100, maximum 20 and sun x 70 puts the sun at 80. While isStopUpdate is set, x
		// holds but y still tracks the camera.
		if(Camera.main.transform.position.x - m_sunTransform.position.x>m_gameSetting.maxDistansToChar){
			if(!m_gameSetting.isStopUpdate){
				m_sunPos.x = Camera.main.transform.position.x  - m_gameSetting.maxDistansToChar;
			}
		} else {
			if(!m_gameSetting.isStopUpdate){
				m_sunPos.x+=m_gameSetting.sunSpeed/10f;
			}
		}
		m_sunPos.y = Camera.main.transform.position.y;
		m_sunTransform.position = m_sunPos;
	}
	/// <summary>
	/// Sets isApproach on five animators. Touch below fires touch on four of them, leaving out the
	/// mouth.
	/// </summary>
	public static void Approach(bool _val){
		GameObject.Find("sun_eye_holder").transform.Find("eye_anim0").gameObject.GetComponent<Animator>().SetBool("isApproach",_val);
		GameObject.Find("sun_eye_holder1").transform.Find("sun").gameObject.GetComponent<Animator>().SetBool("isApproach",_val);
		GameObject.Find("sun_mouth_holder").transform.Find("sun_mouth").gameObject.GetComponent<Animator>().SetBool("isApproach",_val);
		GameObject.Find("sun_hand_holder").transform.Find("hand_anim").gameObject.GetComponent<Animator>().SetBool("isApproach",_val);
		GameObject.Find("sun_hand_holder1").transform.Find("hand_anim").gameObject.GetComponent<Animator>().SetBool("isApproach",_val);
	}
	public static void Touch(){
		GameObject.Find("sun_eye_holder").transform.Find("eye_anim0").gameObject.GetComponent<Animator>().SetTrigger("touch");
		GameObject.Find("sun_eye_holder1").transform.Find("sun").gameObject.GetComponent<Animator>().SetTrigger("touch");
		GameObject.Find("sun_hand_holder").transform.Find("hand_anim").gameObject.GetComponent<Animator>().SetTrigger("touch");
		GameObject.Find("sun_hand_holder1").transform.Find("hand_anim").gameObject.GetComponent<Animator>().SetTrigger("touch");
	}
}
