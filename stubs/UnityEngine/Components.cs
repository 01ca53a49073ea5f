// Stand-in for Unity's engine (UnityEngine): assets (Material, Texture, AudioClip, TextAsset, AnimationClip) and the
// engine components (Renderer, Camera, AudioSource, Collider, Rigidbody, Animation) as plain data holders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string m_text;
		public TextAsset(string text) { m_text = text ?? ""; }
		public string text { get { return m_text; } }
		public override string ToString() { return m_text; }
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, even a name no shader has, whereas Unity returns null
		/// for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width = 256, height = 256;
	}
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		/// <summary>
		/// The shader argument is dropped here, whereas Unity keeps it as the material's shader.
		/// </summary>
		public Material(Shader shader) { }
		public Material(Material source)
		{
			m_name = source.m_name;
			foreach (KeyValuePair<string, object> p in source.props) props[p.Key] = p.Value;
		}
		internal override Object Duplicate() { return new Material(this); }
		/// <summary>
		/// Write-only here, as is mainTextureScale below, whereas in Unity both can also be read.
		/// </summary>
		public Texture mainTexture { set { props["_MainTex"] = value; } }
		public Vector2 mainTextureOffset { get { return Get("_MainTex#offset", Vector2.zero); } set { props["_MainTex#offset"] = value; } }
		public Vector2 mainTextureScale { set { props["_MainTex#scale"] = value; } }
		T Get<T>(string key, T def) { object v; return props.TryGetValue(key, out v) && v is T t ? t : def; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class Renderer : Component
	{
		internal Material[] mats = new Material[0];
		[NonSerialized] bool instanced;
		public bool enabled = true;
		// Reading material(s) gives this renderer its own copies, as Unity does; the shared ones stay as set.
		void Instance()
		{
			if (instanced) return;
			instanced = true;
			for (int i = 0; i < mats.Length; i++)
				if (mats[i] != null) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
		}
		public Material material
		{
			get { Instance(); return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; instanced = false; }
		}
		public Material[] sharedMaterials
		{
			get { return (Material[])mats.Clone(); }
			set { mats = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public int cullingMask = -1;
		public float[] layerCullDistances = new float[32];
		// Unity 3's name for the far clip plane.
		public float far { set { farClipPlane = value; } }
		float m_aspect = -1;
		public float aspect { get { return m_aspect > 0 ? m_aspect : (float)Screen.width / Screen.height; } set { m_aspect = value; } }
		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.scene)
					if (!g.destroyed && g.CompareTag("MainCamera") && g.activeInHierarchy) { Camera c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}
		// A perspective ray from the near plane through the screen point.
		public Ray ScreenPointToRay(Vector3 s)
		{
			float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 d = new Vector3((s.x / Screen.width * 2f - 1f) * t * aspect, (s.y / Screen.height * 2f - 1f) * t, 1f);
			Vector3 world = transform.rotation * d;
			return new Ray(transform.position + world * nearClipPlane, world);
		}
	}

	public sealed class AudioListener : Behaviour
	{
	}
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true;
		[NonSerialized] bool playing;
		[NonSerialized] float started, offset, oneShotEnd;
		// A clip that is not looping stops when its length has passed (unscaled time).
		public bool isPlaying
		{
			get
			{
				float now = Time.realtimeSinceStartup;
				if (now < oneShotEnd) return true;
				if (playing && !loop && clip != null && clip.length > 0 && now - started + offset >= clip.length / Math.Max(0.01f, Math.Abs(pitch))) playing = false;
				return playing;
			}
		}
		public float time { get { return playing ? (Time.realtimeSinceStartup - started) * pitch + offset : offset; } set { offset = value; started = Time.realtimeSinceStartup; } }
		public void Play() { playing = true; started = Time.realtimeSinceStartup; offset = 0; }
		public void Stop() { playing = false; offset = 0; oneShotEnd = 0; }
		public void Pause() { if (playing) offset = time; playing = false; }
		/// <summary>
		/// volumeScale is ignored and no sound plays here, whereas Unity scales the one-shot's
		/// loudness by it. The clip's length only keeps isPlaying true until that much unscaled
		/// time has passed.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { if (c != null) oneShotEnd = Math.Max(oneShotEnd, Time.realtimeSinceStartup + c.length); }
		internal override void EngineEnable(bool on)
		{
			if (on && playOnAwake && clip != null) Play();
			if (!on) Stop();
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	// No dynamics: the values are only kept.
	public sealed class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
	}

	// ---- legacy animation ----
	public enum WrapMode { Loop = 2 }
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}
	public sealed class AnimationClip : Object
	{
		internal List<AnimationEvent> evs = new List<AnimationEvent>();
		public WrapMode wrapMode;
		// A clip lasts until its last event.
		public float length { get { float l = 0; foreach (AnimationEvent e in evs) l = Math.Max(l, e.time); return l; } }
		internal override Object Duplicate() { AnimationClip c = (AnimationClip)CloneShallow(); c.evs = new List<AnimationEvent>(evs); return c; }
		public void AddEvent(AnimationEvent e) { evs.Add(e); evs.Sort((a, b) => a.time.CompareTo(b.time)); }
	}
	public sealed class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1f;
		public bool enabled;
		internal double start;
		internal int nextEvent;
		public float length { get { return clip.length; } }
		public float time { get { return enabled ? (float)((Engine.time - start) * speed) : 0f; } }
	}

	// Legacy Animation component: plays clips in scaled time and sends each clip event's method to its object when its time comes.
	public sealed class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public List<AnimationClip> clips = new List<AnimationClip>();
		Dictionary<string, AnimationState> states;

		Dictionary<string, AnimationState> States()
		{
			if (states == null) states = new Dictionary<string, AnimationState>();
			if (clip != null && !clips.Contains(clip)) clips.Insert(0, clip);
			foreach (AnimationClip c in clips)
				if (c != null && !states.ContainsKey(c.name)) states[c.name] = new AnimationState { clip = c };
			return states;
		}
		public AnimationState this[string name] { get { AnimationState s; return States().TryGetValue(name, out s) ? s : null; } }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null || !isActiveAndEnabled) return false;
			foreach (AnimationState o in states.Values) o.enabled = false;
			s.enabled = true; s.start = Engine.time; s.nextEvent = 0;
			if (!Engine.animations.Contains(this)) Engine.animations.Add(this);
			return true;
		}
		public void Stop() { if (states != null) foreach (AnimationState s in states.Values) s.enabled = false; Engine.animations.Remove(this); }
		internal override void EngineEnable(bool on)
		{
			if (on) { if (playAutomatically && clip != null) Play(); }
			else Stop();
		}
		internal void Tick()
		{
			if (destroyed || !isActiveAndEnabled || states == null) { Engine.animations.Remove(this); return; }
			bool any = false;
			foreach (AnimationState s in new List<AnimationState>(states.Values))
			{
				if (!s.enabled) continue;
				float t = s.time, len = s.length;
				List<AnimationEvent> ev = s.clip.evs;
				while (s.enabled && s.nextEvent < ev.Count && ev[s.nextEvent].time <= t + 1e-5f) Fire(ev[s.nextEvent++]);
				if (!s.enabled || destroyed) continue;
				if (t >= len)
				{
					if (s.clip.wrapMode != WrapMode.Loop) { s.enabled = false; continue; }
					s.start = len > 0 ? s.start + len / Math.Max(1e-6f, Math.Abs(s.speed)) : Engine.time;
					s.nextEvent = 0;
				}
				any = true;
			}
			if (!any) Engine.animations.Remove(this);
		}
		// The event's method on the object's scripts, with no argument or with the event.
		void Fire(AnimationEvent e)
		{
			if (string.IsNullOrEmpty(e.functionName)) return;
			if (!Engine.Send(gameObject, e.functionName, e, true, SendMessageOptions.DontRequireReceiver))
				Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver!");
		}
	}
}
