/*
 * A powerup that flies the player forward over a set number of platforms. Activate reads the count
 * from GetValue, counts it down on each "OnScoreIncrease" event, and starts two coroutines that
 * share the player transform. LiftPlayer raises the player to flightHeigth and then bobs them,
 * while BoostPlayer accelerates them forward together with the camera target. When the count
 * reaches zero and extraFlightTimer runs out, EndOfPowerup restores the player and unsubscribes.
 */
using UnityEngine;
using System.Collections;
using Alrenix.Module.Powerup;

public class BalloonPowerup : Powerup
{
	public ParticleSystem pickupParticles;
	public GameObject passiveParticles;
	private float currentFlightSpeed;
	public float maxFlightSpeed = 12;
	public float startFlightSpeed = 4;
	public float flightHeigth = 2;
	public float acceleration = 4;
	private Vector3 startPosition;
	private int positionsToGo;
	public float extraFlightTimer = 0.2f;

	private bool powerupActive = false;

	public override void Activate ()
	{
		base.Activate ();

		PlayerController._.BoosterActive = true;

		positionsToGo = (int)GetValue();

		Alrenix.Framework.Utility.SingletonClass<Alrenix.Framework.Events.GameEventManager>.Instance.Subscribe("OnScoreIncrease", this.ScoreAdded);
		// Platforms already spawned ahead of the current score. For example, with value 10, 14
		// spawned and score 10, this is 4 and the counter becomes 10 - 4 + 1 = 7.
		int landingsToWait = WorldCreator._.spawnedPlatforms - ScoreController._.score;
		WorldCreator._.SetBoosterLandingCounter(positionsToGo - landingsToWait + 1);
		// Hides the pickup and disables its collider, but keeps the object alive so its coroutines
		// keep running.
		GetComponentInChildren<MeshRenderer>().enabled = false;
		GetComponentInChildren<SphereCollider>().enabled = false;
		pickupParticles.Play();
		passiveParticles.SetActive(false);

		currentFlightSpeed = startFlightSpeed;
		PlayerController._.animator.SetBool("Flying", true);

		StartCoroutine(BoostPlayer());
		StartCoroutine(LiftPlayer());

		BalloonScript._.StartBalloon();
		powerupActive = true;
	}

	private void ScoreAdded (object sender, Alrenix.Framework.Events.GameEventArgs args)
	{
		positionsToGo--;
	}

	private IEnumerator LiftPlayer ()
	{
		// Rises at 1 unit per second until the player reaches flightHeigth.
		while (PlayerController._.player.transform.position.y < flightHeigth) {
			PlayerController._.player.Translate(Vector3.up * Time.deltaTime, Space.World);
			yield return null;
		}

		float timer = 0f;
		while (powerupActive) {
			timer += Time.deltaTime * 2f;
			// Vertical speed is 0.5·sin(2t), so the player bobs about 0.5 units peak to peak with
			// a period of about π seconds, until EndOfPowerup clears powerupActive.
			PlayerController._.player.Translate(Vector3.up / 2f * Mathf.Sin(timer) * Time.deltaTime, Space.World);
			yield return null;
		}
	}

	private IEnumerator BoostPlayer ()
	{
		while (positionsToGo > 0 || extraFlightTimer > 0) {
			// Speed grows by acceleration per second. With the defaults, 4 to 12 at 4 per second
			// takes about 2 seconds, and the last step can overshoot maxFlightSpeed slightly.
			if (currentFlightSpeed < maxFlightSpeed) {
				currentFlightSpeed += Time.deltaTime * acceleration;
			}
			PlayerController._.player.Translate(Vector3.forward * currentFlightSpeed * Time.deltaTime, Space.World);
			// Moves the camera target by the same step, so the camera keeps pace with the flight.
			PlayerController._.targetCameraPosition += Vector3.forward * currentFlightSpeed * Time.deltaTime;

			// The extra flight time only runs down once every position is passed, which gives 0.2
			// seconds of glide by default.
			if (positionsToGo <= 0) {
				extraFlightTimer -= Time.deltaTime;
			}
			yield return new WaitForEndOfFrame();
		}
		EndOfPowerup();

	}

	private void EndOfPowerup ()
	{
		PlayerController._.animator.SetBool("Flying", false);
		PlayerController._.ResetJumpSpeed();
		Alrenix.Framework.Utility.Singleton<Alrenix.Module.Powerup.PowerupManager>.Instance.powerupActive = false;
		PlayerController._.BoosterActive = false;
		BalloonScript._.StopBalloon();
		this.powerupActive = false;
		Alrenix.Framework.Utility.SingletonClass<Alrenix.Framework.Events.GameEventManager>.Instance.Unsubscribe("OnScoreIncrease", this.ScoreAdded);
	}

	public override void SetPosition (Vector3 position)
	{
		base.SetPosition(position);
		this.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
	}
}
