using Alrenix.Module.IAP;
using Alrenix.Module.Leaderboard;
using VoxelBusters.NativePlugins;
using Xunit;

namespace FloorIsLava.Tests
{
	// Rate me, ads, in-app purchases, the leaderboard.
	public class RateAdsPurchaseLeaderboardTests
	{
		const string Ask = "[alert] Having fun?";

		[Fact]
		public void RateMeAsksEveryTenRunsLaterAsksAgainNoAndYesNeverAgain()
		{
			using (var game = new GameSession())
			{
				ScoreController._.persistentRunCounter = 8;
				Assert.DoesNotContain(Ask, game.ShortRun());
				Assert.Contains(Ask, game.ShortRun());
				game.Run("answer Later");
				ScoreController._.persistentRunCounter = 19;
				Assert.Contains(Ask, game.ShortRun());
				Assert.Contains("[store]", game.Run("answer Yes"));
				game.Restart();
				ScoreController._.persistentRunCounter = 29;
				Assert.DoesNotContain(Ask, game.ShortRun());
			}
			using (var game = new GameSession())
			{
				ScoreController._.persistentRunCounter = 9;
				Assert.Contains(Ask, game.ShortRun());
				Assert.DoesNotContain("[store]", game.Run("answer No"));
				game.Restart();
				ScoreController._.persistentRunCounter = 19;
				Assert.DoesNotContain(Ask, game.ShortRun());
			}
		}

		[Fact]
		public void AdsShowUntilRemovedAndStayRemovedAcrossARestart()
		{
			using var game = new GameSession();
			Assert.Contains("[ad] banner", game.Restart());
			game.ShortRun();
			game.ShortRun();
			Assert.Contains("[ad] interstitial", game.ShortRun());
			Assert.Contains("[ad] rewarded", game.Run("click Characters", "wait 1", "click CharacterVideo"));
			// No answer within 3 s pays by the timer; the answer that comes later pays nothing more.
			int coins = JobSteps.Coins;
			game.Run("wait 4", "click CharacterVideo", "ad watched");
			Assert.Null(game.Text("CharacterVideoClaim"));
			Assert.Equal(coins + 25, JobSteps.Coins);

			VoxelBusters.NativePlugins.Billing.TestAnswersPaid = true;
			Assert.Contains("[ad] banner hidden", game.Run("click CloseCharacters", "wait 1", "click RemoveAds"));
			Assert.DoesNotContain("[ad]", game.ShortRun() + game.ShortRun() + game.ShortRun() + game.Restart() + game.Run("wait 20"));
			Assert.False(Ads._.adsEnabled);

			// A rewarded video still pays without ads.
			coins = JobSteps.Coins;
			game.Run("click Characters", "wait 1", "click CharacterVideo", "ad watched", "click CharacterVideo");
			Assert.Equal(coins + 25, JobSteps.Coins);
		}

		[Fact]
		public void PurchasesAreRefusedUnpaidAndWhenPaidGiveCoinsRemoveAdsAndRestore()
		{
			using var game = new GameSession();
			Assert.Contains("[billing] buy com.example.floorislava.removeads: not paid", game.Run("click RemoveAds"));
			Assert.True(Ads._.adsEnabled);
			Assert.Equal(75, JobSteps.Coins);

			VoxelBusters.NativePlugins.Billing.TestAnswersPaid = true;
			string printed = JobSteps.Printed(() => IAPManager.Instance.BuyProduct(1));
			Assert.Contains("coinpack: paid", printed);
			Assert.Equal(575, JobSteps.Coins);
			Assert.Contains("removeads: paid", game.Run("click RemoveAds"));
			Assert.False(Ads._.adsEnabled);

			game.Restart();
			Assert.True(IAPManager.Instance.GetProduct("com.example.floorislava.removeads").isPurchased);
			Assert.Contains("[alert] Purchase successfully restored", game.Run("click Settings", "wait 0.5", "click Restore"));
		}

		[Fact]
		public void TheRunsScoreIsReportedAtItsEndAndTheBestShownOnRequest()
		{
			using var game = new GameSession();
			game.Run("click Play");
			game.TapUntil(() => ScoreController._.score >= 3);
			string printed = game.Die();
			Assert.Contains("[leaderboard] Highscore " + ScoreController._.score, printed);
			Assert.Contains("[leaderboard] Highscore 0", game.Run("wait 1.5") + game.ShortRun());
			Assert.Contains("[leaderboard] Highscore: 1.", game.Run("click Leaderboard"));

			// Signed out: a failed load keeps the scores; the button shows the leaderboard once its sign-in is done.
			Leaderboards.Instance.LoadScore();
			Score[] scores = Leaderboards.Instance.leaderboards[0].scores;
			NPBinding.GameServices.LocalUser.IsAuthenticated = false;
			Leaderboards.Instance.LoadScore();
			Assert.Same(scores, Leaderboards.Instance.leaderboards[0].scores);
			string shown = game.Run("click Leaderboard");
			Assert.DoesNotContain("not signed in", shown);
			Assert.Contains("[leaderboard] Highscore: 1.", shown);
		}
	}
}
