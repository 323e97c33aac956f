// Stand-in for iTween (the tween plug-in): MoveTo, ScaleTo and FadeTo add a tween to the object that really
// goes to the target over "time" after "delay", then removes itself. Ease curves are not modelled (linear).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutQuad, easeOutCirc, easeInOutCubic, easeOutBack, easeInOutBack }

	enum Kind { Move, Scale, Fade }
	Kind kind;
	Hashtable args;
	Vector3 from, to;
	float fromAlpha, toAlpha, time, delay, elapsed;
	bool local;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.Fade, args); }

	static float number(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = number(args, "time", 1f);
		t.delay = number(args, "delay", 0f);
		t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		if (t.delay <= 0) t.begin();
		else t.elapsed = -t.delay;
	}

	void begin()
	{
		if (kind == Kind.Fade)
		{
			fromAlpha = alpha;
			toAlpha = number(args, "alpha", 0f);
			return;
		}
		from = kind == Kind.Scale ? transform.localScale : local ? transform.localPosition : transform.position;
		to = new Vector3(number(args, "x", from.x), number(args, "y", from.y), number(args, "z", from.z));
	}

	// the alpha of the renderers of the object and its children
	float alpha
	{
		get { SpriteRenderer r = GetComponentInChildren<SpriteRenderer>(); return r ? r.color.a : 1f; }
		set
		{
			foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>()) r.color.a = value;
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.alpha = value;
		}
	}

	void Update()
	{
		bool waiting = elapsed < 0;
		elapsed += Time.deltaTime;
		if (elapsed < 0) return;
		if (waiting) { begin(); elapsed = 0; }
		float f = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
		if (kind == Kind.Fade) alpha = fromAlpha + (toAlpha - fromAlpha) * f;
		else
		{
			Vector3 v = from + (to - from) * f;
			if (kind == Kind.Scale) transform.localScale = v;
			else if (local) transform.localPosition = v;
			else transform.position = v;
		}
		// On reaching the target the tween is only removed: an "oncomplete" entry in the hash is
		// ignored here, while iTween sends that message when the tween ends.
		if (f >= 1f) Destroy(this);
	}
}
