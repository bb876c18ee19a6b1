using UnityEngine;
using System.Collections.Generic;

namespace Alrenix.Framework.Stats
{
	public class StatsData : ScriptableObject
	{
		[SerializeField] private List<Stat> stats = new List<Stat>();
		[SerializeField] private bool statTestValueIsAllowed = false;

		public string OutOfCurrencyEvent;

		public List<Stat> GetStats()
		{
			return stats;
		}

		public Stat GetStat(string statName)
		{
			return stats.Find(stat => stat.GetStatName() == statName);
		}

		public bool StatTestValueIsAllowed()
		{
			return statTestValueIsAllowed;
		}
	}
}
