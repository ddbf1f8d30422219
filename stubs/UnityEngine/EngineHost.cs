// Stand-in for the Unity player (not Unity itself): the host's side of the engine. It keeps the
// world, runs frames (Start, Update, Invoke, coroutines, then destroys and scene loads at the end of
// the frame), delivers keys and pointer presses, and hands scene loads to whoever builds scenes.
// The example and the tests drive the game through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public float repeat;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double at;
			public long frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static int pendingLoad = -1;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static double clock;
		static long frame;
		static GameObject pressed;

		/// <summary>What happened, a line each: logs, errors, sounds, addresses, PlayerPrefs writes, scene loads.</summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>The build list: scene names by build index.</summary>
		public static string[] Scenes = new string[0];

		/// <summary>Builds the scene of a build index once the old scene is gone.</summary>
		public static Action<int> BuildScene;

		/// <summary>Asked for a component that an object lacks; null leaves the answer null.</summary>
		public static Func<GameObject, Type, Component> MissingComponent;

		/// <summary>Asked for a child index that a transform lacks; null makes GetChild throw.</summary>
		public static Func<Transform, int, Transform> MissingChild;

		public static bool QuitRequested;

		public static IReadOnlyList<GameObject> Objects => objects;

		public static IReadOnlyList<Component> ComponentsOf(GameObject gameObject) => gameObject.components;

		internal static void Report(string line) => Log.Add(line);

		/// <summary>The components of the active objects, in the order the objects were made.</summary>
		public static IEnumerable<Component> ActiveComponents() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components);

		/// <summary>Adds a component as a scene file would: what [RequireComponent] names first, then Awake and OnEnable on an active object.</summary>
		public static Component AddComponent(GameObject gameObject, Type type, bool enabled)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!gameObject.components.Any(required.type.IsInstanceOfType)) AddComponent(gameObject, required.type, true);
			}
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = gameObject;
			gameObject.components.Add(component);
			if (component is Behaviour behaviour)
			{
				behaviour.isEnabled = enabled;
				if (gameObject.activeInHierarchy) Wake(behaviour);
			}
			return component;
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.isEnabled) Send(b, "OnEnable");
		}

		internal static void Activated(GameObject g, bool active)
		{
			foreach (var b in g.components.OfType<Behaviour>().ToList())
			{
				if (active) Wake(b);
				else if (b.isEnabled && b.awoken) Send(b, "OnDisable");
			}
			if (!active) routines.RemoveAll(r => r.owner.gameObject == g);
		}

		static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out var method))
			{
				for (var t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[(type, name)] = method;
			}
			return method;
		}

		internal static bool Finds(Component c, string name) => !string.IsNullOrEmpty(name) && Method(c.GetType(), name) != null;

		/// <summary>Calls a message method by name, whatever its access; an exception is logged as Unity logs it.</summary>
		internal static void Send(Component c, string name)
		{
			if (!Finds(c, name)) return;
			try
			{
				if (Method(c.GetType(), name).Invoke(c, null) is IEnumerator routine && c is MonoBehaviour owner) owner.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat) =>
			invokes.Add(new Invocation { owner = owner, method = method, at = clock + time, repeat = repeat });

		internal static void Resume(Routine r)
		{
			if (!routines.Contains(r)) routines.Add(r);
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			r.at = clock + ((r.body.Current as WaitForSeconds)?.seconds ?? 0f);
			r.frame = frame;
		}

		static bool Live(Behaviour b) => !b.destroyed && b.isEnabled && b.gameObject.activeInHierarchy;

		static bool Due(double at) => clock + 1e-6 >= at;

		/// <summary>One frame: Start where due, Update, due Invokes, coroutines, then destroys and a scene load.</summary>
		public static void Step(float seconds = 1f / 60f)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			var live = ActiveComponents().OfType<MonoBehaviour>().Where(b => b.isEnabled).ToList();
			foreach (var b in live.Where(b => !b.started))
			{
				if (!Live(b)) continue;
				b.started = true;
				Send(b, "Start");
			}
			foreach (var b in live)
			{
				if (b.started && Live(b)) Send(b, "Update");
			}
			foreach (var i in invokes.Where(i => Due(i.at)).ToList())
			{
				if (!invokes.Contains(i)) continue;
				if (i.repeat > 0f) i.at += i.repeat;
				else invokes.Remove(i);
				if (!i.owner.destroyed) Send(i.owner, i.method);
			}
			foreach (var r in routines.Where(r => Due(r.at) && r.frame < frame).ToList())
			{
				if (routines.Contains(r)) Resume(r);
			}
			foreach (var o in destroyQueue.ToList()) Remove(o);
			destroyQueue.Clear();
			keys.Clear();
			if (pendingLoad >= 0) Load();
		}

		static void Load()
		{
			int index = pendingLoad;
			pendingLoad = -1;
			foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Remove(g);
			Application.loadedLevel = index;
			Report("scene: " + Scenes[index]);
			BuildScene?.Invoke(index);
		}

		static void Remove(Object o)
		{
			if (o is GameObject g)
			{
				foreach (var s in g.Subtree().ToList())
				{
					Destroyed(s);
					objects.Remove(s);
				}
				g.transform.parent = null;
			}
			else if (o is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			invokes.RemoveAll(i => i.owner.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
		}

		/// <summary>Marks the object and its components destroyed, so that they compare equal to null.</summary>
		static void Destroyed(GameObject g)
		{
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
		}

		/// <summary>Keeps PlayerPrefs in a file between runs, as Unity keeps them: read now, written on each change.</summary>
		public static void KeepPrefs(string path)
		{
			PlayerPrefs.file = path;
			if (!File.Exists(path)) return;
			foreach (var pair in File.ReadAllLines(path).Select(line => line.Split('='))) PlayerPrefs.values[pair[0]] = int.Parse(pair[1]);
		}

		/// <summary>Runs frames at 60 a second.</summary>
		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60f); i > 0; i--) Step();
		}

		/// <summary>Holds a key down for one frame.</summary>
		public static void Key(KeyCode key)
		{
			keys.Add(key);
			Step();
		}

		/// <summary>Presses the active object with an enabled BoxCollider under the pointer, nearest the camera.</summary>
		public static void Down(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y);
			pressed = objects.Where(g => g.activeInHierarchy && g.components.OfType<BoxCollider>().Any(c => c.isEnabled && Under(c.bounds, x, y)))
				.OrderBy(g => g.transform.position.z).FirstOrDefault();
			Pointer("OnMouseDown");
		}

		static bool Under(Bounds b, float x, float y) => b.min.x <= x && x <= b.max.x && b.min.y <= y && y <= b.max.y;

		public static void Drag(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y);
			Pointer("OnMouseDrag");
		}

		public static void Up()
		{
			Pointer("OnMouseUp");
			pressed = null;
		}

		static void Pointer(string message)
		{
			if (pressed != null)
			{
				foreach (var b in pressed.components.OfType<MonoBehaviour>().Where(b => b.isEnabled).ToList()) Send(b, message);
			}
			Step();
		}

		/// <summary>Destroys the world, empties PlayerPrefs, the log and the clock; the build list and hooks stay.</summary>
		public static void Reset()
		{
			objects.ForEach(Destroyed);
			objects.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			routines.Clear();
			keys.Clear();
			Log.Clear();
			PlayerPrefs.values.Clear();
			pendingLoad = -1;
			clock = 0;
			frame = 0;
			pressed = null;
			QuitRequested = false;
			Time.timeScale = 1f;
			Application.loadedLevel = 0;
			Input.mousePosition = new Vector3(0f, 0f);
		}
	}
}
