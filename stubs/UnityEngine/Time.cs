// Stand-in for the Unity engine API (UnityEngine): plain, enough for this game's scripts to run.
namespace UnityEngine
{
	// Set by the host's frame loop (Time.Advance at the start of each frame).
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float fixedDeltaTime => 0.02f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			time += dt;
			deltaTime = dt;
			frameCount++;
		}

		internal static void Reset() => time = deltaTime = frameCount = 0;
	}
}
