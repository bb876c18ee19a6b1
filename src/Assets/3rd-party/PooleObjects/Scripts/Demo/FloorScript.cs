/*
 * Rotates the X angle of wall objects between 0 and rotateToAndFromAngle, either from the A and S
 * keys in Update or from public calls. Each wall gets its own coroutine that eases the angle over
 * rotationTime along a curve and then snaps it to the target. Here the DOTween components only
 * supply the GameObjects to rotate; their tweens are not played.
 */
using UnityEngine;
using System.Collections;

public class FloorScript : MonoBehaviour
{
	public DG.Tweening.DOTweenAnimation[] UpAnimations;
	public DG.Tweening.DOTweenAnimation[] DownAnimations;

	private float startRotation;

	public AnimationCurve curve;
	public float rotationTime = 2.0f;
	public float rotateToAndFromAngle = -90.0f;

	// Use this for initialization
	void Start ()
	{
		startRotation = transform.rotation.x;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.A)) {
			WallsUp();
		}

		if (Input.GetKeyDown (KeyCode.S)) {
			WallsDown ();
		}
	}

	public void WallsDownInstant ()
	{
		foreach (DG.Tweening.DOTweenAnimation animator in DownAnimations) {
				// Sets X at once and keeps Y and Z, but a coroutine still running on the same wall
				// will overwrite it on its next frame.
				animator.gameObject.transform.localEulerAngles = new Vector3 (rotateToAndFromAngle, animator.gameObject.transform.localEulerAngles.y, animator.gameObject.transform.localEulerAngles.z);
		}
	}

	public void WallsDown ()
	{
		foreach (var animator in DownAnimations) {
			StartCoroutine (AnimateObject (animator.gameObject, 0.0f, rotateToAndFromAngle));
		}
	}

	public void WallsUp ()
	{
		foreach (var animator in UpAnimations) {
			StartCoroutine (AnimateObject (animator.gameObject, rotateToAndFromAngle, 0.0f));
		}
	}


	/// <summary>
	/// The timer grows before the curve is read, so the first frame is already past 0. With
	/// rotationTime 2, from -90 and to 0, a linear curve at timer 1 gives -45. The last step can
	/// pass rotationTime, so the line after the loop snaps X to the exact target.
	/// </summary>
	private IEnumerator AnimateObject (GameObject go, float from, float to)
	{
		float timer = 0;

		while (timer < rotationTime) {
			timer += Time.deltaTime;
			go.transform.localEulerAngles = new Vector3(from + (to-from) * curve.Evaluate(timer / rotationTime), go.transform.localEulerAngles.y, go.transform.localEulerAngles.z);
			yield return null;
		}

		go.transform.localEulerAngles = new Vector3(to, go.transform.localEulerAngles.y, go.transform.localEulerAngles.z);
	}
}
