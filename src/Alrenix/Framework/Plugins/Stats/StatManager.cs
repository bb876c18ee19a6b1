/*
 * Keeps game stats in a name-keyed dictionary built from a StatsData asset. During load, each stat
 * is subscribed to its event through GameEventManager and then given either test values or values
 * read back from saves. Saving and loading both use keys formed from the stat name plus the
 * suffixes "Value", "AverageCount", "Date" and "Values". DeleteStat removes those keys. Loading
 * can run on awake and saving on destroy, depending on two serialized switches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Alrenix.Framework.Saving;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Events;
using Alrenix.Framework.Progress;

namespace Alrenix.Framework.Stats
{
	public class StatManager : Singleton<StatManager>
	{
		#region Persistence

		[SerializeField] private StatsData statsData;
		[SerializeField] private bool loadStatsOnAwake = true;
		[SerializeField] private bool saveStatsOnDestroy = true;

		public bool LoggingEnabled = false;

		/// <summary>
		/// Keyed by GetStatName. Each load replaces the whole dictionary rather than merging into
		/// it.
		/// </summary>
		private Dictionary<string, Stat> stats = new Dictionary<string, Stat>();

		[HideInInspector] public string OutOfCurrencyEvent;

		#endregion

		#region Init

		/// <summary>
		/// Stats load before OutOfCurrencyEvent is copied, and that copy happens even when loading
		/// on awake is turned off.
		/// </summary>
		protected override void AwakeSingleton()
		{
			if(loadStatsOnAwake)
				GetStatsFromStatsData();

			if(statsData != null)
				OutOfCurrencyEvent = statsData.OutOfCurrencyEvent;
		}

        #endregion

        #region Load/Save

        /// <summary>
        /// Rebuilds the dictionary from statsData, which discards any in-memory values that have
        /// not been saved.
        /// </summary>
        public void LoadAllStats()
        {
            GetStatsFromStatsData();
        }

        /// <summary>
        /// For a stat named "Coins", this writes the keys "CoinsValue", "CoinsAverageCount",
        /// "CoinsDate" and "CoinsValues".
        /// </summary>
        public void SaveAllStats()
		{
			foreach (var statPair in stats)
			{
				Stat stat = statPair.Value;
				StatValue value = stat.value;
                

				DateTime date = stat.GetStatDate();

				LogString("Saving stat " + stat.GetStatName() + " with value " + value.ToString());

				// value saving
				StatValue.Save(value, stat.GetStatName() + "Value");

				// average count saving
				StatValue.Save(stat.GetStatAVG(), stat.GetStatName() + "AverageCount");

				// expiry saving
				SaveManager.Save(date, stat.GetStatName() + "Date");

				// list saving 
				StatValue[] temp = stat.GetStatValues().ToArray();
				StatValue.SaveArray<System.Object>(temp, stat.GetStatName() + "Values");
			}
        }

		#endregion



		#region Class getter methods

		/// <summary>
		/// A missing name yields a StatValue built from the int 0 rather than null.
		/// </summary>
		public StatValue GetStatValue(string statName)
		{
			StatValue value = 0;

			Stat stat;
			if(stats.TryGetValue(statName, out stat))
			{
				value = stat.value;
			}

			return value;
		}

		/// <summary>
		/// Returns null and logs a message when the name is absent or maps to a null entry.
		/// </summary>
		public Stat GetStatFromName(string statName)
		{
			Stat stat = null;
			if(stats.TryGetValue(statName, out stat))
			{
				if(stat != null)
					return stat;
			}

			LogString(String.Format("Could not find stat with name {0}!", statName));
			return stat;
		}

		#endregion

		#region Loading Methods

		/// <summary>
		/// Builds the stat dictionary from the assigned stats data, subscribes each stat to its events and applies test or saved values.
		/// </summary>
		private void GetStatsFromStatsData()
		{
			// Reset dictionary each load, incase you want to load again after changing prefabs.
			stats = new Dictionary<string, Stat>();

			if(statsData != null)
			{
				foreach (var stat in statsData.GetStats())
				{
					string statName = stat.GetStatName();
					// Only the first stat with a given name is kept. Later duplicates are logged
					// but are not subscribed or loaded.
					if(stats.ContainsKey(statName))
					{
						LogString("Duplicate stat name " + statName + " found!");
					}

					else
					{
						stats.Add(statName, stat);
						SingletonClass<GameEventManager>.Instance.Subscribe(stat.GetStatEvent(), stat.OnEvent);

						// Current and Total stats also respond to "Reward" plus their name; for
						// example, a stat named "Coins" reacts to "RewardCoins" through CallEvent.
						if(stat.GetStatType() == StatType.Current || stat.GetStatType() == StatType.Total)
						{
							// Add extra listener for rewards addition to the original event
							SingletonClass<GameEventManager>.Instance.Subscribe("Reward" + stat.GetStatName(), stat.CallEvent);
						}

						// When test values are allowed, they replace saved values completely for
						// every stat.
						if(statsData.StatTestValueIsAllowed())
						{
							ApplyStatTestValues(stat);
						}

						else
						{
							LoadStatValues(stat);
						} 

					}

					// This runs for every stat, duplicates included, and fills in the value type
					// from variableType only while it is still Undefined.
					if(stat.value.type == StatValue.StatValueType.Undefined)
						stat.value.SetType(stat.variableType);

				}
			}

			else
			{
				LogString("No StatsData assigned to StatManager!");
			}

		}

		private void ApplyStatTestValues(Stat stat)
		{
			StatValue value = stat.GetStatTestValue();
			stat.SetStatValue(value);

			// Average and AverageTop stats get a history of ten entries, each equal to the test
			// value.
			if(stat.GetStatType() == StatType.Average || stat.GetStatType() == StatType.AverageTop)
			{
				// temporarily set to 10x value chosen (create 10 fake values with the target but not sure this is desirable)
				List<StatValue> values = new List<StatValue>();
				for(int i = 0; i < 10; i++)
				{
					values.Add(value);
				}
				stat.SetStatValues(values);
			}
		}

		private void LoadStatValues(Stat stat)
		{
			// These keys mirror the ones SaveAllStats writes. A missing "Values" array becomes an
			// empty list through ToList.
			StatValue[] values = StatValue.LoadArray<System.Object>(stat.GetStatName() + "Values");
			StatValue value = StatValue.Load<System.Object>(stat.GetStatName() + "Value");
			StatValue averageCount = StatValue.Load<int>(stat.GetStatName() + "AverageCount");
			DateTime date = SaveManager.Load<DateTime>(stat.GetStatName() + "Date");

			List<StatValue> valuesList = ToList(values);

			stat.SetStatValues(valuesList);
			stat.SetStatValue(value);
			stat.SetStatAVG(averageCount);

			LogString("Loaded stat " + stat.GetStatName() + " with value " + value.ToString());

			// Only temporary stats receive the saved date and are then checked with IsExpired.
			if(stat.IsTemporary())
			{
				stat.SetStatDate(date);
				stat.IsExpired();
			}
		}

		#endregion

		#region Tools / Converters

		/// <summary>
		/// Static, so it clears only the saved keys for the stat, including "ValuesType", and
		/// leaves the in-memory dictionary untouched.
		/// </summary>
		public static void DeleteStat(Stat stat)
		{
			SaveManager.Delete(stat.GetStatName() + "ValuesType");
			SaveManager.Delete(stat.GetStatName() + "Values");
			SaveManager.Delete(stat.GetStatName() + "Value");
			SaveManager.Delete(stat.GetStatName() + "AverageCount");
			SaveManager.Delete(stat.GetStatName() + "Date");
		}

		/// <summary>
		/// A null array gives an empty list, so a stat with no saved history still gets a list
		/// instead of null.
		/// </summary>
		private List<StatValue> ToList(StatValue[] array)
		{
			List<StatValue> list = new List<StatValue>();

			if(array != null)
			{
				foreach(StatValue val in array)
				{
					list.Add(val);
				}
			}

			return list;
		}

		#endregion

		#region Mono Methods

		void OnDestroy()
		{
			if(saveStatsOnDestroy)
			{
				SaveAllStats();
			}
		}

		#endregion

		#region Logging Methods

		/// <summary>
		/// Messages reach Debug.Log only while LoggingEnabled is true.
		/// </summary>
		private void LogString(string str)
		{
			if(LoggingEnabled)
				Debug.Log(str);
		}

		#endregion
	}
}
