using System;
using System.Linq;
using Alrenix.Framework.Events;
using Alrenix.Framework.Stats;
using UnityEngine;

namespace FloorIsLava.Tests
{
	// Steps the job tests share: what the screen shows, taps until something happens, coins given as the game gives them.
	static class JobSteps
	{
		// The text a `screen` (after the commands before) shows under this name (the first one), or null.
		public static string Text(this GameSession game, string name, params string[] before)
		{
			string prefix = name + ": ";
			game.Run(before);
			return game.Run("screen").Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith(prefix))?.Substring(prefix.Length);
		}

		public static int Number(this GameSession game, string name) => int.Parse(game.Text(name));

		// What an action printed (the stand-ins' lines).
		public static string Printed(Action action)
		{
			System.IO.TextWriter console = Console.Out;
			System.IO.StringWriter output = new System.IO.StringWriter();
			Console.SetOut(output);
			try { action(); }
			finally { Console.SetOut(console); }
			return output.ToString();
		}

		public static int Coins => StatManager.Instance.GetStatFromName("TotalCurrency").value.GetValue<int>();

		public static void Give(int coins) => GameEventManager.Instance.Notify("UpdateCurrency", new GameEventArgs(coins));

		// Taps (one jump each) until the condition holds; false when it never did.
		public static bool TapUntil(this GameSession game, Func<bool> done, int taps = 80, Action<string> printed = null)
		{
			for (int i = 0; i < taps && !done(); i++)
			{
				string s = game.Run("tap", "wait 0.6");
				printed?.Invoke(s);
			}
			return done();
		}

		// The near and far z of a collider's bounds.
		public static (float near, float far) Span(Collider c) =>
			(c.ClosestPointOnBounds(c.transform.position + new Vector3(0, 0, -1000)).z, c.ClosestPointOnBounds(c.transform.position + new Vector3(0, 0, 1000)).z);

		public static bool OnFloor => PlayerController._.transform.position.y < 0.1f;

		// The floor turns to lava under the player (as passing a trigger position does).
		public static string Lava(this GameSession game)
		{
			LavaFloorController._.SwitchStates();
			return game.Run("frames 2");
		}

		// A run that ends at once (on the floor, no heart, lava), back to the menu; returns what it printed.
		public static string ShortRun(this GameSession game)
		{
			string printed = game.Run("click Play");
			PlayerController._.hearts = 0;
			return printed + game.Lava() + game.Run("wait 1.5");
		}

		// Without a heart, taps to the floor, which turns to lava: the player dies.
		public static string Die(this GameSession game)
		{
			PlayerController._.hearts = 0;
			string printed = "";
			game.TapUntil(() => PlayerController._.dead || OnFloor, printed: s => printed += s);
			PlayerController._.hearts = 0;
			if (!PlayerController._.dead)
				printed += game.Lava();
			Xunit.Assert.True(PlayerController._.dead);
			return printed + game.Run("wait 0.2");
		}
	}
}
