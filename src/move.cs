/*
 * Steers the character. Update turns the GameSetting.isFlyUp input into a steering angle,
 * animation and sound, and the first up input starts the game. FixedUpdate rotates the velocity by
 * that angle each physics step and applies it to the Rigidbody2D. An isFlyUp value of true or
 * false is consumed here and reset to null.
 */
using UnityEngine;

public class move : MonoBehaviour {
	public Vector2 speed = new Vector2(10, 0);
	public float m_angle = 2;
	public GoogleAnalyticsV3 googleAnalytics;

	private float m_chaneAngle = 0.0f;
	GameSetting m_gameSetting;
	CharManager m_charManager;
	bool m_clickDownEmulate = false;
	bool m_clickUpEmulate = false;
	GUIManager m_guiManager ;
	SoundManger m_soudManager;
	float m_xSpeed;
	float index;
	float m_currentSpeed;
	float m_speedStep = 0.5f;
	void Start () {
		m_gameSetting = GameObject.Find ("GameSetting").GetComponent<GameSetting>();
		m_charManager = GameObject.Find ("CharManager").GetComponent<CharManager>();
		m_guiManager = GameObject.Find("GUIManager").GetComponent<GUIManager>();
		m_soudManager = gameObject.GetComponent<SoundManger>();
		// The inspector x speed is kept as the target, and speed is zeroed, so the body stays
		// still until the first up input sets speed.x to 1.
		m_xSpeed = speed.x;
		speed.x = 0;
	}
	
	// Update is called once per frame
	void Update () {
		{
			if (m_gameSetting.isStopUpdate) {
				return;
			}

			if ((m_gameSetting.isFlyUp == true)||(m_clickDownEmulate == true)){
				// Input is ignored while Time.timeScale is zero.
				if(Time.timeScale > 0){
					if (!m_gameSetting.isGameStart) {
						m_guiManager.HideButtons();
						m_charManager.startDistance = (int)gameObject.transform.position.x;
						m_gameSetting.isGameStart = true;
						m_clickUpEmulate = false;
						m_clickDownEmulate = false;
						m_guiManager.DeleteHand();
						m_charManager.PlaySound(SoundManger.MAIN);
						m_charManager.CharngeAnimationChar(m_charManager.characterAnim.transform.parent.gameObject,true);
						Sounds.Music(Sounds.GAME);
						speed.x = 1;
						googleAnalytics.LogScreen("Game");
					}
					// Resetting to null makes this branch run once per input rather than every
					// frame.
					m_gameSetting.isFlyUp = null;
					m_chaneAngle = m_angle;
					m_charManager.characterAnim.GetComponent<Animator>().SetBool("isUp",true);
					AnimatorManager.SetState(AnimatorManager.UP,true);
					m_soudManager.StopSound(SoundManger.FLYING_DOWN_LOOP);
					m_soudManager.PlaySound(SoundManger.FLYING_UP);
				}
			}

			if((m_gameSetting.isFlyUp == false)||(m_clickUpEmulate == true)){
				if(Time.timeScale > 0){
					m_gameSetting.isFlyUp = null;
					m_chaneAngle = -m_angle;
					m_charManager.characterAnim.GetComponent<Animator>().SetBool("isUp",false);
					AnimatorManager.SetState(AnimatorManager.UP,false);
					m_soudManager.StopSound(SoundManger.FLYING_UP);
					m_soudManager.PlaySound(SoundManger.FLYING_DOWN_LOOP);
				}
			}
			}
	}

	void FixedUpdate()
	{
		{
			if (m_gameSetting.isStopUpdate) {
				return;
			}
			UpdateAngle ();
			GetComponent<Rigidbody2D>().velocity = speed;
			if (!m_gameSetting.isGameStart) {

			}
		}
	}

	void UpdateAngle()
	{
		// Rotates the velocity by m_chaneAngle degrees each step and adds the same angle to the
		// body's rotation, so the body's heading turns with its velocity.
		float a = m_chaneAngle*Mathf.Deg2Rad;
		float sin =  Mathf.Sin(a);
		float cos =  Mathf.Cos(a);
		float x1 = speed.x;
		float y1 = speed.y;
		speed = new Vector2(cos*x1-sin*y1,sin*x1+cos*y1);
		// While the game runs, the magnitude ramps up by 0.5 per step. With an inspector speed.x
		// of 10, this takes 20 steps; after that, rotation alone keeps the magnitude.
		if (m_gameSetting.isGameStart && m_currentSpeed < m_xSpeed) {
			m_currentSpeed+=m_speedStep;
			speed.Normalize ();
			speed.x*=m_currentSpeed;
			speed.y*=m_currentSpeed;
		}
		GetComponent<Rigidbody2D>().rotation +=m_chaneAngle;
	}
	/// <summary>
	/// True only while the last steering angle was positive.
	/// </summary>
	public bool IsFlyUp
	{
		get{
			if(m_chaneAngle>0)
			{
				return true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Passing true stops the body. Passing false restores the current speed, which FixedUpdate
	/// would also set on its next run unless isStopUpdate is set.
	/// </summary>
	public void Move (bool _val)
	{
		if(_val) {
			
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			
		}
		else  {
			
			GetComponent<Rigidbody2D>().velocity = speed;
			
		}
	}
}
