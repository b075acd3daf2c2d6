/*
 * Keeps the frontClouds particle system 15 units ahead of the character in x. Every 101 unpaused
 * frames, it ends the particles that have drifted past the screen's left edge.
 */
using UnityEngine;

public class particleSystem : MonoBehaviour {
	GameObject m_partSystemObject;
	ParticleSystem m_particleSystem;
	Transform m_charTransform;
	Vector3 m_partSystemPos;
	ParticleSystem.Particle[] m_particles;
	GameSetting m_gameSetting;
	int m_offset = 100;
	// Use this for initialization
	void Start () {
		m_charTransform = GameObject.Find("character").GetComponent<Transform>();
		m_partSystemObject = GameObject.Find("frontClouds");
		m_partSystemObject.GetComponent<ParticleSystem>().Play();
		m_particleSystem = m_partSystemObject.GetComponent<ParticleSystem>();
		m_partSystemPos = new Vector3(m_charTransform.position.x+15, 
		                              m_partSystemObject.GetComponent<Transform>().position.y,
		                              m_partSystemObject.GetComponent<Transform>().position.z);
		// The buffer is sized once to maxParticles, so GetParticles can fill it each frame without
		// new allocation.
		m_particles = new ParticleSystem.Particle[m_particleSystem.maxParticles];
		m_gameSetting = GameObject.Find("GameSetting").GetComponent<GameSetting>();
	}
	
	// Update is called once per frame
	void Update () {
		if (m_particles == null) {
			return;
		}
		if (m_gameSetting.isGamePaused) {
			return;
		}
		Vector3 _charPos = m_charTransform.position;
		m_partSystemPos.x = _charPos.x+15;
		m_partSystemObject.GetComponent<Transform>().position = m_partSystemPos;
		// Particles are read every frame, even on frames where the cull below returns early.
		int _particleCount = m_particleSystem.GetParticles(m_particles);
		if(m_offset-->0){
			return;
		}
		m_offset=100;
		for(int i=0; i<m_particles.Length; i++){
			if(m_particles[i].position.x < Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x ){
				// A lifetime of 0 ends the particle when the array is written back. SetParticles
				// writes back only the first _particleCount entries.
				m_particles[i].lifetime = 0;
			}
		}
		m_particleSystem.SetParticles(m_particles,_particleCount);
	}
}
