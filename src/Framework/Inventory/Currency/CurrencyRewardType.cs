/*
 * Reward type identified by the string "Currency" whose Flags allow ranges; it adds no other
 * behaviour.
 */
using UnityEngine;
using Alrenix.Framework;
using Alrenix.Framework.Rewards;
using Alrenix.Framework.Utility;



namespace Alrenix.Framework.Inventory.Currency
{
	public class CurrencyRewardType : RewardType
	{
		public override string GetRewardType { get { return "Currency"; } }
        public override TypeFlags Flags { get { return TypeFlags.AllowRanges; } }
	}
}
