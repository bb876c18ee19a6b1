// Stand-in for the Unity engine API (UnityEngine): plain, enough for this game's scripts to run.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	// Keys in time order; between two keys a cubic Hermite of their tangents, outside them the end values.
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve() { keys = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
		{
			float s = t1 == t0 ? 0 : (v1 - v0) / (t1 - t0);
			return new AnimationCurve(new Keyframe(t0, v0, s, s), new Keyframe(t1, v1, s, s));
		}

		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (t > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0) return b.value;
				float u = (t - a.time) / dt, u2 = u * u, u3 = u2 * u;
				return (2 * u3 - 3 * u2 + 1) * a.value + (u3 - 2 * u2 + u) * dt * a.outTangent
					+ (-2 * u3 + 3 * u2) * b.value + (u3 - u2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}
}
