using UnityEngine;

namespace Alrenix.Framework.Utility
{
	public static class EqualPositionExtensions
	{
		private const float Tolerance = 0.001f;

		public static bool EqualPosition (this Vector3 a, Vector3 b) {
			return a.x.EqualPosition (b.x) && a.y.EqualPosition (b.y) && a.z.EqualPosition (b.z);
		}

		public static bool EqualPosition (this Vector2 a, Vector2 b) {
			return a.x.EqualPosition (b.x) && a.y.EqualPosition (b.y);
		}

		public static bool EqualPosition (this float a, float b) {
			return Mathf.Abs (a - b) < Tolerance;
		}
	}
}
