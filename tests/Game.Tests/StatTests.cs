using System;
using System.Reflection;
using Alrenix.Framework.Events;
using Alrenix.Framework.Saving;
using Alrenix.Framework.Stats;
using UnityEngine;
using Xunit;

namespace FloorIsLava.Tests
{
	public class StatTests
	{
		const string StatsJson = @"{""OutOfCurrencyEvent"":""OutOfCurrency"",""stats"":[
			{""statEvent"":""OnScoreIncrease"",""statName"":""Score"",""statType"":""Current"",""variableType"":""Int""},
			{""statEvent"":""UpdateCurrency"",""statName"":""TotalCurrency"",""statType"":""Total"",""variableType"":""Int""},
			{""statEvent"":""UpdateDailyCurrency"",""statName"":""DailyCurrency"",""statType"":""Total"",""variableType"":""Int"",""statResetPeriod"":""Daily""},
			{""statEvent"":""OnGameEnd"",""statName"":""TopScore"",""statType"":""Top"",""variableType"":""Int""},
			{""statEvent"":""OnGameEnd"",""statName"":""AverageScore"",""statType"":""Average"",""variableType"":""Float""},
			{""statEvent"":""OnGameEnd"",""statName"":""AverageTopScore"",""statType"":""AverageTop"",""variableType"":""Float""}]}";

		// A StatManager on the stats data, awake as the preload scene has it.
		internal static StatManager Stats(string json = StatsJson)
		{
			StatsData data = ScriptableObject.CreateInstance<StatsData>();
			JsonUtility.FromJsonOverwrite(json, data);
			GameObject go = new GameObject("StatManager");
			go.SetActive(false);
			StatManager manager = go.AddComponent<StatManager>();
			typeof(StatManager).GetField("statsData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, data);
			go.SetActive(true);
			return manager;
		}

		static void Notify(string name, params object[] args) => GameEventManager.Instance.Notify(name, new GameEventArgs(args));

		static float Value(string stat) => StatManager.Instance.GetStatValue(stat).GetValue<float>();

		[Fact]
		public void CurrentAndTotalStatsAddResetAndTakeRewards()
		{
			using var session = new GameSession(boot: false);
			Stats();
			int updates = 0;
			GameEventManager.Instance.Subscribe("UpdateCurrencyUpdate", (s, a) => updates++);
			Notify("OnScoreIncrease", 1);
			Notify("OnScoreIncrease", 2);
			Assert.Equal(3, Value("Score"));
			Notify("RewardScore", 5, Stat.RewardCode);
			Assert.Equal(3, Value("Score"));
			Notify("OnScoreIncrease", 0, Stat.ResetCode);
			Assert.Equal(0, Value("Score"));

			Notify("UpdateCurrency", 10);
			Notify("RewardTotalCurrency", 5, Stat.RewardCode);
			Notify("UpdateCurrency", 0, Stat.ResetCode);
			Assert.Equal(15, Value("TotalCurrency"));
			Assert.Equal(3, updates);
			Assert.Equal("15", StatManager.Instance.GetStatValue("TotalCurrency").ToString());
		}

		[Fact]
		public void TrySpendCurrencyTakesCoinsOrNotifiesOutOfCurrency()
		{
			using var session = new GameSession(boot: false);
			Stats();
			int outOfCurrency = 0;
			GameEventManager.Instance.Subscribe("OutOfCurrency", (s, a) => outOfCurrency++);
			Notify("UpdateCurrency", 30);
			Stat coins = StatManager.Instance.GetStatFromName("TotalCurrency");
			Assert.False(coins.TrySpendCurrency(31));
			Assert.Equal(1, outOfCurrency);
			Assert.True(coins.TrySpendCurrency(30));
			Assert.Equal(0, Value("TotalCurrency"));
			Assert.Equal(1, outOfCurrency);
		}

		[Fact]
		public void TopKeepsTheHighestAverageAndAverageTopAverage()
		{
			using var session = new GameSession(boot: false);
			Stats();
			for (int score = 1; score <= 12; score++)
				Notify("OnGameEnd", score);
			Notify("OnGameEnd", 0);
			Assert.Equal(12, Value("TopScore"));
			Assert.Equal(6f, Value("AverageScore"), 3);
			// The top ten of 1..12 (and 0 does not get in): 3..12.
			Assert.Equal(7.5f, Value("AverageTopScore"), 3);
		}

		[Fact]
		public void StatValueArithmeticAcrossIntFloatAndUndefined()
		{
			StatValue sum = (StatValue)2 + 3;
			Assert.Equal("5", sum.ToString());
			Assert.Equal(StatValue.StatValueType.Int, sum.type);
			Assert.Equal("2.5", ((StatValue)2 + 0.5f).ToString());
			Assert.Equal("2.5", (new StatValue(1.5f, StatValue.StatValueType.Undefined) + 1).ToString());
			Assert.Equal("5", (new StatValue(3, StatValue.StatValueType.Undefined) + 2).ToString());
			Assert.Equal(2, new StatValue(2.7f, StatValue.StatValueType.Int).GetValue<int>());
			Assert.True((StatValue)3 > 2.5f);
			Assert.True((StatValue)2 < 2.5f);
			Assert.False((StatValue)2 > 2);
			Assert.Equal("1,234.50", ((StatValue)1234.5f).ToString("N2"));
			Assert.Equal(0, default(StatValue).GetValue<int>());
			StatValue v = 7.9f;
			v.SetType(StatValue.StatValueType.Int);
			Assert.Equal("7", v.ToString());
			v.ResetValue();
			Assert.Equal("0", v.ToString());
		}

		[Fact]
		public void StatManagerSavesEveryStatAndLoadsItBackAndADailyStatExpires()
		{
			using var first = new GameSession(boot: false);
			Stats();
			Notify("OnScoreIncrease", 4);
			Notify("UpdateCurrency", 40);
			Notify("UpdateDailyCurrency", 40);
			Notify("OnGameEnd", 9);
			Notify("OnGameEnd", 3.5f);

			// A restart on the same saves (the manager saves as it goes), on the same day.
			using var second = new GameSession(boot: false, saveDir: first.SaveDir);
			Stats();
			Assert.Equal(4, Value("Score"));
			Assert.Equal(40, Value("TotalCurrency"));
			Assert.Equal(40, Value("DailyCurrency"));
			Assert.Equal(9, Value("TopScore"));
			Notify("OnGameEnd", 12);
			Assert.Equal(24.5f / 3, Value("AverageScore"), 3);
			Assert.Equal(24.5f / 3, Value("AverageTopScore"), 3);

			// The next day the daily stat starts again.
			using var third = new GameSession(boot: false, saveDir: first.SaveDir);
			SaveManager.Save(DateTime.Now.AddDays(-1), "DailyCurrencyDate");
			Stats();
			Assert.Equal(40, Value("TotalCurrency"));
			Assert.Equal(0, Value("DailyCurrency"));
			Assert.Equal(12, Value("TopScore"));
		}
	}
}
