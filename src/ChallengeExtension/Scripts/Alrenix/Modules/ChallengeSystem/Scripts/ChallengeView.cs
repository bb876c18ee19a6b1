using UnityEngine;

namespace Alrenix.Module.Challenge
{
    /// <summary>
    /// Parent class to any visual output of a challenge at any stage.
    /// </summary>
    public abstract class ChallengeView : MonoBehaviour
    {
        [SerializeField] private string viewEnabledToggleEvent;
        [SerializeField] private string skipButtonToggleEvent;

        /// <summary>
        /// Show or hide the view
        /// </summary>
        /// <param name="value"></param>
        public abstract void ToggleEnabled(bool value);

        /// <summary>
        /// Make it possible (or not) to complete the current challenge step, toggling the view as well if possible/required.
        /// </summary>
        /// <param name="value"></param>
        public abstract void ToggleSkipButton(bool value);

        /// <summary>
        /// Send an update of the current progress to the view.
        /// </summary>
        /// <param name="challengeProgress"></param>
        public abstract void SetProgress(int challengeProgress, int challengeTarget, bool instant);

        /// <summary>
        /// Send current challenge to view.
        /// </summary>
        /// <param name="challengeText"></param>
        public abstract void SetChallenge(string challengeText, int challengeNumber);

        /// <summary>
        /// Challenge has been completed mid game
        /// </summary>
        public abstract void ShowInGameChallengeComplete();

        /// <summary>
        /// Challenge has been completed
        /// </summary>
        public abstract void ShowChallengeComplete();

        public abstract void ShowAllChallengesComplete();

        public string GetViewEnabledEvent()
        {
            return viewEnabledToggleEvent;
        }

        public string GetSkipButtonEvent()
        {
            return skipButtonToggleEvent;
        }
    }
}
