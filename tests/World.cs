using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world for each test: the stand-in emptied, the game's singletons cleared, and helpers
/// that wire objects as a scene file would. A test fails if a script threw while the host ran it.
/// </summary>
public abstract class World : IDisposable
{
	protected World()
	{
		EngineHost.Reset();
		EngineHost.MissingComponent = null;
		EngineHost.MissingChild = null;
		EngineHost.BuildScene = null;
		EngineHost.Scenes = Scenes.BuildList;
		foreach (var field in typeof(GameManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => f.FieldType == f.DeclaringType && !f.IsInitOnly && !f.IsLiteral))
		{
			field.SetValue(null, null);
		}
		var camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
	}

	public void Dispose()
	{
		var error = EngineHost.Log.FirstOrDefault(line => line.Contains("Exception"));
		Assert.True(error == null, error);
	}

	protected static GameManager Game => GameManager.Instance;

	/// <summary>An object at x, y with the given children, shown or hidden.</summary>
	protected static GameObject Obj(string name, float x = 0f, float y = 0f, bool active = true, params GameObject[] children)
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y);
		foreach (var c in children) c.transform.parent = g.transform;
		g.SetActive(active);
		return g;
	}

	/// <summary>An object holding the components, all enabled.</summary>
	protected static GameObject With(string name, params Type[] components)
	{
		var g = Obj(name);
		foreach (var t in components) EngineHost.AddComponent(g, t, true);
		return g;
	}

	/// <summary>A script added to a hidden object, its fields set, then the object shown, as a scene loads it.</summary>
	protected static T Load<T>(GameObject g, Action<T> wire) where T : MonoBehaviour
	{
		bool active = g.activeSelf;
		g.SetActive(false);
		var script = (T)EngineHost.AddComponent(g, typeof(T), true);
		wire(script);
		g.SetActive(active);
		return script;
	}

	/// <summary>Loads a scene of the build list through the example's scene building.</summary>
	protected static T Scene<T>(string name) where T : MonoBehaviour
	{
		Scenes.Install();
		Application.LoadLevel(name);
		EngineHost.Step();
		EngineHost.Step();
		return (T)Scenes.Controller;
	}

	/// <summary>A tool or effect placed as the example's add places it, its empty fields given blank placeholders.</summary>
	protected static T Tool<T>(float x, float y) where T : Component
	{
		Scenes.Install();
		return (T)Scenes.Add(typeof(T).Name, x, y);
	}

	/// <summary>A tool of the DMC kind: its tip (collidingObject) on it, sliding in to where it is placed, clicking the scene's button.</summary>
	protected static T Dmc<T>(float x, float y, MonoBehaviour scene, string onClick) where T : MonoBehaviour
	{
		var tool = Tool<T>(x, y);
		dynamic d = tool;
		d.XPos_moveOnActive = x;
		d.collidingObject.transform.parent = tool.transform;
		d.targetObject = scene.gameObject;
		d.targetFunctionOnClick = onClick;
		EngineHost.Wait(1.1f);
		return tool;
	}

	/// <summary>Shows the first placeholders in a row at height y, 1.5 apart, as drop spots.</summary>
	protected static GameObject[] Spots(GameObject[] placeholders, int count, float y)
	{
		for (int i = 0; i < count; i++)
		{
			placeholders[i].SetActive(true);
			placeholders[i].transform.position = new Vector3(1.5f * i - 4f, y);
		}
		return placeholders;
	}

	/// <summary>Presses the tool where it is, drags it through the points, then releases it.</summary>
	protected static void DragTo(Component tool, params Vector3[] points)
	{
		var at = tool.transform.position;
		EngineHost.Down(at.x, at.y);
		foreach (var p in points) EngineHost.Drag(p.x, p.y);
		EngineHost.Up();
	}

	protected static void Show(params GameObject[] objects)
	{
		foreach (var g in objects) g.SetActive(true);
	}

	protected static bool Logged(string text) => EngineHost.Log.Any(line => line.Contains(text));
}
