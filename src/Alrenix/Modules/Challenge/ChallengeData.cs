using System;
using System.Collections.Generic;
using UnityEngine;

namespace Alrenix.Module.Challenge
{
	//One challenge of the settings: its text, what counts for it and its target values per iteration.

	[Serializable]
	public class ChallengeData
	{
		[SerializeField]
		private string challengeText;	//Text in which [x], [y] and [z] are replaced by the values.

		[SerializeField]
		private string objective;	//Name of a ChallengeObjective of the settings.

		[SerializeField]
		private string condition;	//Name of a ChallengeCondition of the settings.

		[SerializeField]
		public List<Vector3> values = new List<Vector3>();	//One per iteration: x = target, y = width of the range above x (0 = none), z = runs needed (0 or 1 = one).

		[SerializeField]
		private int challengeType;	//Above 0 the target is dynamic: x is added to the current value of the stat dynamicStat.

		[SerializeField]
		private string dynamicStat;

		[SerializeField]
		private bool exactValue;

		[SerializeField]
		private bool inARow;

		[SerializeField]
		private bool inOneRun;

		[SerializeField]
		private ChallengeSettings settings;

		public int GetValueIterationCount()
		{
			return values.Count;
		}

		public int GetChallengeType()
		{
			return challengeType;
		}

		public string GetDynamic()
		{
			return dynamicStat;
		}

		public int GetValueX(int iteration, int dynamic)
		{
			int x = (int)GetValues(iteration).x;
			if (challengeType > 0)
			{
				x += dynamic;
			}
			return x;
		}

		public int GetValueY(int iteration, int valueX)
		{
			int width = (int)GetValues(iteration).y;
			return width > 0 ? valueX + width : 0;
		}

		public int GetValueZ(int iteration)
		{
			return (int)GetValues(iteration).z;
		}

		private Vector3 GetValues(int iteration)
		{
			return values[Mathf.Min(iteration, values.Count - 1)];
		}

		public string GetFilteredChallengeText(int x, int y, int z)
		{
			return challengeText.Replace("[x]", x.ToString()).Replace("[y]", y.ToString()).Replace("[z]", z.ToString());
		}

		public string GetFilteredChallengeText()
		{
			int x = GetValueX(0, 0);
			return GetFilteredChallengeText(x, GetValueY(0, x), GetValueZ(0));
		}

		public bool IsExactValue()
		{
			return exactValue;
		}

		public bool IsInARow()
		{
			return inARow;
		}

		public bool InOneRun()
		{
			return inOneRun;
		}

		public string GetObjective()
		{
			return objective;
		}

		public string GetCondition()
		{
			return condition;
		}

		public ChallengeSettings GetSettings()
		{
			return settings;
		}
	}
}
