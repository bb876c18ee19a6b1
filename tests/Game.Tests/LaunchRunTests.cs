using System.Linq;
using UnityEngine;
using Xunit;

namespace FloorIsLava.Tests
{
	// The launch, a run, and the gameplay rules a run rests on.
	public class LaunchRunTests
	{
		[Fact]
		public void LaunchOpensTheMenuWithTheCoinsOfAFirstStartOnce()
		{
			using var game = new GameSession();
			string screen = game.Run("screen");
			Assert.Contains("BestScore: 0", screen);
			Assert.Contains("Coins: 75", screen);
			Assert.Contains("run: off", screen);
			game.Restart();
			Assert.Equal("75", game.Text("Coins"));
			Assert.DoesNotContain("no active button", game.Run("click Play"));
			Assert.Contains("run: on", game.Run("screen"));
		}

		[Fact]
		public void ARunCountsPlatformsSwitchesToLavaCostsAHeartKillsAndEndsOnTheMenu()
		{
			using var game = new GameSession();
			WorldCreator firstWorld = WorldCreator._;
			game.Run("click Play");
			Assert.NotNull(game.Text("TutorialHint"));

			// On the floor at the start: lava with a heart spends it and jumps the player up onto a platform.
			PlayerController._.hearts = 1;
			game.Lava();
			game.Run("wait 0.6");
			Assert.Equal("0", game.Text("Hearts"));
			Assert.False(JobSteps.OnFloor);
			game.Lava();

			PlayerController._.hearts = 99;
			Assert.True(game.TapUntil(() => game.Text("floor").StartsWith("Lava")));
			Assert.Contains("fog 1.00", game.Run("wait 1.5", "screen"));
			Assert.True(game.TapUntil(() => game.Text("floor").StartsWith("Floor")));
			Assert.True(game.Number("Score") > 0);

			// A floor stretch drawn zero platforms long still gives way to lava.
			WorldCreator._.floorRangeMin = WorldCreator._.floorRangeMax = 0;
			int switches = WorldCreator._.stateSwitchTriggerPositions.Count;
			for (int i = 0; i < 30; i++)
				game.Run("key Space");
			Assert.True(WorldCreator._.stateSwitchTriggerPositions.Count >= switches + 4);

			// No heart: the floor in lava kills and the run ends.
			game.Die();
			int score = ScoreController._.score;
			Assert.Contains("run: off", game.Run("screen"));
			game.Run("wait 1.5");
			Assert.Equal(score.ToString(), game.Text("LastScore"));
			Assert.Equal(score.ToString(), game.Text("BestScore"));
			Assert.NotSame(firstWorld, WorldCreator._);
			Assert.Equal(0, PlayerController._.transform.position.z);

			// A second, shorter run: the best score stays, no tutorial.
			game.Run("click Play");
			Assert.Null(game.Text("TutorialHint"));
			game.Lava();
			game.Run("wait 1.5");
			Assert.Equal("0", game.Text("LastScore"));
			Assert.Equal(score.ToString(), game.Text("BestScore"));
		}

		// A tap jumps onto the next platform when its near edge is within reach of where the player stands (from the
		// floor, always), else down to the floor before it; the score is the number of platforms whose far end lies behind.
		[Fact]
		public void TapsJumpPlatformByPlatformWithinReachAndTheScoreCountsThoseBehind()
		{
			using var game = new GameSession();
			BoxCollider[] platforms = Enumerable.Range(0, 12).Select(i => WorldCreator._.GetObject(i).GetComponent<BoxCollider>()).ToArray();
			game.Run("click Play");
			int next = 0, floors = 0;
			for (int tap = 0; tap < 10; tap++)
			{
				float from = PlayerController._.transform.position.z;
				bool fromFloor = JobSteps.OnFloor;
				var on = JobSteps.Span(platforms[next]);
				game.Run("tap", "wait 0.6");
				float at = PlayerController._.transform.position.z;
				if (JobSteps.OnFloor)
				{
					floors++;
					Assert.True(at < on.near && on.near - from > PlayerController._.jumpReach);
				}
				else
				{
					Assert.InRange(at, on.near, on.far);
					Assert.True(fromFloor || on.near - from <= PlayerController._.jumpReach);
					next++;
				}
				Assert.Equal(platforms.Count(p => JobSteps.Span(p).far < at), game.Number("Score"));
			}
			Assert.True(floors > 0);
		}
	}
}
