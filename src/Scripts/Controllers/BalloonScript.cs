/*
 * Shows a balloon that inflates when started; when stopped, it hides the mesh, shows shatter
 * particles, then deactivates both two seconds later.
 */
using UnityEngine;

public class BalloonScript : MonoBehaviour
{
	public static BalloonScript _;

	public ParticleSystem shatterParticles;
	public DG.Tweening.DOTweenAnimation inflateAnimation;
	public MeshRenderer mesh;

	public void Awake ()
	{
		// The last instance to run Awake becomes the shared static one.
		_ = this;
	}

	public void StartBalloon ()
	{
		this.gameObject.SetActive(true);
		mesh.enabled = true;
		inflateAnimation.DORestart();
	}

	public void StopBalloon ()
	{
		mesh.enabled = false;
		shatterParticles.gameObject.SetActive(true);
		// Invoke finds the method by its name string, so renaming DisableObjects breaks this call.
		Invoke("DisableObjects", 2f);
	}

	private void DisableObjects ()
	{
		shatterParticles.gameObject.SetActive(false);
		this.gameObject.SetActive(false);
	}
}
