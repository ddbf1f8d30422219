// The host's part of building scenes, standing in for Unity's scene files, which cannot be had here:
// the build list, and each scene built on load from a camera, the kept music and the scene's
// controller, whose empty fields get blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static readonly string[] BuildList =
	{
		"PrivacyPolicy", "mainScene", "StageSelection", "MainMenu", "LevelSelection", "NurseMakeOver", "BackBoneXray",
		"BackTreatMent", "BackBoneSurgery", "ChestTreatment", "ChestSurgery", "ChestBoneScene", "StitchingScene",
		"checkUpScene", "SkinCuttingScene", "RibsCuttingScene", "HeartReplaceScene", "RibsJoiningScene",
		"skinJoiningScene", "SmilyFace", "Cleaning", "StuntScene", "CheckUpBone", "BoneCureScene", "LastScene"
	};

	/// <summary>Controllers whose names differ from their scenes'; the others match ignoring case.</summary>
	static readonly Dictionary<string, string> Controllers = new Dictionary<string, string>
	{
		["PrivacyPolicy"] = "PrivacyPolicyScript", ["SmilyFace"] = "SmilyScene", ["Cleaning"] = "HeartCleaning", ["CheckUpBone"] = "BoneCheckUpScene"
	};

	/// <summary>How many placeholders fill a GameObject[] field: enough for the thirteen stages.</summary>
	const int ArrayLength = 13;

	static readonly HashSet<GameObject> placeholders = new HashSet<GameObject>();

	public static MonoBehaviour Controller { get; private set; }

	public static tk2dCamera Camera2D { get; private set; }

	public static void Install()
	{
		EngineHost.Scenes = BuildList;
		EngineHost.BuildScene = Build;
		EngineHost.MissingComponent = Hold;
		EngineHost.MissingChild = Child;
	}

	/// <summary>A script or component type by name, ignoring case.</summary>
	public static Type Script(string name) =>
		typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase) && typeof(Component).IsAssignableFrom(t));

	/// <summary>
	/// The object at a path as the example prints it, Parent/Child (Main_Camera for Main Camera); a
	/// child index of a placeholder makes its children up to it.
	/// </summary>
	public static GameObject Find(string path)
	{
		var names = path.Split('/');
		var found = Named(names[0]) ?? Named(names[0].Replace('_', ' ')) ?? throw new ArgumentException("no object " + names[0]);
		foreach (var name in names.Skip(1))
		{
			var t = found.transform;
			found = Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject).FirstOrDefault(c => c.name == name)
				?? (int.TryParse(name, out int index) ? t.GetChild(index).gameObject : throw new ArgumentException("no object " + name + " in " + path));
		}
		return found;
	}

	static GameObject Named(string name) => EngineHost.Objects.FirstOrDefault(g => g.name == name);

	/// <summary>The object's component of the type, held by a placeholder when asked.</summary>
	public static Component Component(GameObject gameObject, Type type) =>
		(Component)typeof(GameObject).GetMethod(nameof(GameObject.GetComponent)).MakeGenericMethod(type).Invoke(gameObject, null);

	static void Build(int index)
	{
		var camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		Camera2D = camera.AddComponent<tk2dCamera>();
		var zoom = (ZoomCamera)EngineHost.AddComponent(camera, typeof(ZoomCamera), false);
		zoom.Zooming = Zoom.zoomIn;
		zoom.maxZoom = 1.5f;
		if (GameObject.Find("Music") == null) Music();
		string scene = BuildList[index];
		var controller = new GameObject(scene);
		controller.SetActive(false);
		Controller = (MonoBehaviour)EngineHost.AddComponent(controller, Script(Controllers.TryGetValue(scene, out var name) ? name : scene), true);
		Fill(Controller);
		controller.SetActive(true);
	}

	/// <summary>The music object kept across loads, with its SoundEffects child.</summary>
	public static SoundEffectHelper Music()
	{
		var music = new GameObject("Music");
		music.SetActive(false);
		music.AddComponent<AudioSource>().clip = AudioClip.Create("Music");
		music.AddComponent<MusicControllar>();
		music.AddComponent<DontDestoryObject>();
		var effects = new GameObject("SoundEffects");
		effects.transform.parent = music.transform;
		effects.AddComponent<AudioSource>().playOnAwake = false;
		var helper = effects.AddComponent<SoundEffectHelper>();
		Fill(helper);
		music.SetActive(true);
		return helper;
	}

	/// <summary>A new active placeholder holding the script, its empty fields filled, named after the script (a second one #2, and so on).</summary>
	public static Component Add(string script, float x, float y)
	{
		var type = Script(script) ?? throw new ArgumentException("no script named " + script);
		string name = type.Name;
		for (int n = 2; Named(name) != null; n++) name = type.Name + "#" + n;
		var tool = new GameObject(name);
		placeholders.Add(tool);
		tool.transform.position = new Vector3(x, y);
		tool.SetActive(false);
		var component = EngineHost.AddComponent(tool, type, true);
		Fill(component);
		// Unity sends pointer presses only to objects with a collider.
		if (type.GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) tool.GetComponent<BoxCollider>();
		tool.SetActive(true);
		return component;
	}

	static GameObject Placeholder(string name)
	{
		var placeholder = new GameObject(name);
		placeholder.SetActive(false);
		placeholders.Add(placeholder);
		return placeholder;
	}

	/// <summary>
	/// Empty fields as a scene file wires them: an object field takes the controller's object of its
	/// name (targetObject: the controller's own), or else a new placeholder of that name, which
	/// for another script's field begins with its object's name, as in DragShirt.Pointer.
	/// </summary>
	static void Fill(Component component)
	{
		string owner = component == Controller ? "" : component.gameObject.name + ".";
		foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = field.GetValue(component);
			if (field.FieldType == typeof(GameObject) && value == null)
				field.SetValue(component, field.Name == "targetObject" && Controller ? Controller.gameObject : Scene<GameObject>(field.Name) ?? Placeholder(owner + field.Name));
			else if (field.FieldType == typeof(GameObject[]) && !(value is GameObject[] { Length: > 0 }))
				field.SetValue(component, Scene<GameObject[]>(field.Name) is { Length: > 0 } scene ? scene : Enumerable.Range(0, ArrayLength).Select(i => Placeholder(owner + field.Name + "[" + i + "]")).ToArray());
			else if (field.FieldType == typeof(AudioClip) && value == null) field.SetValue(component, AudioClip.Create(field.Name));
			else if (field.FieldType == typeof(tk2dCamera) && value == null) field.SetValue(component, Camera2D);
			else if (field.FieldType.IsInstanceOfType(Controller) && value == null) field.SetValue(component, Controller);
		}
	}

	static T Scene<T>(string field) where T : class => Controller ? Controller.GetType().GetField(field)?.GetValue(Controller) as T : null;

	/// <summary>A placeholder holds whatever component is asked of it; game behaviours come disabled.</summary>
	static Component Hold(GameObject gameObject, Type type)
	{
		if (!placeholders.Contains(gameObject)) return null;
		bool behaviour = typeof(MonoBehaviour).IsAssignableFrom(type);
		var component = EngineHost.AddComponent(gameObject, type, !behaviour);
		if (behaviour) Fill(component);
		return component;
	}

	/// <summary>A placeholder holds whatever child index is asked of it.</summary>
	static Transform Child(Transform parent, int index)
	{
		if (!placeholders.Contains(parent.gameObject)) return null;
		while (parent.childCount <= index) Placeholder(parent.childCount.ToString()).transform.parent = parent;
		return parent.GetChild(index);
	}
}
