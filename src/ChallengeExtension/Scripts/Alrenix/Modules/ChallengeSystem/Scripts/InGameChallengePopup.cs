/*
 * An in-game challenge view that only plays its move-in animation when a challenge is completed
 * mid-run, and that hides itself one frame after being told to. Start finds the child animator
 * whose id is moveIn. ShowInGameChallengeComplete plays it while ScoreController reports the game
 * running. ToggleEnabled(false) leaves the deactivation to the next Update through a flag, and the
 * other view calls do nothing here.
 */
using UnityEngine;
using UnityEngine.UI;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;
using Alrenix.Framework;

namespace Alrenix.Module.Challenge
{
    public class InGameChallengePopup : ChallengeView
    {
        /// <summary>
        /// Set by ToggleEnabled(false) and consumed by Update. A ToggleEnabled(true) in between
        /// does not clear it, so the object still hides on the next Update.
        /// </summary>
        private bool disableOnAnimationComplete = false;
        // Used to animate the in game ChallengePopup
        private AlrenixAnimator animation = null;

        // Use this for initialization
        void Start()
        {
            AlrenixAnimator[] anims = GetComponentsInChildren<AlrenixAnimator>();
            // If several children match, the last one found is kept. If none matches, animation
            // stays null and completion shows nothing.
            for (int i = 0; i < anims.Length; i++)
            {
                if (anims[i].animationId == "moveIn")
                {
                    animation = anims[i];
                }
            }
        }

        void Update()
        {
            if(disableOnAnimationComplete)
            {
                gameObject.SetActive(false);
                // Reset so that a later activation does not hide the object again straight away.
                disableOnAnimationComplete = false;
            }
        }

        public override void ToggleEnabled(bool value)
        {
            if (!value)
            {
                disableOnAnimationComplete = true;
            }
            else
            {
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// This view shows no skip button, progress or challenge text, so these calls are left
        /// empty.
        /// </summary>
        public override void ToggleSkipButton(bool value)
        {
        }

        public override void SetProgress(int challengeProgress, int challengeTarget, bool instant)
        {
        }

        public override void SetChallenge(string challengeText, int challengeNumber)
        {
        }

        public override void ShowInGameChallengeComplete()
        {
            // Unity's bool check on the animator is false when it was never found or has been
            // destroyed.
            if (animation && ScoreController._.isInGame)
            {
                animation.DoAnimate();
            }
        }

        public override void ShowChallengeComplete()
        {
        }

        public override void ShowAllChallengesComplete()
        {
        }
    }
}
