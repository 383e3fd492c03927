// Small working replacement for the iTween calls these scripts make, written from its callers: each
// tween is a behaviour on the tweened object that steps its position, scale or rotation every frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeOutSine, easeOutElastic }
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	Vector3 from, to;
	float delay, time, t = -1;

	// Keys ignore case, since the callers mix "easeType" and "easetype".
	public static Hashtable Hash(params object[] pairs)
	{
		var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < pairs.Length; i += 2)
			h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, "position", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Add(target, "rotate", args); }
	// "z" counts whole turns.
	public static void RotateBy(GameObject target, Hashtable args) { Add(target, "rotateBy", args); }

	public static void Stop(GameObject target)
	{
		for (iTween tween; (tween = target.GetComponent<iTween>()) != null; )
			Destroy(tween);
	}

	static void Add(GameObject target, string kind, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = tween.Get("delay", 0);
	}

	float Get(string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	Vector3 Value {
		get { return kind == "position" ? transform.position : kind == "scale" ? transform.localScale : transform.eulerAngles; }
		set {
			if (kind == "position")
				transform.position = value;
			else if (kind == "scale")
				transform.localScale = value;
			else
				transform.eulerAngles = value;
		}
	}

	// The end points are taken once the delay is over; "speed" is in units or degrees a second.
	void Begin()
	{
		from = Value;
		to = args.Contains(kind) ? (Vector3)args[kind] : from;
		to = new Vector3(Get("x", to.x), Get("y", to.y), kind == "rotateBy" ? to.z + Get("z", 0) * 360 : Get("z", to.z));
		var d = to - from;
		time = args.Contains("speed") ? (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) / Get("speed", 1) : Get("time", 1);
		t = 0;
	}

	float Ease(float p)
	{
		switch (args["easetype"] is EaseType e ? e : EaseType.linear) {
		case EaseType.easeOutQuad:
			return p * (2 - p);
		case EaseType.easeOutSine:
			return (float)Math.Sin(p * Math.PI / 2);
		case EaseType.easeOutElastic:
			return (float)(Math.Pow(2, -10 * p) * Math.Sin((p - 0.075) * 2 * Math.PI / 0.3) + 1);
		}
		return p;
	}

	void Update()
	{
		if ((delay -= Time.deltaTime) > 0)
			return;
		if (t < 0)
			Begin();
		t += Time.deltaTime / time;
		Value = t >= 1 ? to : from + (to - from) * Ease(t);
		if (t < 1)
			return;
		t = 0;
		var loop = args["looptype"] is LoopType l ? l : LoopType.none;
		if (loop == LoopType.pingPong) {
			(from, to) = (to, from);
		} else if (loop == LoopType.loop) {
			Value = from;
		} else {
			Destroy(this);
			if (args.Contains("oncomplete"))
				(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage((string)args["oncomplete"]);
		}
	}
}
