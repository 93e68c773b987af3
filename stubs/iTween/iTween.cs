// Stand-in for iTween: MoveTo, ScaleTo, RotateTo, RotateFrom, FadeTo, FadeFrom and ColorTo run over
// the frames that the engine steps (time, delay, islocal, easetype), then send "oncomplete" (with
// "oncompleteparams") by name to "oncompletetarget", or to the tweened object. Hash keys are read
// without regard to case. A tween that starts replaces a running one of the same kind on its object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutExpo, easeInBack, easeOutBack }

	enum Kind { Move, Scale, Rotate, Fade, Color }

	GameObject target;
	Kind kind;
	Hashtable args;
	float delay, duration, elapsed;
	bool running, islocal;
	EaseType ease;
	Vector3 from, to;
	Quaternion fromRotation, toRotation;
	Color toColor;
	float toAlpha;
	List<UIWidget> widgets;
	List<Color> fromColors;

	static List<iTween> tweens = new List<iTween>();

	static iTween()
	{
		EngineLoop.Tick += Update;
		EngineLoop.Cleared += () => tweens = new List<iTween>();
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, true); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade, false); }
	public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade, true); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, false); }

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
	{
		Hashtable table = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		// Here "easetype" must be an EaseType value, and a string throws on the cast, while iTween
		// also accepts the ease's name as a string. A missing "time" gives 1 second and a missing
		// "delay" gives none.
		iTween t = new iTween
		{
			target = target, kind = kind, args = table,
			delay = Number(table, "delay", 0), duration = Number(table, "time", 1),
			islocal = table.ContainsKey("islocal") && (bool)table["islocal"],
			ease = table.ContainsKey("easetype") ? (EaseType)table["easetype"] : EaseType.easeOutExpo,
		};
		if (from)
		{
			// A "From" tween jumps to the given value now and runs back to where the object was.
			if (kind == Kind.Rotate)
			{
				Vector3 given = (Vector3)table["rotation"];
				table["rotation"] = t.islocal ? target.transform.localEulerAngles : target.transform.eulerAngles;
				t.SetRotation(Quaternion.Euler(given));
			}
			else
			{
				List<UIWidget> widgets = Widgets(target);
				table["alpha"] = widgets.Count > 0 ? widgets[0].alpha : 1f;
				float given = Number(args, "alpha", 0);
				foreach (UIWidget w in widgets) w.alpha = given;
			}
		}
		tweens.Add(t);
	}

	/// <summary>
	/// Fades and colour tweens act on the UIWidget on the object and on those below it in the
	/// hierarchy, not on renderer materials as in iTween. An object with no widgets under it fades
	/// nothing.
	/// </summary>
	static List<UIWidget> Widgets(GameObject go)
	{
		List<UIWidget> list = new List<UIWidget>();
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) list.Add(w);
		for (int i = 0; i < go.transform.childCount; i++) list.AddRange(Widgets(go.transform.GetChild(i).gameObject));
		return list;
	}

	void SetRotation(Quaternion q)
	{
		if (islocal) target.transform.localRotation = q; else target.transform.rotation = q;
	}

	void Begin()
	{
		tweens.RemoveAll(o => o != this && o.running && o.target == target && o.kind == kind);
		running = true;
		Transform tr = target.transform;
		switch (kind)
		{
			case Kind.Move:
				from = islocal ? tr.localPosition : tr.position;
				// Only a Vector3 under "position" is read here, so iTween's Transform target or
				// separate "x", "y" and "z" keys are not supported. A missing key throws when the
				// tween begins.
				to = (Vector3)args["position"];
				break;
			case Kind.Scale:
				from = tr.localScale;
				to = (Vector3)args["scale"];
				break;
			case Kind.Rotate:
				fromRotation = islocal ? tr.localRotation : tr.rotation;
				toRotation = Quaternion.Euler((Vector3)args["rotation"]);
				break;
			default:
				widgets = Widgets(target);
				fromColors = widgets.ConvertAll(w => w.color);
				toAlpha = Number(args, "alpha", 0);
				if (args.ContainsKey("color")) toColor = (Color)args["color"];
				break;
		}
	}

	static float Ease(EaseType ease, float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2 - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
			case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
			case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
			default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		}
	}

	void Apply(float t)
	{
		Transform tr = target.transform;
		switch (kind)
		{
			case Kind.Move:
				Vector3 p = Vector3.Lerp(from, to, t);
				if (islocal) tr.localPosition = p; else tr.position = p;
				break;
			case Kind.Scale:
				tr.localScale = Vector3.Lerp(from, to, t);
				break;
			case Kind.Rotate:
				SetRotation(Quaternion.Lerp(fromRotation, toRotation, t));
				break;
			case Kind.Fade:
				for (int i = 0; i < widgets.Count; i++) widgets[i].alpha = fromColors[i].a + (toAlpha - fromColors[i].a) * t;
				break;
			case Kind.Color:
				for (int i = 0; i < widgets.Count; i++) widgets[i].color = Color.Lerp(fromColors[i], toColor, t);
				break;
		}
	}

	static void Update()
	{
		foreach (iTween t in tweens.ToArray())
		{
			if (t.target == null) { tweens.Remove(t); continue; }
			if (!t.target.activeInHierarchy || !tweens.Contains(t)) continue;
			t.elapsed += Time.deltaTime;
			if (!t.running)
			{
				if (t.elapsed < t.delay) continue;
				t.Begin();
			}
			float f = t.duration <= 0 ? 1 : Math.Min(1, (t.elapsed - t.delay) / t.duration);
			t.Apply(f >= 1 ? 1 : Ease(t.ease, f));
			if (f < 1) continue;
			tweens.Remove(t);
			t.Complete();
		}
	}

	void Complete()
	{
		string method = args["oncomplete"] as string;
		if (method == null) return;
		GameObject receiver = args["oncompletetarget"] as GameObject ?? target;
		if (receiver != null) receiver.SendMessage(method, args["oncompleteparams"]);
	}
}
