using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using Xunit;

namespace FloorIsLava.Tests
{
	public class CoroutineHelperTests
	{
		int ticks;

		IEnumerator<float> Tick()
		{
			while (true)
			{
				ticks++;
				yield return 0f;
			}
		}

		int Frames(int n)
		{
			int before = ticks;
			for (int i = 0; i < n; i++)
				Host.Step(1 / 30f);
			return ticks - before;
		}

		[Fact]
		public void CancelWithStopsTheCoroutineWhenItsObjectsGoInactive()
		{
			using var session = new GameSession(boot: false);
			GameObject panel = new GameObject("Panel"), child = new GameObject("Child"), other = new GameObject("Other");
			child.transform.SetParent(panel.transform);

			Timing.RunCoroutine(Tick().CancelWith(child));
			Assert.Equal(3, Frames(3));
			panel.SetActive(false);
			Assert.Equal(0, Frames(3));
			panel.SetActive(true);
			Assert.Equal(0, Frames(3));

			Timing.RunCoroutine(Tick().CancelWith(panel, other));
			Assert.Equal(2, Frames(2));
			Object.Destroy(other);
			Frames(1);
			Assert.Equal(0, Frames(3));

			Timing.RunCoroutine(Tick().CancelWith(panel, child, other = new GameObject("Other")));
			Assert.Equal(2, Frames(2));
			child.SetActive(false);
			Assert.Equal(0, Frames(3));
		}
	}
}
