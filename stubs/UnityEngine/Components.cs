// Stand-in for the Unity engine: rendering, physics, audio, particle and animation components, holding state only.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] internal bool m_enabled = true;
		[SerializeField] internal Material m_material;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public Material sharedMaterial { get { return m_material; } set { m_material = value; } }

		public Material material
		{
			// Gives the shared material itself, creating one only when none is set, whereas
			// Unity's renderer.material hands back a copy for this renderer alone.
			get { return m_material ?? (m_material = new Material()); }
			set { m_material = value; }
		}
	}

	public class Collider : Component
	{
		[SerializeField] internal bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		[SerializeField] internal bool m_isTrigger;
		public bool isTrigger { get { return m_isTrigger; } set { m_isTrigger = value; } }

		// the world box the collider fills: a unit box on its object, scaled with it
		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual Vector3 Size { get { return transform.lossyScale; } }
	}

	public class BoxCollider : Collider
	{
		[SerializeField] internal Vector3 m_center;
		[SerializeField] internal Vector3 m_size = Vector3.one;
		public Vector3 center { get { return m_center; } set { m_center = value; } }
		public Vector3 size { get { return m_size; } set { m_size = value; } }
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal override Vector3 Size { get { return Vector3.Scale(size, transform.lossyScale); } }
	}

	// the physics step, only as far as triggers go: when two enabled colliders of active objects, one a trigger, come to
	// overlap, OnTriggerEnter(other) is sent to the behaviours of both objects, as Unity does
	public static class Physics
	{
		internal static readonly List<Collider> colliders = new List<Collider>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static bool Live(Collider c)
		{
			return !c.destroyed && c.m_enabled && c.gameObject.activeInHierarchy;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.Center - b.Center, s = (a.Size + b.Size) * 0.5f;
			return Mathf.Abs(d.x) < s.x && Mathf.Abs(d.y) < s.y && Mathf.Abs(d.z) < s.z;
		}

		internal static void Step()
		{
			Collider[] all = colliders.FindAll(Live).ToArray();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					// No Rigidbody is needed here, while Unity sends trigger messages only when
					// one of the pair carries one; there is no OnTriggerStay or OnTriggerExit
					// either.
					if (!(all[i].isTrigger || all[j].isTrigger) || all[i].gameObject == all[j].gameObject || !Overlap(all[i], all[j])) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(all[i], all[j]);
					now.Add(pair);
					if (!touching.Contains(pair)) entered.Add(pair);
				}
			touching.Clear();
			touching.UnionWith(now);
			foreach (KeyValuePair<Collider, Collider> pair in entered)
			{
				if (Live(pair.Key) && Live(pair.Value)) pair.Key.gameObject.SendMessage("OnTriggerEnter", pair.Value, SendMessageOptions.DontRequireReceiver);
				if (Live(pair.Key) && Live(pair.Value)) pair.Value.gameObject.SendMessage("OnTriggerEnter", pair.Key, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float fieldOfView { get; set; } = 60f;
		public int cullingMask { get; set; } = -1;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// the first enabled camera tagged MainCamera
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Live())
					if (go.activeInHierarchy && go.tag == "MainCamera")
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		// half the height of the view at distance z
		float HalfHeight(float z)
		{
			return orthographic ? orthographicSize : Mathf.Abs(z) * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = HalfHeight(p.z);
			if (halfH == 0f) return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(p.x / (2f * halfH * aspect) + 0.5f, p.y / (2f * halfH) + 0.5f, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfH = HalfHeight(position.z);
			Vector3 p = new Vector3((position.x - 0.5f) * 2f * halfH * aspect, (position.y - 0.5f) * 2f * halfH, position.z);
			return transform.position + transform.rotation * p;
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return playing; } }

		/// <summary>
		/// No sound plays and isPlaying stays true until Stop, while Unity clears it when a clip
		/// that does not loop ends.
		/// </summary>
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool enableEmission { get; set; } = true;
		public bool isPlaying { get { return playing; } }

		/// <summary>
		/// As with AudioSource, nothing is emitted and isPlaying only follows Play and Stop.
		/// </summary>
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { }
	}

	public class ParticleEmitter : Component
	{
		public void Emit() { }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationClip : Object
	{
		[SerializeField] internal float m_length = 1f;
		public float length { get { return m_length; } }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		internal Animation owner;
		internal bool playing;
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip.length; } }

		public static implicit operator bool(AnimationState exists) { return exists != null; }

		public bool enabled
		{
			get { return playing; }
			set { playing = value; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		static readonly List<Animation> all = new List<Animation>();
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly List<string> queued = new List<string>();
		[SerializeField] internal AnimationClip m_clip;

		public AnimationClip clip { get { return m_clip; } set { m_clip = value; } }
		public WrapMode wrapMode { get; set; }

		// a clip asked for by name that does not exist yet is made on demand (1 s long)
		public AnimationState this[string name] { get { return State(name); } }

		AnimationState State(string name)
		{
			foreach (AnimationState s in states)
				if (s.name == name) return s;
			AnimationState made = new AnimationState { owner = this, name = name, clip = new AnimationClip { name = name } };
			states.Add(made);
			return made;
		}

		public AnimationClip GetClip(string name) { return State(name).clip; }

		public bool Play() { return (object)m_clip != null && Play(m_clip.name); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		/// <summary>
		/// Always answers true and stops every clip, whatever the mode; Unity answers false for a
		/// clip it does not have.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			Stop();
			AnimationState s = State(animation);
			s.time = 0f;
			s.weight = 1f;
			s.playing = true;
			if (!all.Contains(this)) all.Add(this);
			return true;
		}

		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }

		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
		{
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation);
			else queued.Add(animation);
			return State(animation);
		}

		/// <summary>
		/// Switches at once, with no fade.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop()
		{
			queued.Clear();
			foreach (AnimationState s in states) { s.playing = false; s.time = 0f; }
		}

		public bool isPlaying { get { return states.Exists(s => s.playing); } }
		public bool IsPlaying(string name) { return states.Exists(s => s.playing && s.name == name); }

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		// moves every playing clip on by a frame of game time; a clip that does not loop stops at its end
		internal static void Advance(float deltaTime)
		{
			foreach (Animation a in all.ToArray())
			{
				if (a.destroyed) { all.Remove(a); continue; }
				if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
				foreach (AnimationState s in a.states)
				{
					if (!s.playing) continue;
					s.time += deltaTime * s.speed;
					WrapMode wrap = s.wrapMode != WrapMode.Default ? s.wrapMode : a.wrapMode;
					if (wrap == WrapMode.Loop || wrap == WrapMode.PingPong || wrap == WrapMode.ClampForever) continue;
					if (s.time >= s.length) { s.playing = false; s.time = 0f; }
				}
				if (!a.isPlaying && a.queued.Count > 0)
				{
					string next = a.queued[0];
					a.queued.RemoveAt(0);
					List<string> rest = new List<string>(a.queued);
					a.Play(next);
					a.queued.AddRange(rest);
				}
			}
		}
	}
}
