using System;
using UnityEngine;

namespace Alrenix.Module.Challenge
{
	//What a challenge counts: each notification of eventName adds its first argument (or 1) to the progress.

	[Serializable]
	public class ChallengeObjective
	{
		[SerializeField]
		private string objectiveName;

		[SerializeField]
		private string eventName;

		public string GetObjectiveName()
		{
			return objectiveName;
		}

		public string GetEventName()
		{
			return eventName;
		}
	}
}
