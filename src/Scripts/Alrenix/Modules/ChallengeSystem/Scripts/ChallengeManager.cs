/*
 * Runs the challenge sequence for the scene as a singleton. On Start it loads the saved position
 * (index, iteration, dynamic value, progress and number), builds a model from the settings, and
 * passes that model with every ChallengeView in the scene to a ChallengeController. Model
 * selection walks the settings list by index. It moves to the next entry once an entry's value
 * iterations are used up, and at the end of the list it wraps to index 0 with a higher iteration.
 * Past the maximum count it returns an EmptyChallengeModel. The manager also pays rewards through
 * GameEventManager and keeps an all-complete flag that models read before completing.
 */
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Events;
using Alrenix.Framework.Stats;
using Alrenix.Framework.Rewards;
using Alrenix.Framework.Saving;

namespace Alrenix.Module.Challenge
{
    public class ChallengeManager : Singleton<ChallengeManager>
    {
        /// <summary>
        /// Coins per completed challenge, also used for the one-off back payment in
        /// StartChallenges.
        /// </summary>
        public const int ChallengeReward = 15;

        [SerializeField] public ChallengeSettings challengeSettings;

        /// <summary>
        /// When set, loading and saving skip SaveManager, so the inspector values of index and
        /// iteration are used and nothing is written.
        /// </summary>
        [SerializeField] private bool allowChallengeTesting;

        [SerializeField] private int challengeIndex;
        [SerializeField] private int challengeIteration;
        public int challengeNumber;

        public ChallengeController challengeController;

        private bool allChallengesComplete = false;


        /// <summary>
        /// Only logs an error when settings are missing; it does not stop the component.
        /// </summary>
        protected override void AwakeSingleton()
        {
            if (challengeSettings == null)
            {
                Debug.LogError("No Challenge Settings assigned! Challenge Manager requires Challenge Settings to work!");
            }
        }

        void Start()
        {
            StartChallenges();
        }

        /// <summary>
        /// Builds the controller from the loaded model and the scene views, then marks everything
        /// complete when the controller reports at least the maximum count.
        /// </summary>
        public void StartChallenges()
        {
            ChallengeView[] views = FindObjectsOfType<ChallengeView>();

            challengeController = new ChallengeController(LoadChallenge(), views);

            if(challengeController.GetChallengeCompleted() >= GetChallengeTotal())
            {
                SetAllChallengesComplete(true);
                challengeController.SetViewsAllChallengesComplete();
            }

            // One-time step for players updating from a version earlier than Version103. If they
            // have completed challenges, a dialog offers ChallengeReward coins per challenge,
            // which AddReward pays when the button is pressed. Example: 4 completed gives 4 × 15 =
            // 60 coins.
            if (Version.IsFirstTimeOnCurrentVersion)
            {
                if (Version.PreviousVersion < Version.Version103)
                {
                    int challenges = challengeController.GetChallengeCompleted();
                    if (challenges > 0)
                    {
                        NPBinding.UI.ShowAlertDialogWithSingleButton("Challenge Reward", string.Format("Each completed challenge now rewards {0} coins. Here is {1} coins for the challenges you already completed!", ChallengeReward, challenges * ChallengeReward), "Thanks!", AddReward);
                    }
                }
            }
        }

        /// <summary>
        /// Callback for the dialog button; the string argument is not used. It counts completed
        /// challenges again at press time rather than reusing the count shown in the dialog.
        /// </summary>
        void AddReward(string s)
        {
            int amount = challengeController.GetChallengeCompleted();
            GameEventManager.Instance.Notify("RewardTotalCurrency", new GameEventArgs(ChallengeReward * amount, RewardTypes.CURRENCY));
            AudioController._.CurrencyReward();
        }

