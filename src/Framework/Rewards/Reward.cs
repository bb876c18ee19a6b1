using UnityEngine;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Events;
using Alrenix.Framework.Inventory.Currency;
using Alrenix.Framework.Stats;
using System.Collections.Generic;

namespace Alrenix.Framework.Rewards
{
	[CreateAssetMenu( fileName = "Reward1", menuName = "Alrenix Template/Reward" )]
	public class Reward : ScriptableObject
	{
		/// <summary>
		/// Can be used from menu gameobject to trigger reward after it is earned
		/// </summary>
	    public int rewardEventInt;
	    
		/// <summary>
		/// Name of this reward class instance, set automatically
		/// </summary>
		public new string name;

		[SerializeField]
		public bool isFixed;

		[SerializeField]
		public bool isOrdered;

		// Value of reward, or max value if not list or fixed
		[SerializeField]
	    public int intValue;
	    
		// Min value of reward if in range and not list or fixed
		[SerializeField]
	    public int minValue;
	    
		// Max value of reward if in range and not list or fixed
		[SerializeField]
	    public int maxValue;
	    
		// Value between min max to round value to
		[SerializeField]
	    public int roundTo;
	    
		[SerializeField]
	    public bool boolValue;
	    
	    public List<int> intListValue;

        [SerializeField]
        public RewardType rewardType = new RewardType();

	    public static Reward LastReward;
	    
	    /// <summary>
	    /// Non-fixed rewards ignore intValue and draw a fresh random value on every call.
	    /// </summary>
	    public int GetValue ()
	    {
	        int value = intValue;
	        
	        // Get random value from range
	        if (!isFixed)
	        {
	            value = RandomRewardValue(minValue, maxValue, roundTo);
	        }
	        
	        return value;
	    }

        public string GetRewardType()
        {
            return rewardType.RewardTypeString;
        }
	    
		public string GetValueString()
		{
            RewardType.TypeFlags flags = RewardType.GetFlags(rewardType.RewardTypeString);
            if ( ( flags & RewardType.TypeFlags.ShowNothing ) != 0 )
                return string.Empty;

            if ((flags & RewardType.TypeFlags.ShowAsTime) != 0 )
            {
                // intValue is read as seconds, e.g. 3725 gives "1:02:05" and 125 gives "2:05".
                System.TimeSpan timeSpan = new System.TimeSpan(0, 0, intValue);

                if (timeSpan.Hours > 0)
                    return string.Format("{0:0}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                else
                    return string.Format("{0:0}:{1:00}", timeSpan.Minutes, timeSpan.Seconds);
            }

            // intValue is used directly as an index, so it must be within enumString.
            if ((flags & RewardType.TypeFlags.ShowAsEnum) != 0 && rewardType.enumString != null)
                return rewardType.enumString[intValue];

			if ( isFixed || ( rewardType.flag & RewardType.TypeFlags.AllowRanges ) == 0 ) {
				return intValue.ToString();
			} else {

                // Integer division truncates, so with roundTo 10 a bound of 95 is shown as 90.
                int min = RoundValue(minValue);
                int max = RoundValue(maxValue);

				return ( min ).ToString() + "-" + ( max ).ToString();
			}
        }

        static Reward()
        {
        }

	    private int RandomRewardValue (int min, int max, int roundTo)
	    {
	        // Random.Range on ints excludes its upper bound, hence max + 1 to make max reachable.
	        if (roundTo == 0)
	        {
	            return Random.Range(min, max + 1);
	        }
	        
	        float minFloat = min;
	        float maxFloat = max;
	        float roundToFloat = roundTo;
	        
	        // Round min and max to nearest multiple of roundToInt
	        int lower = (int)Mathf.Ceil( minFloat / roundToFloat );
	        int upper = (int)Mathf.Floor( maxFloat / roundToFloat );
	        
	        return ( Random.Range( lower, upper + 1 ) )*roundTo;
	    }

	    private int GetValueFromRange()
	    {
	        int value = Random.Range(minValue, maxValue + 1);
	        return value;
	    }

	    private int RoundValue(int value)
	    {
	        int roundedValue = value;
	        
	        if (roundTo > 0)
	        {
	            // Divide and multiply to round off value
	            roundedValue = value = value / roundTo;
	            roundedValue = roundedValue * roundTo;
	            value = roundedValue;
	        }
	        
	        return roundedValue;
	    }
	    
        public static string[] GetRewardTypeStrings()
        {
            return RewardType.GetRewardTypes();
        }

        public void GrantReward()
        {
            // Set before notifying so event listeners can read the reward being granted.
            LastReward = this;

			// The event carries intValue, not a value drawn by GetValue.
			SingletonClass< GameEventManager >.Instance.Notify("RewardTotal" + rewardType.RewardTypeString, new GameEventArgs(this.intValue, Stat.RewardCode));

            RewardType.GetRewardTypeFromName(GetRewardType()).GrantReward(this);
        }
	}
}
