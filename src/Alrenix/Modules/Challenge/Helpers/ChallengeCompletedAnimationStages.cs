using UnityEngine;
using Alrenix.Framework.Events;
using Alrenix.Framework;
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;


namespace Alrenix.Module.Challenge
{
    /// <summary>
    /// This class is used for the Challenge Complete canvas.
    /// It plays an animation every time you complete one or multiple challenges, this animation consists of 3 stages.
    /// This class overseas all these stages and notifies the rest of the game once all are completed.
    ///
    /// There are 3 stages:
    /// 1. Challenge appear from store animation, this plays whatever your first challenge is completed. Will also give the player gems if they completed it.
    /// 2. If you completed 2 or more challenges, this animation will also play, from the store icon to the middle of the screen, signaling you completed another challenge.
    /// 3. Streak animation, play the normal streak add animation.
    /// </summary>
    public class ChallengeCompletedAnimationStages : Singleton<ChallengeCompletedAnimationStages>
    {
    	public const string challengeAnimationFinish = "challengeCompletedAnimationFinish";

		[Header("Stage Start Animations")]
		public AlrenixAnimator stage1;
        public AlrenixAnimator stage2;
        public AlrenixAnimator stage3;
        
        [Header("Delays Between Stages")]
        public float delay_before_2;
        public float delay_before_3;
        
        public static bool IsActive = false;
        private float[] durations = new float[3];
        private int stageID = 1;
        private bool canSkip = false;
        private bool skipNextChallenge = false;

        [HideInInspector]
        public bool isPlayingAnimation = false;

        // Used to create the reactivating from store animations
        public void OnEnable()
        {
            IsActive = true;
            skipNextChallenge = Singleton<ChallengeManager>.Instance.AllChallengesComplete();
            stageID = 1;
            canSkip = false;
            if (durations[0] <= 0.01f)
            {
                durations[0] = stage1.TotalDuration(true);
                durations[1] = stage2.TotalDuration(true);
                durations[2] = stage3.TotalDuration(true);
            }

            Invoke("GetReward", durations[0] + delay_before_2);

            Invoke("TriggerStage2", durations[0] + delay_before_2);

            Invoke("TriggerEnableSkip", durations[0]);
            isPlayingAnimation = true;
        }
        
        // A click skips to the next animation stage
        private void Update()
        {
			 
				if (Input.GetMouseButtonDown(0))
				{
					Click();
				}
			
        }
        
        // Stops needed logic from continuing 
        public void OnDisable()
        {
            isPlayingAnimation = false;
            CancelInvoke("GetReward");
            CancelInvoke("TriggerStage2");
            CancelInvoke("TriggerStage3");
            CancelInvoke("TriggerEnableSkip");   
            IsActive = false;
        }
        
        // Handles skipping logic,
        public void Click()
        {
            if (canSkip)
            {
                if (stageID.Equals(1))
                {
                    TriggerStage2();
                }
                else if (stageID.Equals(2))
                {
                    TriggerStage3();
                }
            }
        }

        private void GetReward()
        {
            GameEventManager.Instance.Notify("RewardTotalCurrency", new GameEventArgs(ChallengeManager.ChallengeReward, Stat.RewardCode));
			AudioController._.CurrencyReward ();
        }

        private void TriggerStage2()
        {
            if (!skipNextChallenge)
            {   
                stage2.DOAnimate(true);
                CancelInvoke("TriggerStage2");
                CancelInvoke("TriggerStage3");
                Invoke("TriggerEnableSkip", durations[1]);
                Invoke("TriggerStage3", durations[1] + delay_before_3);
                stageID = 2;
                canSkip = false;
            }
            else
            {
                TriggerStage3();
            }
        }

        private void TriggerStage3()
        {
            stage3.DOAnimate(true);
            CancelInvoke("TriggerStage2");
            CancelInvoke("TriggerStage3");

            stageID = 3;
            canSkip = false;   
        }

        private void TriggerEnableSkip()
        {
            canSkip = true;
        }

        // Used for Call backs to inform other game mechanics logic is complete. Such as Reward Container Icon
        public void AnimationFinished()
        {
            GameEventManager.Instance.Notify(challengeAnimationFinish, new GameEventArgs());
        }
    }
}
