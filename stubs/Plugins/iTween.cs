// Replacement for the iTween tween plug-in: MoveTo, RotateTo, ScaleTo and ColorTo in the forms that
// the scripts call. Each tween is a component on the tweened object that moves its value over
// scaled time along its easing and at its end sends oncomplete to that object; a new tween of one
// kind on an object replaces the one of that kind still running.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuart, easeOutBack, easeInElastic, easeOutElastic }

	static ConditionalWeakTable<GameObject, Dictionary<string, iTween>> running;
	string kind, oncomplete;
	Hashtable args;
	float time, delay, elapsed;
	EaseType? ease;
	bool begun, done;
	Vector3 from, to;
	Color fromColor, toColor;

	/// <summary>Keys are read in either case, as iTween does.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time)); }
	public static void ColorTo(GameObject target, Color color, float time) { Launch(target, "color", Hash("time", time)).toColor = color; }

	static iTween Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
		t.ease = args["easetype"] as EaseType?;
		t.oncomplete = args["oncomplete"] as string;
		Running(target)[kind] = t;
		return t;
	}

	/// <summary>The tweens running on the object, by kind.</summary>
	static Dictionary<string, iTween> Running(GameObject target)
	{
		if (running == null) running = new ConditionalWeakTable<GameObject, Dictionary<string, iTween>>();
		return running.GetOrCreateValue(target);
	}

	void Update()
	{
		Dictionary<string, iTween> mine = Running(gameObject);
		if (done || !mine.ContainsKey(kind) || mine[kind] != this) { Destroy(this); return; }
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float p = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
		float e = Ease(p);
		switch (kind)
		{
		case "move": transform.position = from + (to - from) * e; break;
		case "scale": transform.localScale = from + (to - from) * e; break;
		case "rotate": transform.eulerAngles = new Vector3(Turn(from.x, to.x, e), Turn(from.y, to.y, e), Turn(from.z, to.z, e)); break;
		case "color": Renderer r = GetComponent<Renderer>(); if (r != null) r.material.color = new Color(Mix(fromColor.r, toColor.r, e), Mix(fromColor.g, toColor.g, e), Mix(fromColor.b, toColor.b, e), Mix(fromColor.a, toColor.a, e)); break;
		}
		if (p < 1) return;
		done = true;
		mine.Remove(kind);
		Destroy(this);
		if (oncomplete != null) gameObject.SendMessage(oncomplete);
	}

	/// <summary>Takes the start values once the delay has passed; an axis not given keeps its value.</summary>
	void Begin()
	{
		begun = true;
		from = kind == "move" ? transform.position : kind == "scale" ? transform.localScale : transform.eulerAngles;
		to = new Vector3(Axis("x", from.x), Axis("y", from.y), Axis("z", from.z));
		Renderer r = GetComponent<Renderer>();
		if (r != null) fromColor = r.material.color;
	}

	float Axis(string key, float current) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current; }

	static float Mix(float a, float b, float e) { return a + (b - a) * e; }

	/// <summary>Turns the shorter way round.</summary>
	static float Turn(float a, float b, float e) { return a + ((b - a + 540) % 360 - 180) * e; }

	/// <summary>With no easetype given, iTween eases out exponentially.</summary>
	float Ease(float p)
	{
		const float s = 1.70158f, period = 0.3f;
		double w = 2 * Math.PI / period;
		switch (ease)
		{
		case EaseType.linear: return p;
		case EaseType.easeInQuart: return p * p * p * p;
		case EaseType.easeOutBack: p -= 1; return p * p * ((s + 1) * p + s) + 1;
		case EaseType.easeInElastic: return p <= 0 || p >= 1 ? p : (float)(-Math.Pow(2, 10 * (p - 1)) * Math.Sin((p - 1 - period / 4) * w));
		case EaseType.easeOutElastic: return p <= 0 || p >= 1 ? p : (float)(Math.Pow(2, -10 * p) * Math.Sin((p - period / 4) * w) + 1);
		default: return p >= 1 ? 1 : (float)(1 - Math.Pow(2, -10 * p));
		}
	}
}
