/*
 * Plays the character's seven sound effects, each on its own AudioSource, and fades them in or out
 * instead of stopping them. PlaySound puts the current clip on a source and raises that slot's
 * flag, StopSound only lowers flags, and Update moves each source's volume toward 1 or 0 every
 * frame. The current clips start empty and are filled by SetDefaultSound or the setters, which
 * must run first for PlaySound to be heard. The slot constants are also indexes into the source
 * array and the flag list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManger : MonoBehaviour {

	// audio source для конткого типа sfx
	public const int ANY = -1;
	/// <summary>
	/// Slot numbers must match the order of the AudioSource components on the object, because
	/// InitAudioSource maps the sources by position.
	/// </summary>
	public const int FLYING_UP = 0;
	public const int FLYING_DOWN = 1;
	public const int FLYING_DOWN_LOOP = 2;
	public const int MAIN = 3;
	public const int DEAD = 4;
	public const int SCARE = 5;
	public const int SUN_DEAD = 6;

	// дефолтные звуки которые прописываются в префабах
	public AudioClip m_defaultFlyingUpSFX;
	public AudioClip m_defaultFlyingDownSFX;
	public AudioClip m_defaultFlyingDownLoopSFX;
	public AudioClip m_defaultScareSFX;
	public AudioClip m_defaultDeadSFX;
	public AudioClip m_defaultMainSFX;
	public AudioClip m_defaultSunDeadSFX;

	// текущие звуки, при покупке других звуков будут подставленны
	private AudioClip m_currentFlyingUpSFX;
	private AudioClip m_currentFlyingDownSFX;
	private AudioClip m_currentFlyingDownLoopSFX;
	private AudioClip m_currentScareSFX;
	private AudioClip m_currentDeadSFX;
	private AudioClip m_currentMainSFX;
	private AudioClip m_currentSunDeadSFX;

	private AudioSource m_audioSource;
	private AudioSource m_flyUp;
	private AudioSource m_flyDown;
	private AudioSource m_flyDownLoop;
	private AudioSource m_main;
	private AudioSource m_dead;
	private AudioSource m_scare;
	private AudioSource m_sunDead;
	
	private AudioSource[] m_allAudioSource;

	/// <summary>
	/// One flag per slot, true while that slot should fade toward full volume. InitAudioSource
	/// fills it with seven entries.
	/// </summary>
	private List<bool> m_arrIsPlay = new List<bool>();

	private bool m_fadeIn = false;
	private bool m_fadeOut = false;
	/// <summary>
	/// Volume change per frame. At 0.1, a source goes from silent to full in about ten frames.
	/// </summary>
	public float m_fade = 0.1f;

	private AudioSource m_currenAS;

	/// <summary>
	/// Last slot passed to PlaySound. -3 matches no slot, so the scare check in FLYING_UP cannot
	/// fire before anything has played.
	/// </summary>
	private int m_currentSFX = -3;

	void Awake () {
	
		InitAudioSource();

		StopSound(MAIN);
	}

	void InitAudioSource(){

		// Needs at least seven AudioSource components on this object. Indexes 0 to 6 follow the
		// slot constants.
		m_allAudioSource = gameObject.GetComponents<AudioSource>();
		m_flyUp = m_allAudioSource[0];
		m_flyDown = m_allAudioSource[1];
		m_flyDownLoop = m_allAudioSource[2];
		m_main = m_allAudioSource[3];
		m_dead = m_allAudioSource[4];
		m_scare = m_allAudioSource[5];
		m_sunDead = m_allAudioSource[6];

		m_arrIsPlay.Add(false);
		m_arrIsPlay.Add(false);
		m_arrIsPlay.Add(false);
		m_arrIsPlay.Add(false);
		m_arrIsPlay.Add(false);
		m_arrIsPlay.Add(false);
		m_arrIsPlay.Add(false);
	}

	public void PlaySound(int _type){

		switch(_type){

			// The early return also leaves m_currentSFX at SCARE, so every FLYING_UP request is
			// ignored until another sound is played.
			case FLYING_UP:
				if(m_currentSFX == SCARE) // са впвремя звука испуга не включать полет  
					return;

				m_flyUp.clip = m_currentFlyingUpSFX;
				m_flyUp.loop = true;
				m_flyUp.Play();
			break;
			
			case FLYING_DOWN_LOOP:

				// Starts the one-shot descent clip and the looping clip together. Both the
				// FLYING_DOWN flag and, after the switch, the FLYING_DOWN_LOOP flag are raised, so
				// both fade in.
				m_flyDown.clip = m_currentFlyingDownSFX;
				m_flyDown.loop = false;
				m_flyDown.Play();

				m_flyDownLoop.clip = m_currentFlyingDownLoopSFX;
				m_flyDownLoop.loop = true;
				m_flyDownLoop.Play();

				m_arrIsPlay[FLYING_DOWN] = true;
			break;

			case SCARE:
				m_scare.clip = m_currentScareSFX;
				m_scare.loop = false;
				m_scare.Play();
			break;
			
			case DEAD:
				m_dead.clip = m_currentDeadSFX;
				m_dead.Play();
			break;
			
			case SUN_DEAD:
			
				m_sunDead.clip = m_currentSunDeadSFX;
				m_sunDead.Play();
			break;
			
			case MAIN:
				// Maps the sources on demand if m_main has not been assigned yet.
				if(!m_main)
					InitAudioSource();
					
				m_main.clip = m_currentMainSFX;
				m_main.loop = true;
				m_main.Play();
			break;
		}

		m_currentSFX = _type;
		// Raising the flag is what makes Update fade the source in. Play alone leaves the volume
		// wherever the last fade left it.
		m_arrIsPlay[_type] = true;
	}

	public void StopSound(int _type){

		// ANY lowers every flag, so all sources fade out together.
		if(_type == ANY){
			for(int i = 0; i < m_arrIsPlay.Count; i++)
				m_arrIsPlay[i] = false;

			return;
		}

		// Only clears the flag. The source keeps playing while Update fades its volume down to
		// zero.
		m_arrIsPlay[_type] = false;
	}

	void Update(){

		// Sources and flags share the same index, so the flag list must have at least as many
		// entries as there are sources.
		for(int i = 0; i < m_allAudioSource.Length; i++){

			m_currenAS = m_allAudioSource[i];

			if(m_arrIsPlay[i] && m_currenAS.volume < 1){
				m_currenAS.volume += m_fade;
			}

			if(!m_arrIsPlay[i] && m_currenAS.volume > 0){
				m_currenAS.volume -= m_fade;
			}
		}
	}

	public void SetCurrentFlyingUpSFX(AudioClip _sfx){

		m_currentFlyingUpSFX = _sfx;
	}
	
	public void SetCurrentFlyingDownSFX(AudioClip _sfx){

		m_currentFlyingDownSFX = _sfx;
	}
	
	public void SetCurrentFlyingDownLoopSFX(AudioClip _sfx){

		m_currentFlyingDownLoopSFX = _sfx;
	}
	public void SetCurrentDeadSFX(AudioClip _sfx){

		m_currentDeadSFX = _sfx;
	}
	public void SetCurrentScareSFX(AudioClip _sfx){

		m_currentScareSFX = _sfx;
	}

	public void SetCurrentMainSFX(AudioClip _sfx){

		m_currentMainSFX = _sfx;
	}

	public void SetCurrentSunDeadSFX(AudioClip _sfx){

		m_currentSunDeadSFX = _sfx;
	}

	/// <summary>
	/// Puts the inspector defaults back into all seven current clips, replacing anything set
	/// through the setters.
	/// </summary>
	public void SetDefaultSound(){
		m_currentFlyingUpSFX = m_defaultFlyingUpSFX;
		m_currentFlyingDownSFX = m_defaultFlyingDownSFX;
		m_currentFlyingDownLoopSFX = m_defaultFlyingDownLoopSFX;
		m_currentScareSFX = m_defaultScareSFX;
		m_currentDeadSFX = m_defaultDeadSFX;
		m_currentMainSFX = m_defaultMainSFX;
		m_currentSunDeadSFX = m_defaultSunDeadSFX;
	}
}
