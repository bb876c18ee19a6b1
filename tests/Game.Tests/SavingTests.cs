using Alrenix.Framework.Saving;
using Xunit;

namespace FloorIsLava.Tests
{
	public class SavingTests
	{
		[Fact]
		public void EasySaveKeepsValuesAcrossARestart()
		{
			using var first = new GameSession(boot: false);
			SaveManager.Save(75, "TotalCurrency");
			SaveManager.Save(2.5f, "Volume");
			SaveManager.Save(true, "AdsFree");
			SaveManager.SaveArray(new[] { true, false, true }, "Unlocked");
			SaveManager.Save(1, "Gone");
			SaveManager.Delete("Gone");

			using var second = new GameSession(boot: false, saveDir: first.SaveDir);
			Assert.Equal(75, SaveManager.Load<int>("TotalCurrency"));
			Assert.Equal(2.5f, SaveManager.Load<float>("Volume"));
			Assert.True(SaveManager.Load<bool>("AdsFree"));
			Assert.Equal(new[] { true, false, true }, SaveManager.LoadArray<bool>("Unlocked"));
			Assert.False(SaveManager.Exists("Gone"));
			Assert.Equal(0, SaveManager.Load<int>("Gone"));
			Assert.Null(SaveManager.LoadArray<int>("Gone"));
			SaveManager.DeleteAll();
			Assert.False(SaveManager.Exists("TotalCurrency"));

			// Deleted and stopped: nothing is kept, loads find nothing.
			SaveManager.DeleteAndStopSaving();
			SaveManager.Save(75, "TotalCurrency");
			Assert.False(SaveManager.Exists("TotalCurrency"));
			Assert.Equal(0, SaveManager.Load<int>("TotalCurrency"));
			SaveManager.Delete("TotalCurrency");
		}

		[Fact]
		public void PlayerPrefsKeepsValuesAcrossARestart()
		{
			using var first = new GameSession(boot: false);
			SaveManager.SetSaveController<PlayerPrefsSaveController>(new PlayerPrefsSaveController());
			SaveManager.Save(3, "RateRunCounter");
			SaveManager.Save(0.5f, "Music");
			SaveManager.Save("Later", "RateMe");
			SaveManager.Save(true, "Unsupported");
			SaveManager.Save(1, "Gone");
			SaveManager.Delete("Gone");

			using var second = new GameSession(boot: false, saveDir: first.SaveDir);
			SaveManager.SetSaveController<PlayerPrefsSaveController>(new PlayerPrefsSaveController());
			Assert.Equal(3, SaveManager.Load<int>("RateRunCounter"));
			Assert.Equal(0.5f, SaveManager.Load<float>("Music"));
			Assert.Equal("Later", SaveManager.Load<string>("RateMe"));
			Assert.Equal("Later", SaveManager.LoadObject("RateMe"));
			Assert.False(SaveManager.Exists("Unsupported"));
			Assert.False(SaveManager.Exists("Gone"));
		}
	}
}
