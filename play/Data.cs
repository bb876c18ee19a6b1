using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Alrenix.Framework.Events;
using Alrenix.Framework.Inventory.Price;
using Alrenix.Framework.Stats;
using Alrenix.Module.Challenge;
using Alrenix.Module.Character;
using Alrenix.Module.IAP;
using Alrenix.Module.Leaderboard;
using Alrenix.Module.Powerup;
using UnityEngine;
using VoxelBusters.NativePlugins;

namespace FloorIsLava.Play
{
	// The game's data assets (src/Data/*.json, copied to Data/ beside the program), loaded into ScriptableObjects
	// and wired as Unity's asset references would be. Each file is an object of sections; a section is one asset
	// or a list of assets, each filled by JsonUtility.FromJsonOverwrite ("name" is the asset's name).
	public static class Data
	{
		public static StatsData Stats;
		public static EventData Events;
		public static ChallengeSettings Challenges;
		public static PriceItem ChallengePrices;
		public static PowerupSettings Powerups;
		public static PowerupData Booster, Balloon, CoinTrail, SpawnFrequency;
		public static CharacterSettings Characters;
		public static PriceItem CharacterPrices;
		public static Product[] Products;
		public static Product RemoveAds, CoinPack;
		public static ChimpLeaderBoard[] Leaderboards;
		// Blank placeholder art the data refers to.
		public static Sprite BlankSprite;

		public static void Load()
		{
			BlankSprite = new Sprite { name = "Blank" };
			Events = ScriptableObject.CreateInstance<EventData>();
			Events.name = "EventData";

			Stats = Asset<StatsData>(Read("stats.json"), "stats");

			JsonElement challenges = Read("challenges.json");
			Challenges = Asset<ChallengeSettings>(challenges, "settings");
			ChallengePrices = Asset<PriceItem>(challenges, "prices");
			Challenges.statsData = Stats;
			Challenges.eventData = Events;
			Challenges.ChallengePriceSettings = ChallengePrices;
			foreach (ChallengeData challenge in Challenges.challenges)
				Build.Set(challenge, "settings", Challenges);

			JsonElement powerups = Read("powerups.json");
			Powerups = Asset<PowerupSettings>(powerups, "settings");
			Powerups.statsData = Stats;
			Powerups.eventData = Events;
			Powerups.powerups = Assets<PowerupData>(powerups, "powerups").ToList();
			foreach (PowerupData powerup in Powerups.powerups)
			{
				powerup.settings = Powerups;
				powerup.icon = BlankSprite;
			}
			Booster = Powerups.powerups.Find(p => p.name == "Booster");
			Balloon = Powerups.powerups.Find(p => p.name == "Balloon");
			CoinTrail = Powerups.powerups.Find(p => p.name == "CoinTrail");
			SpawnFrequency = Powerups.powerups.Find(p => p.name == "SpawnFrequency");

			// The first character is the default one; categories list their characters in file order.
			JsonElement characters = Read("characters.json");
			Characters = Asset<CharacterSettings>(characters, "settings");
			CharacterPrices = Asset<PriceItem>(characters, "prices");
			Characters.StatsData = Stats;
			Characters.PriceItem = CharacterPrices;
			Characters.Characters = Assets<CharacterItem>(characters, "characters").ToList();
			Characters.DefaultCharacter = Characters.Characters[0];
			Characters.DefaultPreviewImage = BlankSprite;
			Characters.HiddenCharacterPreview = BlankSprite;
			for (int i = 0; i < Characters.Categories.Length; i++)
				Characters.Categories[i].Characters = Characters.Characters.FindAll(c => c.CategoryInt == i);
			foreach (CharacterItem character in Characters.Characters)
			{
				character.Model = Model(character.Name);
				character.PreviewImage = BlankSprite;
			}

			JsonElement products = Read("products.json");
			Products = Assets<Product>(products, "products");
			RemoveAds = Products.First(p => p.name == "RemoveAds");
			CoinPack = Products.First(p => p.name == "CoinPack");
			NPSettings.Billing = new BillingSettings();
			JsonUtility.FromJsonOverwrite(products.GetProperty("billing").GetRawText(), NPSettings.Billing);

			Leaderboards = Read("leaderboard.json").GetProperty("leaderboards").EnumerateArray().Select(json =>
			{
				ChimpLeaderBoard leaderboard = new ChimpLeaderBoard("");
				JsonUtility.FromJsonOverwrite(json.GetRawText(), leaderboard);
				return leaderboard;
			}).ToArray();
		}

		static JsonElement Read(string file)
		{
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)));
			return doc.RootElement.Clone();
		}

		static T Asset<T>(JsonElement file, string section) where T : ScriptableObject => Asset<T>(file.GetProperty(section));

		static T[] Assets<T>(JsonElement file, string section) where T : ScriptableObject =>
			file.GetProperty(section).EnumerateArray().Select(Asset<T>).ToArray();

		static T Asset<T>(JsonElement json) where T : ScriptableObject
		{
			T asset = ScriptableObject.CreateInstance<T>();
			JsonUtility.FromJsonOverwrite(json.GetRawText(), asset);
			asset.name = json.TryGetProperty("name", out JsonElement name) ? name.GetString() : typeof(T).Name;
			return asset;
		}

		// A character's blank model: an Animator on the root, the skinned mesh on a child.
		static GameObject Model(string name)
		{
			GameObject model = Build.Prefab(name);
			model.AddComponent<Animator>();
			Build.Add<SkinnedMeshRenderer>("Mesh", model.transform);
			return model;
		}
	}
}
