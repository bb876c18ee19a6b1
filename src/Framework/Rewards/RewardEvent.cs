/*
 * Holds a single string constant naming the event for an earned reward.
 */
using UnityEngine;

namespace Alrenix.Framework.Rewards
{
	public class RewardEvent 
	{
		public const string OnRewardEarned = "Reward";
	}
}
