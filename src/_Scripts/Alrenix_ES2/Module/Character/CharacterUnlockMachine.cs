/*
 * Runs the character-unlock screen. At Start it builds a pie wheel of category slices sized by
 * each category's unlock count, and on request it plays either a spinning-pin reveal or a
 * present-opening reveal of the character CharacterManager reports as unlocked. Both reveals set
 * IsActive, allow a click to close one second after they finish, and close on their own
 * DelayAfterEnd seconds after finishing if no click comes. minRot and maxRot, filled by
 * AssembleWheel, are shared by the spin's target angle and the live category label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Events;
using Alrenix.Framework.Stats;

namespace Alrenix.Module.Character {
	public class CharacterUnlockMachine : Singleton<CharacterUnlockMachine> {
		public Transform childTransform;

		public GameObject CirclePrefab;

		public Transform CircleFillTransform;

		public Transform CirclePinTransform;

		public GameObject CharacterImage;

		public Text categoryText;

		public Text characterText;

		[HideInInspector]
		public bool IsActive;

		public float DelayAfterEnd = 5.0f;

		public Transform PresentTransform;

		public Transform PlayerHolder;

		public GameObject[] PresentParticles;

		/// <summary>
		/// Set by either reveal routine once its closing window opens; read by Update and by that
		/// routine's auto-close check.
		/// </summary>
		private bool isWaitingForClose = false;

		public bool LoggingEnabled;

		protected override void AwakeSingleton() {
			// Created here so that it exists before any reveal adds clones to it or CloseMenu
			// iterates it.
			UnlockedParticles = new List<GameObject>();
		}

		private void Start() {
			AssembleWheel();

		}

		private void Update() {
			// Clearing the flag here also stops the pending auto-close in the running routine from
			// calling CloseMenu a second time.
			if (Input.GetMouseButtonDown(0) && isWaitingForClose) {
				isWaitingForClose = false;
				CloseMenu();
			}
		}

        public bool IsAvailable()
        {
            return gameObject.activeInHierarchy;
        }

        public void OpenMenu() {
			transform.GetChild(0).gameObject.SetActive(true);
		}

		private void CloseMenu() {
            if (UnlockedMesh != null)
            {
                Destroy(UnlockedMesh);
            }
            // Destroys the clones made by PresentAnimationRoutine, then empties the list so the
            // next close does not revisit them.
            foreach (GameObject particle in UnlockedParticles) {
				Destroy(particle);
			}
			UnlockedParticles.Clear();

			transform.GetChild(0).gameObject.SetActive(false);
			CharacterImage.SetActive(false);

			IsActive = false;
		}

		/// <summary>
		/// The category argument is not used; only the present animation runs.
		/// </summary>
		public void DoUnlockAnimation(int category) {
			DoPresentAnimation();
		}

		public void SpinPin(int catToSpinFor) {
			Debug.Log("Spin to win!");
			IsActive = true;
			

			// Ten full turns plus a random angle inside the target range, minus the current pin
			// angle, so the pin always stops at that random angle. For example, with the pin at
			// 30, a range of 90–180 and a roll of 120, degrees is 3690, and the pin ends at 120.
			float degrees = 3600 + UnityEngine.Random.Range(minRot[catToSpinFor], maxRot[catToSpinFor]) - CirclePinTransform.localEulerAngles.z;

			LogString("Spinning: " + degrees + "/" + (degrees % 360));

			Spin(degrees);
		}

		Coroutine spinRoutine;

		private void Spin(float degrees) {

			foreach (var im in GetComponentsInChildren<Image>()) {
				im.enabled = true;
			}

			// Stops a spin that is still running so that two coroutines never rotate the pin at
			// once.
			if (spinRoutine != null) {
				StopCoroutine(spinRoutine);
			}

			spinRoutine = StartCoroutine(SpinCoroutine(degrees));
		}

		private IEnumerator SpinCoroutine(float degrees) {
			float animTime = 100f;
			// 6000 equal steps. Each frame advances floor(sqrt(remaining+1)) of them, so the pin
			// starts fast and eases out. At i=0 it moves 77 steps, and with 24 steps left it moves
			// 5. At least one step is taken each frame and the total never overshoots, so the full
			// angle is covered.
			int iterationCount = (int)(60f * animTime);
			float iterationStep = degrees / iterationCount;
			for (var i = 0; i < iterationCount;) {
				int stepsAtOnce = (int)Mathf.Sqrt(iterationCount + 1 - i);
				CirclePinTransform.Rotate(0f, 0f, iterationStep * stepsAtOnce);

				UpdateCategoryText();

				yield return new WaitForEndOfFrame();

				i += stepsAtOnce;
			}
			spinRoutine = null;

			OnSpinEnd();

			yield return new WaitForSeconds(1f);
			isWaitingForClose = true;

			yield return new WaitForSeconds(DelayAfterEnd - 1f);
			if (isWaitingForClose) {
				isWaitingForClose = false;
				CloseMenu();
			}
		}

		private void UpdateCategoryText() {
			float rotation = CirclePinTransform.transform.localEulerAngles.z;
			if (rotation < 0f) {
				rotation += 360f;
			}

			int currentCategory = -1;
			for (var i = 0; i < minRot.Length; i++) {
				// Ranges are half-open, so a category excluded from the wheel, whose min equals
				// its max, never matches.
				if (minRot[i] <= rotation && rotation < maxRot[i]) {
					currentCategory = i;
					break;
				}
			}

			categoryText.text = CharacterManager.Instance.CharacterSettings.Categories[currentCategory].Name;
			categoryText.color = CharacterManager.Instance.CharacterSettings.Categories[currentCategory].Color;
		}

		private void OnSpinEnd() {
            // Shows the character that was actually unlocked, not the category of the slice under
            // the pin.
            categoryText.text = CharacterManager.Instance.UnlockedCharacter.Category;
            categoryText.color = CharacterManager.Instance.CharacterSettings.Categories[CharacterManager.Instance.UnlockedCharacter.CategoryInt].Color;
            characterText.text = CharacterManager.Instance.UnlockedCharacter.Name;
            CharacterImage.GetComponent<Image>().sprite = CharacterManager.Instance.UnlockedCharacter.GetPreviewImage();
            CharacterImage.SetActive(true);
		}

		float[] minRot;
		float[] maxRot;

		List<GameObject> UnlockedParticles;
		GameObject UnlockedMesh;

		public void DoPresentAnimation()
		{
			StartCoroutine(PresentAnimationRoutine());
		}

		public IEnumerator PresentAnimationRoutine()
		{
			IsActive = true;
			characterText.text = "";
			PresentTransform.gameObject.SetActive(true);
			PresentTransform.GetComponent<DOTweenAnimation>().DORestart();
			AudioController._.CharacterUnlockReveal();
		

			yield return new WaitForSeconds(3f);
			AudioController._.CharacterUnlockCelebration();
			characterText.text = CharacterManager.Instance.UnlockedCharacter.Name;
			PresentTransform.gameObject.SetActive(false);
            // The model is parented to PlayerHolder with its scale and position reset, and it is
            // turned 180 degrees about Y.
            UnlockedMesh = Instantiate(CharacterManager.Instance.UnlockedCharacter.Model, PlayerHolder);
			UnlockedMesh.SetActive(true);
			UnlockedMesh.transform.localScale = Vector3.one;
			UnlockedMesh.transform.localPosition = Vector3.zero;
			UnlockedMesh.transform.Rotate(0, 180, 0);

			foreach (GameObject particle in PresentParticles) {
				GameObject newParticle = Instantiate(particle, PresentTransform.parent);
				newParticle.SetActive(true);
				newParticle.transform.localPosition = particle.transform.position;
				newParticle.transform.localScale = particle.transform.localScale;

				var particleSystems = newParticle.GetComponentsInChildren<ParticleSystem>();
				foreach (ParticleSystem p in particleSystems) {
					p.Play();
				}
				// Kept so that CloseMenu can destroy it.
				UnlockedParticles.Add(newParticle);
			}

			PlayerHolder.GetComponent<DOTweenAnimation>().DORestart();
			yield return new WaitForSeconds(1f);
			isWaitingForClose = true;


			yield return new WaitForSeconds(DelayAfterEnd - 1f);
			if (isWaitingForClose) {
				isWaitingForClose = false;
				CloseMenu();
			}
		}

		private void AssembleWheel() {
			int count = CharacterManager.Instance.CharacterSettings.Categories.Length;
			minRot = new float[count];
			maxRot = new float[count];

			float[] unlockSize = new float[count];
			float totalSize = 0f;
			for (var i = 0; i < count; i++) {
				// Excluded categories get zero weight, which produces a zero-width slice with
				// minRot equal to maxRot.
				if (!CharacterManager.Instance.CharacterSettings.Categories[i].IncludeInUnlockingMachine) {
					unlockSize[i] = 0;
					continue;
				}
				unlockSize[i] = CharacterManager.Instance.GetTotalUnlocksForCategory(i);
				// Included categories with no unlocks get a weight of 1 so that they still appear
				// on the wheel.
				if (unlockSize[i] <= 0) {
					unlockSize[i] = 1;
				}
				LogString("Category " + i + " has a size of " + unlockSize[i]);
				totalSize += unlockSize[i];
			}

			LogString("Total size: " + totalSize);

			float currentFill = 0f;
			for (var i = 0; i < count; i++) {
				float fractionSize = unlockSize[i] / totalSize;
				minRot[i] = 360f * currentFill;

				GameObject CircleSlice = Instantiate(CirclePrefab, CircleFillTransform);
				CircleSlice.transform.localScale = Vector3.one;
				CircleSlice.name = "SpinSlice" + i;
				CircleSlice.transform.localPosition = Vector3.zero;
				// Each fill is cumulative, and SetSiblingIndex(0) places later, larger slices
				// behind earlier ones, so each visible band equals its own fraction. For example,
				// weights 2, 1 and 1 give fills of 0.5, 0.75 and 1.0 and ranges of 0–180, 180–270
				// and 270–360.
				CircleSlice.GetComponent<Image>().fillAmount = fractionSize + currentFill;
				CircleSlice.GetComponent<Image>().color = CharacterManager.Instance.CharacterSettings.Categories[i].Color;
				CircleSlice.transform.SetSiblingIndex(0);

				currentFill += fractionSize;
				maxRot[i] = 360f * currentFill;

				LogString("Rotation range: " + minRot[i] + " - " + maxRot[i]);
			}

			CharacterImage.SetActive(false);
		}

		private void LogString(string str) {
			if (LoggingEnabled) {
				Debug.Log(str);
			}
		}
	}
}
