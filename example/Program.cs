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
		var before = Snapshot();
		if (args.Length > 0) Application.LoadLevel(args[0]);
		else Application.LoadLevel(0);
		EngineHost.Step();
		EngineHost.Step();
		Report(before);
		if (Scenes.Controller == null) return 1;
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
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
			if (EngineHost.Log.Any(l => l.StartsWith("scene: "))) EngineHost.Step();
			Report(before);
		}
		return 0;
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
				EngineHost.Step();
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

	/// <summary>A button press: the controller's method, with its int where it takes one.</summary>
	static void Press(string[] words)
	{
		var method = Scenes.Controller.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == words.Length - 1)
			?? throw new ArgumentException("no button " + words[0] + " in " + Scenes.Controller.GetType().Name);
		try
		{
			method.Invoke(Scenes.Controller, words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
		}
		catch (TargetInvocationException e)
		{
			Debug.LogError(e.InnerException);
		}
		EngineHost.Step();
	}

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
			if (c is tk2dSprite s) state[name + ".sprite"] = "sprite " + s.spriteName + " alpha " + s.color.a.ToString("0.##");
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

	static void Report(Dictionary<GameObject, Dictionary<string, string>> before)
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
	}
}
