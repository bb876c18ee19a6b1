using System;
using UnityEngine;

namespace Alrenix.Module.Challenge
{
	public enum ChallengeConditionType
	{
		None,
		During,	//Progress only counts between activeEvent and expireEvent.
		Failure,	//conditionEvent spoils the run.
		Required	//conditionEvent is needed in the run.
	}

	[Serializable]
	public class ChallengeCondition
	{
		[SerializeField]
		private string conditionName;

		[SerializeField]
		private ChallengeConditionType conditionType;

		[SerializeField]
		private string conditionEvent;

		[SerializeField]
		private string activeEvent;

		[SerializeField]
		private string expireEvent;

		public string GetConditionName()
		{
			return conditionName;
		}

		public ChallengeConditionType GetConditionType()
		{
			return conditionType;
		}

		public string GetConditionEvent()
		{
			return conditionEvent;
		}

		public string GetActiveEvent()
		{
			return activeEvent;
		}

		public string GetExpireEvent()
		{
			return expireEvent;
		}
	}
}
