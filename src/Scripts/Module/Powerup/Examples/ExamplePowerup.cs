using MovementEffects;
using UnityEngine;

namespace Alrenix.Module.Powerup
{

public class ExamplePowerup : Powerup
{

    void Start()
    {
        Debug.Log("Powerup spawned:" + powerupData.powerupName);

        // With int arguments the upper bound is excluded, so the delay is a whole 1 to 4 seconds.
        Invoke("PickUp", Random.Range(1, 5));
    }

    void PickUp()
    {
        Debug.Log("Powerup picked up:" + powerupData.powerupName + " value:" + GetValue());
        //We activate the powerup, so the data can be saved into the event manager
        Activate();

        //Second we disable the powerup, so the event gets triggered again
        Invoke("Disable", Random.Range(1, 5));
    }



    public override void Disable()
    {
        Debug.Log("Powerup ended:" + powerupData.powerupName);

        // The base Disable runs before Destroy, so its handling finishes while this object still
        // exists.
        base.Disable();

        Destroy(this.gameObject);
    }

}
}
