// Stand-in for DOTween's shortcut extensions (ShortcutExtensions, ShortcutExtensions43, ShortcutExtensions46): tweens on transforms, sprite renderers and UI, made on the one tween core, and DOKill.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		// Kills the tweens whose target is this object; returns how many.
		public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(t => Equals(t.target, target), complete); }

		internal static Vector3 Get(Transform t, bool local) { return local ? t.localPosition : t.position; }
		internal static void Set(Transform t, bool local, Vector3 v) { if (local) t.localPosition = v; else t.position = v; }

		static Tweener Move(Transform t, bool local, Vector3 end, float duration)
		{
			return DOTween.Vector(t, () => Get(t, local), v => Set(t, local, v), end, duration);
		}

		static Tweener MoveAxis(Transform t, bool local, int axis, float end, float duration)
		{
			return DOTween.Float(t, () => Get(t, local)[axis], x => { Vector3 v = Get(t, local); v[axis] = x; Set(t, local, v); }, end, duration);
		}

		/// <summary>
		/// The snapping argument is ignored in this stub, here and in the other move shortcuts
		/// below, so positions are never rounded; in DOTween, true snaps every value to a whole
		/// number.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) { return Move(target, false, endValue, duration); }
		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) { return MoveAxis(target, false, 0, endValue, duration); }
		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) { return MoveAxis(target, false, 1, endValue, duration); }
		public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false) { return MoveAxis(target, false, 2, endValue, duration); }
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) { return Move(target, true, endValue, duration); }
		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) { return MoveAxis(target, true, 0, endValue, duration); }
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) { return MoveAxis(target, true, 1, endValue, duration); }
		public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) { return MoveAxis(target, true, 2, endValue, duration); }

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration) { return target.DOScale(new Vector3(endValue, endValue, endValue), duration); }

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return DOTween.Float(target, () => target.localScale.y, y => { Vector3 v = target.localScale; v.y = y; target.localScale = v; }, endValue, duration);
		}

		static float Wrap(float a) { a %= 360f; return a > 180f ? a - 360f : a < -180f ? a + 360f : a; }

		// Fast turns each axis the short way; FastBeyond360 goes the whole way given; LocalAxisAdd adds the angles about the local axes.
		static Tweener Rotate(Transform t, bool local, Vector3 end, float duration, RotateMode mode)
		{
			return DOTween.Add(new Tweener(t, duration, tw =>
			{
				Quaternion q = local ? t.localRotation : t.rotation;
				if (mode == RotateMode.LocalAxisAdd) return p => t.localRotation = q * Quaternion.Euler(end * p);
				Vector3 s = local ? t.localEulerAngles : t.eulerAngles;
				Vector3 e = tw.isRelative ? s + end : end;
				if (mode == RotateMode.Fast && !tw.isRelative) e = s + new Vector3(Wrap(e.x - s.x), Wrap(e.y - s.y), Wrap(e.z - s.z));
				if (tw.isFrom) { Vector3 c = s; s = e; e = c; }
				if (tw.isSpeedBased) tw.duration = duration > 0f ? Vector3.Distance(s, e) / duration : 0f;
				return p =>
				{
					Vector3 v = Vector3.LerpUnclamped(s, e, p);
					if (local) t.localEulerAngles = v; else t.eulerAngles = v;
				};
			}));
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return Rotate(target, false, endValue, duration, mode); }
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return Rotate(target, true, endValue, duration, mode); }

		public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
		{
			return DOTween.Make(target, () => target.localRotation, q => target.localRotation = q, endValue, duration,
				(a, b, p) => Quaternion.Slerp(a, b, p), (a, b) => a * b);
		}

		// Punch: the value swings out by `punch` and back, vibrato + 1 half-swings that die away, and ends where it began;
		// elasticity (0..1) is how far it swings back past the start.
		static Tweener Punch(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			return DOTween.Add(new Tweener(t, duration, tw =>
			{
				Vector3 s = get();
				return p =>
				{
					float f = Mathf.Clamp01(p), o = Mathf.Sin((vibrato + 1) * Mathf.PI * f);
					set(s + punch * ((o < 0f ? o * elasticity : o) * (1f - f)));
				};
			}));
		}

		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return Punch(target, () => target.localScale, v => target.localScale = v, punch, duration, vibrato, elasticity);
		}

		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return Punch(target, () => target.localEulerAngles, v => target.localEulerAngles = v, punch, duration, vibrato, elasticity);
		}

		// Shake: the value wobbles about its start by up to `strength` on each axis, vibrato wobbles a second
		// (dying away with fadeOut), and ends where it began. The wobble is fixed, not random, so runs repeat.
		static Tweener Shake(Transform t, Func<Vector3> get, Action<Vector3> set, float duration, Vector3 strength, int vibrato, bool fadeOut)
		{
			return DOTween.Add(new Tweener(t, duration, tw =>
			{
				Vector3 s = get();
				return p =>
				{
					float f = Mathf.Clamp01(p), w = 2f * Mathf.PI * Math.Max(vibrato, 1) * f * Math.Max(duration, 0.1f);
					float a = f >= 1f ? 0f : fadeOut ? 1f - f : 1f;
					set(s + new Vector3(strength.x * Mathf.Sin(w), strength.y * Mathf.Sin(1.3f * w + 1f), strength.z * Mathf.Sin(0.7f * w + 2f)) * a);
				};
			}));
		}

		/// <summary>
		/// randomness and snapping are ignored in this stub; in DOTween, randomness sets how far
		/// the direction of each shake may vary, and snapping rounds the shaken positions to whole
		/// numbers.
		/// </summary>
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			return Shake(target, () => target.localPosition, v => target.localPosition = v, duration, strength, vibrato, fadeOut);
		}

		public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			return Shake(target, () => target.localEulerAngles, v => target.localEulerAngles = v, duration, strength, vibrato, fadeOut);
		}

		public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			return Shake(target, () => target.localScale, v => target.localScale = v, duration, strength, vibrato, fadeOut);
		}

		internal static Vector3 CatmullRom(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float u)
		{
			return 0.5f * (2f * b + (c - a) * u + (2f * a - 5f * b + 4f * c - d) * (u * u) + (3f * b - a - 3f * c + d) * (u * u * u));
		}

		// A path from where the target is through the waypoints, at an even speed along the chords.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			// resolution, pathMode and gizmoColor have no effect in this stub; in DOTween,
			// resolution sets how finely each curved segment of a Catmull-Rom path is divided.
			return DOTween.Add(new Tweener(target, duration, tw =>
			{
				Vector3[] pts = new Vector3[path.Length + 1];
				pts[0] = target.position;
				Array.Copy(path, 0, pts, 1, path.Length);
				float[] at = new float[pts.Length];
				for (int i = 1; i < pts.Length; i++) at[i] = at[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
				float total = at[pts.Length - 1];
				if (tw.isSpeedBased) tw.duration = duration > 0f ? total / duration : 0f;
				return p =>
				{
					if (pts.Length < 2) return;
					float d = Mathf.Clamp01(p) * total;
					int i = 0;
					while (i < pts.Length - 2 && at[i + 1] < d) i++;
					float u = at[i + 1] > at[i] ? (d - at[i]) / (at[i + 1] - at[i]) : 1f;
					Vector3 b = pts[i], c = pts[i + 1];
					target.position = pathType == PathType.Linear ? Vector3.LerpUnclamped(b, c, u)
						: CatmullRom(i > 0 ? pts[i - 1] : 2f * b - c, b, c, i + 2 < pts.Length ? pts[i + 2] : 2f * c - b, u);
				};
			}));
		}

		// Jump: moves to endValue while hopping numJumps times, jumpPower high on y.
		static Sequence Jump(Transform t, bool local, Vector3 end, float power, int jumps, float duration)
		{
			Tweener hop = new Tweener(t, duration, tw =>
			{
				Vector3 s = Get(t, local);
				return p =>
				{
					float f = p * Math.Max(jumps, 1);
					f = p >= 1f ? 0f : f - (float)Math.Floor(f);
					Vector3 v = Vector3.LerpUnclamped(s, end, p);
					v.y += power * 4f * f * (1f - f);
					Set(t, local, v);
				};
			}) { ease = Ease.Linear };
			Sequence seq = DOTween.Sequence();
			seq.target = t;
			return seq.Add(0f, hop);
		}

		/// <summary>
		/// snapping is ignored by both jump shortcuts in this stub; in DOTween, true rounds the
		/// jumping position to whole numbers.
		/// </summary>
		public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) { return Jump(target, false, endValue, jumpPower, numJumps, duration); }
		public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) { return Jump(target, true, endValue, jumpPower, numJumps, duration); }
	}

	public static class ShortcutExtensions43
	{
		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return DOTween.Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
		}

		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return DOTween.Color(target, () => target.color, c => target.color = c, endValue, duration);
		}
	}

	public static class ShortcutExtensions46
	{
		// Graphic covers Image, Text and the TextMesh Pro texts.
		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return DOTween.Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			return DOTween.Color(target, () => target.color, c => target.color = c, endValue, duration);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return DOTween.Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
		}

		public static Tweener DOFillAmount(this Image target, float endValue, float duration)
		{
			return DOTween.Float(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration);
		}

		public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Float(target, () => target.value, v => target.value = snapping ? Mathf.Round(v) : v, endValue, duration);
		}

		/// <summary>
		/// snapping is ignored in this stub, so the anchored position is never rounded; in DOTween,
		/// true rounds it to whole numbers.
		/// </summary>
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return DOTween.Vector(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
		}
	}
}
