/*
 * Tracks one challenge built from a ChallengeData entry. The constructor derives values X, Y and Z
 * for the iteration, plus the text and targets, and from then on the model raises challenge events
 * through GameEventManager. Progress arrives through UpdateProgress during play, while
 * CompletionCheck is the separate step that either announces completion or resets or keeps
 * progress and reports it. With Z above 1 the challenge has two levels: secondary progress must
 * land in the X..Y window before a check to earn one point of primary progress toward Z. The
 * condition and progress-allowed flags are set from outside and restored to their defaults after
 * each check.
 */
using UnityEngine;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;


namespace Alrenix.Module.Challenge
{
    /// <summary>
    /// Data container of challenge properties changing over time based on requirements
    /// </summary>
    public class ChallengeModel : IChallengeModel
    {
        private ChallengeData challengeData;

        private int challengeIndex;
        private int challengeIteration;
        private int challengeNumber;
        private int dynamicValue;
        private int primaryTarget;
        private int secondaryTarget;
        private string challengeText;
        private int valueX;
        private int valueY;
        /// <summary>
        /// Derived from ChallengeData for this iteration. Z above 1 selects the two-level mode;
        /// otherwise X, and Y when it is at least 1, are used directly.
        /// </summary>
        private int valueZ;

        /// <summary>
        /// Values restored into the condition and progress-allowed flags at start and after each
        /// completion check.
        /// </summary>
        private bool defaultConditionValue;
        private bool defaultProgressAllowed;

        private int primaryProgressValue;
        private int secondaryProgressValue;

        private bool primaryProgressAllowed;
        private bool secondaryProgressAllowed;

        private bool primaryTargetReached;
        private bool secondaryTargetReached;
        /// <summary>
        /// Set to true in the constructor and to the default at start and after each check;
        /// completion needs it together with the primary target.
        /// </summary>
        private bool conditionalTargetReached;
        private bool challengeCompleted;


        /// <summary>
        /// Constructor requiring ChallengeData for values required to complete challenge.
        /// </summary>
        /// <param name="challengeData"></param>
        /// <param name="index"></param>
        /// <param name="challengeNumber"></param>
        /// <param name="iteration"></param>
        /// <param name="progressValue"></param>
        /// <param name="dynamicValue"></param>
        public ChallengeModel(ChallengeData challengeData, int index, int challengeNumber, int iteration, int progressValue, int dynamicValue)
        {
            this.challengeData = challengeData;
            this.dynamicValue = dynamicValue;

            challengeIndex = index;

            this.challengeNumber = challengeNumber;

            challengeIteration = iteration;

            if (challengeData != null)
            {
                valueX = challengeData.GetValueX(iteration, dynamicValue);
                valueY = challengeData.GetValueY(iteration, valueX);
                valueZ = challengeData.GetValueZ(iteration);
                // With null data, X, Y and Z stay 0 and the text stays null, giving a single-level
                // target of 0.
                challengeText = challengeData.GetFilteredChallengeText(valueX, valueY, valueZ);
            }

            primaryProgressValue = progressValue;
            secondaryProgressValue = 0;


            defaultConditionValue = true;
            defaultProgressAllowed = true;

            primaryProgressAllowed = true;
            secondaryProgressAllowed = true;


            primaryTargetReached = false;
            secondaryTargetReached = false;
            conditionalTargetReached = true;

            // Example: X 3, Y 0 and Z 5 needs five completion checks, each following at least 3
            // secondary progress; the primary target is 5 and the secondary target is 3.
            if (valueZ > 1)
            {
                primaryTarget = valueZ; //target to be reached to advance challenge
                secondaryTarget = valueX; //target to allow primary progress to be made
            }
            else
            {
                primaryTarget = valueX;
            }
        }

        /// <summary>
        /// Announces the model with its saved position and text, sends the progress with the
        /// instant flag set, then applies the default condition and progress-allowed values.
        /// </summary>
        public void StartChallenge()
        {
            GameEventManager.Instance.Notify(ChallengeEvents.onChallengeCreatedEvent,
                new GameEventArgs(challengeIndex, challengeIteration, dynamicValue, primaryProgressValue, challengeNumber, challengeText));
            GameEventManager.Instance.Notify(ChallengeEvents.onProgressChangedEvent, new GameEventArgs(primaryProgressValue, primaryTarget, true));

            SetConditionReached(defaultConditionValue);
            ToggleProgressAllowed(defaultProgressAllowed);
        }

