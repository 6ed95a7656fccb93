// Stand-in for DOTween's DOTween, DOVirtual, TweenSettingsExtensions: creating, finding, setting up and controlling tweens.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent runner;

		internal static T Add<T>(T t) where T : Tween
		{
			if (runner == null)
			{
				// No runner: the first tween, or the engine was reset; tweens left from before are dropped.
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(t);
			return t;
		}

		// One frame: every tween advances by the frame's time (unscaled for SetUpdate(true)).
		internal static void Step()
		{
			foreach (Tween t in tweens.ToArray())
				if (t.active && !t.inSequence) t.Goto(t.position + (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime));
			tweens.RemoveAll(t => !t.active || t.inSequence);
		}

		internal static int Kill(Predicate<Tween> match, bool complete)
		{
			int n = 0;
			foreach (Tween t in tweens.ToArray())
				if (t.active && !t.inSequence && match(t)) { t.Kill(complete); n++; }
			return n;
		}

		// A tween that reads its start value when it starts; speed-based tweens take `duration` as units a second.
		internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration,
			Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, float> distance = null)
		{
			return Add(new Tweener(target, duration, tw =>
			{
				T cur = get(), s = cur, e = tw.isRelative ? add(cur, end) : end;
				if (tw.isFrom) { s = e; e = cur; }
				if (tw.isSpeedBased && distance != null) tw.duration = duration > 0f ? distance(s, e) / duration : 0f;
				return p => set(lerp(s, e, p));
			}));
		}

		internal static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration)
		{
			return Make(target, get, set, end, duration, (a, b, p) => a + (b - a) * p, (a, b) => a + b, (a, b) => Math.Abs(b - a));
		}

		internal static Tweener Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
		{
			return Make(target, get, set, end, duration, Vector3.LerpUnclamped, (a, b) => a + b, Vector3.Distance);
		}

		internal static Tweener Color(object target, Func<Color> get, Action<Color> set, Color end, float duration)
		{
			return Make(target, get, set, end, duration, UnityEngine.Color.LerpUnclamped, (a, b) => a + b);
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Float(null, () => getter(), v => setter(v), endValue, duration);
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return Color(null, () => getter(), v => setter(v), endValue, duration);
		}

		// A virtual tween from startValue to endValue that only calls the setter.
		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			float v = startValue;
			return Float(null, () => v, x => setter(v = x), endValue, duration);
		}

		public static Sequence Sequence() { return Add(new Sequence()); }

		// Kills the tweens with this id or target; returns how many.
		public static int Kill(object targetOrId, bool complete = false)
		{
			return Kill(t => Equals(t.id, targetOrId) || Equals(t.target, targetOrId), complete);
		}
	}

	public static class DOVirtual
	{
		public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
		{
			return DOTween.To(v => onVirtualUpdate(v), from, to, duration);
		}
	}

	public delegate void TweenCallback<in T>(T value);

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
		{
			t.overshoot = overshoot;
			return t.SetEase(ease);
		}

		// The amplitude is the overshoot of the Back eases; the period keeps the fixed Elastic curve.
		public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
		{
			return t.SetEase(ease, amplitude);
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (!t.started) t.delay = delay;
			return t;
		}

		// -1 loops for ever; 0 counts as one.
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loopType = loopType;
			return t.SetLoops(loops);
		}

		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
		{
			if (!t.setUp) t.isRelative = isRelative;
			return t;
		}

		public static T SetId<T>(this T t, object id) where T : Tween
		{
			t.id = id;
			return t;
		}

		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			t.target = target;
			return t;
		}

		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			t.unscaled = isIndependentUpdate;
			return t;
		}

		public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
		{
			if (!t.setUp) t.isSpeedBased = isSpeedBased;
			return t;
		}

		// Turns the tween round: the target jumps to the given value now and tweens back to where it was.
		public static T From<T>(this T t, bool isRelative = false) where T : Tweener
		{
			if (t.setUp) return t;
			t.isFrom = true;
			t.isRelative = isRelative;
			t.setUp = true;
			t.Startup();
			t.Apply(0f);
			return t;
		}

		public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
	}
}
