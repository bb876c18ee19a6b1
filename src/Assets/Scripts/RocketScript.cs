/*
 * Starting the rocket activates its object, plays every particle system and restarts the tween.
 * Stopping it rewinds the tween and stops the particles, but leaves the object active.
 */
using UnityEngine;
using DG.Tweening;

public class RocketScript : MonoBehaviour {

    public static RocketScript _;
    public DOTweenAnimation rocketAnimation;
    public ParticleSystem[] rocketParticleSystems;

    public void Awake()
    {
        _ = this;
    }

    public void StartRocket()
    {
        gameObject.SetActive(true);
        foreach(var p in rocketParticleSystems)
        {
            p.Play();
        }
        rocketAnimation.DORestart();

    }

    public void StopRocket()
    {
        // DORewind puts the tween back at its start position without playing it.
        rocketAnimation.DORewind();
        foreach (var p in rocketParticleSystems)
        {
            p.Stop();
        }
    }
}
