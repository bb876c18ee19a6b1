// Stand-in for the Unity engine API (UnityEngine): plain, enough for this game's scripts to run.
using System;

namespace UnityEngine
{
	// A unit quaternion; Euler angles in degrees, applied z, then x, then y (as Unity does).
	[Serializable]
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion Axis(float deg, float ax, float ay, float az)
			{
				float h = deg * Mathf.Deg2Rad / 2, s = MathF.Sin(h);
				return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(h));
			}
			return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		}

		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		// A zero quaternion (new Quaternion()) reads as no rotation.
		public Vector3 eulerAngles
		{
			get
			{
				float n = MathF.Sqrt(x * x + y * y + z * z + w * w);
				if (n < 1e-6f) return Vector3.zero;
				float qx = x / n, qy = y / n, qz = z / n, qw = w / n;
				float sx = Math.Clamp(2 * (qw * qx - qy * qz), -1f, 1f);
				float ax = MathF.Asin(sx), ay, az;
				if (MathF.Abs(sx) > 0.99999f)
				{
					ay = MathF.Atan2(-2 * (qx * qz - qw * qy), 1 - 2 * (qy * qy + qz * qz));
					az = 0;
				}
				else
				{
					ay = MathF.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy));
					az = MathF.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz));
				}
				return new Vector3(Deg(ax), Deg(ay), Deg(az));
			}
			set { this = Euler(value); }
		}

		static float Deg(float rad) { float d = rad * Mathf.Rad2Deg % 360; if (d < 0) d += 360; return d >= 359.9999f ? 0 : d; }

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Cross(u, v);
			return v + q.w * t + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}
}
