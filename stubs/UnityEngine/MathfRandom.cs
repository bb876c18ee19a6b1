// Stand-in for the Unity engine API (UnityEngine): plain, enough for this game's scripts to run.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Abs(float f) => Math.Abs(f);
		public static float Ceil(float f) => MathF.Ceiling(f);
		public static float Floor(float f) => MathF.Floor(f);
		public static int Max(int a, int b) => a > b ? a : b;
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		// Unity rounds halves to even.
		public static float Round(float f) => MathF.Round(f);
		public static int RoundToInt(float f) => (int)MathF.Round(f);
		public static float Sin(float f) => MathF.Sin(f);
		public static float Sqrt(float f) => MathF.Sqrt(f);
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) => rng = new System.Random(seed);

		// In [0, 1], both ends included.
		public static float value => rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);

		public static float Range(float min, float max) => min + (max - min) * value;

		// max excluded; min when the range is empty; (max, min] when reversed.
		public static int Range(int min, int max) => max > min ? rng.Next(min, max) : max == min ? min : min - rng.Next(0, min - max);
	}
}
