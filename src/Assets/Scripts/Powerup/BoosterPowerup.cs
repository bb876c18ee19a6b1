/*
 * Rocket powerup. Activate hides the pickup, sets how many platforms ahead the player lands, and
 * starts two coroutines: one lifts the player to flightHeigth and one flies forward with rising
 * speed. Each OnScoreIncrease event lowers positionsToGo. Once it reaches zero, flight goes on for
 * extraFlightTimer seconds, and then EndOfPowerup undoes the flying, shake, rocket and audio state
 * and drops the subscription.
 */
using System.Collections;
using System.Collections.Generic;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;
using Alrenix.Module.Powerup;
using UnityEngine;

public class BoosterPowerup : Powerup 
{
	
	public float maxFlightSpeed = 12.0f;
	private float currentFlightSpeed;
	public float startFlightSpeed = 4.0f;	
	public float flightHeigth = 2.0f;
	public float acceleration = 4.0f;
	
	
	private float extraFlightTimer = 0.1f;
	private Vector3 startPosition;
	private int positionsToGo;
	
	
	public ParticleSystem pickupParticles;
	public GameObject passiveParticles;
	
	public override void Activate()
	{
		base.Activate();
		
		ScreenShake._.StartScreenShake();
		
		PlayerController._.BoosterActive = true;
		
		positionsToGo = (int)GetValue();
		
		GameEventManager.Instance.Subscribe("OnScoreIncrease", ScoreAdded);
		
		// Platforms spawned but not yet scored; e.g. 20 spawned, score 15 and 8 positions give 8 -
		// 5 + 1 = 4 for the landing counter.
		int landingsToWait = WorldCreator._.spawnedPlatforms - ScoreController._.score;

		WorldCreator._.SetBoosterLandingCounter(positionsToGo - landingsToWait+1);

		
		GetComponentInChildren<MeshRenderer>().enabled = false;
		GetComponentInChildren<SphereCollider>().enabled = false;
	
		pickupParticles.Play();
		passiveParticles.SetActive(false);
		
		currentFlightSpeed = startFlightSpeed;
		
		PlayerController._.animator.SetBool ("Flying", true);
		
		StartCoroutine(BoostPlayer());
		StartCoroutine(LiftPlayer());
		
		RocketScript._.StartRocket();
		AudioController._.StartRocket();
		
	}
	
	private void ScoreAdded(object sender, Alrenix.Framework.Events.GameEventArgs args)
	{
		positionsToGo--;
	}
	
	private IEnumerator LiftPlayer() {
		
		while( PlayerController._.player.transform.position.y < flightHeigth ) {
			// Rises one unit per second; if the player is already at flightHeigth the loop never
			// runs.
			PlayerController._.player.Translate(Vector3.up * Time.deltaTime);
			yield return null;
		}
		
	}
	
	private IEnumerator BoostPlayer()
	{
		
		while( positionsToGo > 0 || extraFlightTimer > 0)
		{
			// Starting at 4 and gaining 4 per second, the speed reaches 12 after about two seconds
			// and may overshoot by one frame's step.
			if( currentFlightSpeed < maxFlightSpeed) {
				currentFlightSpeed += Time.deltaTime * acceleration;
			}			
			
			PlayerController._.player.Translate(Vector3.forward * currentFlightSpeed * Time.deltaTime);
			PlayerController._.targetCameraPosition += Vector3.forward * currentFlightSpeed * Time.deltaTime;
			
			// The extra timer only runs down once all positions are used.
			if( positionsToGo <= 0 ) {
				extraFlightTimer -= Time.deltaTime;
			}
			
			yield return null;
		}
		
		EndOfPowerup();
		
	}	
	
	private void EndOfPowerup() {
		
		PlayerController._.animator.SetBool ("Flying", false);
		
		PlayerController._.ResetJumpSpeed();
		
		ScreenShake._.StopScreenShake();
		PowerupManager.Instance.powerupActive = false;
		PlayerController._.BoosterActive = false;
		
		RocketScript._.StopRocket();
		
		AudioController._.StopRocket();
		
		GameEventManager.Instance.Unsubscribe("OnScoreIncrease", ScoreAdded);
	}
	
	 public override void SetPosition(Vector3 position)
    {
        base.SetPosition(position);
        GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
    }
	
}
