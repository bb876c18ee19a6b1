using System.Collections.Generic;
using System.Linq;
using Alrenix.Module.Character;
using Xunit;

namespace FloorIsLava.Tests
{
	// Buying, unlocking and selecting characters, and the buying rules, through CharacterSelect.UnlockCharacterForCurrency as the buy button calls it.
	public class CharacterTests
	{
		[Fact]
		public void BuyingACharacterSpendsCoinsRaisesThePriceUnlocksAndPlaysWithIt()
		{
			using var game = new GameSession();
			game.Run("click Characters", "wait 1");
			Assert.Equal("50", game.Text("CharacterPrice"));
			game.Run("click BuyCharacter", "wait 0.5");
			Assert.Equal("25", game.Text("Coins"));
			Assert.Equal("?", game.Text("Present"));
			Assert.Equal("Lucy", game.Text("UnlockedCharacter", "wait 3.5"));
			game.Run("tap", "wait 0.5");
			Assert.Null(game.Text("UnlockedCharacter"));

			// The unlock wheel spins through the categories.
			CharacterUnlockMachine.Instance.SpinPin(0);
			game.Run("wait 0.5");
			Assert.Contains(CharacterManager.Instance.CharacterSettings.Categories, c => c.Name == CharacterUnlockMachine.Instance.categoryText.text);

			// Unlocked characters wear the unlocked material, locked ones the locked material.
			CharacterSelectPanel panel = CharacterSelectPanel.Instance;
			panel.unlockedCharacterMaterial = new UnityEngine.Material((UnityEngine.Shader)null);
			panel.lockedCharacterMaterial = new UnityEngine.Material((UnityEngine.Shader)null);
			panel.Reload();
			game.Run("frames 1");
			foreach (CharacterPanelItem item in panel.scrollBar.GetComponentsInChildren<CharacterPanelItem>())
				Assert.Same(item.Name.text.Length > 0 ? panel.unlockedCharacterMaterial : panel.lockedCharacterMaterial, item.Image.material);
			Assert.Equal("100", game.Text("CharacterPrice"));
			Assert.Contains("no active button named BuyCharacter", game.Run("click BuyCharacter"));

			Assert.Contains("[ad] rewarded", game.Run("click CharacterVideo"));
			game.Run("ad watched", "click CharacterVideo");
			Assert.Equal(50, JobSteps.Coins);

			game.Run("click CloseCharacters", "wait 1", "click Play", "tap", "wait 0.6");
			Assert.StartsWith("Lucy", PlayerController._.name);
			Assert.True(PlayerController._.transform.position.z > 1);
			game.Restart();
			Assert.StartsWith("Lucy", PlayerController._.name);
		}

		[Fact]
		public void FixedOrderFirstThenAllUntilNoneIsLeftNothingWithoutCoinsAndAllKeptAcrossARestart()
		{
			using var game = new GameSession();
			CharacterManager characters = CharacterManager.Instance;
			game.Run("click Characters", "wait 1");
			JobSteps.Give(-35);
			CharacterSelect._.UnlockCharacterForCurrency();
			game.Run("wait 5");
			Assert.Equal(40, JobSteps.Coins);
			Assert.Equal(1, characters.GetUnlockedCount(false));
			Assert.Equal(50, characters.CharacterBuyCost);

			JobSteps.Give(2000);
			List<string> order = new List<string>();
			while (characters.CanUnlockRandomCharacter())
			{
				int coins = JobSteps.Coins, price = characters.CharacterBuyCost;
				CharacterSelect._.UnlockCharacterForCurrency();
				order.Add(characters.UnlockedCharacter.Name);
				game.Run("wait 4.2", "tap", "wait 0.2");
				Assert.Equal(coins - price, JobSteps.Coins);
				Assert.Equal(price + 50, characters.CharacterBuyCost);
			}
			Assert.Equal(new[] { "Lucy", "Fox" }, order.Take(2));
			Assert.Equal(7, order.Distinct().Count());
			int left = JobSteps.Coins;
			CharacterSelect._.UnlockCharacterForCurrency();
			Assert.Equal(left, JobSteps.Coins);
			Assert.False(CharacterSelect._.CharacterBuyButton.activeSelf);

			game.Restart();
			Assert.Equal(8, CharacterManager.Instance.GetUnlockedCount(false));
			Assert.Equal(400, CharacterManager.Instance.CharacterBuyCost);
		}
	}
}
