// Stand-in for the Unity engine's player loop. EngineHost is not a Unity class: it is the host side
// only (the console program and the tests): it registers scene builders, loads scenes, runs frames
// (time, input edges, fixed update, triggers, update, invokes, late update, destroys), and gives a
// scene object what Unity's scene loading gives it (blank placeholders for unset engine fields, new
// empty serialized classes, lists and strings).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the process-wide lists of objects, scripts, timed invokes and pending destroys that
	/// the rest of UnityEngine here reports into through Register, Added, Activate, ActiveChanged,
	/// EnabledChanged and ScheduleDestroy, and drives them from Step, one call per frame. While a
	/// scene builder runs, loadingObjects is non-null, so new scripts are listed but not woken;
	/// when it returns, Fill gives their fields placeholders and each active root is activated,
	/// which sends Awake and OnEnable. Scripts stay sorted by the order given to SetExecutionOrder,
	/// and every message goes through Messages, which finds the method by name and logs what it
	/// throws.
	/// </summary>
	public static class EngineHost
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static List<GameObject> loadingObjects;
		static int? pendingScene;
		static readonly Dictionary<Renderer, bool> visibility = new Dictionary<Renderer, bool>();

		public static int loadedSceneIndex = -1;
		public static string loadedSceneName = "";

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeat;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (loadingObjects != null)
				loadingObjects.Add(go);
		}

		internal static IEnumerable<GameObject> Objects()
		{
			for (int i = 0; i < objects.Count; i++)
				if (!objects[i].destroyed)
					yield return objects[i];
		}

		// Host side: scenes

		public static void RegisterScene(int buildIndex, string name, Action builder)
		{
			scenes[buildIndex] = new KeyValuePair<string, Action>(name, builder);
		}

		public static int SceneIndex(string name)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes)
				if (s.Value.Key == name)
					return s.Key;
			// An unknown scene name throws here, as an unknown build index does in RequestScene;
			// Unity instead logs this message as an error and loads nothing.
			throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}

		internal static void RequestScene(int buildIndex)
		{
			if (!scenes.ContainsKey(buildIndex))
				throw new ArgumentException("Scene with build index " + buildIndex + " couldn't be loaded.");
			pendingScene = buildIndex;
		}

		// Unloads everything that is not DontDestroyOnLoad and builds the scene, then wakes its objects.
		public static void LoadScene(int buildIndex)
		{
			pendingScene = null;
			foreach (GameObject go in Objects().ToList())
				if (go.transform.parent == null && !go.dontDestroyOnLoad)
					DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
			invocations.RemoveAll(i => i.target.destroyed);
			loadedSceneIndex = buildIndex;
			loadedSceneName = scenes[buildIndex].Key;
			Time.ResetForNewScene();
			loadingObjects = new List<GameObject>();
			try
			{
				scenes[buildIndex].Value();
			}
			finally
			{
				List<GameObject> built = loadingObjects;
				loadingObjects = null;
				foreach (GameObject go in built)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour)
							Fill(c);
				unset.Clear();
				foreach (GameObject go in built)
					if (go.transform.parent == null)
						Activate(go);
			}
		}

		public static void LoadScene(string name)
		{
			LoadScene(SceneIndex(name));
		}

		// Unity's scene loading: unset engine-typed fields get blank placeholders (child objects for
		// components and GameObjects, blank assets), null serializable classes, lists, arrays and
		// strings become new and empty.
		public static void Fill(Component script)
		{
			foreach (FieldInfo f in Cloner.Fields(script.GetType(), typeof(MonoBehaviour)))
			{
				object value = f.GetValue(script);
				if (!Cloner.Serialized(f) || (value is Object ? (bool)(Object)value : value != null) || unset.Contains(new KeyValuePair<Component, string>(script, f.Name)))
					continue;
				object blank = Blank(f.FieldType, f.Name, script.gameObject, 0);
				if (blank != null)
					f.SetValue(script, blank);
			}
		}

		static readonly HashSet<KeyValuePair<Component, string>> unset = new HashSet<KeyValuePair<Component, string>>();

		// Host side: these fields of the script hold what the game sets while it runs; the scene leaves
		// them unset (no placeholder).
		public static void LeaveUnset(Component script, params string[] fields)
		{
			foreach (string f in fields)
				unset.Add(new KeyValuePair<Component, string>(script, f));
		}

		public static bool IsLeftUnset(Component script, string field)
		{
			return unset.Contains(new KeyValuePair<Component, string>(script, field));
		}

		static object Blank(Type type, string name, GameObject owner, int depth)
		{
			if (type == typeof(string))
				return "";
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (type.Assembly != typeof(Object).Assembly || type.IsAbstract || type == typeof(Object) || type == typeof(Component)
					|| type == typeof(Behaviour) || type == typeof(MonoBehaviour) || typeof(Collider2D).IsAssignableFrom(type) || type == typeof(Rigidbody2D))
					return null;
				if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				{
					GameObject child = new GameObject(name, type == typeof(RectTransform));
					child.transform.SetParentQuietly(owner.transform);
					child.layer = owner.layer;
					if (type == typeof(GameObject))
						return child;
					if (type == typeof(Transform) || type == typeof(RectTransform))
						return child.transform;
					Component c = (Component)Activator.CreateInstance(type, true);
					child.Attach(c);
					if (c is AudioSource)
						((AudioSource)c).clip = (AudioClip)Blank(typeof(AudioClip), name, owner, depth);
					return c;
				}
				Object asset = (Object)Activator.CreateInstance(type, true);
				asset.name = name;
				return asset;
			}
			if (depth < 7 && type.IsClass && type.IsSerializable && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type)
				&& type.GetConstructor(Type.EmptyTypes) != null)
			{
				object instance = Activator.CreateInstance(type);
				foreach (FieldInfo f in Cloner.Fields(type, null))
					if (Cloner.Serialized(f) && f.GetValue(instance) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
						f.SetValue(instance, Blank(f.FieldType, f.Name, owner, depth + 1));
				return instance;
			}
			return null;
		}

		// Host side: frames

		public static void Step(float seconds)
		{
			Time.Advance(seconds);
			Input.NewFrame();
			InControl.InputManager.Update();
			RunStarts();
			while (Time.NextFixedStep())
			{
				Call("FixedUpdate");
				Physics2D.Step();
				Time.EndFixedStep();
			}
			Call("Update");
			RunInvokes();
			Call("LateUpdate");
			SendVisibility();
			RunDestroys();
			if (pendingScene.HasValue)
				LoadScene(pendingScene.Value);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.awoken && Live(b))
				{
					b.started = true;
					Messages.Send(b, "Start", null);
				}
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b))
					Messages.Send(b, message, null);
		}

		// OnBecameVisible/OnBecameInvisible to the scripts beside a renderer whose visibility changed
		// (only objects with a script that listens are watched).
		static void SendVisibility()
		{
			foreach (GameObject go in Objects().ToList())
			{
				if (!go.activeInHierarchy || !go.components.Any(c => c is MonoBehaviour && (Messages.Has(c, "OnBecameVisible") || Messages.Has(c, "OnBecameInvisible"))))
					continue;
				foreach (Component c in go.components.ToArray())
				{
					Renderer r = c as Renderer;
					if (r == null || r.destroyed)
						continue;
					bool now = r.enabled && r.isVisible, before;
					visibility.TryGetValue(r, out before);
					if (now == before)
						continue;
					visibility[r] = now;
					foreach (Component s in go.components.ToArray())
						if (s is MonoBehaviour && ((MonoBehaviour)s).enabled && !s.destroyed)
							Messages.Send(s, now ? "OnBecameVisible" : "OnBecameInvisible", null);
				}
			}
		}

		// Invoke by name, timed in game time

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			invocations.Add(new Invocation { target = target, method = method, time = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour target, string method)
		{
			invocations.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return invocations.Any(i => i.target == (object)target && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			while (true)
			{
				Invocation next = null;
				foreach (Invocation i in invocations)
					if (i.time <= Time.time && (next == null || i.time < next.time))
						next = i;
				if (next == null)
					return;
				if (next.repeat > 0)
					next.time += next.repeat;
				else
					invocations.Remove(next);
				if (next.target.destroyed)
				{
					invocations.Remove(next);
					continue;
				}
				if (!Messages.Send(next.target, next.method, null))
					Debug.LogError("Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
			}
		}

		// Host side: Unity's Script Execution Order setting (project data). Scripts of a lower order get
		// each message before the others; scripts of the same order keep the order they were added in.
		public static void SetExecutionOrder(Type script, int order)
		{
			executionOrder[script] = order;
		}

		static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();

		static int Order(MonoBehaviour b)
		{
			int order;
			return executionOrder.TryGetValue(b.GetType(), out order) ? order : 0;
		}

		static void AddBehaviour(MonoBehaviour b)
		{
			int order = Order(b), at = behaviours.Count;
			while (at > 0 && Order(behaviours[at - 1]) > order)
				at--;
			behaviours.Insert(at, b);
		}

		// Lifecycle: Awake, OnEnable, OnDisable, OnDestroy

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null)
				return;
			AddBehaviour(b);
			if (loadingObjects == null && c.gameObject.activeInHierarchy)
				Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Messages.Send(b, "Awake", null);
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
				Messages.Send(b, "OnEnable", null);
		}

		internal static void Activate(GameObject root)
		{
			if (loadingObjects != null || !root.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in Subtree(root).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
				if (!b.destroyed && b.gameObject.activeInHierarchy && !b.awoken)
				{
					if (!behaviours.Contains(b))
						AddBehaviour(b);
					Wake(b);
				}
		}

		static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(root, all);
			return all;
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children.ToArray())
				Collect(child.gameObject, all);
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (loadingObjects != null)
				return;
			bool now = go.activeInHierarchy;
			if (now == wasActive)
				return;
			foreach (GameObject o in Subtree(go))
			{
				if (o != go && !o.activeSelf)
					continue;
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
				{
					if (b.destroyed)
						continue;
					if (now)
					{
						if (!behaviours.Contains(b))
							AddBehaviour(b);
						if (!b.awoken)
						{
							b.awoken = true;
							Messages.Send(b, "Awake", null);
						}
						if (b.enabled && b.gameObject.activeInHierarchy)
							Messages.Send(b, "OnEnable", null);
					}
					else if (b.enabled && b.awoken)
						Messages.Send(b, "OnDisable", null);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null || loadingObjects != null || m.gameObject == null || !m.gameObject.activeInHierarchy)
				return;
			if (!m.awoken)
			{
				Wake(m);
				return;
			}
			Messages.Send(m, m.enabled ? "OnEnable" : "OnDisable", null);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (delay <= 0)
				obj.destroyPending = true;
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in pendingDestroys.ToArray())
				if (d.Value <= Time.time || d.Key.destroyPending)
				{
					pendingDestroys.Remove(d);
					if (!d.Key.destroyed)
						DestroyNow(d.Key);
				}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> all = Subtree(go);
				foreach (GameObject o in all)
					foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
						Retire(b);
				foreach (GameObject o in all)
				{
					foreach (Component c in o.components)
						c.destroyed = true;
					o.destroyed = true;
				}
				go.transform.SetParentQuietly(null);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				if (comp is MonoBehaviour)
					Retire((MonoBehaviour)comp);
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void Retire(MonoBehaviour b)
		{
			if (b.destroyed)
				return;
			if (b.awoken && b.enabled && b.gameObject.activeInHierarchy)
				Messages.Send(b, "OnDisable", null);
			if (b.awoken)
				Messages.Send(b, "OnDestroy", null);
			invocations.RemoveAll(i => i.target == (object)b);
		}

		// Host side: the object becomes a prefab: an asset out of the scene that Instantiate copies
		// into the scene, active.
		public static GameObject MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			return go;
		}

		// Host side: every live object (for showing the screen).
		public static List<GameObject> AllObjects()
		{
			return Objects().ToList();
		}

		// Host side: forget everything, as a new process would (tests).
		public static void Reset()
		{
			foreach (GameObject go in Objects().ToList())
				if (go.transform.parent == null)
					DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			invocations.Clear();
			pendingDestroys.Clear();
			visibility.Clear();
			pendingScene = null;
			Time.Reset();
			Input.Reset();
			InControl.InputManager.Reset();
			Application.quitRequested = false;
			Physics2D.Reset();
		}
	}

	// Unity's messages, found by name on the script's own type as Unity does.
	static class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>>[] cache = { new Dictionary<Type, Dictionary<string, MethodInfo>>(), new Dictionary<Type, Dictionary<string, MethodInfo>>() };

		static MethodInfo Find(Type type, string name, bool hasArgument)
		{
			Dictionary<string, MethodInfo> byName;
			if (!cache[hasArgument ? 1 : 0].TryGetValue(type, out byName))
				cache[hasArgument ? 1 : 0][type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == (hasArgument ? 1 : 0)) ?? candidates.FirstOrDefault();
			}
			byName[name] = found;
			return found;
		}

		public static bool Has(Component target, string name)
		{
			return Find(target.GetType(), name, false) != null;
		}

		// Calls the message on the script; false when it has no such method. An exception in the
		// script is logged and the caller goes on, as in Unity.
		public static bool Send(Component target, string name, object argument)
		{
			MethodInfo m = Find(target.GetType(), name, argument != null);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { argument ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return true;
		}
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Debug
	{
		// Host side: every logged message goes here (the host prints errors; tests count exceptions).
		public static event Action<LogType, string> logged;

		static void Write(LogType type, string message)
		{
			// With no handler on logged, a message goes nowhere in this stub, unlike Unity, which
			// writes every message to its console and log.
			Action<LogType, string> handlers = logged;
			if (handlers != null)
				handlers(type, message);
		}

		public static void Log(object message)
		{
			Write(LogType.Log, message == null ? "Null" : message.ToString());
		}

		/// <summary>
		/// The context is ignored here; in Unity it names the object the console selects when the
		/// message is clicked.
		/// </summary>
		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message == null ? "Null" : message.ToString());
		}

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.ToString());
		}
	}

	public static partial class Application
	{
		public static void LoadLevel(string name)
		{
			EngineHost.RequestScene(EngineHost.SceneIndex(name));
		}

		public static void LoadLevel(int index)
		{
			EngineHost.RequestScene(index);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Application.LoadLevel(sceneName);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Application.LoadLevel(sceneBuildIndex);
		}
	}
}
