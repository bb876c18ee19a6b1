/*
 * Collects a currency pickup. It hides the mesh and turns off its collider, plays a sound, adds
 * one to the stored "TotalCurrency" stat and sends "UpdateCurrency" with an amount of 1. It then
 * plays the particles and hands the object back to its creator after four seconds. Reset turns the
 * mesh and collider back on when the object is reused.
 */
using UnityEngine;
using Alrenix.Framework;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Stats;
using Alrenix.Framework.Events;

public class CurrencyScript : Pickup 
{
    public ParticleSystem[] particles;

    public override void PickUp()
    {
        meshRenderer.enabled = false;
        sphereCollider.enabled = false;

        float longestParticleTime = 0;

        AudioController._.CurrencyPickup();     

		StatValue stat = StatManager.Instance.GetStatValue("TotalCurrency");
		// An undefined stat is seeded with 0 so GetValue<int> returns a number, and the first
		// pickup stores 1.
		if (stat.type == StatValue.StatValueType.Undefined)
			stat.SetValue(0);	
		
		int newCurrency = stat.GetValue<int>() + 1;
		stat.SetValue(newCurrency);
        SingletonClass<GameEventManager>.Instance.Notify("UpdateCurrency", new GameEventArgs(new object[] { 1 }));

        foreach (ParticleSystem p in particles)
        {
            p.Play();

            if (p.duration > longestParticleTime)
            {
                longestParticleTime = p.duration;
            }
        }

        // After the fixed four-second delay, Disable runs and returns the object through
        // creator.DeactivateCurrency.
        Invoke("Disable", 4.0f);
    }

    public override void Reset()
    {
        meshRenderer.enabled = true;
        sphereCollider.enabled = true;
    }

    protected override void Disable()
    {
        creator.DeactivateCurrency(gameObject);
    }
}
