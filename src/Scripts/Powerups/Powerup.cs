using UnityEngine;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;
using Alrenix.Module;

namespace Alrenix.Module.Powerup
{
public class Powerup : MonoBehaviour
{
	protected PowerupData powerupData;
	protected int powerupId;
	protected int tier;

	/// <summary>
	/// Sets the data.
	/// </summary>
	/// <param name="powerupData">Powerup data.</param>
	/// <param name="powerupId">Powerup identifier.</param>
	/// <param name="tier">Tier.</param>
	public void SetData(PowerupData powerupData, int powerupId, int tier)
	{
		this.powerupData = powerupData;
		this.powerupId = powerupId;
		this.tier = tier;
	}

	/// <summary>
	/// Gets the value.
	/// </summary>
	/// <returns>The value.</returns>
	public virtual float GetValue()
	{
		Debug.Log("Tier:" + tier + " tiers:"+ powerupData.tiers.Length);
		return powerupData.tiers[tier - 1].value;
	}

	/// <summary>
	/// Move the object to a specified position.
	/// </summary>
	/// <param name="position">Position.</param>
	public virtual void SetPosition(Vector3 position)
	{
		transform.position = position;
	}

	/// <summary>
	/// Activate the powerup. This will trigger a GameEventManager event that specifies the name of the activation event that is subsribed to by the relevant event when the powerup is picked up.
	/// </summary>
	public virtual void Activate()
	{
		SingletonClass<GameEventManager>.Instance.Notify(powerupData.pickupEvent, new GameEventArgs(this, -1));
		AudioController._.PowerupPickup();

	}

	/// <summary>
	/// Deactivate the powerup, calling this event will trigger a notification event specifying that the powerup has ended - typically you would call this event after a certain time.
	/// </summary>
	public virtual void Disable()
	{
        Debug.Log("Powerup no longer active, Disable!");
        PowerupManager.Instance.powerupActive = false;
		
		SingletonClass<GameEventManager>.Instance.Notify(powerupData.expireEvent, new GameEventArgs(this, -1));
        
		Destroy(this.gameObject);
	}
}
}
