// Stand-in for Unity's engine (UnityEngine): the player loop (Engine, the host-facing side), lifecycle calls,
// coroutines, Invoke, SendMessage, Destroy, Instantiate, Time and Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int resumeFrame;
		internal double resumeTime = -1;
		internal bool done;
	}
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		internal string level;
		// Frames the load takes (0: at the end of the frame it is asked in) and frames gone.
		internal int frames, gone;
		/// <summary>
		/// Unlike Unity's AsyncOperation, this stub exposes no isDone or allowSceneActivation, so
		/// scripts can only read progress.
		/// </summary>
		public float progress { get { return done ? 1f : frames > 0 ? (float)gone / frames : 0f; } }
	}

	// The lifecycle methods a script type has, found once per type (private ones too, as Unity does).
	internal sealed class Hooks
	{
		static readonly Dictionary<Type, Hooks> cache = new Dictionary<Type, Hooks>();
		public MethodInfo Awake, OnEnable, OnDisable, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnDestroy;
		readonly Type type;
		readonly Dictionary<string, MethodInfo[]> named = new Dictionary<string, MethodInfo[]>();
		Hooks(Type t)
		{
			type = t;
			Awake = Find0("Awake"); OnEnable = Find0("OnEnable"); OnDisable = Find0("OnDisable"); Start = Find0("Start");
			Update = Find0("Update"); FixedUpdate = Find0("FixedUpdate"); LateUpdate = Find0("LateUpdate"); OnGUI = Find0("OnGUI");
			OnDestroy = Find0("OnDestroy");
		}
		public static Hooks Of(Type t)
		{
			Hooks h;
			if (!cache.TryGetValue(t, out h)) cache[t] = h = new Hooks(t);
			return h;
		}
		MethodInfo Find0(string name) { return Named(name).FirstOrDefault(m => m.GetParameters().Length == 0); }
		// Methods of that name with at most one parameter, most derived first.
		public MethodInfo[] Named(string name)
		{
			MethodInfo[] r;
			if (named.TryGetValue(name, out r)) return r;
			List<MethodInfo> l = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !l.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						l.Add(m);
			return named[name] = l.ToArray();
		}
	}

	public static class Engine
	{
		/// <summary>
		/// Every frame advances time by this fixed step times timeScale, so Time.deltaTime does not
		/// follow the wall clock as it does in Unity.
		/// </summary>
		internal const float FrameTime = 1f / 30f;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Animation> animations = new List<Animation>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static List<Action> posted = new List<Action>();
		// While a scene builder runs: the objects it makes (and older ones it adds components to) wake after it.
		static List<GameObject> deferred;
		static readonly HashSet<GameObject> deferredSet = new HashSet<GameObject>();
		static bool Deferred(GameObject g) { return deferred != null && deferredSet.Contains(g); }
		static void Defer(GameObject g) { if (deferred != null && deferredSet.Add(g)) deferred.Add(g); }
		internal static int prefabDepth;
		internal static AsyncOperation pendingLoad;
		internal static bool quit, inGUI, inFixed, inStep;
		internal static string guiClick;
		internal static int frame;
		internal static double time, fixedTime;
		internal static float timeScale = 1f, fixedDeltaTime = 0.02f;
		internal static string loadedLevelName = "";
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Touch[] touches = new Touch[0];
		/// <summary>Exceptions thrown by script methods (Unity logs them and goes on; so does this, printing them).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		sealed class Invocation { public MonoBehaviour owner; public string name; public double time; public float rate; }

		public static void Reset(string prefsPath = null)
		{
			foreach (GameObject go in scene.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			scene.Clear(); behaviours.Clear(); pendingStart.Clear(); coroutines.Clear(); animations.Clear(); invokes.Clear();
			pendingDestroy.Clear(); scenes.Clear(); prefabs.Clear(); posted.Clear(); Errors.Clear();
			deferred = null; deferredSet.Clear(); prefabDepth = 0; pendingLoad = null; quit = inGUI = inFixed = false; guiClick = null;
			frame = 0; time = fixedTime = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
			loadedLevelName = ""; keys.Clear(); touches = new Touch[0]; Acceleration = Vector3.zero;
			Resources.Clear(); Screen.sleepTimeout = SleepTimeout.SystemSetting; QualitySettings.level = 3;
			PlayerPrefs.Load(prefsPath);
		}
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Object asset) { prefabs[path] = asset; }
		/// <summary>Builds an asset (a prefab): objects made while build runs are not in the scene and get no lifecycle calls.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			prefabDepth++;
			try { GameObject root = new GameObject(name); build?.Invoke(root); return root; }
			finally { prefabDepth--; }
		}
		public static bool QuitRequested { get { return quit; } }
		public static IEnumerable<GameObject> SceneObjects { get { return scene.Where(g => !g.destroyed).ToArray(); } }
		public static void Post(Action a) { posted.Add(a); }
		public static void PressKey(KeyCode k) { keys.Add(k); }
		public static void SetTouches(params Touch[] t) { touches = t ?? new Touch[0]; }
		public static Vector3 Acceleration { get; set; }
		public static void ClickGui(string label) { guiClick = label; }

		/// <summary>One frame, in Unity's order.</summary>
		public static void Step()
		{
			inStep = true;
			try { Frame(); }
			finally { inStep = false; }
		}
		static void Frame()
		{
			List<Action> acts = posted; posted = new List<Action>();
			foreach (Action a in acts) Guard(a);
			RunStarts();
			inFixed = true;
			for (int n = 0; fixedTime <= time + 1e-9 && n < 10; n++)
			{
				foreach (MonoBehaviour b in behaviours.ToArray()) if (b.hooks.FixedUpdate != null && b.started && b.isActiveAndEnabled) Call(b, b.hooks.FixedUpdate);
				fixedTime += fixedDeltaTime;
			}
			if (fixedTime <= time) fixedTime = time + fixedDeltaTime;
			inFixed = false;
			RunStarts();
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.hooks.Update != null && b.started && b.isActiveAndEnabled) Call(b, b.hooks.Update);
			RunInvokes();
			foreach (Coroutine c in coroutines.ToArray()) if (!c.done && Ready(c)) Advance(c);
			coroutines.RemoveAll(c => c.done);
			foreach (Animation a in animations.ToArray()) a.Tick();
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.hooks.LateUpdate != null && b.started && b.isActiveAndEnabled) Call(b, b.hooks.LateUpdate);
			inGUI = true;
			// OnGUI runs once per frame in this stub, and guiClick is cleared right after it;
			// Unity calls OnGUI several times per frame, at least once for layout and once for
			// repaint, and once more for each input event.
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.hooks.OnGUI != null && b.isActiveAndEnabled) Call(b, b.hooks.OnGUI);
			inGUI = false; guiClick = null;
			// End of frame: pending destroys, then a pending level load.
			for (int i = 0; i < pendingDestroy.Count; i++)
			{
				if (pendingDestroy[i].Value > time + 1e-9) continue;
				Object o = pendingDestroy[i].Key; pendingDestroy.RemoveAt(i--);
				DestroyNow(o);
			}
			if (pendingLoad != null && ++pendingLoad.gone >= pendingLoad.frames) { AsyncOperation op = pendingLoad; pendingLoad = null; LoadNow(op); }
			behaviours.RemoveAll(b => b.destroyed);
			scene.RemoveAll(g => g.destroyed);
			keys.Clear();
			frame++;
			time += FrameTime * timeScale;
		}

		static void RunStarts()
		{
			if (pendingStart.Count == 0) return;
			foreach (MonoBehaviour b in pendingStart.ToArray())
			{
				if (b.destroyed) { pendingStart.Remove(b); continue; }
				if (b.started || !b.isActiveAndEnabled || !b.awoken) continue;
				b.started = true; pendingStart.Remove(b);
				if (b.hooks.Start == null) continue;
				object r = Call(b, b.hooks.Start);
				if (r is IEnumerator e) StartCoroutine(b, e, "Start");
			}
		}

		internal static object Call(MonoBehaviour b, MethodInfo m, params object[] args)
		{
			try { return m.Invoke(b, args.Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			catch (ArgumentException e) { Report(e); }
			return null;
		}
		static void Guard(Action a) { try { a(); } catch (Exception e) { Report(e); } }
		public static void Report(Exception e) { Errors.Add(e); Console.Out.WriteLine("Exception: " + e); }

		static readonly Dictionary<string, Type> typeNames = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			Type found;
			if (typeNames.TryGetValue(name, out found)) return found;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = asm.GetType(name, false) ?? asm.GetType("UnityEngine." + name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
			}
			if (found != null) typeNames[name] = found;
			return found;
		}

		internal static void Register(GameObject go)
		{
			if (go.isAsset) return;
			scene.Add(go);
			Defer(go);
		}

		internal static Component Add(GameObject go, Type type, bool lifecycle)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) { Debug.LogError("AddComponent: not a component type: " + type); return null; }
			if (lifecycle)
			{
				foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
					foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
						if (t != null && go.GetComponent(t) == null) Add(go, t, true);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_go = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) mb.hooks = Hooks.Of(type);
			if (go.isAsset) return c;
			if (mb != null) { behaviours.Add(mb); pendingStart.Add(mb); }
			if (lifecycle && go.activeInHierarchy) { if (deferred == null) Wake(c); else Defer(go); }
			return c;
		}

		// Awake (once) and OnEnable for a component of an object that has become active.
		static void Wake(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.awoken)
			{
				mb.awoken = true;
				if (mb.hooks.Awake != null) Call(mb, mb.hooks.Awake);
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.m_enabled && !c.destroyed && c.m_go.activeInHierarchy) Enabled(b, true);
		}
		// OnEnable/OnDisable (or the engine-side hook), each only on a real change of the running state.
		static void Enabled(Behaviour b, bool on)
		{
			if (b.live == on) return;
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && !mb.awoken) return;
			b.live = on;
			if (mb == null) { b.EngineEnable(on); return; }
			MethodInfo m = on ? mb.hooks.OnEnable : mb.hooks.OnDisable;
			if (m != null) Call(mb, m);
		}
		internal static void SetEnabled(Behaviour b, bool value)
		{
			bool run = !b.destroyed && b.m_go != null && !b.m_go.isAsset && !Deferred(b.m_go) && b.m_go.activeInHierarchy;
			b.m_enabled = value;
			if (run) Enabled(b, value);
		}

		// Runs a change of active flags or parents and then the OnEnable/OnDisable (and first Awake) it causes.
		internal static void ChangeActivity(GameObject go, Action change)
		{
			if (go.isAsset || Deferred(go)) { change(); return; }
			List<Transform> nodes = go.transform.Subtree();
			bool[] was = nodes.Select(t => t.m_go.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < nodes.Count; i++)
			{
				GameObject g = nodes[i].m_go;
				if (g.destroyed) continue;
				bool now = g.activeInHierarchy;
				if (was[i] && !now) Deactivated(g);
				else if (!was[i] && now && !Deferred(g)) foreach (Component c in g.components.ToArray()) { if (!g.activeInHierarchy) break; Wake(c); }
			}
		}
		static void Deactivated(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.m_enabled && !b.destroyed) Enabled(b, false);
				if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
			}
		}

		// Runs a scene builder: objects are made first, then the active ones get Awake and OnEnable, as a loaded scene does.
		internal static void Build(Action build)
		{
			if (deferred != null) { Guard(build); return; }
			List<GameObject> made = deferred = new List<GameObject>();
			try { build(); }
			catch (Exception e) { Report(e); }
			finally { deferred = null; deferredSet.Clear(); }
			Awaken(made);
		}

		// Awake/OnEnable for the active objects of a fresh clone (a scene builder's objects wait for the build's end).
		internal static void Awaken(List<GameObject> made)
		{
			if (deferred != null) return;
			foreach (GameObject g in made) if (!g.destroyed && g.activeInHierarchy) foreach (Component c in g.components.ToArray()) { if (!g.activeInHierarchy) break; Wake(c); }
		}

		static void LoadNow(AsyncOperation op)
		{
			Action build;
			if (!scenes.TryGetValue(op.level, out build)) { Debug.LogError("Level '" + op.level + "' couldn't be loaded"); op.done = true; return; }
			foreach (GameObject go in scene.ToArray()) if (!go.destroyed && go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
			loadedLevelName = op.level;
			Build(build);
			op.done = true;
		}
		internal static AsyncOperation RequestLoad(string name, int frames = 0)
		{
			AsyncOperation op = new AsyncOperation { level = name, frames = frames };
			if (name == null || !scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return op; }
			pendingLoad = op;
			return op;
		}

		internal static void Destroy(Object o, float t)
		{
			if (Object.IsNull(o)) return;
			pendingDestroy.Add(new KeyValuePair<Object, double>(o, time + Math.Max(0f, t)));
		}
		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			if (o is GameObject go)
			{
				List<Transform> nodes = go.transform.Subtree();
				bool live = !go.isAsset;
				if (live)
				{
					foreach (Transform t in nodes) if (t.m_go.activeInHierarchy) Deactivated(t.m_go);
					foreach (Transform t in nodes)
						foreach (Component c in t.m_go.components.ToArray())
							if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && mb.hooks.OnDestroy != null) Call(mb, mb.hooks.OnDestroy);
				}
				Transform p = go.transform.m_parent;
				if (p != null) p.children.Remove(go.transform);
				go.transform.m_parent = null;
				foreach (Transform t in nodes)
				{
					foreach (Component c in t.m_go.components) Gone(c);
					t.m_go.destroyed = true;
				}
			}
			else if (o is Component c)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				GameObject g = c.m_go;
				if (!g.isAsset && g.activeInHierarchy && c is Behaviour b && b.m_enabled) Enabled(b, false);
				if (c is MonoBehaviour mb && mb.awoken && mb.hooks.OnDestroy != null && !g.isAsset) Call(mb, mb.hooks.OnDestroy);
				g.components.Remove(c);
				Gone(c);
			}
			else o.destroyed = true;
		}
		static void Gone(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); invokes.RemoveAll(i => i.owner == mb); pendingStart.Remove(mb); }
			if (c is Animation a) animations.Remove(a);
		}

		// ---- SendMessage, Invoke, named calls ----
		static MethodInfo Pick(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			MethodInfo zero = null;
			foreach (MethodInfo m in b.hooks.Named(name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (zero == null) zero = m; }
				else if (hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return m;
				else if (!hasArg && ps[0].IsOptional) return m;
			}
			return zero;
		}
		internal static object CallNamed(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			MethodInfo m = Pick(b, name, arg, hasArg);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			return ps.Length == 0 ? Call(b, m) : Call(b, m, hasArg ? arg : Type.Missing);
		}
		internal static bool Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool any = false;
			// Messages are not sent to inactive objects.
			if (!Object.IsNull(go) && !go.isAsset && go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					MethodInfo m = Pick(mb, name, arg, hasArg);
					if (m == null) continue;
					any = true;
					if (m.GetParameters().Length == 0) Call(mb, m); else Call(mb, m, hasArg ? arg : Type.Missing);
				}
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return any;
		}
		internal static void AddInvoke(MonoBehaviour b, string name, float delay, float rate)
		{
			invokes.Add(new Invocation { owner = b, name = name, time = time + Math.Max(0f, delay), rate = rate });
		}
		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.time > time + 1e-9 || !invokes.Contains(i)) continue;
				if (i.rate > 0) i.time += i.rate; else invokes.Remove(i);
				MethodInfo m = Pick(i.owner, i.name, null, false);
				if (m == null || m.GetParameters().Length > 0) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
				else Call(i.owner, m);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			if (routine == null) { c.done = true; return c; }
			if (owner.destroyed || owner.m_go.isAsset || !owner.m_go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true; return c;
			}
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines) if (c.owner == owner && !c.done && which(c)) c.done = true;
		}
		static bool Ready(Coroutine c)
		{
			if (c.owner.destroyed) { c.done = true; return false; }
			if (c.wait is Coroutine o) return o.done;
			if (c.wait is AsyncOperation op) return op.done;
			if (c.resumeTime >= 0) return time + 1e-9 >= c.resumeTime;
			return frame >= c.resumeFrame;
		}
		static void Advance(Coroutine c)
		{
			c.wait = null; c.resumeTime = -1;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
					{
						// A coroutine waiting on this one goes on at once, as in Unity.
						c.done = true;
						foreach (Coroutine o in coroutines.ToArray()) if (o.wait == c && !o.done) Advance(o);
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) c.resumeTime = time + w.seconds;
				else if (y is Coroutine || y is AsyncOperation) c.wait = y;
				// Host code between frames counts as the end of the last frame: it resumes in the coming one.
				else c.resumeFrame = inStep ? frame + 1 : frame;
				return;
			}
		}

		// ---- helpers for GameObject ----
		internal static List<Component> Collect(GameObject go, Type type, bool children, bool includeInactive, bool firstOnly = false)
		{
			List<Component> l = new List<Component>();
			foreach (Transform t in children ? go.transform.Subtree() : new List<Transform> { go.transform })
			{
				if (children && !includeInactive && !t.m_go.activeInHierarchy) continue;
				foreach (Component c in t.m_go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) { l.Add(c); if (firstOnly) return l; }
			}
			return l;
		}
	}

	// Instantiate: clones a hierarchy and its components' serialized fields; references inside the clone's
	// source point at their clones.
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> plans = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly engineAssembly = typeof(Object).Assembly;

		internal static Object Instantiate(Object original, Transform parent, bool place, Vector3 pos, Quaternion rot)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = original.Duplicate();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(src.transform, null, map, made, pairs);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			Transform rt = root.transform;
			if (parent != null) { rt.m_parent = parent; parent.children.Add(rt); }
			if (place) { rt.position = pos; rt.rotation = rot; }
			else if (parent == null) { rt.position = src.transform.position; rt.rotation = src.transform.rotation; }
			if (!root.isAsset) Engine.Awaken(made);
			return original is Component oc ? (Object)map[oc] : root;
		}

		static GameObject CloneTree(Transform s, Transform parent, Dictionary<object, object> map, List<GameObject> made, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject sg = s.gameObject;
			GameObject g = new GameObject(sg.name);
			made.Add(g);
			g.tag = sg.tag; g.layer = sg.layer; g.m_active = sg.m_active;
			map[sg] = g; map[s] = g.transform;
			g.transform.CopyLocal(s);
			if (parent != null) { g.transform.m_parent = parent; parent.children.Add(g.transform); }
			foreach (Component c in sg.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = Engine.Add(g, c.GetType(), false);
				if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform ch in s.children) if (!ch.destroyed) CloneTree(ch, g.transform, map, made, pairs);
			return g;
		}

		// Unity's serialization rule: public or [SerializeField] fields of serializable types; engine-side
		// (stand-in) components keep all their state.
		static FieldInfo[] Plan(Type type)
		{
			FieldInfo[] r;
			if (plans.TryGetValue(type, out r)) return r;
			List<FieldInfo> l = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !Serializable(f.FieldType, 0)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == engineAssembly) l.Add(f);
				}
			return plans[type] = l.ToArray();
		}
		static bool Serializable(Type t, int depth)
		{
			if (depth > 4) return false;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType(), depth + 1);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], depth + 1);
			if (t.IsValueType) return t.Assembly == engineAssembly || t.IsDefined(typeof(SerializableAttribute), false);
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Plan(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
		}
		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) { object c; return map.TryGetValue(o, out c) ? c : o; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType && t.Assembly == engineAssembly) return v;
			if (depth > 6) return null;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (v is IList list && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in list) n.Add(CopyValue(e, map, depth + 1));
				return n;
			}
			object copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
			if (!t.IsValueType) map[v] = copy;
			foreach (FieldInfo f in Plan(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Outside FixedUpdate this is always 1/30 of a second times timeScale, unlike Unity, which
		/// measures how long the last frame actually took.
		/// </summary>
		public static float deltaTime { get { return Engine.inFixed ? Engine.fixedDeltaTime : Engine.FrameTime * Engine.timeScale; } }
		public static float time { get { return (float)(Engine.inFixed ? Engine.fixedTime : Engine.time); } }
		/// <summary>
		/// This is derived from the frame count at 1/30 of a second per frame and ignores
		/// timeScale; Unity reads the real clock here. For example, after 90 frames it gives 3
		/// seconds, however long those frames took.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)(Engine.frame * (double)Engine.FrameTime); } }
		public static int frameCount { get { return Engine.frame; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = Math.Max(0f, value); } }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, Android = 11 }

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		// An async load spans about a second of frames.
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name, 30); }
		/// <summary>
		/// In this stub Quit only sets a flag that the host reads through Engine.QuitRequested, and
		/// the game keeps running; in a built player Unity closes the application.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
		/// <summary>
		/// The URL is only printed to the console in this stub; Unity hands it to the platform so
		/// that it opens in a browser or another app.
		/// </summary>
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
		// The game's Android paths (its Java plugin) are the ones that run here.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// This is fixed at true in this stub; Unity gives false in the editor while play mode is
		/// off.
		/// </summary>
		public static bool isPlaying { get { return true; } }
	}
}
