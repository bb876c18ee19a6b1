// Stand-in for the Unity engine API (UnityEngine.SceneManagement): scenes are builders the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// A scene load: progress stops at 0.9 while allowSceneActivation is false; the load happens at the end of a frame.
	public class AsyncOperation : YieldInstruction
	{
		internal int scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		internal static AsyncOperation pending;
		static Scene active;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => active;

		// At the end of the current frame; at once when called between frames.
		public static void LoadScene(int sceneBuildIndex)
		{
			LoadSceneAsync(sceneBuildIndex);
			if (!Host.inFrame) Process();
		}

		public static void LoadScene(string sceneName) => LoadScene(scenes.First(s => s.Value.name == sceneName).Key);

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => pending = new AsyncOperation { scene = sceneBuildIndex };

		internal static void Process()
		{
			var op = pending;
			if (op == null) return;
			op.progress = 0.9f;
			if (!op.allowSceneActivation) return;
			pending = null;
			Object.FlushDestroys();
			foreach (var g in GameObject.live.ToArray())
				if (g.transform.parentT is null && !g.dontDestroy && !g.isAsset) Object.DestroyImmediate(g);
			var (name, build) = scenes[op.scene];
			active = new Scene { name = name };
			build();
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
			Object.FlushDestroys();
			op.progress = 1;
			op.isDone = true;
		}

		internal static void Clear()
		{
			scenes.Clear();
			pending = null;
			active = default;
			sceneLoaded = null;
		}
	}
}
