// Stand-in for DOTween Pro's DOTweenAnimation component (DG.Tweening): plain, keeps its play state only.
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public string id = "";
		public float duration = 1f;

		// The play state: running or paused, direction, and whether it stands at its end.
		public bool isPlaying;
		public bool isBackwards;
		public bool isComplete;

		public void DORestart(bool fromHere = false)
		{
			isPlaying = true;
			isBackwards = false;
			isComplete = false;
		}

		public void DOPlay() => isPlaying = true;

		public void DOPause() => isPlaying = false;

		public void DORewind()
		{
			isPlaying = false;
			isBackwards = false;
			isComplete = false;
		}

		public void DOComplete()
		{
			isPlaying = false;
			isComplete = true;
		}

		public void DOPlayBackwards()
		{
			isPlaying = true;
			isBackwards = true;
			isComplete = false;
		}

		// Restarts the animations with this id on this object.
		public void DORestartById(string id)
		{
			foreach (DOTweenAnimation animation in GetComponents<DOTweenAnimation>())
				if (animation.id == id)
					animation.DORestart();
		}
	}
}
