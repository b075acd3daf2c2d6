// Stand-in for the engine's Animator, particle systems and audio: the Animator keeps its
// parameters and state (and runs a clip event the scene attaches to a trigger); a particle system
// emits, ages and kills its particles; audio keeps its clip and volume and plays nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	public class AnimationClip : Object { }

	public class AnimationClipPair
	{
		public AnimationClip originalClip;
		public AnimationClip overrideClip;
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		public AnimationClipPair[] clips = new AnimationClipPair[0];
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		[NonSerialized] Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
		[NonSerialized] HashSet<string> m_triggers = new HashSet<string>();
		[NonSerialized] List<Tuple<string, int, Action>> m_clipEvents = new List<Tuple<string, int, Action>>();
		[NonSerialized] List<KeyValuePair<int, Action>> m_pending = new List<KeyValuePair<int, Action>>();
		[NonSerialized] Action m_tick;
		[NonSerialized] string m_state;

		public void SetBool(string name, bool value) { m_bools[name] = value; }
		public void SetTrigger(string name)
		{
			m_triggers.Add(name);
			foreach (Tuple<string, int, Action> e in m_clipEvents.Where(e => e.Item1 == name))
				m_pending.Add(new KeyValuePair<int, Action>(e.Item2, e.Item3));
			if (m_pending.Count > 0 && m_tick == null) Player.s_engineUpdates.Add(m_tick = Tick);
		}
		public void ResetTrigger(string name) { m_triggers.Remove(name); }
		public void Play(string stateName, int layer, float normalizedTime) { m_state = stateName; }

		/// <summary>
		/// A clip event, as the animation that a trigger starts would carry: the action runs the given
		/// number of frames after the trigger while the animator plays.
		/// </summary>
		public void AddClipEvent(string trigger, int frames, Action action) { m_clipEvents.Add(Tuple.Create(trigger, frames, action)); }

		void Tick()
		{
			if (m_destroyed) { Player.s_engineUpdates.Remove(m_tick); return; }
			if (!isActiveAndEnabled) return;
			for (int i = 0; i < m_pending.Count; i++)
			{
				m_pending[i] = new KeyValuePair<int, Action>(m_pending[i].Key - 1, m_pending[i].Value);
				if (m_pending[i].Key > 0) continue;
				Action a = m_pending[i].Value;
				m_pending.RemoveAt(i--);
				try { a(); } catch (Exception e) { Player.LogException(e); }
			}
		}
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public float lifetime;
		}

		public int maxParticles = 10;
		public float startLifetime = 1f;
		public bool loop;
		public bool playOnAwake = true;
		[NonSerialized] List<Particle> m_particles = new List<Particle>();
		[NonSerialized] bool m_playing;
		[NonSerialized] Action m_tick;

		public int particleCount { get { return m_particles.Count; } }
		public bool IsAlive() { return m_particles.Count > 0; }

		internal override void EngineAwake() { if (playOnAwake) Play(); }

		/// <summary>Emits a burst of maxParticles; a looping system keeps emitting as they die.</summary>
		public void Play()
		{
			m_playing = true;
			Emit();
			if (m_tick == null) Player.s_engineUpdates.Add(m_tick = () => Simulate(Time.deltaTime, true, false));
		}
		/// <summary>Stops emitting and clears the particles.</summary>
		public void Stop() { m_playing = false; m_particles.Clear(); }

		void Emit()
		{
			while (m_particles.Count < maxParticles)
				m_particles.Add(new Particle { position = transform.position, lifetime = startLifetime });
		}

		public void Simulate(float t, bool withChildren, bool restart)
		{
			if (m_destroyed) { Player.s_engineUpdates.Remove(m_tick); return; }
			if (!gameObject.activeInHierarchy) return;
			for (int i = 0; i < m_particles.Count; i++)
			{
				Particle p = m_particles[i];
				p.lifetime -= t;
				if (p.lifetime <= 0) m_particles.RemoveAt(i--);
				else m_particles[i] = p;
			}
			if (m_playing && loop) Emit();
		}

		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, m_particles.Count);
			m_particles.CopyTo(0, particles, 0, n);
			return n;
		}
		public void SetParticles(Particle[] particles, int size) { m_particles = particles.Take(size).Where(p => p.lifetime > 0).ToList(); }
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { name = name }; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float m_volume = 1f;
		public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
