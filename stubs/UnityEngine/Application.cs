// Stand-in for the Unity engine API (UnityEngine): plain, enough for this game's scripts to run.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		internal static string dataPathOverride;

		// The stand-in's device is an Android phone.
		public static RuntimePlatform platform => RuntimePlatform.Android;

		// Host.SetPersistentDataPath, else env FLOORISLAVA_SAVE_DIR, else ./saves; created when missing.
		public static string persistentDataPath
		{
			get
			{
				string path = dataPathOverride ?? Environment.GetEnvironmentVariable("FLOORISLAVA_SAVE_DIR");
				path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "saves" : path);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url) => Console.WriteLine("[url] " + url);

		public static void Quit()
		{
			Console.WriteLine("[quit]");
			Console.Out.Flush();
			Host.Shutdown();
			Host.QuitHandler();
		}
	}
}
