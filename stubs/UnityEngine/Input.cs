// Stand-in for the Unity engine API (UnityEngine): plain, enough for this game's scripts to run.
using System.Collections.Generic;

namespace UnityEngine
{
	// What the host fed for this frame: Host.Tap()/Host.PressKey() are pending until the next frame starts.
	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();
		static bool tap, pendingTap;

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && tap;

		internal static void Feed(KeyCode key) => pendingKeys.Add(key);
		internal static void FeedTap() => pendingTap = true;

		internal static void NextFrame()
		{
			keys.Clear();
			keys.UnionWith(pendingKeys);
			pendingKeys.Clear();
			tap = pendingTap;
			pendingTap = false;
		}

		internal static void Clear()
		{
			keys.Clear();
			pendingKeys.Clear();
			tap = pendingTap = false;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2
	}
}
