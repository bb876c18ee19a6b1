using Alrenix.Framework.Progress;
using Alrenix.Framework.Saving;
using Alrenix.Framework.Stats;
using Alrenix.Module.Challenge;
using Alrenix.Module.Powerup;
using Xunit;

namespace FloorIsLava.Tests
{
	public class VersionProgressTests
	{
		static int Coins => StatManager.Instance.GetStatValue("TotalCurrency").GetValue<int>();

		// Saves of a player who reached challenge 3 (two done) and the Booster's second tier.
		static GameSession Returning(int version)
		{
			GameSession session = new GameSession(boot: false);
			SaveManager.Save(version, "FloorIsLava_VersionID");
			SaveManager.Save(2, "Challenge_Index");
			SaveManager.Save(3, "Challenge_Number");
			SaveManager.Save(2, "PowerupModule__PowerupUnlockedTier000");
			return session;
		}

		[Fact]
		public void APlayerFromBefore103WithChallengesDoneIsOfferedTheirCoinsOnce()
		{
			using GameSession session = Returning(102);
			Assert.Contains("[alert] Challenge Reward", session.Restart());
			Assert.True(Version.IsFirstTimeOnCurrentVersion);
			session.Run("wait 1");
			int coins = Coins;
			session.Run("answer Thanks!");
			Assert.Equal(coins + 2 * ChallengeManager.ChallengeReward, Coins);

			Assert.DoesNotContain("[alert]", session.Restart());
			Assert.False(Version.IsFirstTimeOnCurrentVersion);
			Assert.Equal(coins + 2 * ChallengeManager.ChallengeReward, Coins);

			using GameSession current = Returning(Version.CurrentVersion);
			Assert.DoesNotContain("[alert]", current.Restart());
			using GameSession newPlayer = new GameSession(boot: false);
			Assert.DoesNotContain("[alert]", newPlayer.Restart());
			Assert.True(Version.IsFirstTimeOnCurrentVersion);
		}

		[Fact]
		public void ProgressAddsUpTheChallengeAndPowerupProgress()
		{
			using GameSession session = Returning(Version.CurrentVersion);
			session.Restart();
			ProgressManager progress = ProgressManager.Instance;
			Assert.Equal(new[] { "Challenge", "Powerup" }, progress.ProgressItemNames);
			float challenges = 200f / ChallengeManager.Instance.GetChallengeTotal();
			float powerups = 200f / PowerupManager.Instance.GetAmountOfAvailableUnlocks();
			Assert.Equal(challenges, progress.ProgressItemPercentages[0], 3);
			Assert.Equal(powerups, progress.ProgressItemPercentages[1], 3);
			Assert.Equal((challenges + powerups) / 2, progress.ProgressPercentage, 3);
		}
	}
}
