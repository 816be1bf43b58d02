// Stand-in for the Unity engine (which can't be had here): the frame loop, scene loading,
// coroutines, plain physics with triggers, and the hooks a host program uses to build scenes,
// feed input and read what the game drew. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct GuiEntry
	{
		public string kind;
		public string text;
		public Rect rect;
	}

	public static class Host
	{
		public const float deltaTime = 0.02f;
		public static string[] SceneNames = new string[0];
		public static Action<string> BuildScene;
		public static TextWriter Output = Console.Out;
		public static readonly List<string> Errors = new List<string>();
		public static string PrefsFile = "playerprefs.txt";
		// Unity's Script Execution Order setting: lower runs first; unlisted scripts run at 0.
		public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

		// Input for the coming frame, set by the host.
		public static readonly HashSet<string> Keys = new HashSet<string>();
		public static Vector2 Stick;
		public static Touch[] Touches = new Touch[0];
		public static string Click;
		public static string Typed;
		public static List<GuiEntry> LastGui = new List<GuiEntry>();
		public static bool QuitRequested;

		internal static int frame;
		internal static double time;
		internal static int loadedLevel = -1;
		internal static readonly HashSet<string> previousKeys = new HashSet<string>();
		internal static List<GuiEntry> gui = new List<GuiEntry>();
		internal static bool clickUsed;
		internal static Vector2 guiOffset;
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly HashSet<GameObject> inScene = new HashSet<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<MonoBehaviour> behaviours;
		static List<Rigidbody> bodies;
		static List<Collider> triggers;
		static string pendingLoad;
		static bool loading;

		internal static IEnumerable<GameObject> Scene { get { return scene; } }
		public static string LoadedScene { get { return loadedLevel < 0 ? null : SceneNames[loadedLevel]; } }

		public static void Reset()
		{
			foreach (GameObject g in scene.ToArray()) Kill(g);
			scene.Clear();
			inScene.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			touching.Clear();
			Errors.Clear();
			Keys.Clear();
			previousKeys.Clear();
			Touches = new Touch[0];
			Stick = Vector2.zero;
			Click = null;
			Typed = null;
			LastGui = new List<GuiEntry>();
			QuitRequested = false;
			pendingLoad = null;
			loadedLevel = -1;
			frame = 0;
			time = 0;
			PlayerPrefs.Forget();
		}

		internal static void Register(GameObject g)
		{
			Changed();
			scene.Add(g);
			inScene.Add(g);
		}

		// Takes a built object out of the scene so that it serves only as a prefab.
		public static void Prefab(GameObject g)
		{
			Changed();
			scene.Remove(g);
			inScene.Remove(g);
			foreach (Transform child in g.transform.children) Prefab(child.gameObject);
		}

		public static void Load(string name)
		{
			foreach (GameObject g in scene.ToArray())
				if (!g.transform.root.gameObject.keep) Kill(g);
			loadedLevel = Array.IndexOf(SceneNames, name);
			Debug.Log("scene: " + name);
			loading = true;
			try { BuildScene(name); }
			finally { loading = false; }
			foreach (GameObject g in scene.ToArray()) AwakeAll(g);
			DestroyPending();
		}

		internal static void RequestLoad(string name) { pendingLoad = name; }

		internal static void AwakeAll(GameObject g)
		{
			if (loading || !inScene.Contains(g) || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken && !b.destroyed)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
			}
			foreach (Transform child in g.transform.children.ToArray()) AwakeAll(child.gameObject);
		}

		internal static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			if (!original.activeSelf) copy.SetActive(false);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			for (int i = 1; i < original.components.Count; i++)
			{
				Component c = original.components[i].Copy();
				c.owner = copy;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null)
				{
					b.awoken = b.started = false;
					b.update = b.onGui = null;
				}
				copy.components.Add(c);
				map[original.components[i]] = c;
				Changed();
			}
			foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform, map);
			if (parent == null)
				foreach (Object o in map.Values)
					if (o is MonoBehaviour) Remap(o, map);
			return copy;
		}

		// References into the original hierarchy point at the copy, as Unity's Instantiate does.
		static void Remap(Object o, Dictionary<Object, Object> map)
		{
			for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only fields that hold a single Object are remapped; arrays and lists keep
					// pointing at the originals, whereas Unity's Instantiate remaps references
					// inside them too.
					Object value = f.GetValue(o) as Object;
					Object copy;
					if (!ReferenceEquals(value, null) && map.TryGetValue(value, out copy)) f.SetValue(o, copy);
				}
		}

		internal static void Destroy(Object o) { if (!ReferenceEquals(o, null)) toDestroy.Add(o); }

		static void DestroyPending()
		{
			foreach (Object o in toDestroy.ToArray())
			{
				Component c = o as Component;
				if (c != null)
				{
					Changed();
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
				else Kill((GameObject)o);
			}
			toDestroy.Clear();
		}

		static void Kill(GameObject g)
		{
			Changed();
			foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			scene.Remove(g);
			inScene.Remove(g);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			Resume(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Report(e);
				co.done = true;
				return;
			}
			object y = co.routine.Current;
			co.yieldedFrame = frame;
			co.waitingOn = null;
			co.resumeAt = 0;
			if (y is WaitForSeconds) co.resumeAt = time + ((WaitForSeconds)y).seconds - 1e-6;
			else if (y is IEnumerator) co.waitingOn = StartCoroutine(co.owner, (IEnumerator)y);
			else if (y is Coroutine) co.waitingOn = y;
		}

		static bool Alive(MonoBehaviour b) { return !b.destroyed && inScene.Contains(b.gameObject); }

		static bool Runs(MonoBehaviour b) { return Alive(b) && b.enabled && b.gameObject.activeInHierarchy; }

		// Rebuilt only when objects or components come or go.
		static List<MonoBehaviour> Behaviours()
		{
			if (behaviours == null)
			{
				behaviours = new List<MonoBehaviour>();
				bodies = new List<Rigidbody>();
				triggers = new List<Collider>();
				foreach (GameObject g in scene)
					foreach (Component c in g.components)
					{
						if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
						if (c is Rigidbody) bodies.Add((Rigidbody)c);
						if (c is Collider && ((Collider)c).isTrigger) triggers.Add((Collider)c);
					}
				behaviours = behaviours.OrderBy(b => { int order; ExecutionOrder.TryGetValue(b.GetType(), out order); return order; }).ToList();
			}
			return behaviours;
		}

		internal static void Changed() { behaviours = null; }

		// The script's message method with that many parameters, found by name as Unity does.
		static MethodInfo Method(Type type, string message, int parameters)
		{
			MethodInfo m;
			(Type, string, int) key = (type, message, parameters);
			if (!methods.TryGetValue(key, out m))
			{
				m = null;
				foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (candidate.Name == message && candidate.GetParameters().Length == parameters) { m = candidate; break; }
				methods[key] = m;
			}
			return m;
		}

		// Update and OnGUI run every frame, so each behaviour keeps its own delegate.
		static void Call(MonoBehaviour b, ref Action cached, string message)
		{
			if (cached == null)
			{
				MethodInfo m = Method(b.GetType(), message, 0);
				cached = m == null || m.ReturnType != typeof(void) ? () => { } : (Action)Delegate.CreateDelegate(typeof(Action), b, m);
			}
			try { cached(); }
			catch (Exception e) { Report(e); }
		}

		internal static object Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), message, args.Length);
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		static void Report(Exception e)
		{
			string text = e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace;
			Errors.Add(text);
			Output.WriteLine(text);
		}

		// One frame: Start, physics, Update, coroutines, OnGUI, then destroys and a pending load.
		public static void Frame()
		{
			frame++;
			time = frame * (double)deltaTime;
			bool startedOne = true;
			while (startedOne)
			{
				startedOne = false;
				foreach (MonoBehaviour b in Behaviours().ToArray())
					if (!b.started && Runs(b))
					{
						b.started = startedOne = true;
						IEnumerator routine = Send(b, "Start") as IEnumerator;
						if (routine != null) StartCoroutine(b, routine);
					}
			}
			// Exactly one physics step of 0.02 s per frame; Frame sends no FixedUpdate or
			// LateUpdate, which Unity calls every physics step and every frame.
			PhysicsStep();
			foreach (MonoBehaviour b in Behaviours().ToArray())
				if (b.started && Runs(b)) Call(b, ref b.update, "Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !Alive(co.owner)) { co.done = true; continue; }
				Coroutine waited = co.waitingOn as Coroutine;
				if (co.yieldedFrame < frame && time >= co.resumeAt && (waited == null || waited.done)) Resume(co);
			}
			coroutines.RemoveAll(co => co.done);
			gui = new List<GuiEntry>();
			clickUsed = false;
			// OnGUI runs once per frame here; Unity may call it several times a frame, once per
			// GUI event.
			foreach (MonoBehaviour b in Behaviours().ToArray())
				if (b.started && Runs(b)) Call(b, ref b.onGui, "OnGUI");
			LastGui = gui;
			if (Click != null && !clickUsed) Debug.Log("(no button '" + Click + "' on screen)");
			Click = null;
			Typed = null;
			previousKeys.Clear();
			previousKeys.UnionWith(Keys);
			DestroyPending();
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				Load(name);
			}
		}

		public static void Wait(float seconds)
		{
			int frames = (int)Math.Round(seconds / deltaTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		// Loose rigidbodies move by their velocity; a rigidbody's collider in a trigger sends
		// OnTriggerEnter on the first step and OnTriggerStay on later ones.
		static void PhysicsStep()
		{
			Behaviours();
			foreach (Rigidbody body in bodies.ToArray())
			{
				if (!body.gameObject.activeInHierarchy) continue;
				Collider own = body.GetComponent<Collider>();
				if (body.transform.parent == null) body.Step(own);
				if (own == null) continue;
				// Only triggers are tested; unlike Unity, bodies never collide with solid
				// colliders and no OnCollision messages are sent.
				foreach (Collider trigger in triggers.ToArray())
				{
					if (trigger.gameObject == body.gameObject || !trigger.gameObject.activeInHierarchy) continue;
					(Collider, Collider) pair = (own, trigger);
					if (own.Overlaps(trigger))
					{
						string message = touching.Add(pair) ? "OnTriggerEnter" : "OnTriggerStay";
						SendAll(trigger.gameObject, message, own);
						SendAll(body.gameObject, message, trigger);
					}
					else if (touching.Remove(pair))
					{
						// OnTriggerExit goes to the trigger's object only; Unity sends it to the
						// body's object as well.
						SendAll(trigger.gameObject, "OnTriggerExit", own);
					}
				}
			}
		}

		static void SendAll(GameObject g, string message, Collider other)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && Alive((MonoBehaviour)c)) Send((MonoBehaviour)c, message, other);
		}

		internal static void AddGui(string kind, string text, Rect rect)
		{
			rect.x += guiOffset.x;
			rect.y += guiOffset.y;
			gui.Add(new GuiEntry { kind = kind, text = text, rect = rect });
		}

		// What the game shows besides its GUI pass: GUIText lines and shown GUITextures.
		public static List<string> ShownTexts()
		{
			List<string> shown = new List<string>();
			foreach (GameObject g in scene)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
					{
						if (c is GUIText && ((GUIText)c).enabled) shown.Add(((GUIText)c).text);
						if (c is GUITexture && ((GUITexture)c).enabled && ((GUITexture)c).texture) shown.Add(((GUITexture)c).texture.name);
					}
			return shown;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02, whereas Unity's deltaTime is the measured time of the last frame.
		/// </summary>
		public static float deltaTime { get { return Host.deltaTime; } }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1024 x 768, whereas Unity reports the actual window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static bool GetKey(string name) { return Host.Keys.Contains(name); }
		public static bool GetKeyDown(string name) { return Host.Keys.Contains(name) && !Host.previousKeys.Contains(name); }
		public static int touchCount { get { return Host.Touches.Length; } }
		public static Touch GetTouch(int index) { return Host.Touches[index]; }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Host.loadedLevel; } }
		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static void LoadLevel(int index) { Host.RequestLoad(Host.SceneNames[index]); }
		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Output.WriteLine(message); }
		/// <summary>
		/// Printed like Log, with nothing marking it as a warning, unlike Unity's console.
		/// </summary>
		public static void LogWarning(object message) { Host.Output.WriteLine(message); }
	}

	// Kept in one file, a "key<TAB>value" line each, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values()
		{
			if (values == null || loadedFrom != Host.PrefsFile)
			{
				values = new Dictionary<string, string>();
				loadedFrom = Host.PrefsFile;
				if (File.Exists(loadedFrom))
					foreach (string line in File.ReadAllLines(loadedFrom))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
			}
			return values;
		}

		internal static void Forget() { values = null; }

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values()) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(loadedFrom, lines);
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}
		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		/// <summary>
		/// Each change is written to the file at once; Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits.
		/// </summary>
		public static void SetString(string key, string value) { Values()[key] = value; Save(); }
		public static void DeleteKey(string key) { if (Values().Remove(key)) Save(); }
	}
}
