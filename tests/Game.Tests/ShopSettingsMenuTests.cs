using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace FloorIsLava.Tests
{
	// The powerup shop, the settings, the main menu.
	public class ShopSettingsMenuTests
	{
		[Fact]
		public void ThePowerupShopSellsTiersUpToTheCheckmarkKeepsThemAndPaysForAVideo()
		{
			using var game = new GameSession();
			Assert.Equal("!", game.Text("PowerupAffordable"));
			game.Run("click Powerups", "wait 1");
			Assert.Equal("□", game.Text("BoosterTier"));
			Assert.Equal("50", game.Text("BoosterPrice"));
			game.Run("click BoosterBuy");
			Assert.Equal(25, JobSteps.Coins);
			string screen = game.Run("screen");
			Assert.Contains("BoosterTier: ■", screen);
			Assert.Contains("BoosterPrice: 100", screen);
			Assert.Contains("no active button named BalloonBuy", game.Run("click BalloonBuy"));

			JobSteps.Give(300);
			game.Run("click ClosePowerups", "wait 1", "click Powerups", "wait 1", "click BoosterBuy", "click BoosterBuy");
			Assert.Equal("✓", game.Text("BoosterMaxed"));
			Assert.Contains("no active button named BoosterBuy", game.Run("click BoosterBuy"));
			Assert.Equal(25, JobSteps.Coins);

			game.Run("click PowerupVideo", "ad watched", "click PowerupVideo");
			Assert.Equal(50, JobSteps.Coins);
			game.Run("click ClosePowerups", "wait 1");
			Assert.Null(game.Text("PowerupAffordable"));

			game.Restart();
			game.Run("click Powerups", "wait 1");
			Assert.DoesNotContain("BoosterTier: □", game.Run("screen"));
			Assert.Equal("✓", game.Text("BoosterMaxed"));
		}

		[Fact]
		public void SettingsMuteKeptAcrossARestartOpenTheStoreAndPagesAndCloseOnEscape()
		{
			using var game = new GameSession();
			game.Run("click Settings", "wait 0.5");
			Assert.Equal("on", game.Text("Sound"));
			game.Run("toggle Sound off", "toggle Music off");
			Assert.True(AudioController._.sfxSource1.mute);
			Assert.True(AudioController._.musicSource.mute);
			Assert.Contains("[store] com.example.game", game.Run("click Rate"));
			Assert.Contains("[url] https://www.facebook.com/", game.Run("click Like", "wait 0.5"));
			// Back from another app earlier, a like without the app installed still opens the page on the web.
			typeof(SettingsMenu).GetMethod("OnApplicationPause", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Object.FindObjectOfType<SettingsMenu>(), null);
			Assert.Contains("[url] https://www.facebook.com/", game.Run("click Like", "wait 0.5"));
			Assert.Contains("[url] https://twitter.com/", game.Run("click Follow", "wait 1.1"));
			Assert.Contains("[billing] buy com.example.floorislava.removeads: not paid", game.Run("click SettingsRemoveAds"));
			Assert.Contains("[billing] restore: nothing to restore", game.Run("click Restore"));
			game.Run("key Escape", "wait 1");
			Assert.Null(game.Text("Sound"));

			game.Restart();
			Assert.True(AudioController._.sfxSource1.mute);
			Assert.True(AudioController._.musicSource.mute);
			game.Run("click Settings", "wait 0.5");
			Assert.Equal("off", game.Text("Sound"));
			Assert.Equal("off", game.Text("Music"));
			game.Run("toggle Music on");
			Assert.False(AudioController._.musicSource.mute);
		}

		[Fact]
		public void TheMenuSharesAScreenshotShowsTheLeaderboardCatchesTheEyeAndAsksBeforeQuitting()
		{
			using var game = new GameSession();
			Assert.True(MainMenu._.CharacterButtonAnimation.isPlaying);
			Assert.False(MainMenu._.PowerupButtonAnimation.isPlaying);
			JobSteps.Give(100);
			game.Run("click Characters", "wait 1", "click CloseCharacters", "wait 1");
			Assert.True(MainMenu._.PowerupButtonAnimation.isPlaying);

			string shot = Path.Combine(game.SaveDir, "screenshot.png");
			Assert.Contains("[share] OMG! I scored 0 points", game.Run("click Share", "frames 2"));
			Assert.True(File.Exists(shot));
			Assert.Contains("[leaderboard] Highscore", game.Run("click Leaderboard"));

			Assert.Contains("[alert] Quit Game?", game.Run("key Escape"));
			game.Run("answer No");
			Assert.False(game.Quit);
			game.Run("key Escape", "answer Yes");
			Assert.True(game.Quit);
		}
	}
}