        /// <summary>
        /// In two-level mode, play adds only to secondary progress; primary progress moves only in
        /// DoCompletionCheck.
        /// </summary>
        public void UpdateProgress(int amount)
        {
            if (valueZ > 1) IncreaseSecondaryProgress(amount);
            else IncreasePrimaryProgress(amount);
        }

        private void IncreasePrimaryProgress(int amount)
        {
            // Ignored while progress is disallowed. For single-level challenges, each accepted
            // amount is also reported as a progress event.
            if (primaryProgressAllowed)
            {
                primaryProgressValue += amount;

                CheckProgress(primaryProgressValue, ref primaryTargetReached, true);

                GameEventManager.Instance.Notify(ChallengeEvents.onProgressChangedEvent, new GameEventArgs(primaryProgressValue, primaryTarget, false));
            }
        }

        private void IncreaseSecondaryProgress(int amount)
        {
            if (secondaryProgressAllowed)
            {
                secondaryProgressValue += amount;

                CheckProgress(secondaryProgressValue, ref secondaryTargetReached, false);
            }
        }

        /// <summary>
        /// Sets the passed reached flag by the first rule that matches. In two-level mode, primary
        /// progress needs Z. Secondary progress needs X and, when Y is above X, at most Y; on the
        /// last step, with primary at Z − 1, secondary falls through to the later rules. The
        /// remaining rules are a window X..Y when Y is at least 1, exactly X for exact-value data,
        /// or X or more. Only that last rule raises the in-game complete event, and only when the
        /// flag was not yet set; it never clears the flag.
        /// </summary>
        private void CheckProgress(int progressValue, ref bool targetReached, bool isPrimary)
        {
            if (isPrimary && valueZ > 1)
            {
                if (progressValue >= valueZ) targetReached = true;
            }
            else if (!isPrimary && valueZ > 1 && primaryProgressValue < valueZ - 1)
            {
                // Example: with X 3 and Y 5, progress 4 counts and 6 does not; with Y 0, any 3 or
                // more counts.
                if (progressValue >= valueX && (valueY <= valueX || progressValue <= valueY))
                {
                    targetReached = true;
                }
                else
                {
                    targetReached = false;
                }
            }
            else if (valueY >= 1)
            {
                if (progressValue >= valueX && progressValue <= valueY)
                {
                    targetReached = true;
                }
                else
                {
                    targetReached = false;
                }
            }
            else if (challengeData.IsExactValue())
            {
                if (progressValue == valueX)
                {
                    targetReached = true;
                }
                else
                {
                    targetReached = false;
                }
            }
            else if (progressValue >= valueX)
            {
                if (!targetReached)
                {
                    GameEventManager.Instance.Notify(ChallengeEvents.onInGameChallengeCompleteEvent, new GameEventArgs());
                }

                targetReached = true;
            }
        }

        /// <summary>
        /// Returns at once when the manager reports every challenge complete. Otherwise it applies
        /// the mode's reset rule, then either raises the complete event or reports progress.
        /// Finally it clears secondary progress and restores the default flags for the next round.
        /// </summary>
        private void DoCompletionCheck()
        {
            if (ChallengeManager.Instance.AllChallengesComplete()) return;

            int undoIncrement = 0;

            if (valueZ >= 1)
            {
                // With Z of exactly 1, progress resets unless the target and the condition were
                // both met.
                if (valueZ == 1 && !(primaryTargetReached && conditionalTargetReached))
                {
                    primaryProgressValue = 0;
                }
                else if (valueZ > 1 && conditionalTargetReached && secondaryTargetReached)
                {
                    // A two-level step was earned this round: one point of primary progress, which
                    // can reach Z and set the primary target.
                    IncreasePrimaryProgress(1);
                }
                else if (challengeData.IsInARow())
                {
                    // In-a-row challenges lose all primary progress on a round without a step; the
                    // lost amount is kept so it can be reported as a negative value.
                    undoIncrement = primaryProgressValue;
                    primaryProgressValue = 0;
                }
            }
            else
            {
                // Single-level rules: exact-value and window challenges restart from 0 on failure,
                // and one-run challenges also report the amount lost.
                if (challengeData.IsExactValue() && !(primaryTargetReached && conditionalTargetReached))
                {
                    primaryProgressValue = 0;
                }
                else if (challengeData.InOneRun() && !(primaryTargetReached && conditionalTargetReached))
                {
                    undoIncrement = primaryProgressValue;
                    primaryProgressValue = 0;
                }
                else if (valueY >= 1 && !(conditionalTargetReached && primaryTargetReached))
                {
                    primaryProgressValue = 0;
                }
            }

            if (primaryTargetReached && conditionalTargetReached)
            {
                GameEventManager.Instance.Notify(ChallengeEvents.onChallengeCompleteEvent, new GameEventArgs(challengeNumber, challengeIndex, challengeIteration, challengeNumber));
            }
            else
            {
                // Sends the negative lost amount when progress was undone, for example −4 after
                // losing 4, and the current progress otherwise.
                GameEventManager.Instance.Notify(ChallengeEvents.onProgressChangedEvent, new GameEventArgs((undoIncrement == 0 ? primaryProgressValue : -undoIncrement), primaryTarget, false));
                GameEventManager.Instance.Notify(ChallengeEvents.onCompletionCheckEvent, new GameEventArgs(challengeIndex, challengeIteration, dynamicValue, primaryProgressValue, challengeNumber));
            }

            // Reset even after completion, so secondary progress never carries into the next
            // round.
            secondaryProgressValue = 0;
            secondaryTargetReached = false;

            SetConditionReached(defaultConditionValue);

            ToggleProgressAllowed(defaultProgressAllowed);
        }

