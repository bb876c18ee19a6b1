using Alrenix.Framework;
using Alrenix.Framework.Events;
using Alrenix.Framework.Progress;
using Alrenix.Framework.Stats;
using Alrenix.Module.Challenge;
using Alrenix.Module.Character;
using Alrenix.Module.IAP;
using Alrenix.Module.Leaderboard;
using Alrenix.Module.Powerup;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Make = FloorIsLava.Play.Build;

namespace FloorIsLava.Play
{
	// Scene 0, "Preload": the managers kept for the whole session, the challenge canvas, and the preload that loads scene 1.
	public static class Scene0
	{
		public static void Build()
		{
			// The preload's camera; the challenge canvas renders with it until scene 1's cameras replace it.
			GameObject cameraRoot = Make.Obj("Main Camera");
			Camera camera = cameraRoot.AddComponent<Camera>();
			cameraRoot.SetActive(true);

			Managers(cameraRoot);
			ChallengeCanvas(camera);

			GameObject preload = Make.Obj("PreloadScene");
			preload.AddComponent<PreloadScene>();
			preload.SetActive(true);
		}

		static void Managers(GameObject preloadObject)
		{
			GameObject root = Make.Obj("ManagerManager");
			root.AddComponent<ManagerManager>();
			root.AddComponent<Ads>();
			root.AddComponent<Version>();
			// Until scene 1 gives it the player, a scene-0 object (gone with the preload) stands in its place.
			root.AddComponent<ScoreController>().player = preloadObject;
			root.AddComponent<Revive>();
			root.AddComponent<AlrenixAnimationHandler>();
			Transform t = root.transform;

			Make.Set(Make.Add<StatManager>("StatManager", t), "statsData", Data.Stats);
			Make.Add<ChallengeManager>("ChallengeManager", t).challengeSettings = Data.Challenges;
			Make.Add<PowerupManager>("PowerupManager", t).powerupSettings = Data.Powerups;
			Make.Add<CharacterManager>("CharacterManager", t).CharacterSettings = Data.Characters;
			Make.Add<IAPManager>("IAPManager", t).listOfProducts = Data.Products;
			Leaderboards leaderboards = Make.Add<Leaderboards>("Leaderboards", t);
			leaderboards.leaderboards = Data.Leaderboards;
			leaderboards.stats = Data.Stats;

			Transform progress = Make.Add<ProgressManager>("ProgressManager", t).transform;
			Make.Add<ChallengeProgress>("ChallengeProgress", progress).ID = ChallengeProgress.GetProgressName();
			Make.Add<PowerupProgress>("PowerupProgress", progress).ID = PowerupProgress.GetProgressName();

			root.SetActive(true);
		}

		static void ChallengeCanvas(Camera camera)
		{
			GameObject root = Make.Obj("ChallengeCanvas");
			root.AddComponent<Canvas>().worldCamera = camera;
			root.AddComponent<GraphicRaycaster>();
			root.AddComponent<ChallengeCanvas>();
			ChallengeEndGameEventManager endGame = root.AddComponent<ChallengeEndGameEventManager>();
			Transform t = root.transform;

			// The in-game popup: a banner that pops in and out when the challenge is reached during a run.
			Transform popup = Make.Add<InGameChallengePopup>("InGameChallengePopup", t).transform;
			AlrenixAnimator moveIn = Panel("ChallengePopup", popup, 0.5f);
			moveIn.animationId = "moveIn";
			moveIn.animationWrapper.amountOfLoops = 2;
			moveIn.animationWrapper.loopType = LoopType.Yoyo;
			Make.Add<ChallengeDebugView>("ChallengeDebugView", t);

			// The skip button asks to skip the current challenge; the controller hides it after a skip.
			Button skip = Make.Button("SkipChallenge", t, null);
			skip.onClick.AddListener(() => GameEventManager.Instance.Notify(ChallengeEvents.onHandleSkipEvent, new GameEventArgs(skip.gameObject)));

			endGame.endScreenBG = Make.Add<Image>("ChallengeEndScreenBG", t).gameObject;
			endGame.endScreenBG.SetActive(false);

			// The end screen: the completed challenge, then the new one, then the reward; the last stage closes it.
			GameObject end = Make.Obj("ChallengeEndScreen", t);
			end.SetActive(false);
			endGame.endScreen = end;
			ChallengeCompletedText texts = end.AddComponent<ChallengeCompletedText>();
			ChallengeCompletedAnimationStages stages = end.AddComponent<ChallengeCompletedAnimationStages>();
			stages.delay_before_2 = 0.5f;
			stages.delay_before_3 = 0.5f;

			stages.stage1 = Panel("CompletedPanel", end.transform, 0.5f);
			stages.stage1.animationWrapper.startOnEnable = true;
			texts.completedChallengeText = Make.Text("CompletedChallenge", stages.stage1.transform);
			texts.descriptionCompletedText = Make.Text("CompletedDescription", stages.stage1.transform);

			stages.stage2 = Panel("NewPanel", end.transform, 0.5f);
			texts.newChallengeText = Make.Text("NewChallenge", stages.stage2.transform);
			texts.descriptionNewText = Make.Text("NewDescription", stages.stage2.transform);

			stages.stage3 = Panel("RewardPanel", end.transform, 1.5f);
			stages.stage3.animationWrapper.OnFinished = stages.AnimationFinished;
			texts.textReward = Make.Text("ChallengeReward", stages.stage3.transform, "+" + ChallengeManager.ChallengeReward);

			root.SetActive(true);
		}

		// A blank panel that scales in from nothing when its AlrenixAnimator plays.
		static AlrenixAnimator Panel(string name, Transform parent, float duration)
		{
			AlrenixAnimator animator = Make.Add<Image>(name, parent).gameObject.AddComponent<AlrenixAnimator>();
			animator.animationWrapper = new AlrenixAnimationWrapper
			{
				objectToLerp = animator.gameObject,
				animationType = AnimationType.Scale,
				animationToOrFrom = ToOrFrom.FROM,
				scale = Vector3.zero,
				duration = duration,
			};
			return animator;
		}
	}
}
