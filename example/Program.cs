// The start: does the host's part for the game's scripts on the engine stand-in. It loads a scene
// of the build list (the first, or the one named), then reads commands, one a line, and after each
// prints what changed: see README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static int Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Install();
		EngineHost.KeepPrefs("PlayerPrefs.txt");
		var before = Snapshot();
		if (args.Length > 0) Application.LoadLevel(args[0]);
		else Application.LoadLevel(0);
		EngineHost.Step();
		// A scene built or laid out starts with the next frame, which the next command that runs
		// frames (or the end of input) first runs, so that layout comes before Start as in a scene file.
		bool pending = Report(before);
		if (Scenes.Controller == null) return 1;
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			bool layout = Layout.Contains(words[0]);
			while (pending && !layout) pending = Frame();
			Console.WriteLine("> " + line);
			before = Snapshot();
			try
			{
				Run(words);
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("  ? " + e.Message);
			}
			pending = Report(before) || layout;
		}
		while (pending && !EngineHost.QuitRequested) pending = Frame();
		return 0;
	}

	/// <summary>The commands that lay out a scene, as its file would, and run no frame.</summary>
	static readonly string[] Layout = { "show", "hide", "parent", "set", "add" };

	/// <summary>Runs one frame and reports it; true when it loaded a scene.</summary>
	static bool Frame()
	{
		var before = Snapshot();
		EngineHost.Step();
		return Report(before);
	}

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static void Run(string[] words)
	{
		switch (words[0])
		{
			case "key":
				EngineHost.Key(Enum.Parse<KeyCode>(words[1]));
				break;
			case "add":
				Scenes.Add(words[1], words.Length > 3 ? Number(words[2]) : 0f, words.Length > 3 ? Number(words[3]) : 0f);
				break;
			case "show":
			case "hide":
				Scenes.Find(words[1]).SetActive(words[0] == "show");
				break;
			case "parent":
				var child = Scenes.Find(words[1]).transform;
				var parent = Scenes.Find(words[2]).transform;
				for (var above = parent; above != null; above = above.parent)
					if (above == child) throw new ArgumentException(words[1] + " cannot go under itself or its own children");
				child.parent = parent;
				break;
			case "set":
				Set(Scenes.Find(words[1]), words[2], words.Skip(3).ToArray());
				break;
			case "down":
				EngineHost.Down(Number(words[1]), Number(words[2]));
				break;
			case "drag":
				EngineHost.Drag(Number(words[1]), Number(words[2]));
				break;
			case "up":
				EngineHost.Up();
				break;
			case "wait":
				EngineHost.Wait(Number(words[1]));
				break;
			default:
				Press(words);
				break;
		}
	}

	/// <summary>What a scene file sets on an object: a script's public field or property, by the script's type name.</summary>
	static void Set(GameObject target, string typeAndMember, string[] value)
	{
		int dot = typeAndMember.LastIndexOf('.');
		var type = dot > 0 ? Scenes.Script(typeAndMember.Substring(0, dot)) : null;
		var owner = type == null ? throw new ArgumentException("no script " + typeAndMember) : Scenes.Component(target, type);
		string member = typeAndMember.Substring(dot + 1);
		var field = type.GetField(member);
		var property = type.GetProperty(member);
		if (field != null) field.SetValue(owner, Value(field.FieldType, value));
		else if (property != null) property.SetValue(owner, Value(property.PropertyType, value));
		else throw new ArgumentException("no member " + member + " in " + type.Name);
	}

	/// <summary>A value typed as a scene file holds it: a number, flag, word or enum name, x y [z], r g b a, objects' paths, or none.</summary>
	static object Value(Type type, string[] words)
	{
		if (words[0] == "none" && !type.IsValueType) return null;
		if (type == typeof(GameObject)) return Scenes.Find(words[0]);
		if (type == typeof(GameObject[])) return words.Select(Scenes.Find).ToArray();
		if (typeof(Component).IsAssignableFrom(type)) return Scenes.Component(Scenes.Find(words[0]), type);
		if (type == typeof(Vector3)) return new Vector3(Number(words[0]), Number(words[1]), words.Length > 2 ? Number(words[2]) : 0f);
		if (type == typeof(Color)) return new Color(Number(words[0]), Number(words[1]), Number(words[2]), Number(words[3]));
		if (type.IsEnum) return Enum.Parse(type, words[0]);
		if (!type.IsPrimitive && type != typeof(string)) throw new ArgumentException("set takes no " + type.Name);
		return Convert.ChangeType(words[0], type, CultureInfo.InvariantCulture);
	}

	/// <summary>A button press or an animation event: the method of the controller, or else of the first active script that has it, with its int where it takes one.</summary>
	static void Press(string[] words)
	{
		var receiver = new Component[] { Scenes.Controller }.Concat(EngineHost.ActiveComponents())
			.FirstOrDefault(c => Button(c, words) != null)
			?? throw new ArgumentException("no button " + words[0] + " in " + Scenes.Controller.GetType().Name + " or an active script");
		try
		{
			Button(receiver, words).Invoke(receiver, words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
		}
		catch (TargetInvocationException e)
		{
			Debug.LogError(e.InnerException);
		}
		EngineHost.Step();
	}

	static MethodInfo Button(Component c, string[] words) => c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
		.FirstOrDefault(m => m.Name == words[0] && m.DeclaringType.Namespace == null && m.GetParameters().Length == words.Length - 1);

	static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

	/// <summary>Each object's state as named values: shown, place, size, turn and its components.</summary>
	static Dictionary<GameObject, Dictionary<string, string>> Snapshot()
	{
		var all = new Dictionary<GameObject, Dictionary<string, string>>();
		foreach (var g in EngineHost.Objects) all[g] = State(g);
		return all;
	}

	static Dictionary<string, string> State(GameObject g)
	{
		var state = new Dictionary<string, string>
		{
			["shown"] = g.activeSelf ? "shown" : "hidden",
			["position"] = "moved to " + g.transform.position,
			["scale"] = "scaled to " + g.transform.localScale,
			["rotation"] = "turned to " + g.transform.rotation.eulerAngles.z.ToString("0.#"),
		};
		foreach (var c in EngineHost.ComponentsOf(g).OfType<Behaviour>())
		{
			var name = c.GetType().Name;
			state[name] = name + (c.enabled ? " on" : " off");
			if (c is Button b) state[name + ".interactable"] = b.interactable ? "interactable" : "not interactable";
			if (c is Animator a && a.state != null) state[name + ".state"] = "plays " + a.state;
			if (c is tk2dSprite s) state[name + ".sprite"] = "sprite " + s.spriteName + " alpha " + s.color.a.ToString("0.##") + " scale " + s.scale;
			if (c is tk2dCamera z) state[name + ".zoom"] = "zoom " + z.ZoomFactor.ToString("0.###");
			if (c is AudioSource m && m.mute) state[name + ".mute"] = "muted";
		}
		return state;
	}

	static readonly Dictionary<string, string> Blank = new Dictionary<string, string>
	{
		["shown"] = "hidden", ["position"] = "moved to (0, 0, 0)", ["scale"] = "scaled to (1, 1, 1)", ["rotation"] = "turned to 0"
	};

	static float timeScale = 1f;

	static bool Report(Dictionary<GameObject, Dictionary<string, string>> before)
	{
		foreach (var line in EngineHost.Log) Console.WriteLine("  " + line);
		if (Time.timeScale != timeScale) Console.WriteLine("  time scale " + (timeScale = Time.timeScale));
		bool loaded = EngineHost.Log.Any(l => l.StartsWith("scene: "));
		EngineHost.Log.Clear();
		foreach (var g in EngineHost.Objects)
		{
			var old = before.TryGetValue(g, out var o) ? o : Blank;
			var now = State(g);
			var changes = now.Where(kv => !old.TryGetValue(kv.Key, out var v) || v != kv.Value).Select(kv => kv.Value)
				.Concat(old.Keys.Where(k => !now.ContainsKey(k) && !k.Contains('.') && k != nameof(iTween)).Select(k => k + " removed")).ToList();
			if (changes.Count > 0) Console.WriteLine("  " + Path(g) + ": " + string.Join(", ", changes));
		}
		if (!loaded)
		{
			foreach (var g in before.Keys.Where(g => !EngineHost.Objects.Contains(g))) Console.WriteLine("  " + g.name + ": destroyed");
		}
		return loaded;
	}
}
