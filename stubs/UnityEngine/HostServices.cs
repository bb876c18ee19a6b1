// Stand-in for the Unity engine's host (not Unity's API): the services part of the Host that play/ and tests drive.
using System;

namespace UnityEngine
{
	public static partial class Host
	{
		// What Application.Quit ends with.
		public static Action QuitHandler = () => Environment.Exit(0);

		public static void SetPersistentDataPath(string path) => Application.dataPathOverride = path;

		// Mouse button 0 down during the next frame.
		public static void Tap() => Input.FeedTap();

		// The key down during the next frame.
		public static void PressKey(KeyCode key) => Input.Feed(key);

		internal static void ResetServices()
		{
			Time.Reset();
			Input.Clear();
			PlayerPrefs.Reload();
			Random.InitState(0);
			VoxelBusters.NativePlugins.Billing.ClearHandlers();
			NPBinding.UI.CloseAll();
		}
	}
}
