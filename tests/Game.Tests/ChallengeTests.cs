using System.Linq;
using Alrenix.Framework.Events;
using Alrenix.Module.Challenge;
using FloorIsLava.Play;
using UnityEngine;
using Xunit;

namespace FloorIsLava.Tests
{
	// Challenges and their rules, through ChallengeManager and ChallengeController as the game joins them.
	public class ChallengeTests
	{
		static ChallengeModel Current => (ChallengeModel)ChallengeManager.Instance.GetCurrentChallenge();

		static void Notify(string gameEvent, int value = 1) => GameEventManager.Instance.Notify(gameEvent, new GameEventArgs(value));

		// A run as the challenges see it: its start, the objective's events, its end (the completion check).
		static void Run(string objectiveEvent, int count, string other = null)
		{
			Notify("OnGameStart");
			Notify(objectiveEvent, count);
			if (other != null)
				Notify(other);
			Notify("OnGameEnd", 0);
		}

		// Adds a challenge (and its condition) to the settings and goes to it.
		static int Add(string challenge, string condition = null)
		{
			ChallengeSettings settings = ChallengeManager.Instance.challengeSettings;
			if (condition != null)
			{
				ChallengeCondition c = new ChallengeCondition();
				JsonUtility.FromJsonOverwrite(condition, c);
				settings.conditions = settings.conditions.Append(c).ToArray();
			}
			ChallengeData data = new ChallengeData();
			JsonUtility.FromJsonOverwrite(challenge, data);
			Build.Set(data, "settings", settings);
			settings.AddChallenge(data);
			ChallengeManager.Instance.SkipToChallenge(settings.challenges.Count - 1, 0);
			return settings.challenges.Count - 1;
		}

		[Fact]
		public void ARunReachingTheChallengeCompletesItShowsTheEndScreenPaysAndMovesOn()
		{
			using var game = new GameSession();
			game.Run("click Play");
			PlayerController._.hearts = 99;
			Assert.True(game.TapUntil(() => ScoreController._.score >= 10));
			game.Die();
			int coins = JobSteps.Coins;
			string screen = game.Run("wait 0.5", "screen");
			Assert.Contains("CompletedChallenge: completed challenge 1", screen);
			Assert.Contains("CompletedDescription: Pass 10 platforms in one run", screen);
			Assert.Contains("NewChallenge: new challenge 2", screen);
			Assert.Contains("NewDescription: Collect 10 coins", screen);
			// Closed and opened again before its reward: the reward comes once.
			ChallengeCompletedAnimationStages.Instance.gameObject.SetActive(false);
			ChallengeCompletedAnimationStages.Instance.gameObject.SetActive(true);
			game.Run("wait 4");
			Assert.Equal(coins + ChallengeManager.ChallengeReward, JobSteps.Coins);
			Assert.Null(game.Text("CompletedChallenge"));
			game.Restart();
			Assert.Equal(1, Current.GetChallengeIndex());
			Assert.Equal(2, Current.GetChallengeNumber());
		}

		[Fact]
		public void SkippingAsksSpendsThePriceWhenBoughtAndRefusesWithoutTheCoins()
		{
			using var game = new GameSession();
			GameObject button = new GameObject("Skip");
			Assert.Contains("[alert] Skip Challenge 1 | 50 gems | Buy, Cancel", JobSteps.Printed(() => GameEventManager.Instance.Notify("OnHandleSkipEvent", new GameEventArgs(button))));
			game.Run("answer Cancel");
			Assert.Equal(0, Current.GetChallengeIndex());

			GameEventManager.Instance.Notify("OnHandleSkipEvent", new GameEventArgs(button));
			game.Run("answer Buy");
			Assert.Equal(25, JobSteps.Coins);
			Assert.False(button.activeSelf);
			Assert.Equal(1, Current.GetChallengeIndex());
			Assert.Equal(10, Current.GetTarget());

			button.SetActive(true);
			Assert.Contains("60 gems", JobSteps.Printed(() => GameEventManager.Instance.Notify("OnHandleSkipEvent", new GameEventArgs(button))));
			game.Run("answer Buy");
			Assert.Equal(25, JobSteps.Coins);
			Assert.True(button.activeSelf);
			Assert.Equal(1, Current.GetChallengeIndex());

			// Skipping the last challenge completes them all, kept across a restart.
			ChallengeManager.Instance.SaveChallenge(1, 2, 0, 0, 16);
			game.Restart();
			JobSteps.Give(200);
			GameEventManager.Instance.Notify("OnHandleSkipEvent", new GameEventArgs(button));
			game.Run("answer Buy");
			Assert.Equal(25, JobSteps.Coins);
			Assert.True(ChallengeManager.Instance.AllChallengesComplete());
			game.Restart();
			Assert.True(ChallengeManager.Instance.AllChallengesComplete());
		}

		[Fact]
		public void TheObjectiveMovesProgressAnInOneRunChallengeNotReachedResetsAndTheLastLeadsToTheNextIteration()
		{
			using var game = new GameSession();
			Notify("OnScoreIncrease", 4);
			Notify("UpdateCurrency", 5);
			Assert.Equal(4, Current.GetProgress());
			Notify("OnGameEnd", 0);
			Assert.Equal(0, Current.GetProgress());
			Assert.Equal(0, Current.GetChallengeIndex());

			ChallengeManager.Instance.SkipToChallenge(6, 0);
			Run("OnCoinTrailPickup", 1);
			Assert.Equal(0, Current.GetChallengeIndex());
			Assert.Equal(1, Current.GetChallengeIteration());
			Assert.Equal(25, Current.GetTarget());
		}

