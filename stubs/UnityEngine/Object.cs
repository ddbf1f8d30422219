// Stand-in for the Unity engine (not Unity itself): its object model, Object, GameObject,
// Component, Behaviour, MonoBehaviour and Transform, with only the members the game's scripts call.
// EngineHost runs the frames, messages, invokes and coroutines behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		internal bool destroyed;

		static bool Gone(Object o) => o is null || o.destroyed;

		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !Gone(o);

		public override bool Equals(object o) => base.Equals(o);

		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o)
		{
			if (!Gone(o)) EngineHost.destroyQueue.Add(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			// Walks up to the root and marks it, so a call on a child keeps the child's whole
			// hierarchy; Unity keeps only root objects and warns when it is given a child.
			var t = (o as GameObject)?.transform ?? (o as Component)?.transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Component =>
			EngineHost.ActiveComponents().OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true, awoken, started;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}

	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => EngineHost.Schedule(this, methodName, time, 0f);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.Schedule(this, methodName, time, repeatRate);

		public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => i.owner == this);

		/// <summary>
		/// Returns nothing here, unlike Unity, which returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => EngineHost.Resume(new EngineHost.Routine { owner = this, body = routine });
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		internal bool kept;

		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			EngineHost.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public GameObject gameObject => this;

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal IEnumerable<GameObject> Subtree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree()));

		public void SetActive(bool value)
		{
			if (active == value) return;
			var before = Subtree().Where(g => g.activeInHierarchy).ToList();
			active = value;
			var after = Subtree().Where(g => g.activeInHierarchy).ToList();
			foreach (var g in value ? after.Except(before) : before.Except(after)) EngineHost.Activated(g, value);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (var g in Subtree().ToList()) g.SetActive(state);
		}

		/// <summary>
		/// When no component matches, EngineHost.MissingComponent may supply one here; Unity
		/// returns null instead.
		/// </summary>
		public T GetComponent<T>() where T : Component =>
			components.OfType<T>().FirstOrDefault() ?? (T)EngineHost.MissingComponent?.Invoke(this, typeof(T));

		public T AddComponent<T>() where T : Component => (T)EngineHost.AddComponent(this, typeof(T), true);

		public void SendMessage(string methodName) => SendMessage(methodName, SendMessageOptions.RequireReceiver);

		/// <summary>Calls the method on every MonoBehaviour of the object, whatever its access.</summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			var receivers = components.OfType<MonoBehaviour>().Where(b => EngineHost.Finds(b, methodName)).ToList();
			if (receivers.Count == 0 && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			foreach (var b in receivers) EngineHost.Send(b, methodName);
		}

		public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		Transform parentTransform;

		public Vector3 localPosition;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>The parent's world position plus the local position.</summary>
		public Vector3 position
		{
			// The parent's rotation and scale are ignored here, unlike Unity, which applies both
			// to the local position.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : parent.rotation.Conjugate() * value;
		}

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public int childCount => children.Count;

		/// <summary>
		/// Out of range, EngineHost.MissingChild may supply a child before anything is thrown;
		/// Unity throws its own exception with this message and supplies nothing.
		/// </summary>
		public Transform GetChild(int index) =>
			index < children.Count ? children[index] : EngineHost.MissingChild?.Invoke(this, index) ?? throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
	}
}
