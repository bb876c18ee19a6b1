/*
 * Asset that groups the configuration for a set of powerups: the stats and event data they use,
 * description texts for locked and maxed states, a spawn tag and interval range, the statistic and
 * value that unlock them, progress ordering, and the ordered list of PowerupData entries.
 */
using System.Collections.Generic;
using UnityEngine;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Stats;

namespace Alrenix.Module.Powerup
{
[CreateAssetMenu(fileName = "Powerup Settings1", menuName = "Powerup Settings")]
public class PowerupSettings : ScriptableObject
{
	[SerializeField]
	public StatsData statsData;
	[SerializeField]
	public EventData eventData;

    [Header("Powerup Descriptions")]
    public string lockedDescription;
    public string maxedDescription;

    [Header("Spawning")]
	public string tag;
	public int tagIndex;
	public float minInterval;
	public float maxInterval;
    
    [Header("Unlock Powerups")]
    public string statistic;
    public int value;

    [Header("Progress Settings")]
    public bool isIncludedInProgress;
    public int progressSortPriority;

    [SerializeField]
	public List<PowerupData> powerups = new List<PowerupData>();

	public void AddPowerup(PowerupData newPowerup)
	{
		powerups.Add(newPowerup);
	}

	public PowerupData GetPowerupData(int powerupIndex)
	{
		// Indices are zero-based positions in powerups; an index outside 0..Count-1 throws
		// ArgumentOutOfRangeException.
		return powerups[powerupIndex];
	}

    public int GetPowerupsAmount()
	{
		return powerups.Count;
	}

}
}
