using System.Collections.Generic;
using System.Linq;
using Alrenix.Framework.Inventory.Price;
using Alrenix.Framework.Rewards;
using UnityEngine;
using Xunit;

namespace FloorIsLava.Tests
{
	public class RewardPriceTests
	{
		static T Asset<T>(string json) where T : ScriptableObject
		{
			T asset = ScriptableObject.CreateInstance<T>();
			JsonUtility.FromJsonOverwrite(json, asset);
			return asset;
		}

		static Reward Coins(string json) => Asset<Reward>(@"{""rewardType"":{""rewardType"":""Currency""}," + json + "}");

		[Fact]
		public void GrantingACurrencyRewardAddsItsValueToTheCoins()
		{
			using var session = new GameSession(boot: false);
			StatTests.Stats();
			Reward reward = Coins(@"""isFixed"":true,""intValue"":25");
			reward.GrantReward();
			reward.GrantReward();
			Assert.Equal(50, Alrenix.Framework.Stats.StatManager.Instance.GetStatValue("TotalCurrency").GetValue<int>());
			Assert.Same(reward, Reward.LastReward);
		}

		[Fact]
		public void RewardValuesAreFixedOrDrawnFromTheRangeRounded()
		{
			using var session = new GameSession(boot: false);
			Assert.Equal(25, Coins(@"""isFixed"":true,""intValue"":25,""minValue"":1,""maxValue"":5").GetValue());

			Reward range = Coins(@"""intValue"":25,""minValue"":10,""maxValue"":20");
			List<int> values = Enumerable.Range(0, 200).Select(i => range.GetValue()).ToList();
			Assert.All(values, v => Assert.InRange(v, 10, 20));
			Assert.True(values.Distinct().Count() > 5);

			Reward rounded = Coins(@"""minValue"":5,""maxValue"":60,""roundTo"":10");
			values = Enumerable.Range(0, 200).Select(i => rounded.GetValue()).ToList();
			Assert.All(values, v => { Assert.InRange(v, 5, 60); Assert.Equal(0, v % 10); });
			Assert.True(values.Distinct().Count() > 2);
		}

		[Fact]
		public void RewardTextShowsTheValueOrTheRoundedRange()
		{
			using var session = new GameSession(boot: false);
			Reward range = Coins(@"""intValue"":25,""minValue"":15,""maxValue"":58,""roundTo"":10");
			Assert.Equal("25", range.GetValueString());
			range.rewardType.SetFlags();
			Assert.Equal("10-50", range.GetValueString());
			range.isFixed = true;
			Assert.Equal("25", range.GetValueString());
		}

		[Fact]
		public void PricesAreFoundByIdAndByCollection()
		{
			using var session = new GameSession(boot: false);
			PriceItem characters = Asset<PriceItem>(@"{""CollectionName"":""Characters"",""PriceCollection"":[{""id"":""StartPrice"",""price"":100},{""id"":""IncreasePrice"",""price"":50}]}");
			PriceItem challenges = Asset<PriceItem>(@"{""CollectionName"":""Challenges"",""PriceCollection"":[{""id"":""StartPrice"",""price"":30}]}");
			Assert.Equal(50, characters.GetPrice("IncreasePrice"));
			Assert.Equal(0, characters.GetPrice("Missing"));

			foreach (PriceItem item in new[] { characters, challenges, null })
			{
				GameObject go = new GameObject("Price");
				go.SetActive(false);
				go.AddComponent<Price>().priceItem = item;
				go.SetActive(true);
			}
			Assert.Equal(100, PriceManager.GetPrice("StartPrice"));
			Assert.Equal(30, PriceManager.GetPrice("StartPrice", "Challenges"));
			Assert.Equal(0, PriceManager.GetPrice("IncreasePrice", "Challenges"));
			Assert.Equal(0, PriceManager.GetPrice("Missing"));
		}
	}
}
