/*
 * Asset describing one powerup: display and localisation names, pickup and expire event names,
 * icon, pickup prefab and a price/value pair per tier.
 */
using Object = System.Object;
using System.Reflection;
using UnityEngine;
using Alrenix.Framework.Events;
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;

namespace Alrenix.Module.Powerup
{
[CreateAssetMenu(fileName = "Powerup1", menuName = "Powerup")]
public class PowerupData : ScriptableObject
{

    [SerializeField]
    public PowerupSettings settings;
    public string pickupEvent;
    public string expireEvent;
    public int pickupEventID;
    public int expireEventID;


    public string powerupName;
    public string description;

    public string powerupTermName;

    public string powerupDescrTermName;
   
    public int selectedDescriptionIndex;

    public int defaultUnlockingTier;

    [SerializeField]
    public Sprite icon;

    [SerializeField]
    public PowerupType powerupType;

    [SerializeField]
    public GameObject PickupPrefab;

    /// <summary>
    /// Starts empty rather than null, so Tiers returns 0 on a new asset.
    /// </summary>
    [SerializeField]
    public PowerupTier[] tiers = new PowerupTier[0];

    public string Description { get { return description; } }

    public int Tiers { get { return tiers.Length;} }

    public PowerupSettings GetSettings()
    {
        return settings;
    }

    public void SetSettings(PowerupSettings settings)
    {
        this.settings = settings;
    }
}

/// <summary>
/// One upgrade step; PanelPowerup shows tiers[n].price as the cost of the next tier, and
/// Powerup.GetValue reads tiers[tier - 1].value.
/// </summary>
[System.Serializable]
public class PowerupTier
{
    public int price;
    public float value;

    public PowerupTier(int price, float value)
    {
        this.price = price;
        this.value = value;
    }

}
}
