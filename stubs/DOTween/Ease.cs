// Stand-in for DOTween's Ease, LoopType, PathType, PathMode and RotateMode enums and its easing curves (one table, shared with the iTween stand-in).
using System;

namespace DG.Tweening
{
	public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, OutCubic, InOutCubic, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce, InFlash, OutFlash, InOutFlash }
	public enum LoopType { Restart, Yoyo, Incremental }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Full3D, TopDown2D }
	public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

	// The easing curves: t runs 0..1, the result is 0 at t = 0 and 1 at t = 1 (Back and Elastic overshoot between).
	internal static class EaseTable
	{
		const float HalfPi = (float)(Math.PI / 2);

		static float Pow(double x, double y) => (float)Math.Pow(x, y);
		static float Sin(double x) => (float)Math.Sin(x);

		static float OutBounce(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1 / d) return n * t * t;
			if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
			if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
			t -= 2.625f / d; return n * t * t + 0.984375f;
		}

		public static float Evaluate(Ease ease, float t, float overshoot = 1.70158f)
		{
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			float s = overshoot, u = 1f - t;
			switch (ease)
			{
				case Ease.InSine: return 1f - (float)Math.Cos(t * HalfPi);
				case Ease.OutSine: return Sin(t * HalfPi);
				case Ease.InOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
				// The flashes of the Flash curves are not modelled: they follow the Quad curve of their kind.
				case Ease.InQuad: case Ease.InFlash: return t * t;
				case Ease.OutQuad: case Ease.OutFlash: return 1f - u * u;
				case Ease.InOutQuad: case Ease.InOutFlash: return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
				case Ease.OutCubic: return 1f - u * u * u;
				case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * u * u * u;
				case Ease.InExpo: return Pow(2, 10 * (t - 1));
				case Ease.OutExpo: return 1f - Pow(2, -10 * t);
				case Ease.InOutExpo: return t < 0.5f ? Pow(2, 20 * t - 10) / 2f : 1f - Pow(2, -20 * t + 10) / 2f;
				case Ease.InCirc: return 1f - (float)Math.Sqrt(1 - t * t);
				case Ease.OutCirc: return (float)Math.Sqrt(1 - u * u);
				case Ease.OutElastic: return Pow(2, -10 * t) * Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1f;
				case Ease.InOutElastic:
					return t < 0.5f ? -Pow(2, 20 * t - 10) * Sin((20 * t - 11.125) * (2 * Math.PI / 4.5)) / 2f
						: Pow(2, -20 * t + 10) * Sin((20 * t - 11.125) * (2 * Math.PI / 4.5)) / 2f + 1f;
				case Ease.InBack: return t * t * ((s + 1) * t - s);
				case Ease.OutBack: return 1f - u * u * ((s + 1) * u - s);
				case Ease.InOutBack:
					s *= 1.525f;
					return t < 0.5f ? 2f * t * t * ((s + 1) * 2 * t - s) : 1f - 2f * u * u * ((s + 1) * 2 * u - s);
				case Ease.InBounce: return 1f - OutBounce(u);
				case Ease.OutBounce: return OutBounce(t);
				case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1 - 2 * t)) / 2f : (1f + OutBounce(2 * t - 1)) / 2f;
				default: return t;
			}
		}
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}

// The game imports these namespaces; they hold the option types of DOTween's plugins, none of which the game names.
namespace DG.Tweening.Plugins.Options
{
	public struct VectorOptions { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
	public class ControlPoint { }
}
