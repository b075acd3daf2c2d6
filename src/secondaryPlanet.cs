/*
 * Makes a planet orbit another one when isSecondary is set, and otherwise leaves its motion alone.
 * Start fixes the orbit radius as the main planet's radius plus the configured gap plus the
 * largest secondary radius, for example 1 + 0.5 + 0.3 = 1.8. FixedUpdate then advances the angle
 * by one degree per physics step.
 */
using UnityEngine;

public class secondaryPlanet : MonoBehaviour {

	public bool isSecondary=false;
	public GameObject mainPlanet; // той вокруг которой будет вращать, если задана то орбита иначе обычное вращение
	public GameObject physicBody;
	public float m_startAngle = 0;
	private float m_distToMainPlanet = 0;
	private float m_speed=1;

	private Vector3 m_planetPos = new Vector3(0, 0, 0);

	void Start () {
	
		if(isSecondary){
			m_distToMainPlanet = mainPlanet.GetComponent<planetSetting>().radius +
								 GameObject.Find("GameSetting").GetComponent<GameSetting>().distansToSecondaryPlanet +
								 mainPlanet.GetComponent<planetSetting>().bigestSecPlanetRadius;

			m_planetPos.z = mainPlanet.transform.position.z;
			m_startAngle *= Mathf.Deg2Rad;
		}
	}

	void FixedUpdate () {

		// Unity's object-to-bool check stops the orbit once the main planet has been destroyed.
		if(isSecondary && mainPlanet != false){

			m_startAngle += m_speed * Mathf.Deg2Rad;
			m_planetPos.x = mainPlanet.transform.position.x + m_distToMainPlanet * Mathf.Cos(m_startAngle);
			m_planetPos.y = mainPlanet.transform.position.y + m_distToMainPlanet * Mathf.Sin(m_startAngle);
			transform.position = m_planetPos;
		}
	}
}
