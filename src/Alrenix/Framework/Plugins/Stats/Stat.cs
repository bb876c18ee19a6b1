/*
 * Tracks one statistic that is driven by game events. OnEvent turns the event arguments into a
 * StatValue, handles the reset and reward codes, and routes the value by statType to a running
 * mean, a top-10 mean, a maximum or a running sum. It then marks ProgressManager dirty and
 * notifies the stat's update event. TrySpendCurrency does not edit value; it notifies the stat
 * event with a negative amount tagged RewardCode. IsExpired clears daily stats when the day
 * changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Events;
using Alrenix.Framework.Progress;

namespace Alrenix.Framework.Stats
{
	[Serializable]
	public class Stat
	{

		/// <summary>
		/// These codes are compared against the second event argument in OnEvent: ResetCode clears
		/// a Current stat, and RewardCode tags the event as a reward.
		/// </summary>
		public const int ResetCode = 878565631;
		public const int RewardCode = 492876847;

		/// <summary>
		/// Number of entries kept in values for AverageTop stats.
		/// </summary>
		private const int k_topCount = 10;


		// Events
		public string GetStatEvent()
		{
			return statEvent;
		}

		public string GetStatUpdateEvent()
		{
			// Example: a stat event "Coins" gives "CoinsUpdate", which OnEvent notifies at the end
			// of every call.
			return statEvent + "Update";
		}

		// Name
		public string GetStatName()
		{
			return statName;
		}

		// Expiry

		public StatResetPeriod GetStatResetPeriod()
		{
			return statResetPeriod;
		}

		// Type

		public StatType GetStatType()
		{
			return statType;
		}

		// Values

		public List<StatValue> GetStatValues()
		{
			return values;
		}

		public void SetStatValues(List<StatValue> values)
		{
			this.values = values;
			// Replacing the list recomputes value as the mean of the new entries; with an empty
			// list this is 0f / 0, which is NaN.
			value = CalculateAverage();
		}

		public void SetStatValue(StatValue value)
		{
			this.value = value;
		}

		public void SetStatAVG(StatValue value)
		{
			this.averageCount = value;
		}

		// Expiry
		public DateTime GetStatDate()
		{
			return statDate;
		}

		public void SetStatDate(DateTime statDate)
		{
			this.statDate = statDate;
		}

		public StatValue GetStatTestValue()
		{
			return testValue;
		}

		public StatValue GetStatAVG()
		{
			return averageCount;
		}

		// Event logic

		public void CallEvent(System.Object sender, GameEventArgs args)
		{
			SingletonClass<GameEventManager>.Instance.Notify(GetStatEvent(), args);
		}

		public void OnEvent(System.Object sender, GameEventArgs args)
		{
			bool resetChecked = false;
			bool rewardChecked = false;

			// args[0] carries the amount, and an optional args[1] carries a code. The code is
			// unboxed with (int), so a second argument that isn't an int throws
			// InvalidCastException.
			if(args.GetArgs().Length > 0)
			{
				if(args.GetArgs().Length > 1)
				{
					int arg = (int)args.GetArgs()[1];
					// The reset applies only to Current stats; for any other type the reset code
					// is ignored and args[0] is still applied below.
					if(arg == ResetCode && statType == StatType.Current)
					{
						resetChecked = true;
						// reset current
						value.ResetValue();
					}

					if(arg == RewardCode)
					{
						// Remark this as a Reward event - used by current / total stats
						rewardChecked = true;
					}
				}

				if(!resetChecked)
				{
					// has to make a new instance of stat value because it comes in as a ValueType not a StatValueType
					if(args.GetArgs()[0] != null)
					{
						StatValue receivedStat = new StatValue(args.GetArgs()[0], StatValue.StatValueType.Undefined);


						// A reward-tagged amount is applied to every stat type except Current,
						// which skips it.
						if(!rewardChecked || statType != StatType.Current)
						{
							DoEvent(receivedStat);
						}
					}
					else
					{
						Debug.LogError("Event argument at index 0 is null. Value needed.");
					}
				}
			}
			else
				Debug.LogError("Event argument at index 0 missing. Value needed.");

			// These two calls run on every call, including the error paths, so listeners get an
			// update event even when value did not change.
			Singleton<ProgressManager>.Instance.SetDirty();
			SingletonClass<GameEventManager>.Instance.Notify(GetStatUpdateEvent(), args);
		}

		#region Stat Logic

		/// <summary>
		/// An equal amount counts as affordable: value 50 and cost 50 return true.
		/// </summary>
		public bool HasCurrency(int cost)
		{
			int current = value.GetValue<int>();
			if (current < cost)
			{
				return false;
			}

			else
				return true;
		}

		public bool TrySpendCurrency(int cost)
		{
			int current = value.GetValue<int>();
			if (current < cost)
			{
				SingletonClass<GameEventManager>.Instance.Notify(Singleton<StatManager>.Instance.OutOfCurrencyEvent, new GameEventArgs());
				return false;
			}

			else
			{
				// Example: cost 30 is sent as the arguments {-30, RewardCode}. When OnEvent
				// handles them, a Total stat adds -30 and a Current stat skips the amount.
				SingletonClass<GameEventManager>.Instance.Notify(GetStatEvent(), new GameEventArgs(-cost, RewardCode));
				return true;
			}

		}

		private void DoEvent(StatValue value)
		{
			switch (statType)
			{
				case StatType.Average:
					DoAverageEvent(value);
					break;
				case StatType.AverageTop:
					DoAverageTopEvent(value);
					break;
				case StatType.Top:
					DoTopEvent(value);
					break;
				case StatType.Current:
					DoCurrentEvent(value);
					break;
				case StatType.Total:
					DoTotalEvent(value);
					break;
				default:
					break;

			}
		}

		/// <summary>
		/// Keeps a running mean: new = (current * count + val) / (count + 1). Example: a mean of 4
		/// over 2 samples plus 7 gives (8 + 7) / 3 = 5, and count becomes 3. The first sample only
		/// seeds value and sets count to 1. Types other than Float only log a warning.
		/// </summary>
		private void DoAverageEvent(StatValue value)
		{
			if(averageCount.GetValue<int>() < 1)
			{
				averageCount.SetValue<int>(1);
				switch(variableType)
				{
					case StatValue.StatValueType.Float:
						this.value.SetValue<float>(value.GetValue<float>());
						break;
					case StatValue.StatValueType.Int:
					default:
						Debug.LogWarning("Not handling average type that isn't float!");
						break;
				}
			}
			else
			{
				switch(variableType)
				{
					case StatValue.StatValueType.Float:
						float val = value.GetValue<float>();
						float current = this.value.GetValue<float>();
						int count = averageCount.GetValue<int>();

						current = ((current * count) + val) / (count + 1);
						this.value.SetValue<float>(current);

						averageCount.SetValue<int>(count + 1);
						break;
					case StatValue.StatValueType.Int:
					default:
						Debug.LogWarning("Not handling average type that isn't float!");
						break;
				}
			}
		}

		private void DoAverageTopEvent(StatValue value)
		{
			if(values.Count < k_topCount)
			{
				values.Add(value.GetValue<float>());	
			}
			else
			{
				for(int i = 0; i < k_topCount; i++)
				{
					// Once the list is full, the new value replaces values[i] only if it beats
					// values[i] and no entry is smaller than values[i], so only a minimum slot is
					// replaced. Example: with a smallest entry of 2, a new 3 replaces that 2.
					if(value > values[i] && !values.Exists(v => values[i] > v))
					{
						values[i] = value.GetValue<float>();
						break;
					}
				}
			}

			// Recomputed after every event, so value is the mean of at most k_topCount kept
			// entries.
			this.value = CalculateAverage();
		}

		private void DoTopEvent(StatValue value)
		{
			// Keeps the largest value seen, using StatValue's > operator, and writes it in the
			// form that variableType selects.
			if(value > this.value)
			{
				if(variableType == StatValue.StatValueType.Float)
					this.value.SetValue<float>(value.GetValue<float>());
				else
					this.value.SetValue<int>(value.GetValue<int>());
			}
		}

		private void DoCurrentEvent(StatValue value)
		{
			// Current and Total both add the incoming amount; they differ only in how OnEvent
			// handles reset and reward codes.
			this.value = this.value + value;
		}

		private void DoTotalEvent(StatValue value)
		{
			this.value = this.value + value;
		}

        #endregion

        #region StatExpiry

        /// <summary>
        /// Only Daily stats can expire. The first call on a stat with no date stamps it with now
        /// and returns false. Later calls compare only DayOfYear; on a change they clear the list
        /// and the value, restamp the date and return true.
        /// </summary>
        public bool IsExpired()
		{
			switch(statResetPeriod)
			{
				case StatResetPeriod.Never:
					return false;
				case StatResetPeriod.Daily:
					if(statDate == default(DateTime))
					{
						statDate = DateTime.Now;
						return false;
					}
					else
					{
						if(DateTime.Now.DayOfYear != statDate.DayOfYear)
						{
							statDate = DateTime.Now;
							values = new List<StatValue>();
							value = 0;
							return true;
						}
						else
						{
							return false;
						}
					}
				default:
					return false;
			}
		}

		public bool IsTemporary()
		{
			return !(statResetPeriod == StatResetPeriod.Never);
		}


		/// <summary>
		/// Sums the entries as floats and writes sum / Count into value, then returns that same
		/// value. Example: entries 2, 4 and 9 give 15 / 3 = 5.
		/// </summary>
		private StatValue CalculateAverage()
		{
			float current = 0.0f;
			foreach(StatValue item in values)
			{
				current += item.GetValue<float>();
			}

			value.SetValue<float>(current / values.Count);
			return value;
		}

        #endregion

        [SerializeField] private int statEventIndex = 0;
		[SerializeField] [ModuleEvent] private string statEvent;

		// Use different labels 
		[SerializeField] private string statName;
		[SerializeField] private StatType statType;
		/// <summary>
		/// Selects float or int handling in DoAverageEvent and DoTopEvent.
		/// </summary>
		[SerializeField] public StatValue.StatValueType variableType;
		[SerializeField] private StatResetPeriod statResetPeriod;

		[SerializeField] private StatValue testValue;

		/// <summary>
		/// Not serialized; it starts at default(DateTime), which IsExpired treats as not yet
		/// stamped.
		/// </summary>
		private DateTime statDate;
		private List<StatValue> values = new List<StatValue>();
		/// <summary>
		/// Sample count for Average stats, read and written through GetStatAVG and SetStatAVG.
		/// </summary>
		private StatValue averageCount; // Need to store this one too

		/// <summary>
		/// The stat's result: a sum, a maximum, a mean or a top-10 mean, depending on statType.
		/// </summary>
		public StatValue value;
	}
}