        /// <summary>
        /// Defaults are the inspector index and iteration, dynamic value 0, progress 0 and number
        /// 1.
        /// </summary>
        public IChallengeModel LoadChallenge()
        {
            int challengeDynamicValue = 0, progress = 0, number = 1;

            if (!allowChallengeTesting)
            {
                challengeIndex = SaveManager.Load<int>(ChallengeSavingKeys.ChallengeIndex.identifier);
                challengeIteration = SaveManager.Load<int>(ChallengeSavingKeys.ChallengeIteration.identifier);
                challengeDynamicValue = SaveManager.Load<int>(ChallengeSavingKeys.ChallengeDynamicValue.identifier);
                progress = SaveManager.Load<int>(ChallengeSavingKeys.ChallengeProgress.identifier);
                number = SaveManager.Load<int>(ChallengeSavingKeys.ChallengeNumber.identifier);
                // Clamps to at least 1, so a saved 0 or negative number becomes challenge 1.
                number = Mathf.Max(1, number); //Ensure challenge is at least 1
                Debug.Log("Loaded: index " + challengeIndex + ", iteration " + challengeIteration + ", dynamicVal " + challengeDynamicValue + ", progress " + progress + ", number " + number);
            }

            // The number counts the challenge in progress, so a value above the total means every
            // challenge is done; for example, total 10 and number 11.
            if (number > GetChallengeTotal()) ChallengeManager.Instance.SetAllChallengesComplete(true);

            return GetNewChallengeModel(challengeIndex, challengeIteration, number, challengeDynamicValue, progress);
        }

        /// <summary>
        /// All five values are written only outside testing mode. The parameters shadow the fields,
        /// so the manager's own fields are not updated.
        /// </summary>
        public void SaveChallenge(int challengeIndex, int challengeIteration, int challengeDynamicValue, int challengeProgress, int challengeNumber)
        {
            if (!allowChallengeTesting)
            {
                SaveManager.Save(challengeIndex, ChallengeSavingKeys.ChallengeIndex.identifier);
                SaveManager.Save(challengeIteration, ChallengeSavingKeys.ChallengeIteration.identifier);
                SaveManager.Save(challengeDynamicValue, ChallengeSavingKeys.ChallengeDynamicValue.identifier);
                SaveManager.Save(challengeProgress, ChallengeSavingKeys.ChallengeProgress.identifier);
                SaveManager.Save(challengeNumber, ChallengeSavingKeys.ChallengeNumber.identifier);
            }
        }

        /// <summary>
        /// Recursive: each call either returns a model or advances the index or the iteration and
        /// calls itself. Once the number or the iteration exceeds the maximum count, it returns an
        /// EmptyChallengeModel showing number − 1. Because the iteration keeps rising, this also
        /// ends the recursion.
        /// </summary>
        public IChallengeModel GetNewChallengeModel(int challengeIndex, int challengeIteration, int challengeNumber, int dynamicValue, int progress)
        {
            if(challengeNumber > challengeSettings.GetMaxChallengeAmount() || challengeIteration > challengeSettings.GetMaxChallengeAmount())
            {
                return new EmptyChallengeModel(challengeNumber - 1, "Challenges Completed");
            }

            if (challengeIndex < challengeSettings.GetChallengesAmount())
            {
                // Challenge model is still possible under current iteration
                ChallengeData challengeData = challengeSettings.GetChallengeData(challengeIndex);
                // Example: an entry with 3 value iterations, reached at iteration 3, is skipped to
                // the next index; at the last index, the index wraps to 0 and the iteration
                // becomes 4.
                if (challengeIteration >= challengeData.GetValueIterationCount())
                {
                    // Current index has reached iteration limit, advance to the next one
                    challengeIndex++;

                    if (challengeIndex >= challengeSettings.GetChallengesAmount())
                    {
                        // Reached end of list, increment iteration
                        challengeIteration++;
                        challengeIndex = 0;
                    }

                    return GetNewChallengeModel(challengeIndex, challengeIteration, challengeNumber, dynamicValue, progress);
                }

                // For entries with a type above 0 and no saved dynamic value, the base value is
                // read from the stat named by the entry; a nonzero saved value is kept instead of
                // being read again.
                if (challengeData.GetChallengeType() > 0 && dynamicValue == 0)
                {
                    string stat = challengeData.GetDynamic();
                    dynamicValue = StatManager.Instance.GetStatValue(stat).GetValue<int>();
                }

                // Fetches the same entry again by index, which matches challengeData here.
                return new ChallengeModel(challengeSettings.GetChallengeData(challengeIndex), challengeIndex, challengeNumber, challengeIteration, progress, dynamicValue);
            }
            else
            {
                // Index was over number of challenges, restart and move to next iteration
                challengeIteration++;
                challengeIndex = 0;
                return GetNewChallengeModel(challengeIndex, challengeIteration, challengeNumber, dynamicValue, progress);
            }
        }

