// Stand-in for DOTween's Tween, Tweener and Sequence: the one tween core, stepped on the engine's simulated frames by a hidden DontDestroyOnLoad behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal object id, target;
		internal float delay, duration, position, overshoot = 1.70158f;
		// Sums of frame times (1/30 s) fall short of round figures by a hair; this much short counts as there.
		internal const float Eps = 1e-4f;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool isRelative, isFrom, isSpeedBased, unscaled, active = true, setUp, started, isComplete, inSequence;
		internal TweenCallback onPlay, onStart, onUpdate, onComplete, onKill;

		// Reads the start values (after the delay, or at once for a From tween).
		internal abstract void Startup();
		// Shows the tween at eased progress p (0..1, plus the loop number for Incremental loops).
		internal abstract void Apply(float p);

		// Delay plus all loops; an infinite loop counts once.
		internal float FullDuration => delay + duration * Math.Max(loops, 1);

		internal static void Call(TweenCallback cb)
		{
			if (cb == null) return;
			try { cb(); }
			catch (Exception e) { Debug.LogWarning("DOTween: an error in a tween callback was caught: " + e); }
		}

		// Moves the tween to time `to` (delay included) and fires the callbacks in DOTween's order:
		// OnPlay and OnStart once, OnUpdate, OnComplete, then OnKill when it auto-kills.
		internal void Goto(float to)
		{
			if (!active) return;
			if (target is UnityEngine.Object o && o == null) { Kill(false); return; }
			position = to;
			float t = to - delay;
			if (t < -Eps && !started) return;
			bool done;
			try
			{
				if (!setUp) { setUp = true; Startup(); }
				if (!started) { started = true; Call(onPlay); Call(onStart); if (!active) return; }
				t = Math.Max(t, 0f);
				int n = duration > 0f ? (int)(t / duration + Eps) : loops;
				done = loops >= 0 && n >= loops;
				int loop = done ? Math.Max(loops - 1, 0) : Math.Max(n, 0);
				float frac = done || duration <= 0f ? 1f : Math.Max(t - n * duration, 0f) / duration;
				if (loopType == LoopType.Yoyo && loop % 2 == 1) frac = 1f - frac;
				Apply(EaseTable.Evaluate(ease, frac, overshoot) + (loopType == LoopType.Incremental ? loop : 0));
			}
			catch (Exception e)
			{
				// As DOTween's safe mode does, a tween whose target has gone is stopped, not left to throw.
				Debug.LogWarning("DOTween: a tween was stopped because its target could not be set: " + e.Message);
				Kill(false);
				return;
			}
			Call(onUpdate);
			if (done && !isComplete && active)
			{
				isComplete = true;
				Call(onComplete);
				if (!inSequence) Kill(false);
			}
		}

		public void Kill(bool complete = false)
		{
			if (!active) return;
			if (complete) { Complete(); if (!active) return; }
			active = false;
			Killed();
			Call(onKill);
		}

		internal virtual void Killed() { }

		public void Complete()
		{
			if (active && loops >= 0 && !isComplete) Goto(FullDuration);
		}

		// Tween length: one loop, or all loops (-1 for infinite ones).
		public float Duration(bool includeLoops = true)
		{
			return !includeLoops ? duration : loops < 0 ? -1f : duration * loops;
		}
	}

	public class Tweener : Tween
	{
		readonly Func<Tweener, Action<float>> setup;
		Action<float> apply;

		internal Tweener(object target, float duration, Func<Tweener, Action<float>> setup)
		{
			this.target = target;
			this.duration = duration;
			this.setup = setup;
		}

		internal override void Startup() { apply = setup(this); }
		internal override void Apply(float p) { apply(p); }
	}

	public sealed class Sequence : Tween
	{
		readonly List<Tween> items = new List<Tween>();
		readonly List<float> starts = new List<float>();

		internal Sequence() { ease = Ease.Linear; }

		internal Sequence Add(float at, Tween t)
		{
			t.inSequence = true;
			items.Add(t);
			starts.Add(at);
			duration = Math.Max(duration, at + t.FullDuration);
			return this;
		}

		public Sequence Append(Tween t) { return Add(duration, t); }
		public Sequence Insert(float atPosition, Tween t) { return Add(atPosition, t); }

		internal override void Startup() { }

		internal override void Apply(float p)
		{
			float at = p * duration;
			for (int i = 0; i < items.Count; i++) items[i].Goto(at - starts[i]);
		}

		internal override void Killed()
		{
			foreach (Tween t in items) t.Kill(false);
		}
	}

	// The hidden behaviour that steps every running tween once a frame.
	internal sealed class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Step(); }
	}
}
