/*
 * Reports challenge progress to the progress framework as the current challenge number over the
 * total. Its visibility and sort order are read from ChallengeManager's settings when the item
 * starts.
 */
using Alrenix.Framework.Progress;
using UnityEngine;

namespace Alrenix.Module.Challenge
{
	public class ChallengeProgress : ProgressItem
	{
		public override string GetName
		{
			get
			{
				return GetProgressName();
			}
		}

		public static string GetProgressName()
		{
			return "Challenge";
		}

		protected override void OnStart()
		{
			Enabled = ChallengeManager.Instance.challengeSettings.IncludeInProgress;
			SortPriority = ChallengeManager.Instance.challengeSettings.ProgressSortPriority;
		}

		protected override ProgressFraction GetProgress()
		{
			// With challenge number 4 and a total of 10, the item reports the fraction 4/10.
			int current = ChallengeManager.Instance.GetChallengeNumber();
			int total = ChallengeManager.Instance.GetChallengeTotal();

			return new ProgressFraction(current, total);
		}
	}
}
