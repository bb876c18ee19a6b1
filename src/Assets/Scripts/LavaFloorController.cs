/*
 * Switches the level between floor and lava states. Awake publishes the instance in the static
 * field _. Start registers with the player controller, starts the lava-rise tween and shows the
 * warning text object. It also saves the scene fog colour, then applies fogColor with zero fog
 * alpha. Each SwitchStates call flips the state and drives the lava tween, audio, named DOTween
 * ids and the world creator's wallState. It also starts coroutines that blend fog colour, camera
 * background and fog alpha over fogChangeTime.
 */
using System.Collections;
using System.Collections.Generic;
using DynamicFogAndMist;
using UnityEngine;
using UnityEngine.UI;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;

public class LavaFloorController : MonoBehaviour {

	
	public DG.Tweening.DOTweenAnimation lavaFloorAnimation;					// The animation for the lava rising
	private WorldCreator.levelState currentState;							// Current state
	
	public DG.Tweening.DOTweenAnimation[] poppupAnimations;
	private GameObject poppup;

	public GameObject floorIsLavaTextAnimation;
	
	public static LavaFloorController _;
	
	public Color fogColor;													// If the game is different in this color, than normal render settings, it willr change when the lava changes it's state
	private Color oldFogColor;
	public float fogChangeTime;												// How long the changing of the color takes
	public DynamicFog fogScript;
	public Camera mainCamera;



	public WorldCreator.levelState CurrentState { get { return currentState; } }

	private void Awake()
	{
		_ = this;
	}

	// Use this for initialization
	void Start ()
	{
		PlayerController._.SetfloorController(this);
		
		lavaFloorAnimation.DORestart(false);	// Sets lava in action move up state

		if( floorIsLavaTextAnimation.activeSelf == false ) {
			floorIsLavaTextAnimation.SetActive(true);
		}

		oldFogColor = RenderSettings.fogColor;
		RenderSettings.fogColor = fogColor;
		fogScript.alpha = 0.0f;
	}

	public void SwitchStates()
	{
		// Entering lava plays the tween backwards, blends from fogColor back to the saved colour
		// and raises fog alpha from 0 to 1.
		if (currentState == WorldCreator.levelState.Floor)
		{
			currentState = WorldCreator.levelState.Lava;

			AudioController._.StartLava();

			lavaFloorAnimation.DOPlayBackwards();

			DG.Tweening.DOTween.Restart("ShowWarningText");

			// Fast switching can leave two of these coroutines running together, and each one
			// writes the fog every frame.
			StartCoroutine(ChangeFogColor(fogColor, oldFogColor));
			StartCoroutine(ChangeFogAlpha(0.0f, 1.0f));

			DG.Tweening.DOTween.Restart("moveDown");			
			WorldCreator._.wallState = true;
		}
		else
		{
			// OnLavaTrigger goes out only while the player is alive, and before the state returns
			// to Floor.
			if( PlayerController._.dead == false ) {
				SingletonClass<GameEventManager>.Instance.Notify("OnLavaTrigger", new GameEventArgs(new object[] { 1 }));
			}			
			currentState = WorldCreator.levelState.Floor;

			lavaFloorAnimation.DORestart(false);

			AudioController._.StopLava();

			StartCoroutine(ChangeFogColor( oldFogColor, fogColor ));
			StartCoroutine(ChangeFogAlpha(1.0f, 0.0f));

			DG.Tweening.DOTween.Restart("moveUp");
			
			WorldCreator._.wallState = false;
		}
	}

	public void DeletePoppup ()
	{
	}

	private IEnumerator ChangeFogColor(Color from, Color to)
	{
		float fogChangeTimer = 0.0f;

		while (fogChangeTimer < fogChangeTime)
		{
			// The blend uses the timer before it grows, so the first frame shows exactly from.
			// With fogChangeTime 2, a timer of 1 gives the halfway colour.
			RenderSettings.fogColor = Color.Lerp(from, to, (fogChangeTimer / fogChangeTime));
			mainCamera.backgroundColor = Color.Lerp(from, to, (fogChangeTimer / fogChangeTime));
			fogChangeTimer += Time.deltaTime;
			yield return null;
		}

		// If fogChangeTime is 0 or less the loop is skipped, and these lines apply the target at
		// once.
		RenderSettings.fogColor = to;
		mainCamera.backgroundColor = to;
	}

	private IEnumerator ChangeFogAlpha(float from, float to)
	{
		float fogChangeTimer = 0.0f;

		while ( fogChangeTimer < fogChangeTime )
		{
			// The alpha is linear: with 0 to 1 over 2 seconds, it is 0.5 at the 1-second mark.
			fogScript.alpha = from + (to - from) * (fogChangeTimer / fogChangeTime);
			fogChangeTimer += Time.deltaTime;
			yield return null;
		}

		fogScript.alpha = to;
	}
}
