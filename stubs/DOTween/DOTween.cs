// Stand-in for DOTween (DG.Tweening): plain; the static DOTween calls and LoopType.
using UnityEngine;

namespace DG.Tweening
{
	public enum LoopType { Restart, Yoyo, Incremental }

	public static class DOTween
	{
		// Restarts every live DOTweenAnimation with this id; returns how many.
		public static int Restart(string id)
		{
			int count = 0;
			foreach (DOTweenAnimation animation in Object.FindObjectsOfType<DOTweenAnimation>())
				if (animation.id == id)
				{
					animation.DORestart();
					count++;
				}
			return count;
		}
	}
}
