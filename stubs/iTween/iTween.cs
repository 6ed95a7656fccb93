// Stand-in for iTween: each tween is an iTween component on the target GameObject that runs on the engine's frames; its callbacks are method names sent to a GameObject, as iTween does.
using System;
using System.Collections;
using System.Reflection;
using DG.Tweening;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCirc, easeOutExpo, easeInOutElastic, easeOutBack, easeInBounce, easeOutBounce }
	public enum LoopType { none, loop, pingPong }

	[NonSerialized] Hashtable args;
	[NonSerialized] Func<Action<float>> setup;
	[NonSerialized] Action<float> apply;
	[NonSerialized] Func<object> value;
	float time, delay, elapsed;
	Ease ease;
	LoopType loopType;
	bool raw, reverse, begun, stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static float F(object o) { return Convert.ToSingle(o); }
	static Vector3 Axes(Hashtable a, Vector3 v)
	{
		if (a.Contains("x")) v.x = F(a["x"]);
		if (a.Contains("y")) v.y = F(a["y"]);
		if (a.Contains("z")) v.z = F(a["z"]);
		return v;
	}
	static Vector3 Amount(Hashtable a) { return a.Contains("amount") ? (Vector3)a["amount"] : Axes(a, Vector3.zero); }
	static bool Local(Hashtable a) { return a.Contains("islocal") && (bool)a["islocal"]; }

	// Defaults as iTween's: 1 s, no delay, easeOutExpo, no loop. raw tweens (punches) run on plain time, not eased.
	static iTween Launch(GameObject target, Hashtable args, Func<Action<float>> setup, bool raw = false)
	{
		iTween it = target.AddComponent<iTween>();
		it.args = args;
		it.setup = setup;
		it.raw = raw;
		it.time = args.Contains("time") ? F(args["time"]) : 1f;
		it.delay = args.Contains("delay") ? F(args["delay"]) : 0f;
		string e = (args["easetype"] is EaseType t ? t : EaseType.easeOutExpo).ToString();
		it.ease = (Ease)Enum.Parse(typeof(Ease), e.StartsWith("ease") ? e.Substring(4) : "Linear");
		it.loopType = args["looptype"] is LoopType l ? l : LoopType.none;
		return it;
	}

	static Func<Action<float>> Lerp(Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
	{
		return () =>
		{
			Vector3 s = get(), e = end(s);
			return p => set(Vector3.LerpUnclamped(s, e, p));
		};
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		bool local = Local(args);
		Launch(target, args, Lerp(() => ShortcutExtensions.Get(t, local), v => ShortcutExtensions.Set(t, local, v), s => args.Contains("position") ? (Vector3)args["position"] : Axes(args, s)));
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		bool local = Local(args);
		Launch(target, args, Lerp(() => ShortcutExtensions.Get(t, local), v => ShortcutExtensions.Set(t, local, v), s => s + Amount(args)));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Launch(target, args, Lerp(() => t.localScale, v => t.localScale = v, s => args.Contains("scale") ? (Vector3)args["scale"] : Axes(args, s)));
	}

	// The From tweens set the given value at once and tween back to the present one.
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 to = t.localScale;
		t.localScale = args.Contains("scale") ? (Vector3)args["scale"] : Axes(args, to);
		Launch(target, args, Lerp(() => t.localScale, v => t.localScale = v, s => to));
	}

	public static void RotateFrom(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		bool local = Local(args);
		Vector3 to = local ? t.localEulerAngles : t.eulerAngles;
		Vector3 from = args.Contains("rotation") ? (Vector3)args["rotation"] : Axes(args, to);
		Action<Vector3> set = v => { if (local) t.localEulerAngles = v; else t.eulerAngles = v; };
		set(from);
		Launch(target, args, Lerp(() => from, set, s => to));
	}

	// The amount is in whole turns.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Launch(target, args, Lerp(() => t.localEulerAngles, v => t.localEulerAngles = v, s => s + Amount(args) * 360f));
	}

	// The scale swings out by the amount and back a few times, dying away, and ends where it began.
	public static void PunchScale(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Launch(target, args, () =>
		{
			Vector3 s = t.localScale, a = Amount(args);
			return f => t.localScale = s + a * (Mathf.Sin(f * Mathf.PI * 5f) * (1f - f));
		}, true);
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }

	// Tweens a float, Vector2, Vector3 or Color from "from" to "to"; onupdate gets each value.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		object from = args["from"], to = args["to"];
		float p = 0f;
		iTween it = Launch(target, args, () => x => p = x);
		if (from is Color c0 && to is Color c1) it.value = () => Color.LerpUnclamped(c0, c1, p);
		else if (from is Vector3 v0 && to is Vector3 v1) it.value = () => Vector3.LerpUnclamped(v0, v1, p);
		else if (from is Vector2 w0 && to is Vector2 w1) it.value = () => Vector2.LerpUnclamped(w0, w1, p);
		else { float f0 = F(from), f1 = F(to); it.value = () => f0 + (f1 - f0) * p; }
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween it in target.GetComponents<iTween>()) { it.stopped = true; Destroy(it); }
	}

	public static int Count(GameObject target)
	{
		int n = 0;
		foreach (iTween it in target.GetComponents<iTween>()) if (!it.stopped) n++;
		return n;
	}

	// A point on a Catmull-Rom curve through the path, percent 0..1 spread evenly over its sections.
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		int n = path.Length;
		if (n < 2) return path[0];
		Vector3[] v = new Vector3[n + 2];
		Array.Copy(path, 0, v, 1, n);
		v[0] = 2f * path[0] - path[1];
		v[n + 1] = 2f * path[n - 1] - path[n - 2];
		float at = Mathf.Clamp01(percent) * (n - 1);
		int i = Math.Min((int)at, n - 2);
		return ShortcutExtensions.CatmullRom(v[i], v[i + 1], v[i + 2], v[i + 3], at - i);
	}

	// Unity's SendMessage: calls the method of that name (with the argument, or without one) on each behaviour of an active GameObject.
	void Send(string key, object arg)
	{
		if (!(args[key] is string method)) return;
		GameObject to = args[key + "target"] as GameObject ?? gameObject;
		if (args.Contains(key + "params")) arg = args[key + "params"];
		if (to == null || !to.activeInHierarchy) return;
		foreach (MonoBehaviour mb in to.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = HeadlessEngine.FindMethod(mb.GetType(), method, 1);
			if (m != null) HeadlessEngine.Call(mb, m, new[] { arg });
			else if ((m = HeadlessEngine.FindMethod(mb.GetType(), method, 0)) != null) HeadlessEngine.Call(mb, m, null);
		}
	}

	void Update()
	{
		if (stopped) return;
		float dt = Time.deltaTime;
		if (!begun)
		{
			delay -= dt;
			if (delay > Tween.Eps) return;
			dt = -delay;
			begun = true;
			apply = setup();
			Send("onstart", null);
		}
		elapsed += dt;
		float f = time > 0f ? Math.Min((elapsed + Tween.Eps) / time, 1f) : 1f;
		if (reverse) f = 1f - f;
		apply(raw ? f : EaseTable.Evaluate(ease, f));
		Send("onupdate", value?.Invoke());
		if (elapsed + Tween.Eps < time) return;
		elapsed = 0f;
		if (loopType == LoopType.pingPong) reverse = !reverse;
		else if (loopType == LoopType.none)
		{
			stopped = true;
			Destroy(this);
			Send("oncomplete", null);
		}
	}
}