        public void SetDefaultProgressAllowed(bool value)
        {
            defaultProgressAllowed = value;
        }

        /// <summary>
        /// Only the level that play increments is gated: secondary progress in two-level mode,
        /// primary progress otherwise.
        /// </summary>
        public void ToggleProgressAllowed(bool value)
        {
            if (valueZ > 1) secondaryProgressAllowed = value;
            else primaryProgressAllowed = value;
        }

        public void SetDefaultConditionValue(bool value)
        {
            defaultConditionValue = value;
        }

        public void SetConditionReached(bool value)
        {
            conditionalTargetReached = value;
        }

        /// <summary>
        /// Check if requirements for challenge have been met.
        /// </summary>
        public void CompletionCheck()
        {
            DoCompletionCheck();
        }

        /// <summary>
        /// Returns the ChallengeData object used for the creation of this model.
        /// </summary>
        /// <returns>Challenge Data object</returns>
        public ChallengeData GetChallengeData()
        {
            return challengeData;
        }

        /// <summary>
        /// Returns the index in the Challenge Data list used for the creation of this model.
        /// </summary>
        /// <returns>Challenge Data index</returns>
        public int GetChallengeIndex()
        {
            return challengeIndex;
        }

        /// <summary>
        /// Returns the value iteration level in the cycle.
        /// </summary>
        /// <returns>Challenge iteration number</returns>
        public int GetChallengeIteration()
        {
            return challengeIteration;
        }

        /// <summary>
        /// Returns the total amount of challenges completed in the player's experience.
        /// </summary>
        /// <returns>Challenge number</returns>
        public int GetChallengeNumber()
        {
            return challengeNumber;
        }

        /// <summary>
        /// Returns the progress made towards the target completion goal.
        /// </summary>
        /// <returns>Progress value</returns>
        public int GetProgress()
        {
            return primaryProgressValue;
        }

        public int GetTarget()
        {
            return primaryTarget;
        }

        public int GetSecondaryProgress()
        {
            return secondaryProgressValue;
        }

        public int GetSecondaryTarget()
        {
            return secondaryTarget;
        }

        public bool GetTargetsReached()
        {
            return primaryTargetReached && conditionalTargetReached;
        }

        /// <summary>
        /// True when primary progress reaches the given fraction of Z in two-level mode, or of X
        /// otherwise; for example, 3 of X 4 is 0.75 and passes a 0.5 threshold. With a divisor of
        /// 0, positive progress gives infinity (true) and zero progress gives NaN (false).
        /// </summary>
        public bool GetPartialCompletion(float xCompletion, float zCompletion)
        {
            if (valueZ > 1)
            {
                Debug.Log(primaryProgressValue + " / " + valueZ + " >= " + zCompletion);
                return ((float)primaryProgressValue / (float)valueZ >= zCompletion);
            }
            else
            {
                Debug.Log(primaryProgressValue + " / " + valueX + " >= " + xCompletion);
                return (((float)primaryProgressValue / (float)valueX) >= xCompletion);
            }
        }
    }
}
