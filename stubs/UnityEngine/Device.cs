// Stand-in for the Unity engine API (UnityEngine): plain screen and handheld device, enough for this game's scripts to run.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
	}

	// The activity indicator shows nothing here.
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }
}
