// Stand-in for Unity's engine (UnityEngine): Object, GameObject, Component, Transform, Behaviour, MonoBehaviour and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum Space { World = 0, Self = 1 }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is ignored in this stub, unlike Unity, which keeps it as the attribute's
		/// componentMenu value.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		/// <summary>
		/// Only the one-type constructor exists in this stub, so m_Type1 and m_Type2 stay null;
		/// Unity also has constructors that take two or three required types.
		/// </summary>
		public RequireComponent(Type t) { m_Type0 = t; }
	}

	public class Object
	{
		static int lastId;
		internal bool destroyed;
		internal string m_name = "";
		internal int id = ++lastId;

		public virtual string name { get { return m_name; } set { m_name = value; } }
		internal Object CloneShallow() { Object o = (Object)MemberwiseClone(); o.id = ++lastId; return o; }
		// Instantiate of an asset that is not a GameObject or component.
		internal virtual Object Duplicate() { return CloneShallow(); }
		// Unity's rule: a destroyed object equals null.
		internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}
		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform m_transform;
		internal bool m_active = true, isAsset, dontDestroy;
		string m_tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			m_name = name;
			isAsset = Engine.prefabDepth > 0;
			Engine.Register(this);
			m_transform = (Transform)Engine.Add(this, typeof(Transform), false);
			foreach (Type t in types) AddComponent(t);
		}
		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
		public bool CompareTag(string t) { return m_tag == t; }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get { for (Transform t = m_transform; t != null; t = t.m_parent) if (!t.m_go.m_active) return false; return true; }
		}
		public bool active { set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (m_active == value) return;
			Engine.ChangeActivity(this, () => m_active = value);
		}
		public void SetActiveRecursively(bool state)
		{
			Engine.ChangeActivity(this, () => { foreach (Transform t in m_transform.Subtree()) t.m_go.m_active = state; });
		}

		public Component AddComponent(Type type) { return Engine.Add(this, type, true); }
		public T AddComponent<T>() where T : Component { return (T)Engine.Add(this, typeof(T), true); }
		public Component AddComponent(string className) { Type t = Engine.FindType(className); return t == null ? null : AddComponent(t); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return Engine.Collect(this, typeof(T), false, false).ConvertAll(c => (T)(object)c).ToArray(); }
		public Component GetComponentInChildren(Type type) { List<Component> l = Engine.Collect(this, type, true, false, true); return l.Count > 0 ? l[0] : null; }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Engine.Collect(this, typeof(T), true, includeInactive).ConvertAll(c => (T)(object)c).ToArray(); }

		public void SendMessage(string methodName, object value = null) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// Only active objects in the scene are found; a path "a/b" starts at a root.
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in Engine.scene)
				{
					if (go.destroyed || go.m_transform.m_parent != null || go.m_name != parts[0] || !go.activeInHierarchy) continue;
					Transform t = parts.Length > 1 ? go.m_transform.Find(parts[1]) : go.m_transform;
					if (t != null && t.m_go.activeInHierarchy) return t.m_go;
				}
				return null;
			}
			foreach (GameObject go in Engine.scene) if (!go.destroyed && go.m_name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, because any string is just
			// compared; Unity throws a UnityException for an undefined tag.
			foreach (GameObject go in Engine.scene) if (!go.destroyed && go.m_tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag gives an empty array in this stub, unlike Unity, which throws a
			// UnityException.
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject go in Engine.scene) if (!go.destroyed && go.m_tag == tag && go.activeInHierarchy) l.Add(go);
			return l.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_go;
		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go?.m_transform; } }
		public override string name { get { return m_go != null ? m_go.name : m_name; } set { if (m_go != null) m_go.name = value; } }
		public string tag { set { m_go.tag = value; } }
		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_go.GetComponentsInChildren<T>(includeInactive); }
		public Renderer renderer { get { return m_go.renderer; } }
		public Camera camera { get { return m_go.camera; } }
		// Called by the engine when an engine-side behaviour starts or stops running (enabled and active).
		internal virtual void EngineEnable(bool on) { }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		[NonSerialized] internal bool live;
		public bool enabled
		{
			get { return m_enabled; }
			set { if (m_enabled != value) Engine.SetEnabled(this, value); }
		}
		public bool isActiveAndEnabled { get { return m_enabled && m_go != null && !m_go.isAsset && m_go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal Hooks hooks;
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator e = Engine.CallNamed(this, methodName, value, value != null) as IEnumerator;
			if (e == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lpos, lscale = Vector3.one;
		Quaternion lrot = Quaternion.identity;

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Quaternion localRotation { set { lrot = Quaternion.Normalize(value); } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }
		public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return m_parent == null ? lpos : m_parent.TransformPoint(lpos); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? lrot : m_parent.rotation * lrot; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return m_parent == null ? lscale : Vector3.Scale(m_parent.lossyScale, lscale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lpos + lrot * Vector3.Scale(lscale, p);
			return m_parent == null ? v : m_parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_parent != null) p = m_parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(lrot) * (p - lpos);
			return new Vector3(Div(v.x, lscale.x), Div(v.y, lscale.y), Div(v.z, lscale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.World ? t : TransformDirection(t); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = lrot * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this) return;
			for (Transform t = p; t != null; t = t.m_parent) if (t == this) return;
			Engine.ChangeActivity(m_go, () =>
			{
				Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
				if (m_parent != null) m_parent.children.Remove(this);
				m_parent = p;
				if (p != null) p.children.Add(this);
				if (worldPositionStays)
				{
					position = wp; rotation = wr;
					Vector3 ps = p == null ? Vector3.one : p.lossyScale;
					localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
				}
			});
		}
		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string name)
		{
			Transform cur = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in cur.children) if (!c.destroyed && c.m_go.m_name == part) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		// This transform and all below it, parents before children.
		internal List<Transform> Subtree() { List<Transform> l = new List<Transform>(); AddSubtree(l); return l; }
		void AddSubtree(List<Transform> l) { l.Add(this); foreach (Transform c in children) c.AddSubtree(l); }
		internal void CopyLocal(Transform s) { lpos = s.lpos; lrot = s.lrot; lscale = s.lscale; }
	}
}
