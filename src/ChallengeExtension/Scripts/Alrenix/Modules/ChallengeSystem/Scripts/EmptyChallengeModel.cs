/*
 * Acts as a finished challenge once no real challenge remains. Starting it raises the created
 * event and then a progress event that uses the challenge number for both progress and target, so
 * progress reads as full. All progress, condition and completion calls do nothing, and the data
 * getters return null or zero except those returning the number.
 */
using System;
using UnityEngine;

namespace Alrenix.Module.Challenge
{
    public class EmptyChallengeModel : IChallengeModel
    {
        public event EventHandler<ChallengeEventArgs> OnChallengeCreatedEvent;
        public event EventHandler<ChallengeEventArgs> OnProgressChangedEvent;

        private int challengeNumber;
        private string challengeText;

        public EmptyChallengeModel(int challengeNumber, string challengeText)
        {
            this.challengeNumber = challengeNumber;
            this.challengeText = challengeText;
        }

        public void StartChallenge()
        {
            // Both events are invoked directly, so each needs a subscriber before StartChallenge
            // runs or the call throws.
            OnChallengeCreatedEvent(this, new ChallengeEventArgs(challengeNumber, 0, 0, challengeNumber, challengeNumber, challengeText));
            OnProgressChangedEvent(this, new ChallengeEventArgs(challengeNumber, challengeNumber, true));
        }

        public void UpdateProgress(int amount)
        {

        }

        public void SetDefaultProgressAllowed(bool value)
        {

        }

        public void ToggleProgressAllowed(bool value)
        {

        }

        public void SetDefaultConditionValue(bool value)
        {

        }

        public void SetConditionReached(bool value)
        {

        }

        public void CompletionCheck()
        {

        }

        /// <summary>
        /// Returns null, so callers reading challenge data must check for it, as
        /// ExactChallengeIsCurrentlyComplete does.
        /// </summary>
        public ChallengeData GetChallengeData()
        {
            return null;
        }

        public int GetChallengeIndex()
        {
            return 0;
        }

        public int GetChallengeIteration()
        {
            return 0;
        }

        public int GetChallengeNumber()
        {
            return challengeNumber;
        }

        public int GetProgress()
        {
            return challengeNumber;
        }

        public int GetTarget()
        {
            return challengeNumber;
        }

        public int GetSecondaryProgress()
        {
            return 0;
        }

        public int GetSecondaryTarget()
        {
            return 0;
        }
    }
}
