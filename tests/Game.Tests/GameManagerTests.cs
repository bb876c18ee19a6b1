using Alrenix.Framework.Utility;
using Alrenix.Framework.Utility.Development;
using UnityEngine;
using Xunit;
using Manager = Alrenix.Framework.GameManager.GameManager;

namespace FloorIsLava.Tests
{
	public class GameManagerTests
	{
		static Manager Start(bool viewFps)
		{
			GameObject go = new GameObject("GameManager");
			go.SetActive(false);
			Manager manager = go.AddComponent<Manager>();
			manager.SetViewFPS(viewFps);
			go.SetActive(true);
			for (int i = 0; i < 30; i++)
				Host.Step(1 / 30f);
			return manager;
		}

		[Fact]
		public void TheFpsViewAddsAnFpsCounter()
		{
			using var session = new GameSession(boot: false);
			Assert.Equal(30f, Start(true).GetComponent<FPS>().fps, 1);

			using var again = new GameSession(boot: false);
			Assert.Null(Start(false).GetComponent<FPS>());
		}

		[Fact]
		public void TheTimeCheatSwitchTurnsTheUnbiasedClockOnAndOff()
		{
			using var session = new GameSession(boot: false);
			Manager manager = Start(false);
			Assert.True(manager.TimeCheatPreventionActive);
			Assert.True(TimeUtility.UnbiasedTimeEnabled);
			manager.SetTimeCheatPrevention(false);
			Assert.False(manager.TimeCheatPreventionActive);
			Assert.False(TimeUtility.UnbiasedTimeEnabled);
			manager.SetTimeCheatPrevention(true);
			Assert.True(TimeUtility.UnbiasedTimeEnabled);
		}
	}
}
