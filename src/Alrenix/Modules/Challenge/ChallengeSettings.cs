using System;
using System.Collections.Generic;
using Alrenix.Framework.Events;
using Alrenix.Framework.Rewards;
using Alrenix.Framework.Stats;
using UnityEngine;
using Alrenix.Framework.Inventory.Price;

namespace Alrenix.Module.Challenge
{
	//Custom class in which you can save every challenge.

	[CreateAssetMenu(fileName = "Challenge Settings1", menuName = "Challenge Settings")]
	public class ChallengeSettings : ScriptableObject
	{
		[SerializeField]
		public List<ChallengeData> challenges=new List<ChallengeData>();								//Create a data of the challenges for optimal checking.

		[SerializeField]
		public ChallengeObjective[] objectives = new ChallengeObjective[]{new ChallengeObjective()};

		[SerializeField]
		public ChallengeCondition[] conditions = new ChallengeCondition[]{new ChallengeCondition()};

		[SerializeField]
		public StatsData statsData;

		public EventData eventData;

		[SerializeField]
		public Reward defaultReward; 													//Saves the default reward.

		[SerializeField]
		public Reward[] rewards;													//Saves the custom challenge reward.

		public int[] rewardIntervals; 													//The challenge number known as intervals, the reward is given after the challenge in this list is completed.
		[SerializeField]
		public int completionCheckEventInt;

		public string completionCheckEvent; 												//Saves the event that is used to check if challenge is completed.

		[Header("Progress")]
		public bool IncludeInProgress; //Sets this challenge to be included or not in the general progress
		public int ProgressSortPriority; // sort order on the progress panel


		[Header("Skip Challenge Settings")]
		public bool EnableSkipChallenge = false;										// Allows for skipping a challenge.
		public int MinimumChallengeNumber=0; //该挑战必须大于等于的挑战数
		public int InARowChallengeTries=0; // 需要达到的连续完成挑战的次数
		public int AmountOfTimesChallengeTries=0; //需要达到的尝试挑战的次数()
		public int OtherChallengeTries=0; // 需要达到的总的挑战次数

		[Header("Skip Challenge Price")]
		public PriceItem ChallengePriceSettings; //The price of the challenge.

		public void AddChallenge(ChallengeData newChallenge)
		{
			challenges.Add(newChallenge);
		}

		public ChallengeData GetChallengeData(int challengeIndex)
		{
			return challenges[Mathf.Clamp(challengeIndex,0,challenges.Count-1)];
		}

		public int GetChallengesAmount()
		{
			return challenges.Count;
		}

		public int GetMaxChallengeAmount()
		{
			int amount = 0;
			foreach (ChallengeData challenge in challenges) {
				if (challenge != null) {
					amount += challenge.GetValueIterationCount ();
				}
			}
			return amount;
		}

		/**
		 * Poorly named because even if object is not found, default name is returned
		 */
		public string GetChallengeObjectiveEvent(string objectiveName)
		{
			foreach (ChallengeObjective objective in objectives)
			{
				if (objective.GetObjectiveName () == objectiveName) 
				{
					return objective.GetEventName ();
				}
			}
			return "None";
		}

		public ChallengeCondition GetChallengeCondition(string conditionName)
		{
			foreach (ChallengeCondition condition in conditions)
			{
				if (condition.GetConditionName () == conditionName) 
				{
					return condition;
				}
			}
			return new ChallengeCondition();
		}

		public string GetCompletionCheckEvent()
		{
			return completionCheckEvent;
		}

		public string GetRewardEvent()
		{
			return "hurr";
		}

		public Reward GetReward(int challengeNumber)
		{
			return null;
		}

		public string[] GetObjectiveStrings()
		{
			string[] objectiveNames = new string[objectives.Length];

			for (int i = 0; i < objectives.Length; i++)
			{
				objectiveNames[i] = objectives[i].GetObjectiveName();
			}
			return objectiveNames;
		}

		public string[] GetConditionStrings()
		{
			string[] conditionNames = new string[conditions.Length];

			for (int i = 0; i < conditions.Length; i++)
			{
				conditionNames[i] = conditions[i].GetConditionName();
			}
			return conditionNames;
		}
	}
}
