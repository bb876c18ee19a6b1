// Stand-in for the Unity engine's host (not Unity's API): the frame loop, scenes, prefabs and registrations that play/ and tests drive.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class Host
	{
		internal static bool inFrame;

		public static void RegisterScene(int index, string name, Action build) => SceneManager.scenes[index] = (name, build);

		// Turns the object and its children into an asset: out of the scene, never awake, only copied by Instantiate.
		public static GameObject MakePrefab(GameObject go)
		{
			go.MarkAsset();
			GameObject.prefabs.Add(go);
			return go;
		}

		public static void RegisterResource(string path, Object asset)
		{
			if (asset is GameObject g && !g.isAsset) MakePrefab(g);
			Resources.registered.Add((path, asset));
		}

		public static void RegisterLayer(string name, int layer) => LayerMask.layers[name] = layer;

		public static void StartGame() => SceneManager.LoadScene(0);

		// One frame.
		public static void Step(float dt)
		{
			inFrame = true;
			try { Frame(dt); }
			finally { inFrame = false; }
		}

		static void Frame(float dt)
		{
			Time.Advance(dt);
			Input.NextFrame();
			GameObject.live.RemoveAll(g => g.destroyed || g.isAsset);
			MonoBehaviour.live.RemoveAll(b => b.destroyed);
			MonoBehaviour.RunStarts();
			MonoBehaviour.RunAll("Update");
			Scheduler.RunInvokes();
			Scheduler.RunCoroutines(false);
			Physics.Triggers();
			MonoBehaviour.RunAll("LateUpdate");
			Scheduler.RunCoroutines(true);
			Object.FlushDestroys();
			SceneManager.Process();
		}

		// The player quits: every live object is destroyed (OnDisable, OnDestroy), as Unity does on quit.
		public static void Shutdown()
		{
			foreach (var g in GameObject.live.ToArray())
				if (!g.destroyed && g.transform.parentT is null) Object.DestroyImmediate(g);
		}

		// For tests: destroys every object (DontDestroyOnLoad ones too), forgets every registration, resets the services.
		public static void Reset()
		{
			inFrame = false;
			// Again while OnDestroy handlers made new objects (a singleton looked up while its object goes).
			for (int pass = 0; pass < 10 && GameObject.live.Any(g => !g.destroyed); pass++)
				foreach (var g in GameObject.live.ToArray())
					if (g.transform.parentT is null) Object.DestroyImmediate(g);
			foreach (var g in GameObject.prefabs.ToArray()) Object.DestroyImmediate(g);
			GameObject.live.Clear();
			GameObject.prefabs.Clear();
			MonoBehaviour.live.Clear();
			MonoBehaviour.starting.Clear();
			ScriptableObject.all.Clear();
			Resources.registered.Clear();
			LayerMask.layers.Clear();
			Object.ClearPending();
			Scheduler.Clear();
			Physics.Clear();
			SceneManager.Clear();
			ResetServices();
		}
	}
}
