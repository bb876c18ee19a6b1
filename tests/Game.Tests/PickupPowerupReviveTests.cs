using System.Linq;
using Alrenix.Framework.Events;
using Alrenix.Framework.Stats;
using Alrenix.Module.Powerup;
using UnityEngine;
using Xunit;

namespace FloorIsLava.Tests
{
	// Pickups, powerups, revive.
	public class PickupPowerupReviveTests
	{
		[Fact]
		public void HeartsAndCoinsArePickedUpOnContactAndTheCoinsAreKept()
		{
			using var game = new GameSession();
			game.Run("click Play");
			PlayerController._.hearts = 50;
			game.Run("frames 1");
			int hearts = 50;
			bool heart = false;
			Assert.True(game.TapUntil(() =>
			{
				int now = game.Number("Hearts");
				heart |= now > hearts;
				hearts = now;
				return heart && game.Number("Coins") > 75;
			}));
			Assert.False(PlayerController._.dead);
			int coins = JobSteps.Coins;
			Assert.Equal(coins.ToString(), game.Text("Coins"));
			game.Restart();
			Assert.Equal(coins.ToString(), game.Text("Coins"));
		}

		[Fact]
		public void AnUnlockedPowerupSpawnsFliesThePlayerToTheLandingPlatformOrLaysCoins()
		{
			using var game = new GameSession();
			PowerupManager.Instance.SetUnlockTier(0, 1);
			game.ShortRun();
			game.Run("click Play");
			PlayerController._.hearts = 99;
			FliesToTheLandingPlatform(game);

			// The coin trail instead: coins laid ahead of the player.
			PowerupManager.Instance.SetUnlockTier(0, 0);
			PowerupManager.Instance.SetUnlockTier(2, 1);
			int coins = -1;
			GameEventManager.Instance.Subscribe("OnCoinTrailPickup", (s, a) => coins = Object.FindObjectsOfType<CurrencyScript>().Length);
			Assert.True(game.TapUntil(() => coins >= 0));
			game.Run("wait 1");
			Assert.True(Object.FindObjectsOfType<CurrencyScript>().Length >= coins + 8);

			PowerupManager.Instance.SetUnlockTier(2, 0);
			PowerupManager.Instance.SetUnlockTier(1, 1);
			FliesToTheLandingPlatform(game);
		}

		static void FliesToTheLandingPlatform(GameSession game)
		{
			Assert.True(game.TapUntil(() => PlayerController._.BoosterActive));
			float from = PlayerController._.transform.position.z;
			game.Run("wait 0.5");
			Assert.True(PlayerController._.transform.position.y > 1.5f);
			for (int i = 0; i < 20 && PlayerController._.BoosterActive; i++)
				game.Run("wait 0.5");
			game.Run("wait 0.6");
			float at = PlayerController._.transform.position.z;
			Assert.Contains(Object.FindObjectsOfType<BoxCollider>(), b => b.name.StartsWith("BoosterLandingPlatform") && JobSteps.Span(b).near <= at && at <= JobSteps.Span(b).far);
			Assert.True(at > from + 10);
			Assert.False(JobSteps.OnFloor);
			Assert.Equal(WorldCreator._.totalActivePlatforms, Object.FindObjectsOfType<BoxCollider>().Count(b => b.name.Contains("Platform")));
		}

		[Fact]
		public void ADeathPastTheRequirementsOffersARevive()
		{
			using var game = new GameSession();
			StatManager.Instance.GetStatFromName("TopScore").SetStatValue(30);
			game.Run("click Play");
			PlayerController._.hearts = 99;
			Assert.True(game.TapUntil(() => ScoreController._.score > 15));

			// Watched: back on a platform, the run goes on.
			game.Die();
			Assert.NotNull(game.Text("ReviveOffer"));
			Assert.Contains("[ad] rewarded", game.Run("click Revive"));
			game.Run("ad watched", "wait 0.6");
			Assert.False(PlayerController._.dead);
			Assert.False(JobSteps.OnFloor);
			Assert.Contains("run: on", game.Run("screen"));

			// Closed: the run ends.
			game.Run("wait 5");
			game.Die();
			game.Run("click Revive", "ad closed");
			Assert.Contains("run: off", game.Run("screen"));

			// The timer runs out: the run ends.
			game.Run("wait 2", "click Play");
			PlayerController._.hearts = 99;
			Assert.True(game.TapUntil(() => ScoreController._.score > 15));
			game.Die();
			Assert.Contains("run: on", game.Run("wait 4", "screen"));
			Assert.Contains("run: off", game.Run("wait 2", "screen"));
		}
	}
}
