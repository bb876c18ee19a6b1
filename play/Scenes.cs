using UnityEngine;

namespace FloorIsLava.Play
{
	// Registers the game's two scenes and its data with the stand-in engine, as the Unity build would hold them.
	public static class Scenes
	{
		public static void Register(int seed)
		{
			Random.InitState(seed);
			Data.Load();
			Host.RegisterScene(0, "Preload", Scene0.Build);
			Host.RegisterScene(1, "Game", () => { Scene1World.Build(); Scene1UI.Build(); });
		}

		// The program's start: scene 0, which loads scene 1 after its minimum time.
		public static void Start(int seed)
		{
			Register(seed);
			Host.StartGame();
		}
	}
}