        /// <summary>
        /// Looks up the reward for this number. When one exists, it fires an immediate "Reward"
        /// plus type-name event carrying the value, and queues ChallengeRewardEarned carrying the
        /// reward itself.
        /// </summary>
        public void InvokeChallengeReward(int challengeNumber)
        {
            Reward reward = challengeSettings.GetReward(challengeNumber);

            if (reward != null)
            {
                string rewardType = reward.GetRewardType().ToString();
                int rewardValue = reward.GetValue();

                GameEventManager.Instance.Notify("Reward" + rewardType, new GameEventArgs(rewardValue));
                GameEventManager.Instance.Enqueue("ChallengeRewardEarned", new GameEventArgs(reward));
            }
        }

        public IChallengeModel GetCurrentChallenge()
        {
            if (challengeController == null) return null;
            return challengeController.GetCurrentModel();
        }

        /// <summary>
        /// Reports the maximum when all challenges are complete, 0 before the controller exists,
        /// and the controller's completed count otherwise.
        /// </summary>
        public int GetChallengeNumber()
        {
            if (allChallengesComplete)
                return challengeSettings.GetMaxChallengeAmount();
            
            if (challengeController == null)
                return 0;
            
            return challengeController.GetChallengeCompleted();
        }

        public int GetChallengeTotal()
        {
            return challengeSettings.GetMaxChallengeAmount();
        }


        void OnDestroy()
        {
        }
        
        public void SkipToChallenge(int id, int iteration)
        {
            if (challengeController != null)
            {
                challengeController.HandleGoToChallenge(id, iteration);
            }
            else
            {
                Debug.LogWarning("Trying to skip challenge when the challenge controller is not initialized!");
            }
        }

        public bool AllChallengesComplete()
        {
            return allChallengesComplete;
        }

        public void SetAllChallengesComplete(bool value)
        {
            Debug.Log("Setting all challenges complete " + value);
            allChallengesComplete = value;
        }

        /// <summary>
        /// Reads the controller without a null check, so it must run after StartChallenges. Returns
        /// true only for exact-value entries, or entries whose first value has a positive y, when
        /// the model's primary and condition targets are both met. The cast expects a
        /// ChallengeModel; an EmptyChallengeModel returns false earlier because its data is null.
        /// </summary>
        public bool ExactChallengeIsCurrentlyComplete()
        {
            IChallengeModel currentModel = challengeController.GetCurrentModel();
            
            if (currentModel == null) return false;

            ChallengeData challengeData = currentModel.GetChallengeData();
            
            if (challengeData == null) return false;

            if (challengeData.IsExactValue() || challengeData.values[0].y > 0f)
            {
                if (((ChallengeModel)currentModel).GetTargetsReached())
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Save keys for the five stored integers; LoadChallenge and SaveChallenge must use the
        /// same pairs.
        /// </summary>
        private class ChallengeSavingKeys : SaveIdentifier
        {
            public static readonly SaveKeyPair ChallengeIndex = new SaveKeyPair("Challenge_Index", SaveObjectType.Integer);
            public static readonly SaveKeyPair ChallengeIteration = new SaveKeyPair("Challenge_Iteration", SaveObjectType.Integer);
            public static readonly SaveKeyPair ChallengeDynamicValue = new SaveKeyPair("Challenge_Dynamic_Value", SaveObjectType.Integer);
            public static readonly SaveKeyPair ChallengeProgress = new SaveKeyPair("Challenge_Progress", SaveObjectType.Integer);
            public static readonly SaveKeyPair ChallengeNumber = new SaveKeyPair("Challenge_Number", SaveObjectType.Integer);
        }
    }
}
