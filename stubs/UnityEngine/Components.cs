// Stand-in for the Unity engine's built-in components (not Unity itself): BoxCollider, AudioSource,
// AudioClip, Animator, MeshRenderer, Camera and UI.Button, with the members the scripts use.
using System.Linq;

namespace UnityEngine
{
	/// <summary>A box of size 1,1,1 centred on the object, scaled by its lossy scale.</summary>
	public class BoxCollider : Behaviour
	{
		public Vector3 center;

		public Vector3 size = new Vector3(1f, 1f, 1f);

		public Bounds bounds
		{
			get
			{
				var s = Vector3.Scale(size, transform.lossyScale);
				return new Bounds { center = transform.position + center, size = new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)) };
			}
		}
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name) => new AudioClip { name = name };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool playOnAwake = true;

		public bool mute;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			EngineHost.Report("sound: " + gameObject.name + " plays " + (clip == null ? "nothing" : clip.name));
		}

		public void Stop()
		{
			isPlaying = false;
			EngineHost.Report("sound: " + gameObject.name + " stops");
		}

		void OnEnable()
		{
			if (playOnAwake && clip != null) Play();
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>The state last asked for with Play.</summary>
		public string state { get; private set; }

		public void Play(string stateName) => state = stateName;
	}

	public class MeshRenderer : Behaviour
	{
	}

	/// <summary>Screen and world points map 1:1, so the host gives pointer positions in world units.</summary>
	public class Camera : Behaviour
	{
		public static Camera main => EngineHost.ActiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabled);

		public Vector3 ScreenToWorldPoint(Vector3 position) => position;

		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
