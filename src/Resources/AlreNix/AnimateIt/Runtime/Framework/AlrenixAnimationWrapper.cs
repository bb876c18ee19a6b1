namespace Alrenix.Framework {
	using System;
	using DG.Tweening;
	using UnityEngine;
	using System.Collections.Generic;
	using UnityEngine.UI;

	/// <summary>
	/// The data of one animation of an <see cref="AlrenixAnimator"/>.
	/// </summary>
	[Serializable]
	public class AlrenixAnimationWrapper {
		public GameObject objectToLerp;
		public AnimationType animationType;
		public ToOrFrom animationToOrFrom;
		public bool isRelative;
		public bool applyToChildren;
		public bool startOnEnable;

		public float duration = 1f;
		public AnimationCurve curve = AnimationCurve.Linear (0, 0, 1, 1);
		public float startDelay;

		/// <summary>
		/// How many times the animation plays; -1 is forever.
		/// </summary>
		public int amountOfLoops;
		public LoopType loopType;
		public bool loopWithDelay;

		//position
		public AnimationPositionType animationPositionType;
		public Vector3 position;
		public Vector3 startPos;
		public Vector3 endPos;
		public GameObject target;
		public Vector3 targetOffset;
		public Rigidbody rigid;
		public RectTransform rectTransform;
		public Vector2 UI_Position;
		public Vector2 UI_StartPosition;
		public Vector2 UI_EndPosition;

		//rotation and scale
		public Vector3 rotation;
		public Vector3 startRotation;
		public Vector3 endRotation;
		public Vector3 scale;
		public Vector3 startScale;
		public Vector3 endScale;

		//color
		public AnimationColorType animationColorType;
		public AnimationColorShiftType animationColorShiftType;
		public MaterialColorName materialPropertyName;
		public string materialId;
		public float alpha;
		public float startAlpha;
		public float endAlpha;
		public Color color;
		public Color startColor;
		public Color endColor;
		public Color startHueColor;

		public AlrenixAnimator[] StartAnimations = new AlrenixAnimator[0];
		public AlrenixAnimator[] FinishAnimations = new AlrenixAnimator[0];

		public Action OnStarted;
		public Action OnFinished;

		[HideInInspector]
		public bool didSetUp;
		[HideInInspector]
		public bool isDone;
		[HideInInspector]
		public int currentLoops;
		[NonSerialized]
		public List<Coroutine> currentLerps = new List<Coroutine> ();

		public List<Image> lerpChildImages = new List<Image> ();
		public List<RawImage> lerpChildRawImages = new List<RawImage> ();
		public List<Text> lerpChildTexts = new List<Text> ();
		public List<Material> lerpChildMaterials = new List<Material> ();
		/// <summary>
		/// The objects holding lerpChildMaterials, index by index.
		/// </summary>
		public List<GameObject> lerpChilds = new List<GameObject> ();

		/// <summary>
		/// Collects the graphics and materials to lerp from objectToLerp (and its children when applyToChildren).
		/// </summary>
		public void Init () {
			Collect (applyToChildren);
		}

		public void InitApplyToChildren () {
			Collect (true);
		}

		void Collect (bool children) {
			lerpChildImages = new List<Image> (children ? objectToLerp.GetComponentsInChildren<Image> () : objectToLerp.GetComponents<Image> ());
			lerpChildRawImages = new List<RawImage> (children ? objectToLerp.GetComponentsInChildren<RawImage> () : objectToLerp.GetComponents<RawImage> ());
			lerpChildTexts = new List<Text> (children ? objectToLerp.GetComponentsInChildren<Text> () : objectToLerp.GetComponents<Text> ());
			lerpChildMaterials = new List<Material> ();
			lerpChilds = new List<GameObject> ();

			foreach (Renderer renderer in children ? objectToLerp.GetComponentsInChildren<Renderer> () : objectToLerp.GetComponents<Renderer> ()) {
				lerpChildMaterials.Add (renderer.material);
				lerpChilds.Add (renderer.gameObject);
			}
		}

		public void PlayAnimationSequence (AlrenixAnimator[] animators) {
			foreach (AlrenixAnimator animator in animators) {
				animator.DoAnimate ();
			}
		}
	}
}
