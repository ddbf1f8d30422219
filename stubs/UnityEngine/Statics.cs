// Stand-in for the Unity engine's static services (not Unity itself): Input, Time, PlayerPrefs
// (in memory, or in a file the host names), Application, SceneManager and Debug. Scene loads are
// handed to EngineHost.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) => EngineHost.keys.Contains(key);
	}

	public static class Time
	{
		/// <summary>The frame's seconds times timeScale.</summary>
		public static float deltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1f;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		/// <summary>The file that keeps them between runs, a "key=value" line each; null keeps them in memory.</summary>
		internal static string file;

		public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
			EngineHost.Report("pref: " + key + " = " + value);
		}
	}

	public static class Application
	{
		/// <summary>The build index of the scene loaded last.</summary>
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name) =>
			LoadLevel(Array.FindIndex(EngineHost.Scenes, s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase)), name);

		public static void LoadLevel(int index) => LoadLevel(index, "#" + index);

		static void LoadLevel(int index, string name)
		{
			if (index < 0 || index >= EngineHost.Scenes.Length) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			else EngineHost.pendingLoad = index;
		}

		public static void OpenURL(string url) => EngineHost.Report("url: " + url);

		public static void Quit()
		{
			EngineHost.QuitRequested = true;
			EngineHost.Report("quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message) => EngineHost.Report("log: " + message);

		public static void LogError(object message) => EngineHost.Report("error: " + message);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(sceneBuildIndex);
	}
}
