// Stand-in for UnityEngine.Time: simulated time; each frame adds a fixed step of 1/30 s (times timeScale for the scaled clock), so waits and tweens are deterministic.
namespace UnityEngine
{
	public static class Time
	{
		internal const double Step = 1.0 / 30.0;
		internal static double s_Time, s_Unscaled;
		static float s_Delta;

		public static float time => (float)s_Time;
		public static float deltaTime => s_Delta;
		public static float unscaledTime => (float)s_Unscaled;
		public static float unscaledDeltaTime => (float)Step;
		public static float realtimeSinceStartup => (float)s_Unscaled;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			s_Delta = (float)(Step * timeScale);
			s_Time += s_Delta;
			s_Unscaled += Step;
		}

		internal static void Reset()
		{
			s_Time = s_Unscaled = 0;
			s_Delta = 0;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
