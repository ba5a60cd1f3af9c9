// Stand-in for the Unity engine (UnityEngine): audio, animation and particle components. They are
// inert: nothing is heard or drawn, and "playing" ends once the clip's length of game time passed.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		bool m_Playing;
		float m_StartTime;

		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public float pitch { get => m_Pitch; set => m_Pitch = value; }

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Clip == null)
				{
					return false;
				}
				return m_Pitch == 0f || (Time.time - m_StartTime) * Mathf.Abs(m_Pitch) < m_Clip.length;
			}
		}

		public void Play()
		{
			m_Playing = true;
			m_StartTime = Time.time;
		}

		public void Stop() => m_Playing = false;

		/// <summary>
		/// Does nothing in this stub: no sound plays and no object is made. The engine creates a
		/// temporary object with an AudioSource at the position, plays the clip and destroys that
		/// object when it ends.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
		}
	}

	public sealed class AudioListener : Behaviour
	{
		static float ms_Volume = 1f;

		public static bool pause { get; set; }
		public static float volume { get => ms_Volume; set => ms_Volume = value; }
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8,
	}

	public sealed class AnimationState
	{
		internal string m_Name;
		internal AnimationClip m_Clip;
		WrapMode m_WrapMode;
		float m_Speed = 1f;
		internal bool m_Playing;
		float m_StartTime;

		internal AnimationState()
		{
		}

		public AnimationClip clip => m_Clip;
		public string name => m_Name;
		public WrapMode wrapMode { get => m_WrapMode; set => m_WrapMode = value; }
		public float speed { get => m_Speed; set => m_Speed = value; }
		public float length => m_Clip == null ? 0f : m_Clip.length;
		/// <summary>
		/// Read-only here and measured from the last Start, scaled by speed, even past the clip's
		/// end; the engine also lets time be set to jump within the clip.
		/// </summary>
		public float time => m_Playing ? (Time.time - m_StartTime) * m_Speed : 0f;
		public float normalizedTime => length > 0f ? time / length : 0f;

		internal bool IsPlaying
		{
			get
			{
				if (!m_Playing)
				{
					return false;
				}
				if (m_WrapMode == WrapMode.Loop || m_WrapMode == WrapMode.PingPong || m_WrapMode == WrapMode.ClampForever)
				{
					return true;
				}
				return m_Speed != 0f && Mathf.Abs(time) < length;
			}
		}

		internal void Start()
		{
			m_Playing = true;
			m_StartTime = Time.time;
		}
	}

	// Clips come from AddClip, the default clip, or the serialized list m_Clips (a prefab's
	// "m_Clips" field); each one is a state named after the clip.
	public sealed class Animation : Behaviour
	{
		[SerializeField] AnimationClip m_Clip;
		[SerializeField] AnimationClip[] m_Clips = new AnimationClip[0];
		[SerializeField] bool m_PlayAutomatically = true;
		List<AnimationState> m_States = new List<AnimationState>();

		public AnimationClip clip { get => m_Clip; set => m_Clip = value; }
		public bool playAutomatically { get => m_PlayAutomatically; set => m_PlayAutomatically = value; }
		public AnimationState this[string name] => FindState(name);

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States)
				{
					if (s.IsPlaying)
					{
						return true;
					}
				}
				return false;
			}
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = FindState(name);
			return s == null ? null : s.m_Clip;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null)
			{
				Debug.LogError("Animation.AddClip: the clip is null.");
				return;
			}
			AnimationState s = FindState(newName);
			if (s == null)
			{
				s = new AnimationState();
				s.m_Name = newName;
				m_States.Add(s);
			}
			s.m_Clip = clip;
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = FindState(name);
			return s != null && s.IsPlaying;
		}

		public bool Play() => m_Clip != null && Play(m_Clip.name);

		public bool Play(string animation)
		{
			AnimationState s = FindState(animation);
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			Stop();
			s.Start();
			return true;
		}

		/// <summary>
		/// Switches at once: the named state starts and all others stop in the same call, where the
		/// engine blends them over a default fade of 0.3 seconds.
		/// </summary>
		public void CrossFade(string animation) => Play(animation);

		public void Stop()
		{
			foreach (AnimationState s in m_States)
			{
				s.m_Playing = false;
			}
		}

		AnimationState FindState(string name)
		{
			foreach (AnimationState s in m_States)
			{
				if (s.m_Name == name)
				{
					return s;
				}
			}
			List<AnimationClip> clips = new List<AnimationClip>(m_Clips ?? new AnimationClip[0]);
			clips.Add(m_Clip);
			foreach (AnimationClip c in clips)
			{
				if (c != null && c.name == name)
				{
					AnimationState s = new AnimationState();
					s.m_Name = name;
					s.m_Clip = c;
					m_States.Add(s);
					return s;
				}
			}
			return null;
		}

		// Plays the default clip when the object becomes active, as the engine does.
		internal override void OnEngineEnable()
		{
			if (m_Enabled && m_PlayAutomatically && m_Clip != null)
			{
				Play();
			}
		}
	}

	public sealed class Animator : Behaviour
	{
	}

	public sealed class ParticleSystem : Component
	{
		const float Duration = 1f;
		bool m_Playing;
		float m_StartTime;

		/// <summary>
		/// Only stored in this stub: nothing starts the system when its object wakes, whereas the
		/// engine plays a system with this set as soon as it starts.
		/// </summary>
		public bool playOnAwake { get; set; }
		public float emissionRate { get; set; }
		public float startSize { get; set; }

		// Playing until stopped, like a looping system.
		public bool isPlaying => m_Playing;

		// Alive for one second of game time after Play.
		public bool IsAlive() => m_Playing && Time.time - m_StartTime < Duration;

		public void Play()
		{
			m_Playing = true;
			m_StartTime = Time.time;
		}

		public void Stop() => m_Playing = false;
	}

	public sealed class ParticleEmitter : Component
	{
		public Vector3 localVelocity { get; set; }
		public float maxEmission { get; set; }
		public float minEmission { get; set; }
		public float maxSize { get; set; }
		public float minSize { get; set; }
	}
}