		[Fact]
		public void ExactAndRangeChallengesCompleteOnlyOnTheirTarget()
		{
			using var game = new GameSession();
			int exact = Add("{ \"challengeText\": \"Pass exactly [x]\", \"objective\": \"Platforms\", \"condition\": \"None\", \"exactValue\": true, \"values\": [ { \"x\": 3, \"y\": 0, \"z\": 0 } ] }");
			Run("OnScoreIncrease", 4);
			Assert.Equal(exact, Current.GetChallengeIndex());
			Assert.Equal(0, Current.GetProgress());
			Run("OnScoreIncrease", 3);
			Assert.NotEqual(exact, Current.GetChallengeIndex());

			// With z one, x is the target: part of the way there is measured against x.
			Add("{ \"challengeText\": \"Pass [x]\", \"objective\": \"Platforms\", \"condition\": \"None\", \"values\": [ { \"x\": 10, \"y\": 0, \"z\": 1 } ] }");
			Notify("OnScoreIncrease", 2);
			Assert.False(Current.GetPartialCompletion(0.5f, 0.5f));
			Assert.Null(Record.Exception(() => new ChallengeModel(null, 0, 1, 0, 0, 0)));

			int range = Add("{ \"challengeText\": \"Pass [x] to [y]\", \"objective\": \"Platforms\", \"condition\": \"None\", \"values\": [ { \"x\": 3, \"y\": 2, \"z\": 0 } ] }");
			Assert.Equal("Pass 3 to 5", ChallengeManager.Instance.challengeController.RecentChallengeDescription);
			Run("OnScoreIncrease", 6);
			Assert.Equal(range, Current.GetChallengeIndex());
			Assert.Equal(0, Current.GetProgress());
			Run("OnScoreIncrease", 5);
			Assert.NotEqual(range, Current.GetChallengeIndex());
		}

		[Fact]
		public void AViewWithAnEnabledEventIsShownAndHiddenByIt()
		{
			using var game = new GameSession();
			ChallengeDebugView view = Object.FindObjectOfType<ChallengeDebugView>();
			Build.Set(view, "viewEnabledToggleEvent", "ChallengeViewEnabled");
			ChallengeManager.Instance.challengeController.InitializeChallengeViews();
			GameEventManager.Instance.Notify("ChallengeViewEnabled", new GameEventArgs(false));
			Assert.False(view.gameObject.activeSelf);
		}

		[Fact]
		public void AMultiRunChallengeCountsRunsInARowThatReachTheTarget()
		{
			using var game = new GameSession();
			ChallengeManager.Instance.SkipToChallenge(4, 0);
			Run("OnScoreIncrease", 15);
			Assert.Equal(1, Current.GetProgress());
			Run("OnScoreIncrease", 14);
			Assert.Equal(0, Current.GetProgress());
			Run("OnScoreIncrease", 15);
			Run("OnScoreIncrease", 15);
			Assert.Equal(5, Current.GetChallengeIndex());
		}

		[Fact]
		public void FailureRequiredAndDuringConditionsAndProgressKeptAcrossARestart()
		{
			using var game = new GameSession();
			int failure = Add("{ \"challengeText\": \"No lava\", \"objective\": \"Platforms\", \"condition\": \"NoLava\", \"inOneRun\": true, \"values\": [ { \"x\": 3, \"y\": 0, \"z\": 0 } ] }",
				"{ \"conditionName\": \"NoLava\", \"conditionType\": \"Failure\", \"conditionEvent\": \"OnLavaTrigger\" }");
			Run("OnScoreIncrease", 3, "OnLavaTrigger");
			Assert.Equal(failure, Current.GetChallengeIndex());
			Run("OnScoreIncrease", 3);
			Assert.NotEqual(failure, Current.GetChallengeIndex());

			int required = Add("{ \"challengeText\": \"Boosted\", \"objective\": \"Platforms\", \"condition\": \"Boosted\", \"inOneRun\": true, \"values\": [ { \"x\": 3, \"y\": 0, \"z\": 0 } ] }",
				"{ \"conditionName\": \"Boosted\", \"conditionType\": \"Required\", \"conditionEvent\": \"OnBoosterPickup\" }");
			Run("OnScoreIncrease", 3);
			Assert.Equal(required, Current.GetChallengeIndex());
			Run("OnScoreIncrease", 3, "OnBoosterPickup");
			Assert.NotEqual(required, Current.GetChallengeIndex());

			// "Collect [x] coins" counts only during a run.
			ChallengeManager.Instance.SkipToChallenge(1, 0);
			Notify("UpdateCurrency", 5);
			Assert.Equal(0, Current.GetProgress());
			Run("UpdateCurrency", 4);
			Notify("UpdateCurrency", 3);
			Assert.Equal(4, Current.GetProgress());
			game.Restart();
			Assert.Equal(1, Current.GetChallengeIndex());
			Assert.Equal(4, Current.GetProgress());
		}
	}
}
