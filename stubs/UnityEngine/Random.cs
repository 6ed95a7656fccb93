// Stand-in for UnityEngine.Random: a generator with Unity's bounds (int max exclusive, float max inclusive).
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
		public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min > max ? max + 1 + rng.Next(0, min - max) : min;
		public static float Range(float min, float max) => min + (max - min) * value;
	}
}
