// Stands in for the Unity engine's player loop: the live objects, the component lifecycle,
// coroutines, Invoke, Destroy at the frame's end, and the typed-command play loop. Frames advance
// simulated time by a fixed step, so runs repeat exactly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class FrameLoop
	{
		/// <summary>Simulated seconds per frame.</summary>
		public static float Step = 1f / 30f;
		/// <summary>Simulated seconds the play loop runs between two typed commands.</summary>
		public static float SettleSeconds = 5f;

		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static int _destroyedObjects;
		/// <summary>Components whose class has Start, Update or LateUpdate, in creation order.</summary>
		private static readonly List<Component> _tickers = new List<Component>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<PendingInvoke> _invokes = new List<PendingInvoke>();
		private static readonly List<Object> _toDestroy = new List<Object>();
		private static List<Component> _batch;
		private static int _batchDepth;
		private static bool _buildingScene;
		internal static int _buildingTemplate;
		private static bool _quitRequested;
		private static readonly Dictionary<(Type, string), MethodInfo> _messageMethods = new Dictionary<(Type, string), MethodInfo>();

		private sealed class PendingInvoke
		{
			public MonoBehaviour Owner;
			public string Method;
			public double Due;
			public bool Done;
		}

		public static bool QuitRequested
		{
			get { return _quitRequested; }
		}

		/// <summary>Live objects in creation order.</summary>
		public static IEnumerable<GameObject> AllObjects
		{
			get
			{
				foreach (GameObject go in _objects.ToArray())
				{
					if (!go._destroyed) yield return go;
				}
			}
		}

		/// <summary>
		/// Objects made and components added until EndScene are the scene's: they wait for EndScene.
		/// </summary>
		public static void BeginScene()
		{
			_buildingScene = true;
			OpenBatch();
		}

		/// <summary>
		/// Fills the scene components' still-null inspector references, then calls Awake on each and
		/// OnEnable on the active ones.
		/// </summary>
		public static void EndScene()
		{
			_buildingScene = false;
			CloseBatch();
		}

		/// <summary>
		/// Start for new components, Update, Invoke, coroutines, LateUpdate, end-of-frame
		/// coroutines, then the Destroy calls of the frame.
		/// </summary>
		public static void RunFrame()
		{
			Time._time += Step * Time.timeScale;
			Time._realtime += Step;
			Input.BeginFrame();

			int count = _tickers.Count;
			for (int i = 0; i < count; i++)
			{
				Component c = _tickers[i];
				if (c._destroyed || !c._onEnabled || c._started) continue;
				c._started = true;
				Call(c, ComponentType.Of(c.GetType()).Start);
			}
			RunTickers(count, t => t.Update);
			RunInvokes();
			RunCoroutines(false);
			RunTickers(count, t => t.LateUpdate);
			RunCoroutines(true);

			Input.EndFrame();
			while (_toDestroy.Count > 0)
			{
				Object[] list = _toDestroy.ToArray();
				_toDestroy.Clear();
				foreach (Object obj in list) DestroyNow(obj);
			}
			Compact();
		}

		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Step - 0.0001);
			for (int i = 0; i < frames && !_quitRequested; i++) RunFrame();
		}

		/// <summary>
		/// The play loop: frames for SettleSeconds, then one typed command, until the input ends or
		/// the application quits. `wait S` runs S more seconds, `quit` ends, other lines go to execute.
		/// </summary>
		public static void Run(TextReader input, Func<string, bool> execute)
		{
			while (true)
			{
				RunSeconds(SettleSeconds);
				if (_quitRequested)
				{
					Console.WriteLine("application quit");
					return;
				}
				string line = input.ReadLine();
				while (line is not null && line.Trim().Length == 0) line = input.ReadLine();
				if (line is null) return;
				line = line.Trim();
				Console.WriteLine("> " + line);
				string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (words[0] == "quit") return;
				if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
				{
					RunSeconds(seconds);
					Console.WriteLine("waited " + words[1] + " s");
					continue;
				}
				bool known;
				try
				{
					known = execute(line);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					known = true;
				}
				if (!known) Console.WriteLine("unknown command: " + line);
			}
		}

		/// <summary>
		/// Forgets every object, coroutine, Invoke, the time, the quit flag, input, cached
		/// resources and PlayerPrefs, and reseeds Random: a fresh start for the next boot.
		/// </summary>
		public static void Reset()
		{
			_objects.Clear();
			_destroyedObjects = 0;
			_tickers.Clear();
			_coroutines.Clear();
			_invokes.Clear();
			_toDestroy.Clear();
			_batch = null;
			_batchDepth = 0;
			_buildingScene = false;
			_buildingTemplate = 0;
			_quitRequested = false;
			Time.Reset();
			Input.Reset();
			Random.Reset();
			Resources.Forget();
			PlayerPrefs.Forget();
			Application.Forget();
		}

		internal static void RequestQuit()
		{
			_quitRequested = true;
		}

		#region Objects and lifecycle
		internal static void Register(GameObject go)
		{
			if (_buildingTemplate > 0)
			{
				go._isTemplate = true;
				go._fromPrefabOrScene = true;
				return;
			}
			go._fromPrefabOrScene = _buildingScene;
			_objects.Add(go);
		}

		internal static void OpenBatch()
		{
			if (_batchDepth++ == 0) _batch = new List<Component>();
		}

		/// <summary>
		/// Ends a build (scene, prefab copy, or a component added by GetComponent): fills the
		/// inspector references of its components, then Awake and OnEnable.
		/// </summary>
		internal static void CloseBatch()
		{
			if (_batchDepth == 0) return;
			if (_batchDepth > 1)
			{
				_batchDepth--;
				return;
			}
			List<Component> batch = _batch;
			for (int i = 0; i < batch.Count; i++)
			{
				if (!batch[i]._destroyed) Prefab.FillReferences(batch[i]);
			}
			_batchDepth = 0;
			_batch = null;
			foreach (Component c in batch) c._pending = false;
			foreach (Component c in batch)
			{
				if (!c._destroyed && !c._awoken && c._gameObject.activeInHierarchy) CallAwake(c);
			}
			foreach (Component c in batch) RefreshComponent(c);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c._gameObject._isTemplate) return;
			if (ComponentType.Of(c.GetType()).Ticks) _tickers.Add(c);
			if (_batch is not null)
			{
				c._pending = true;
				_batch.Add(c);
				return;
			}
			RefreshComponent(c);
		}

		private static void CallAwake(Component c)
		{
			c._awoken = true;
			Call(c, ComponentType.Of(c.GetType()).Awake);
		}

		/// <summary>
		/// Brings one component in line with its object's activity and its enabled flag.
		/// </summary>
		internal static void RefreshComponent(Component c)
		{
			if (c._pending || c._destroyed || c._gameObject._isTemplate) return;
			bool active = c._gameObject.activeInHierarchy;
			if (active && !c._awoken) CallAwake(c);
			bool wanted = active && c.IsEnabled && !c._destroyed;
			if (wanted && !c._onEnabled)
			{
				c._onEnabled = true;
				Call(c, ComponentType.Of(c.GetType()).OnEnable);
			}
			else if (!wanted && c._onEnabled)
			{
				c._onEnabled = false;
				Call(c, ComponentType.Of(c.GetType()).OnDisable);
			}
		}

		/// <summary>
		/// After SetActive or a change of parent: OnEnable / OnDisable (and a first Awake) below the
		/// object; the coroutines of objects that became inactive stop.
		/// </summary>
		internal static void RefreshActivation(GameObject go)
		{
			if (go._isTemplate || go._destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go._components.ToArray())
			{
				RefreshComponent(c);
				if (!active && c is MonoBehaviour mb) StopCoroutines(mb, co => true);
			}
			foreach (Transform child in go.transform._children.ToArray()) RefreshActivation(child._gameObject);
		}

		internal static void DestroyAtFrameEnd(Object obj)
		{
			if (!Object.IsNull(obj)) _toDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go)
			{
				go.transform.SetParentInternal(null);
				DisableTree(go);
				DestroyTree(go);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
			}
			else if (obj is Component c)
			{
				if (c._onEnabled)
				{
					c._onEnabled = false;
					Call(c, ComponentType.Of(c.GetType()).OnDisable);
				}
				DestroyComponent(c);
				c._gameObject._components.Remove(c);
			}
			else
			{
				obj._destroyed = true;
			}
		}

		private static void DisableTree(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
			{
				if (c._onEnabled)
				{
					c._onEnabled = false;
					Call(c, ComponentType.Of(c.GetType()).OnDisable);
				}
			}
			foreach (Transform child in go.transform._children.ToArray()) DisableTree(child._gameObject);
		}

		private static void DestroyTree(GameObject go)
		{
			if (go._destroyed) return;
			foreach (Component c in go._components.ToArray()) DestroyComponent(c);
			go._destroyed = true;
			if (!go._isTemplate) _destroyedObjects++;
			foreach (Transform child in go.transform._children.ToArray()) DestroyTree(child._gameObject);
		}

		private static void DestroyComponent(Component c)
		{
			if (c._destroyed) return;
			if (c is MonoBehaviour mb) StopCoroutines(mb, co => true);
			bool awoken = c._awoken;
			c._destroyed = true;
			if (awoken) Call(c, ComponentType.Of(c.GetType()).OnDestroy);
		}

		private static void Compact()
		{
			if (_destroyedObjects > 64 && _destroyedObjects > _objects.Count / 4)
			{
				_objects.RemoveAll(go => go._destroyed);
				_tickers.RemoveAll(c => c._destroyed);
				_destroyedObjects = 0;
			}
			_coroutines.RemoveAll(co => co._done);
			_invokes.RemoveAll(inv => inv.Done);
		}

		private static void RunTickers(int count, Func<ComponentType, MethodInfo> method)
		{
			for (int i = 0; i < count; i++)
			{
				Component c = _tickers[i];
				if (c._destroyed || !c._onEnabled || !c._started) continue;
				MethodInfo m = method(ComponentType.Of(c.GetType()));
				if (m is not null) Call(c, m);
			}
		}

		/// <summary>
		/// Calls a lifecycle method; an exception is logged and the game goes on, as in Unity.
		/// </summary>
		private static void Call(Component c, MethodInfo method)
		{
			if (method is null) return;
			try
			{
				method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
		#endregion

		#region Messages and Invoke
		private static MethodInfo FindMessageMethod(Type type, string name)
		{
			if (_messageMethods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t is not null && found is null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					{
						found = m;
						if (m.GetParameters().Length == 0) break;
					}
				}
			}
			_messageMethods[(type, name)] = found;
			return found;
		}

		/// <summary>
		/// Calls the method by name with no argument or the one value; returns its result.
		/// </summary>
		internal static object CallMethod(Component c, string name, object value)
		{
			MethodInfo m = FindMessageMethod(c.GetType(), name);
			if (m is null) throw new MissingMethodException(c.GetType().Name, name);
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new object[] { value is null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
			}
			return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static bool SendMessageTo(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go._components.ToArray())
			{
				if (c._destroyed || FindMessageMethod(c.GetType(), name) is null) continue;
				received = true;
				try
				{
					CallMethod(c, name, value);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return received;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			_invokes.Add(new PendingInvoke { Owner = owner, Method = method, Due = Time._time + delay });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			foreach (PendingInvoke inv in _invokes)
			{
				if (inv.Owner == owner && (method is null || inv.Method == method)) inv.Done = true;
			}
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return _invokes.Exists(inv => !inv.Done && inv.Owner == owner && (method is null || inv.Method == method));
		}

		private static void RunInvokes()
		{
			int count = _invokes.Count;
			for (int i = 0; i < count; i++)
			{
				PendingInvoke inv = _invokes[i];
				if (inv.Done) continue;
				if (inv.Owner._destroyed)
				{
					inv.Done = true;
					continue;
				}
				if (Time._time < inv.Due) continue;
				inv.Done = true;
				try
				{
					CallMethod(inv.Owner, inv.Method, null);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
		#endregion

		#region Coroutines
		/// <summary>
		/// Runs the routine to its first yield; the frame loop resumes it when what it yielded is over.
		/// </summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine is null) throw new NullReferenceException("routine is null");
			if (!owner._gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { _owner = owner, _routine = routine, _methodName = methodName };
			if (owner._coroutines is null) owner._coroutines = new List<Coroutine>();
			owner._coroutines.Add(co);
			_coroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			if (owner._coroutines is null) return;
			foreach (Coroutine co in owner._coroutines.ToArray())
			{
				if (match(co)) Finish(co);
			}
		}

		private static void Finish(Coroutine co)
		{
			co._done = true;
			co._owner._coroutines?.Remove(co);
		}

		private static void Resume(Coroutine co)
		{
			bool more;
			try
			{
				more = co._routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (co._done) return;
			if (!more)
			{
				Finish(co);
				return;
			}
			object yielded = co._routine.Current;
			if (yielded is IEnumerator nested) yielded = StartCoroutine(co._owner, nested, null);
			co._waitFor = yielded;
			if (yielded is WaitForSeconds wait) co._resumeAt = Time._time + wait._seconds;
		}

		private static bool Ready(Coroutine co, bool endOfFrame)
		{
			switch (co._waitFor)
			{
				case WaitForEndOfFrame _: return endOfFrame;
				case WaitForSeconds _: return !endOfFrame && Time._time >= co._resumeAt - 1e-6;
				case Coroutine nested: return !endOfFrame && nested._done;
				case WWW www: return !endOfFrame && www.isDone;
				default: return !endOfFrame;
			}
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			int count = _coroutines.Count;
			for (int i = 0; i < count; i++)
			{
				Coroutine co = _coroutines[i];
				if (co._done) continue;
				if (co._owner._destroyed || !co._owner._gameObject.activeInHierarchy)
				{
					Finish(co);
					continue;
				}
				if (Ready(co, endOfFrame)) Resume(co);
			}
		}
		#endregion
	}

	/// <summary>
	/// What the engine needs to know about a component class, found once by reflection.
	/// </summary>
	internal sealed class ComponentType
	{
		private static readonly Dictionary<Type, ComponentType> _cache = new Dictionary<Type, ComponentType>();

		public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy;
		public bool Ticks;
		public Type[] Required;
		/// <summary>The fields Unity would serialize: public ones and [SerializeField] ones.</summary>
		public FieldInfo[] Serialized;

		public static ComponentType Of(Type type)
		{
			if (_cache.TryGetValue(type, out ComponentType info)) return info;
			info = new ComponentType();
			info.Awake = Find(type, "Awake");
			info.OnEnable = Find(type, "OnEnable");
			info.Start = Find(type, "Start");
			info.Update = Find(type, "Update");
			info.LateUpdate = Find(type, "LateUpdate");
			info.OnDisable = Find(type, "OnDisable");
			info.OnDestroy = Find(type, "OnDestroy");
			info.Ticks = info.Start is not null || info.Update is not null || info.LateUpdate is not null;
			List<Type> required = new List<Type>();
			foreach (RequireComponent attribute in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (attribute.m_Type0 is not null) required.Add(attribute.m_Type0);
			}
			info.Required = required.ToArray();
			List<FieldInfo> fields = new List<FieldInfo>();
			for (Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = f.IsPublic ? !f.IsDefined(typeof(NonSerializedAttribute), false) : f.IsDefined(typeof(SerializeField), true);
					if (serialized && !f.IsInitOnly && IsSerializable(f.FieldType)) fields.Add(f);
				}
			}
			info.Serialized = fields.ToArray();
			_cache[type] = info;
			return info;
		}

		private static MethodInfo Find(Type type, string name)
		{
			for (Type t = type; t is not null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m is not null) return m;
			}
			return null;
		}

		/// <summary>
		/// Types Unity keeps in a scene or prefab: values, strings, engine objects, [Serializable]
		/// classes, and arrays or lists of those.
		/// </summary>
		public static bool IsSerializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsGenericType) return false;
			return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}

		/// <summary>
		/// Component classes an inspector reference is looked up for (not Component, Behaviour,
		/// MonoBehaviour or Transform themselves).
		/// </summary>
		public static bool IsReferable(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.ContainsGenericParameters
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform);
		}

		/// <summary>
		/// Concrete referable component classes: those the stand-in may add where a prefab would hold one.
		/// </summary>
		public static bool CanAutoCreate(Type t)
		{
			return IsReferable(t) && !t.IsAbstract;
		}

		/// <summary>
		/// Whether the class is, or derives from, the game's class of that simple name.
		/// </summary>
		public static bool DerivesFrom(Type t, string className)
		{
			for (; t is not null; t = t.BaseType)
			{
				if (t.Name == className) return true;
			}
			return false;
		}
	}
}

