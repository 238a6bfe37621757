// Stand-in for the Unity engine: the host side (player loop, scenes, messages, object life) that the start program and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Host
	{
		// one frame of game time, in seconds (before Time.timeScale)
		public const float FrameTime = 1f / 30f;

		class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float rate; }
		class PendingDestroy { public Object obj; public float time; }
		class PendingLoad { public string name; public bool additive; public AsyncOperation op; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly List<PendingLoad> loads = new List<PendingLoad>();
		static readonly List<string> levelNames = new List<string>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<string, Action<GameObject>> prefabBuilds = new Dictionary<string, Action<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static bool frameRunning, endOfFrame, loading, building;
		internal static bool BuildingAsset;
		static List<Component> built;

		// set by Application.Quit: the start program ends when it sees it
		public static bool QuitRequested { get; internal set; }

		// a row of the scene table: build makes the level's root objects with new GameObject(..) and AddComponent
		public static void RegisterLevel(string name, Action build)
		{
			if (!levels.ContainsKey(name)) levelNames.Add(name);
			levels[name] = build;
		}

		// a prefab the code loads with Resources.Load: build sets up its root (components, children) as the asset holds them;
		// a null build says the game ships nothing at that path, so Resources.Load answers null there, as Unity does
		public static void RegisterPrefab(string path, Action<GameObject> build)
		{
			prefabBuilds[path] = build;
			prefabs.Remove(path);
		}

		internal static bool PrefabAbsent(string path)
		{
			Action<GameObject> build;
			return prefabBuilds.TryGetValue(path, out build) && build == null;
		}

		// the registered prefab at that path, made once as an asset (not in the scene) with its references filled
		internal static GameObject LoadPrefab(string path)
		{
			GameObject prefab;
			Action<GameObject> build;
			if (prefabs.TryGetValue(path, out prefab)) return prefab;
			if (!prefabBuilds.TryGetValue(path, out build) || build == null) return null;
			bool wasBuilding = building;
			List<Component> wasBuilt = built;
			building = BuildingAsset = true;
			built = new List<Component>();
			try
			{
				prefab = new GameObject(System.IO.Path.GetFileName(path));
				build(prefab);
				Fill(new List<Component>(built));
			}
			finally
			{
				building = wasBuilding;
				built = wasBuilt;
				BuildingAsset = false;
			}
			prefabs[path] = prefab;
			return prefab;
		}

		// every live game object, in the order they were made
		public static GameObject[] GameObjects()
		{
			return objects.FindAll(go => !go.destroyed).ToArray();
		}

		// the live objects with no parent, in the order they were made
		public static GameObject[] RootObjects()
		{
			return objects.FindAll(go => !go.destroyed && (object)go.transform.m_parent == null).ToArray();
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		// runs frames until done answers true (checked before each frame)
		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done()) return true;
				Frame();
			}
			return done();
		}

		// while a WWW is under way a frame takes its real time, as on a device, so the request can finish meanwhile
		static void PaceFrame(DateTime start)
		{
			while (WWW.pending > 0 && (DateTime.UtcNow - start).TotalSeconds < FrameTime) Thread.Sleep(1);
		}

		public static void Frame()
		{
			DateTime start = DateTime.UtcNow;
			frameRunning = true;
			try
			{
				Time.Advance(FrameTime);
				FlushDestroys();
				Action[] actions = nextFrame.ToArray();
				nextFrame.Clear();
				foreach (Action a in actions) Guard(a);

				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (mb.destroyed || !mb.awoken || mb.started || !mb.m_enabled || !mb.gameObject.activeInHierarchy) continue;
					mb.started = true;
					object r;
					CallMethod(mb, "Start", null, false, out r);
					if (r is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e, null);
				}
				// No FixedUpdate is sent and physics runs exactly once a frame, only for triggers;
				// Unity may run zero or several fixed steps in a frame.
				Physics.Step();
				CallAll("Update");
				RunInvokes();
				ResumeCoroutines();
				CallAll("LateUpdate");
				// Clips move on after LateUpdate, whereas Unity evaluates animation between Update
				// and LateUpdate, so a LateUpdate here still sees clip times from before this
				// frame's advance.
				Animation.Advance(Time.deltaTime);
				endOfFrame = true;
				ResumeCoroutines();
				endOfFrame = false;
				FlushDestroys();
			}
			finally
			{
				frameRunning = false;
				endOfFrame = false;
			}
			RunLoads();
			PaceFrame(start);
		}

		// ends every object (kept ones too), pending loads, invokes, coroutines and time: a fresh engine for the next test
		public static void Reset()
		{
			frameRunning = building = endOfFrame = false;
			built = null;
			loading = true;
			try
			{
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && (object)go.transform.m_parent == null) DestroyGameObject(go);
			}
			finally { loading = false; }
			loads.Clear();
			prefabs.Clear();
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			Physics.colliders.Clear();
			nextFrame.Clear();
			Time.Reset();
			// A fixed seed, so each test draws the same numbers, unlike Unity, whose starting seed
			// differs from run to run.
			Random.seed = 0;
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
			Application.lastOpenedURL = null;
			QuitRequested = false;
			AndroidJavaObject.PayAnswer = "Failure";
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.destroyed || !mb.started || !mb.m_enabled || !mb.gameObject.activeInHierarchy) continue;
				object r;
				CallMethod(mb, message, null, false, out r);
			}
		}

		internal static void NextFrame(Action action) { nextFrame.Add(action); }

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception ex) { Debug.LogException(ex); }
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static GameObject[] Live() { return objects.ToArray(); }

		// ---- messages ----

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		// calls target.name() or target.name(arg), private ones too; answers whether such a method exists
		internal static bool CallMethod(object target, string name, object arg, bool hasArg, out object result)
		{
			result = null;
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in Methods(target.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; }
				else if (one == null && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) one = m;
			}
			MethodInfo call = hasArg ? (one ?? none) : (none ?? one);
			if (call == null) return false;
			try
			{
				result = call.Invoke(target, call.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException ?? ex);
			}
			return true;
		}

		internal static bool Send(GameObject go, string methodName, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				object r;
				if (CallMethod(mb, methodName, value, value != null, out r))
				{
					received = true;
					if (r is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e, methodName);
				}
			}
			return received;
		}

		// ---- components and activation ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
			{
				Debug.LogError("AddComponent asking for invalid type " + type);
				return null;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
			Component c = CreateComponent(go, type);
			// During a level build, Awake and OnEnable wait until the whole build and its
			// reference filling are done, and a prefab's behaviours are never woken while it is an
			// asset; Unity calls Awake inside AddComponent on an active object.
			if (building) built.Add(c);
			else if (c is MonoBehaviour mb && go.activeInHierarchy) Wake(mb);
			return c;
		}

		static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (c is Collider col) Physics.colliders.Add(col);
			return c;
		}

		static void Wake(MonoBehaviour mb)
		{
			object r;
			if (!mb.awoken)
			{
				mb.awoken = true;
				CallMethod(mb, "Awake", null, false, out r);
			}
			if (!mb.destroyed && mb.m_enabled && !mb.onEnabled && mb.gameObject.activeInHierarchy)
			{
				mb.onEnabled = true;
				CallMethod(mb, "OnEnable", null, false, out r);
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (building || mb.destroyed || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
			object r;
			if (mb.m_enabled && !mb.onEnabled)
			{
				mb.onEnabled = true;
				CallMethod(mb, "OnEnable", null, false, out r);
			}
			else if (!mb.m_enabled && mb.onEnabled)
			{
				mb.onEnabled = false;
				CallMethod(mb, "OnDisable", null, false, out r);
			}
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			if (building || go.destroyed || go.isAsset) return;
			bool now = go.activeInHierarchy;
			if (now == was) return;
			if (now) Activate(go);
			else Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
			}
			foreach (Transform child in go.transform.m_children.ToArray())
				if (child.m_gameObject.m_active) Activate(child.m_gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				StopCoroutines(mb, k => true);
				if (mb.onEnabled)
				{
					mb.onEnabled = false;
					object r;
					CallMethod(mb, "OnDisable", null, false, out r);
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray())
				if (child.m_gameObject.m_active) Deactivate(child.m_gameObject);
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj, float t)
		{
			if (Object.IsNull(obj)) return;
			destroys.Add(new PendingDestroy { obj = obj, time = Time.time + t });
		}

		static void FlushDestroys()
		{
			foreach (PendingDestroy d in destroys.ToArray())
			{
				if (d.time > Time.time) continue;
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.onEnabled)
				{
					mb.onEnabled = false;
					object r;
					CallMethod(mb, "OnDisable", null, false, out r);
				}
				EndComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.activeInHierarchy) Deactivate(go);
			EndTree(go);
			Transform parent = go.transform.m_parent;
			if ((object)parent != null) parent.m_children.Remove(go.transform);
		}

		static void EndTree(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray()) EndComponent(c);
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.m_children.ToArray()) EndTree(child.m_gameObject);
		}

		static void EndComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, k => true);
				invokes.RemoveAll(e => ReferenceEquals(e.owner, mb));
				if (mb.awoken)
				{
					object r;
					CallMethod(mb, "OnDestroy", null, false, out r);
				}
				behaviours.Remove(mb);
			}
			if (c is Collider col) Physics.colliders.Remove(col);
			c.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			if (original is GameObject go) return CloneGameObject(go);
			if (original is Component c)
			{
				GameObject copy = CloneGameObject(c.gameObject);
				return copy.components[c.gameObject.components.IndexOf(c)];
			}
			Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, asset, new Dictionary<object, object>(), 0);
			asset.m_name = original.m_name + "(Clone)";
			return asset;
		}

		static GameObject CloneGameObject(GameObject src)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component[]> pairs = new List<Component[]>();
			GameObject root = CopyTree(src, null, map, pairs);
			root.m_name = src.m_name + "(Clone)";
			foreach (Component[] p in pairs) CopyFields(p[0], p[1], map, 0);
			if (building)
			{
				foreach (Component[] p in pairs)
					if (!(p[1] is Transform)) built.Add(p[1]);
			}
			else if (root.activeInHierarchy) Activate(root);
			return root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component[]> pairs)
		{
			GameObject dst = new GameObject(src.m_name);
			dst.m_active = src.m_active;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			map[src.transform] = dst.transform;
			pairs.Add(new Component[] { src.transform, dst.transform });
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = CreateComponent(dst, c.GetType());
				map[c] = copy;
				pairs.Add(new Component[] { c, copy });
			}
			if ((object)parent != null)
			{
				dst.transform.m_parent = parent;
				parent.m_children.Add(dst.transform);
			}
			foreach (Transform child in src.transform.m_children)
				if (!child.m_gameObject.destroyed) CopyTree(child.m_gameObject, dst.transform, map, pairs);
			return dst;
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (f.IsPublic) return !f.IsDefined(typeof(NonSerializedAttribute), false);
			return f.IsDefined(typeof(SerializeField), true);
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type, Type stopAt)
		{
			for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (IsSerialized(f)) yield return f;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType(), null))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		// a [Serializable] class of the game's own (or a List), which a scene or a clone holds by value
		static bool IsOwnSerializable(Type t)
		{
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return true;
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && IsOwn(t) && t.Assembly != typeof(object).Assembly
				&& !t.Assembly.GetName().Name.StartsWith("System") && !typeof(Object).IsAssignableFrom(t)
				&& t.GetConstructor(Type.EmptyTypes) != null;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object && map.TryGetValue(v, out mapped)) return mapped;
			if (v is Array arr)
			{
				Array copy = (Array)arr.Clone();
				if (!arr.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth), i);
				return copy;
			}
			if (depth < 8 && IsOwnSerializable(v.GetType()))
			{
				object copy = Activator.CreateInstance(v.GetType());
				if (v is IList list)
					foreach (object item in list) ((IList)copy).Add(CopyValue(item, map, depth + 1));
				else
					CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (ReferenceEquals(c.owner, owner) && which(c)) Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator e = c.stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex)
				{
					Debug.LogException(ex);
					Finish(c);
					return;
				}
				if (c.done) return;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitFor = y;
				c.yieldFrame = Time.frameCount;
				c.endOfFrameThisFrame = frameRunning && !endOfFrame;
				if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitFor is WaitForEndOfFrame) return endOfFrame && (c.endOfFrameThisFrame || c.yieldFrame < Time.frameCount);
			if (endOfFrame || c.yieldFrame >= Time.frameCount) return false;
			if (c.waitFor is WaitForSeconds) return Time.time >= c.resumeTime;
			if (c.waitFor is WWW www) return www.isDone;
			if (c.waitFor is AsyncOperation op) return op.isDone;
			if (c.waitFor is Coroutine k) return k.done;
			return true;
		}

		static void ResumeCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) { Finish(c); continue; }
				if (Ready(c)) Step(c);
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e) || e.time > Time.time) continue;
				if (e.rate > 0f) e.time += e.rate;
				else invokes.Remove(e);
				object r;
				if (!e.owner.destroyed && !CallMethod(e.owner, e.method, null, false, out r))
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
			}
		}

		// ---- scenes ----

		internal static void LoadLevel(string name, bool additive, AsyncOperation op)
		{
			loads.Add(new PendingLoad { name = name, additive = additive, op = op });
			// Outside a frame the load runs at once, so the new scene is there when LoadLevel
			// returns; inside a frame it waits for that frame's end, and a load asked for during
			// another load waits its turn in the queue.
			if (!frameRunning && !loading) RunLoads();
		}

		static void RunLoads()
		{
			while (loads.Count > 0 && !loading)
			{
				PendingLoad l = loads[0];
				loads.RemoveAt(0);
				loading = true;
				try { LoadNow(l.name, l.additive); }
				finally { loading = false; }
				// An async load finishes in one go, right after the frame that asked for it,
				// rather than being spread over several frames as in Unity.
				if (l.op != null) l.op.done = true;
			}
		}

		static void LoadNow(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && (object)go.transform.m_parent == null && !go.keep) DestroyGameObject(go);
				Application.loadedLevelName = name;
				Application.loadedLevel = levelNames.IndexOf(name);
			}
			Action build;
			if (!levels.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			building = true;
			built = new List<Component>();
			List<Component> all = built;
			try
			{
				Guard(build);
				Fill(new List<Component>(all));
			}
			finally
			{
				building = false;
				built = null;
			}
			foreach (Component c in all)
				if (c is MonoBehaviour mb && !mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy) Wake(mb);
		}

		// ---- filling a scene's empty references, as a scene file would have them set ----

		const int MaxFillDepth = 4;

		/// <summary>
		/// Unity leaves an unassigned object reference in a scene null; here each empty serialized
		/// reference of the game's own components gets a blank child object, a component or a new
		/// asset, while a null serialized array stays null where Unity would give an empty one.
		/// </summary>
		static void Fill(List<Component> table)
		{
			foreach (Component c in table)
				if (!c.destroyed && IsOwn(c.GetType())) FillObject(c, c, table, new List<Component> { c }, 0);
		}

		static bool IsOwn(Type t) { return t.Assembly != typeof(Host).Assembly; }

		static void FillObject(object target, Component owner, List<Component> table, List<Component> path, int depth)
		{
			for (Type t = target.GetType(); t != null && IsOwn(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!IsSerialized(f) || f.IsDefined(typeof(HideInInspector), true)) continue;
					object v = f.GetValue(target);
					if (v == null)
					{
						v = FillValue(f.FieldType, f.Name, owner, table, path, depth, true);
						if (v != null) f.SetValue(target, v);
					}
					else if (v is Array arr && !f.FieldType.GetElementType().IsValueType)
					{
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) == null)
								arr.SetValue(FillValue(f.FieldType.GetElementType(), f.Name + "[" + i + "]", owner, table, path, depth, false), i);
					}
				}
		}

		static object FillValue(Type type, string name, Component owner, List<Component> table, List<Component> path, int depth, bool single)
		{
			if (type == typeof(string)) return "";
			if (type == typeof(GameObject) || type == typeof(Transform))
			{
				if (depth >= MaxFillDepth) return null;
				GameObject child = BlankChild(owner, name);
				return type == typeof(GameObject) ? (object)child : child.transform;
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract) return null;
				// only the game's own managers are one a scene; an engine or NGUI component (label, sprite, camera) is each field's own
				if (single && IsOwn(type))
					foreach (Component c in table)
						if (c.GetType() == type && !c.destroyed) return c;
				// a type already being filled on this path is not made again: the field refers to that one (never to itself)
				bool onPath = false;
				Component ancestor = null;
				foreach (Component c in path)
					if (c.GetType() == type)
					{
						onPath = true;
						if (!ReferenceEquals(c, owner)) ancestor = c;
					}
				if (onPath) return single ? ancestor : null;
				if (depth >= MaxFillDepth) return null;
				Component comp = AddComponent(BlankChild(owner, name), type);
				if (comp != null && IsOwn(type))
				{
					List<Component> deeper = new List<Component>(path) { comp };
					FillObject(comp, comp, table, deeper, depth + 1);
				}
				return comp;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type == typeof(Object) || type.GetConstructor(Type.EmptyTypes) == null) return null;
				Object asset = (Object)Activator.CreateInstance(type);
				asset.m_name = name;
				return asset;
			}
			if (type.IsArray || type.IsInterface || depth >= MaxFillDepth || !IsOwnSerializable(type)) return null;
			object inst = Activator.CreateInstance(type);
			if (!(inst is IList)) FillObject(inst, owner, table, path, depth + 1);
			return inst;
		}

		static GameObject BlankChild(Component owner, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.m_parent = owner.transform;
			owner.transform.m_children.Add(child.transform);
			return child;
		}
	}
}
