/*
 * Implements the challenge view methods by writing each update to the Unity console instead of
 * drawing it, so the challenge flow can be followed without real UI. Only ToggleEnabled affects
 * the scene, by activating or hiding the GameObject.
 */
using UnityEngine;

namespace Alrenix.Module.Challenge
{
    public class ChallengeDebugView : ChallengeView
    {
        public override void ToggleEnabled(bool value)
        {
            gameObject.SetActive(value);
        }

        public override void ToggleSkipButton(bool value)
        {
            Debug.Log("Skip available: " + value);
        }

        /// <summary>
        /// The instant flag is ignored; only the progress and target numbers are logged.
        /// </summary>
        public override void SetProgress(int challengeProgress, int challengeTarget, bool instant)
        {
            Debug.Log("Progress: " + challengeProgress + " out of " + challengeTarget);
        }

        public override void SetChallenge(string challengeText, int challengeNumber)
        {
            Debug.Log("Challenge " + challengeNumber + " : " + challengeText);
        }

        public override void ShowInGameChallengeComplete()
        {
            Debug.Log("Challenge Complete (In-Game)");
        }


        public override void ShowChallengeComplete()
        {
            Debug.Log("Challenge Complete (End Run)");
        }

        public override void ShowAllChallengesComplete()
        {
            Debug.Log("All Challenges Complete");
        }
    }
}