namespace UnityEngine
{
	/// <summary>
	/// Simulated time: each frame adds FrameLoop.Step (scaled by timeScale for time and deltaTime,
	/// as WaitForSeconds is; unscaled for realtimeSinceStartup and unscaledDeltaTime).
	/// </summary>
	public static class Time
	{
		internal static double _time;
		internal static double _realtime;

		public static float time
		{
			get { return (float)_time; }
		}

		public static float deltaTime
		{
			get { return FrameLoop.Step * timeScale; }
		}

		public static float unscaledDeltaTime
		{
			get { return FrameLoop.Step; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)_realtime; }
		}

		public static float timeScale { get; set; } = 1f;

		internal static void Reset()
		{
			_time = 0;
			_realtime = 0;
			timeScale = 1f;
		}
	}

	/// <summary>
	/// No keyboard or mouse here: keys and clicks are pressed for one frame by the command loop.
	/// </summary>
	public static class Input
	{
		private static readonly HashSet<KeyCode> _keysPressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
		private static bool _clickPressed;
		private static bool _clickNow;

		/// <summary>
		/// The key counts as pressed down during the next frame.
		/// </summary>
		public static void PressKeyForOneFrame(KeyCode key)
		{
			_keysPressed.Add(key);
		}

		/// <summary>
		/// Mouse button 0 counts as going down and up during the next frame.
		/// </summary>
		public static void ClickForOneFrame()
		{
			_clickPressed = true;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return _keysDown.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && _clickNow;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && _clickNow;
		}

		internal static void BeginFrame()
		{
			_keysDown.UnionWith(_keysPressed);
			_keysPressed.Clear();
			_clickNow = _clickPressed;
			_clickPressed = false;
		}

		internal static void EndFrame()
		{
			_keysDown.Clear();
			_clickNow = false;
		}

		internal static void Reset()
		{
			_keysPressed.Clear();
			_keysDown.Clear();
			_clickPressed = false;
			_clickNow = false;
		}
	}
}
