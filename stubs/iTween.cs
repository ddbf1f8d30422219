// Stand-in for iTween, the tweening library the scripts call: a small working replacement written
// from its callers. A tween is a component on its object and runs on scaled time while the object
// is active; "oncomplete" is sent when it ends and at the end of every leg of a looping tween, and
// goes to no one, quietly, when nothing receives it.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutExpo,
		easeOutBounce
	}

	public enum LoopType
	{
		none,
		pingPong
	}

	string kind, method;
	Hashtable args;
	Vector3 from, to;
	float time, elapsed;
	EaseType ease;
	LoopType loop;
	bool begun, forward = true, paused, stopped;

	/// <summary>Pairs of key and value; keys are taken in any case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, "move", "to");

	public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, "move", "by");

	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "scale", "to");

	public static void ScaleBy(GameObject target, Hashtable args) => Launch(target, args, "scale", "by");

	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, "rotate", "to");

	/// <summary>Stops the tweens whose kind and method ("scaleto", "moveby"...) begin with type, ignoring case.</summary>
	public static void Pause(GameObject target, string type) => Matching(target, type, true);

	public static void Resume(GameObject target, string type) => Matching(target, type, false);

	static void Matching(GameObject target, string type, bool pause)
	{
		foreach (var t in target.components.OfType<iTween>().Where(t => (t.kind + t.method).StartsWith(type, StringComparison.OrdinalIgnoreCase))) t.paused = pause;
	}

	static object Value(object v) => v is int || v is double || v is float ? Convert.ToSingle(v) : v;

	float? Number(string key) => args.ContainsKey(key) ? (float)Value(args[key]) : (float?)null;

	/// <summary>A running tween of the same kind with equal arguments keeps running; any other is replaced.</summary>
	static void Launch(GameObject target, Hashtable args, string kind, string method)
	{
		foreach (var old in target.components.OfType<iTween>().Where(t => t.kind == kind && !t.stopped).ToList())
		{
			if (old.method == method && old.args.Count == args.Count && args.Keys.Cast<string>().All(k => old.args.ContainsKey(k) && Equals(Value(old.args[k]), Value(args[k])))) return;
			old.Stop();
		}
		var tween = (iTween)EngineHost.AddComponent(target, typeof(iTween), true);
		tween.kind = kind;
		tween.method = method;
		tween.args = args;
		tween.time = tween.Number("time") ?? 1f;
		tween.ease = args["easetype"] is EaseType e ? e : EaseType.easeOutExpo;
		tween.loop = args["looptype"] is LoopType l ? l : LoopType.none;
	}

	void Stop()
	{
		stopped = true;
		Destroy(this);
	}

	Vector3 Current
	{
		get
		{
			if (kind == "move") return transform.position;
			if (kind == "scale") return transform.localScale;
			return (args["islocal"] is true ? transform.localRotation : transform.rotation).eulerAngles;
		}
		set
		{
			if (kind == "move") transform.position = value;
			else if (kind == "scale") transform.localScale = value;
			else if (args["islocal"] is true) transform.localRotation = Quaternion.Euler(value);
			else transform.rotation = Quaternion.Euler(value);
		}
	}

	float Axis(string key, float start)
	{
		float? v = Number(key);
		if (method == "to") return v ?? start;
		if (kind == "scale") return start * (v ?? 1f);
		return start + (v ?? 0f);
	}

	static float Eased(EaseType ease, float p)
	{
		if (ease == EaseType.linear) return p;
		if (ease == EaseType.easeOutExpo) return p >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * p);
		const float n = 7.5625f, d = 2.75f;
		if (p < 1f / d) return n * p * p;
		if (p < 2f / d) return n * (p -= 1.5f / d) * p + 0.75f;
		if (p < 2.5f / d) return n * (p -= 2.25f / d) * p + 0.9375f;
		return n * (p -= 2.625f / d) * p + 0.984375f;
	}

	void Update()
	{
		if (stopped || paused) return;
		if (!begun)
		{
			begun = true;
			from = Current;
			to = new Vector3(Axis("x", from.x), Axis("y", from.y), Axis("z", from.z));
		}
		elapsed += Time.deltaTime;
		float p = time <= 0f ? 1f : Math.Min(elapsed / time, 1f);
		float e = Eased(ease, forward ? p : 1f - p);
		Current = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
		if (p < 1f) return;
		if (loop == LoopType.none) Stop();
		else
		{
			forward = !forward;
			elapsed = 0f;
		}
		var target = args["oncompletetarget"] as GameObject ?? gameObject;
		if (args["oncomplete"] is string message && target) target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}
}
