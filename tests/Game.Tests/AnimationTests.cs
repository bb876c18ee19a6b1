using Alrenix.Framework;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace FloorIsLava.Tests
{
	public class AnimationTests
	{
		int started, finished;

		AlrenixAnimator Animator(GameObject target, AnimationType type = AnimationType.Scale, float duration = 0.5f)
		{
			GameObject go = new GameObject("Animator");
			go.SetActive(false);
			AlrenixAnimator animator = go.AddComponent<AlrenixAnimator>();
			animator.animationWrapper = new AlrenixAnimationWrapper
			{
				objectToLerp = target, animationType = type, duration = duration, animationPositionType = AnimationPositionType.Point,
				position = new Vector3(0, 4, 0), rotation = new Vector3(0, 90, 0), scale = new Vector3(2, 2, 2), alpha = 0,
			};
			go.SetActive(true);
			return animator;
		}

		void Track(AlrenixAnimator animator)
		{
			animator.animationWrapper.OnStarted = () => started++;
			animator.animationWrapper.OnFinished = () => finished++;
		}

		static void Seconds(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds * 30); i++)
				Host.Step(1 / 30f);
		}

		[Theory]
		[InlineData(AnimationType.Position, 0f, 4f)]
		[InlineData(AnimationType.Rotation, 0f, 90f)]
		[InlineData(AnimationType.Scale, 1f, 2f)]
		[InlineData(AnimationType.Color, 1f, 0f)]
		public void AnAnimationReachesItsEndForwardsAndItsStartBackwards(AnimationType type, float start, float end)
		{
			using var session = new GameSession(boot: false);
			GameObject popup = new GameObject("Popup");
			Image image = popup.AddComponent<Image>();
			float Read() => type switch
			{
				AnimationType.Position => popup.transform.position.y,
				AnimationType.Rotation => popup.transform.localEulerAngles.y,
				AnimationType.Scale => popup.transform.localScale.x,
				_ => image.color.a,
			};
			AlrenixAnimator animator = Animator(popup, type);
			Track(animator);
			animator.DoAnimate();
			Seconds(0.25f);
			Assert.InRange(Read(), System.Math.Min(start, end) + 0.1f, System.Math.Max(start, end) - 0.1f);
			Seconds(0.35f);
			Assert.Equal(end, Read(), 3);
			Assert.Equal(1, finished);
			animator.DoAnimateBackwards();
			Seconds(0.6f);
			Assert.Equal(start, Read(), 3);
			Assert.Equal(2, finished);
		}

		[Fact]
		public void DelayLoopsAndTheFinishSequenceAreHonoured()
		{
			using var session = new GameSession(boot: false);
			GameObject popup = new GameObject("Popup"), checkmark = new GameObject("Checkmark");
			AlrenixAnimator animator = Animator(popup), finish = Animator(checkmark, AnimationType.Position, 0.2f);
			Track(animator);
			animator.animationWrapper.startDelay = 0.3f;
			animator.animationWrapper.amountOfLoops = 3;
			animator.animationWrapper.FinishAnimations = new[] { finish };
			animator.DoAnimate();
			Seconds(0.2f);
			Assert.Equal(0, started);
			Assert.Equal(1f, popup.transform.localScale.x);
			Seconds(0.2f);
			Assert.Equal(1, started);
			Seconds(1f);
			Assert.Equal(0, finished);
			Assert.Equal(0f, checkmark.transform.position.y);
			Seconds(1f);
			Assert.Equal(3, started);
			Assert.Equal(1, finished);
			Assert.Equal(2f, popup.transform.localScale.x, 3);
			Assert.Equal(4f, checkmark.transform.position.y, 3);
			Seconds(2f);
			Assert.Equal(1, finished);

			// Back and forth twice without a delay ends where it began, within the length the callers wait for.
			GameObject panel = new GameObject("Panel");
			AlrenixAnimator yoyo = Animator(panel);
			yoyo.animationWrapper.amountOfLoops = 2;
			yoyo.animationWrapper.loopType = LoopType.Yoyo;
			started = finished = 0;
			Track(yoyo);
			yoyo.DoAnimateWithoutDelay();
			Seconds(yoyo.TotalDuration(false) - 0.1f);
			Assert.Equal(0, finished);
			Seconds(0.2f);
			Assert.Equal(1, finished);
			Assert.Equal(2, started);
			Assert.Equal(1f, panel.transform.localScale.x, 3);

			// Stopping another wrapper than its own stops that one.
			AlrenixAnimationWrapper other = new AlrenixAnimationWrapper();
			yoyo.animationWrapper.isDone = false;
			yoyo.StopAnimation(other);
			Assert.True(other.isDone);
			Assert.False(yoyo.animationWrapper.isDone);
		}
	}
}
