/*
 * Heart pickup that, when collected, hides itself, disables its collider, plays a sound, adds one
 * heart, plays its particles and hands itself back to its creator four seconds later.
 */
using UnityEngine;

public class heartScript : Pickup
{
    public ParticleSystem[] particles;
    public override void PickUp()
    {
        meshRenderer.enabled = false;
        sphereCollider.enabled = false;
        AudioController._.HeartPickup();
        PlayerController._.AddHearths(1);
        float dur = 0;
        foreach (ParticleSystem psys in particles)
        {
            psys.Play();
            if (psys.duration > dur)
                dur = psys.duration;
        }

        Invoke("Disable", 4);

    }

    /// <summary>
    /// Undoes the hiding done in PickUp so a reused heart can be collected again.
    /// </summary>
    public override void Reset()
    {
        meshRenderer.enabled = true;
        sphereCollider.enabled = true;
    }

    protected override void Disable()
    {
        creator.DeactivateHeart(this.gameObject);
    }

}
