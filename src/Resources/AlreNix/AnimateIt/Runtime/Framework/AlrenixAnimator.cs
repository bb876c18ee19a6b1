/*
 * Plays configured position, rotation, scale and color animations on a Unity object, with all
 * settings and captured values held in an AlrenixAnimationWrapper. SetAnimationData reads the
 * object's current state to fill the wrapper's start and end values. DOAnimate and the DoAnimate
 * overrides then prepare the wrapper through the AlrenixAnimationHandler singleton's SetupLerp
 * and, after an optional delay, StartAnimating starts the handler coroutines for the animation
 * type. Each coroutine is recorded in the wrapper's currentLerps, so StopAnimation can cancel them
 * later. FinishAnimation either starts another loop through DoLoop or ends the play with the
 * finish sequence and OnFinished. Enabling the component prepares or starts the animation, and
 * disabling it after a play stops it and restores the object.
 */
namespace Alrenix.Framework {
	using DG.Tweening;
	using UnityEngine;
	using System.Collections;
	using Alrenix.Framework.Utility;
	using System.Collections.Generic;
	using UnityEngine.UI;

	/// <summary>
	/// Alrenix animator.
	/// </summary>
	public class AlrenixAnimator : AlrenixAnimation {
		/// <summary>
		/// One cached 0.01-second wait is shared by every delay coroutine of this component, so
		/// waiting does not allocate a new object on each step.
		/// </summary>
		private WaitForSeconds waitForSeconds = new WaitForSeconds(.01f);

		/// <summary>
		/// The animationWrapper containing all of the neccessary data
		/// </summary>
		public AlrenixAnimationWrapper animationWrapper;

		/// <summary>
		/// Set only in Awake, when the wrapper does not start on enable and its data was captured
		/// there.
		/// </summary>
		public bool isLoaded;
		/// <summary>
		/// True from any DOAnimate call until ResetAnimation. OnDisable stops and restores the
		/// object only when this is set, so a component that never played leaves its object
		/// untouched on disable.
		/// </summary>
		bool hasBeenCalled = false;
		public Color animationColor;
		public string animationId;
		//for editor only
		[HideInInspector]
		public bool isWrapperFolded;
		
		/// <summary>
		/// For wrappers that do not start on enable, this captures start and end values from the
		/// object's state at Awake. Start-on-enable wrappers capture theirs in OnEnable instead.
		/// </summary>
		void Awake () {
			if (animationWrapper != null) {
				if (!animationWrapper.startOnEnable) {
					SetAnimationData (animationWrapper);
					isLoaded = true;
				}
			}
		}

		/// <summary>
		/// Each time the component is enabled, a FROM animation that does not start on enable is
		/// captured again and passed to SetupLerp as forward, without playing it. A start-on-enable
		/// wrapper is captured and played at once.
		/// </summary>
		void OnEnable () {
			if (animationWrapper != null) {
				if(animationWrapper.animationToOrFrom.Equals(ToOrFrom.FROM) && !animationWrapper.startOnEnable) {
					SetAnimationData (animationWrapper);
					Singleton<AlrenixAnimationHandler>.Instance.SetupLerp (animationWrapper, false);
				}

				if (animationWrapper.startOnEnable) {
					SetAnimationData (animationWrapper);
					DOAnimate ();
				}
			}
		}

		/// <summary>
		/// Computes the wrapper's start and end values for its animation type from the object's
		/// current state. In TO mode the current value is the start and the target is the end; in
		/// FROM mode the two swap. With isRelative the target is the current value plus the
		/// configured offset, otherwise it is the offset itself. Example: a relative position
		/// (0,2,0) on an object at (1,0,0) gives start (1,0,0) and end (1,2,0) for TO, and start
		/// (1,2,0) and end (1,0,0) for FROM.
		/// </summary>
		public void SetAnimationData (AlrenixAnimationWrapper wrapper) {

				if (wrapper != null) {
						wrapper.Init ();
						bool to = wrapper.animationToOrFrom.Equals (ToOrFrom.TO);

						// A preset property name other than Other becomes the material id as its
						// enum name. With Other, the materialId already on the wrapper is kept.
						if (!wrapper.materialPropertyName.Equals (MaterialColorName.Other)) {
								wrapper.materialId = wrapper.materialPropertyName.ToString ();
						}

						if (wrapper.animationType.Equals (AnimationType.Position)) {
								if (wrapper.animationPositionType.Equals (AnimationPositionType.Force)) {
										// The Rigidbody is looked up only for Force. StopAnimation
										// later zeroes its velocity, so a Force wrapper must pass
										// through this method before it is stopped.
										wrapper.rigid = wrapper.objectToLerp.GetComponent<Rigidbody> ();
								}

								// Every position type except PointToPoint takes its start and end
								// from the current world position, including the UI and
								// object-offset types, which adjust the result further below.
								if (!wrapper.animationPositionType.Equals (AnimationPositionType.PointToPoint)) {
										// A TO animation replayed after reaching its end is first
										// rewound to its previous start. Without this, the end
										// would become the new start: a relative offset would
										// stack on each play, and an absolute one would not move
										// at all. didSetUp stops the first capture from rewinding
										// to values that were never set.
										if (wrapper.objectToLerp.transform.position.EqualPosition (wrapper.endPos)) {
												if (to && wrapper.didSetUp) {
														wrapper.objectToLerp.transform.position = wrapper.startPos;
												}
										}

										Vector3 curPosition = wrapper.objectToLerp.transform.position;
										Vector3 curPositionWithOffset = !wrapper.isRelative ? wrapper.position : new Vector3 (wrapper.position.x + curPosition.x, wrapper.position.y + curPosition.y, wrapper.position.z + curPosition.z);

										wrapper.startPos = !(to) ? curPositionWithOffset : wrapper.objectToLerp.transform.position;
										wrapper.endPos = !(to) ? wrapper.objectToLerp.transform.position : curPositionWithOffset;
								}

								// For ObjectWithOffset, the target object's position plus
								// targetOffset replaces the end (TO) or the start (FROM) computed
								// above.
								if (wrapper.animationPositionType.Equals (AnimationPositionType.ObjectWithOffset)) {
										if(to) {
												wrapper.endPos = wrapper.target.transform.position + wrapper.targetOffset;
										} else {
												wrapper.startPos = wrapper.target.transform.position + wrapper.targetOffset;
										}
								}

								// The RectTransform is stored for any position type on a UI
								// object, so later anchoredPosition writes can go through it.
								RectTransform rt = wrapper.objectToLerp.GetComponent<RectTransform> ();
								if (rt != null) {
										wrapper.rectTransform = rt;

										// UI_Point repeats the same rewind and capture on
										// anchoredPosition, with UI_Position as the offset.
										if (wrapper.animationPositionType.Equals (AnimationPositionType.UI_Point)) {

												if (wrapper.rectTransform.anchoredPosition.EqualPosition (wrapper.UI_EndPosition)) {
														if (to && wrapper.didSetUp) {
																wrapper.rectTransform.anchoredPosition = wrapper.UI_StartPosition;
														}
												}

												Vector2 uiCurPosition = wrapper.rectTransform.anchoredPosition;
												Vector2 uiCurPositionWithOffset = !wrapper.isRelative ? wrapper.UI_Position : new Vector2 (wrapper.UI_Position.x + uiCurPosition.x, wrapper.UI_Position.y + uiCurPosition.y);

												wrapper.UI_StartPosition = !(to) ? uiCurPositionWithOffset : wrapper.rectTransform.anchoredPosition;
												wrapper.UI_EndPosition = !(to) ? wrapper.rectTransform.anchoredPosition : uiCurPositionWithOffset;
										}
								}
						}

						// Scale follows the same rewind and capture rules as position, on
						// localScale, with scale as the offset.
						if (wrapper.animationType.Equals (AnimationType.Scale)) {
								if (wrapper.objectToLerp.transform.localScale.EqualPosition (wrapper.endScale)) {
										if (to && wrapper.didSetUp) {
												wrapper.objectToLerp.transform.localScale = wrapper.startScale;
										}
								}

								Vector3 curScale = wrapper.objectToLerp.transform.localScale;
								Vector3 curScaleWithOffset = !wrapper.isRelative ? wrapper.scale : new Vector3 (wrapper.scale.x + curScale.x, wrapper.scale.y + curScale.y, wrapper.scale.z + curScale.z);

								wrapper.startScale = !(to) ? curScaleWithOffset : wrapper.objectToLerp.transform.localScale;
								wrapper.endScale = !(to) ? wrapper.objectToLerp.transform.localScale : curScaleWithOffset;
						}

						// Rotation does the same on localEulerAngles; a relative rotation adds the
						// offset to each current Euler component.
						if (wrapper.animationType.Equals (AnimationType.Rotation)) {
								if (wrapper.objectToLerp.transform.localEulerAngles.EqualPosition (wrapper.endRotation)) {
										if (to && wrapper.didSetUp) {
												wrapper.objectToLerp.transform.localEulerAngles = wrapper.startRotation;
										}
								}
					
								Vector3 curRotation = wrapper.objectToLerp.transform.localEulerAngles;
								Vector3 curRotationWithOffset = !wrapper.isRelative ? wrapper.rotation : new Vector3 (wrapper.rotation.x + curRotation.x, wrapper.rotation.y + curRotation.y, wrapper.rotation.z + curRotation.z);
					
								wrapper.startRotation = !(to) ? curRotationWithOffset : wrapper.objectToLerp.transform.localEulerAngles;
								wrapper.endRotation = !(to) ? wrapper.objectToLerp.transform.localEulerAngles : curRotationWithOffset;
						}

						if (wrapper.animationType.Equals (AnimationType.Color)) {
								// The current color comes from the first entry of the first
								// non-empty list, in the order materials, images, raw images,
								// texts. If every list is empty, it stays the default Color.
								Color curColor = new Color ();

								if (wrapper.lerpChildMaterials.Count > 0) {
										curColor = MaterialColorHelper.GetColor (wrapper.lerpChildMaterials[0], wrapper.materialId);
								} else if (wrapper.lerpChildImages.Count > 0) {
										curColor = wrapper.lerpChildImages[0].color;
								} else if (wrapper.lerpChildRawImages.Count > 0) {
										curColor = wrapper.lerpChildRawImages[0].color;
								} else if (wrapper.lerpChildTexts.Count > 0) {
										curColor = wrapper.lerpChildTexts[0].color;
								}

								if (wrapper.animationColorType.Equals (AnimationColorType.Fade)) {
										// Only this local copy is rewound. A replayed TO fade that
										// finds its end alpha restarts its range from startAlpha
										// without changing the displayed color now.
										if (curColor.a.EqualPosition (wrapper.endAlpha)) {
												if (to && wrapper.didSetUp) {
														curColor.a = wrapper.startAlpha;
												}
										}

										// Fade stores only alphas: TO goes from the current alpha
										// to alpha, and FROM goes from alpha to the current one.
										wrapper.startAlpha = !(to) ? wrapper.alpha : curColor.a;
										wrapper.endAlpha = !(to) ? curColor.a : wrapper.alpha;
								} else {
										if (curColor == wrapper.endColor) {
												if (to && wrapper.didSetUp) {
														curColor = wrapper.startColor;
												}
										}

										// Color and hue shifts store whole colors with the same
										// TO/FROM swap. A hue shift also keeps the captured color
										// as startHueColor.
										wrapper.startColor = !(to) ? wrapper.color : curColor;
										wrapper.endColor = !(to) ? curColor : wrapper.color;

										if (wrapper.animationColorType.Equals (AnimationColorType.HueShift)) {
												wrapper.startHueColor = curColor;
										}
								}
						}
                        // Marks that a capture has happened, which enables the end-of-animation
                        // rewinds above on later calls.
                        wrapper.didSetUp = true;
                }
		}

		/// <summary>
		/// Stops the main wrapper's coroutines and restores the object, but only if DOAnimate ran
		/// since the last reset.
		/// </summary>
		void OnDisable () {
			if (hasBeenCalled) {
				StopAnimation (animationWrapper);
				ResetAnimation (animationWrapper);
			}
		}

		/// <summary>
		/// Runs the finish step first, so its sequence and OnFinished fire when no loops remain. It
		/// then cancels the coroutines in currentLerps, including any that a new loop just started,
		/// and restores the object.
		/// </summary>
		public void MultiLerpDisable (AlrenixAnimationWrapper wrapper) {
			FinishAnimation (wrapper, false);
			StopAnimation (wrapper);
			ResetAnimation (wrapper);
		}
		
		/// <summary>
		/// Puts the object back to the value captured from it before the animation: the start for
		/// TO and the end for FROM. hasBeenCalled is cleared even when the wrapper or its object is
		/// missing.
		/// </summary>
		void ResetAnimation (AlrenixAnimationWrapper wrapper) {
				hasBeenCalled = false;

				if (wrapper != null) {

						if (wrapper.objectToLerp == null) {
								return;
						}

						bool to = wrapper.animationToOrFrom.Equals (ToOrFrom.TO);

						if (wrapper.animationType.Equals (AnimationType.Position)) {
								if (!wrapper.animationPositionType.Equals (AnimationPositionType.PointToPoint)) {
										// UI_Point is not PointToPoint, so it gets both this world
										// position write and the anchoredPosition write below.
										wrapper.objectToLerp.transform.position = !(to) ? wrapper.endPos : wrapper.startPos;
								}

								if (wrapper.animationPositionType.Equals (AnimationPositionType.UI_Point)) {
										wrapper.rectTransform.anchoredPosition = !(to) ? wrapper.UI_EndPosition : wrapper.UI_StartPosition;
								}
						}

						if (wrapper.animationType.Equals (AnimationType.Rotation)) {
								wrapper.objectToLerp.transform.localEulerAngles = !(to) ? wrapper.endRotation : wrapper.startRotation;
						}

						if (wrapper.animationType.Equals (AnimationType.Scale)) {
								wrapper.objectToLerp.transform.localScale = !(to) ? wrapper.endScale : wrapper.startScale;
						}

						if (wrapper.animationType.Equals (AnimationType.Color)) {
								// A fade keeps the first target's current RGB and restores only
								// the original alpha. A color or hue shift restores the whole
								// captured color.
								Color curColor = !(to) ? wrapper.endColor : wrapper.startColor;

								if (wrapper.animationColorType.Equals (AnimationColorType.Fade)) {
										if (wrapper.lerpChildMaterials.Count > 0) {
												curColor = MaterialColorHelper.GetColor (wrapper.lerpChildMaterials[0], wrapper.materialId);
										} else if (wrapper.lerpChildImages.Count > 0) {
												curColor = wrapper.lerpChildImages[0].color;
										} else if (wrapper.lerpChildRawImages.Count > 0) {
												curColor = wrapper.lerpChildRawImages[0].color;
										} else if (wrapper.lerpChildTexts.Count > 0) {
												curColor = wrapper.lerpChildTexts[0].color;
										}

										float endAlpha = !(to) ? wrapper.endAlpha : wrapper.startAlpha;
										curColor.a = endAlpha;
								}


								// Only the first entry of the first non-empty list is written
								// back, which is the same entry SetAnimationData read the color
								// from.
								if (wrapper.lerpChildMaterials.Count > 0) {
										wrapper.lerpChildMaterials[0].SetColor (curColor, wrapper.materialId);
								} else if (wrapper.lerpChildImages.Count > 0) {
										wrapper.lerpChildImages[0].color = curColor;
								} else if (wrapper.lerpChildRawImages.Count > 0) {
										wrapper.lerpChildRawImages[0].color = curColor;
								} else if (wrapper.lerpChildTexts.Count > 0) {
										wrapper.lerpChildTexts[0].color = curColor;
								}
						}
				}
		}
		
		
		public override void DoAnimate () {
			DOAnimate ();
		}

		/// <summary>
		/// The backwards variants keep startDelay unless told to skip the delay. Only the NewDelay
		/// variant passes its delay as an override.
		/// </summary>
		public override void DoAnimateBackwards () {
			DOAnimate (true, true, 0, false);
		}

		public override void DoAnimateWithoutDelay () {
			DOAnimate (false);
		}

		public override void DoAnimateBackwardsWithoutDelay () {
			DOAnimate (false, true, 0, false);
		}

		public override void DoAnimateBackwardsWithNewDelay (float delay) {
		    DOAnimate(true, true, delay, true);
		}

		/// <summary>
		/// Plays the given wrapper, or the component's own wrapper when none is given.
		/// hasBeenCalled is set before the activity check, so OnDisable still resets the object
		/// after a skipped play. TO wrappers are recaptured from the current state on every play,
		/// while FROM wrappers keep their earlier capture.
		/// </summary>
		public void DOAnimate (bool animateWithDelay = true, bool isBackwards = false, float overrideDelay = 0, bool isOverrideDelay = false, AlrenixAnimationWrapper wrapper = null) {

			AlrenixAnimationWrapper cWrapper = wrapper == null ? animationWrapper : wrapper;

			hasBeenCalled = true;

			if (!cWrapper.objectToLerp.activeInHierarchy || !Singleton<AlrenixAnimationHandler>.Instance) {
				return;
			}

			if (cWrapper.applyToChildren) {
				cWrapper.InitApplyToChildren();
			}

			if (cWrapper.animationToOrFrom.Equals(ToOrFrom.TO)) {
				SetAnimationData (cWrapper);
			}

			// Each start animation is prepared in the same direction, and TO ones are recaptured
			// first. StartAnimating launches them as a sequence after the main coroutine starts.
			if (cWrapper.StartAnimations.Length > 0) {
				for (int i = 0; i < cWrapper.StartAnimations.Length; i++) {
					if(cWrapper.StartAnimations[i].animationWrapper.animationToOrFrom.Equals(ToOrFrom.TO)) {
						SetAnimationData(cWrapper.StartAnimations[i].animationWrapper);
					}

					Singleton<AlrenixAnimationHandler>.Instance.SetupLerp(cWrapper.StartAnimations[i].animationWrapper, isBackwards);
				}
			}

			Singleton<AlrenixAnimationHandler>.Instance.SetupLerp (cWrapper, isBackwards);

			// A fresh play restarts the loop count at zero; StartAnimating raises it to 1 for this
			// first play.
			cWrapper.isDone = false;
			cWrapper.currentLoops = 0;

			// Coroutines from an earlier play of this wrapper are cancelled, so that play stops
			// driving the object.
			if(cWrapper.currentLerps != null && cWrapper.currentLerps.Count > 0) {
					StopCoroutines(cWrapper.currentLerps);
			}

            // The override counts only when isOverrideDelay is set, and it then replaces
            // startDelay as the wait length. Example: startDelay 2 with
            // DoAnimateBackwardsWithNewDelay(0.5) waits 0.5. With
            // DoAnimateBackwardsWithNewDelay(0), hasDelay is still true because of startDelay, but
            // the wait is 0.
            var hasDelay = cWrapper.startDelay > 0 || (overrideDelay > 0 && isOverrideDelay);

			if (hasDelay && animateWithDelay != false) {
					cWrapper.currentLerps.Add(StartCoroutine (LerpWithDelay (isBackwards, cWrapper, !isOverrideDelay ? cWrapper.startDelay : overrideDelay)));
			} else {
					StartAnimating (isBackwards, cWrapper);
			}
		}

		/// <summary>
		/// Starts the next loop without SetupLerp, without recapturing and without resetting
		/// currentLoops, so the count keeps rising toward amountOfLoops. startDelay is used only
		/// when withDelay is set, which FinishAnimation takes from loopWithDelay.
		/// </summary>
		void DoLoop (bool withDelay = true, bool isBackwards = false, AlrenixAnimationWrapper wrapper = null) {
			if (wrapper == null) {
				wrapper = animationWrapper;
			}

			// If the object has become inactive, the loop ends here, and neither the finish
			// sequence nor OnFinished runs.
			if (!wrapper.objectToLerp.activeInHierarchy || !Singleton<AlrenixAnimationHandler>.Instance) {
					return;
			}

			wrapper.isDone = false;

      if (wrapper.startDelay > 0 && withDelay != false) {
        wrapper.currentLerps.Add(StartCoroutine(LerpWithDelay(isBackwards, wrapper, wrapper.startDelay)));
			} else {
				StartAnimating (isBackwards, wrapper);
			}
		}

		/// <summary>
		/// Adds up scaled frame time until it reaches the delay, resuming through the cached wait.
		/// The wait can therefore run slightly past the delay and stretches with Time.timeScale.
		/// With a delay of 0, animating starts on the first step.
		/// </summary>
		IEnumerator LerpWithDelay (bool isBackwards, AlrenixAnimationWrapper wrapper, float overrideDelay) {
			float curDelay = 0;

            while (curDelay < overrideDelay)
            {
                curDelay += Time.deltaTime;
                yield return waitForSeconds;
            }

            StartAnimating (isBackwards, wrapper);
		}

		/// <summary>
		/// Counts this play and clears anything left in currentLerps, including a finished delay.
		/// It then fires OnStarted and starts the coroutines for the animation type, recording them
		/// so StopAnimation can cancel them.
		/// </summary>
		void StartAnimating (bool isBackwards, AlrenixAnimationWrapper wrapper) {
			wrapper.currentLoops++;

				if(wrapper.currentLerps != null && wrapper.currentLerps.Count > 0) {
						StopCoroutines(wrapper.currentLerps);
				}

						if (wrapper.OnStarted != null) {
								wrapper.OnStarted ();
						}

						switch (wrapper.animationType) {
						case AnimationType.Color:
								DoColorAnimation ( isBackwards, wrapper);
								break;
				
						case AnimationType.Position:
								DoPositionAnimation (isBackwards, wrapper);
								break;
				
						case AnimationType.Rotation:
								DoRotationAnimation (isBackwards, wrapper);
								break;

						case AnimationType.Scale:
								wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.Scale(this, wrapper, isBackwards)));
								break;
						}

				// Start animations are launched as a sequence after the main animation on every
				// play, loops included.
				if (wrapper.StartAnimations.Length > 0) {
						wrapper.PlayAnimationSequence (wrapper.StartAnimations);
				}
		}
		
		
		//color
		void DoColorAnimation(bool isBackwards, AlrenixAnimationWrapper wrapper) {
			switch (wrapper.animationColorType) {
			case AnimationColorType.ColorShift:
					DoColorShiftAnimation (isBackwards, wrapper);
							break;

			case AnimationColorType.Fade :
					DoFadeAnimation (isBackwards, wrapper);
							break;

			case AnimationColorType.HueShift:
					DoHueShiftAnimation (isBackwards, wrapper);
							break;
			}
		}

			/// <summary>
			/// Starts one fade coroutine per image, raw image, material and text; the boolean is
			/// true only for the first entry of each list. Materials are paired with lerpChilds by
			/// index, so lerpChilds needs at least as many entries as lerpChildMaterials.
			/// </summary>
			void DoFadeAnimation (bool isBackwards, AlrenixAnimationWrapper wrapper) {
						for(int i = 0; i < wrapper.lerpChildImages.Count; i++) {
								wrapper.currentLerps.Add(StartCoroutine (Singleton<AlrenixAnimationHandler>.Instance.FadeImage (this, wrapper, isBackwards, (i == 0), wrapper.lerpChildImages[i])));
						}

						for(int i = 0; i < wrapper.lerpChildRawImages.Count; i++) {
								wrapper.currentLerps.Add(StartCoroutine (Singleton<AlrenixAnimationHandler>.Instance.FadeImage (this, wrapper, isBackwards, (i == 0), wrapper.lerpChildRawImages[i])));
						}

						for(int i = 0; i < wrapper.lerpChildMaterials.Count; i++) {
								wrapper.currentLerps.Add(StartCoroutine (Singleton<AlrenixAnimationHandler>.Instance.FadeOtherMaterial (this, wrapper, isBackwards, (i == 0), wrapper.lerpChildMaterials[i], wrapper.lerpChilds[i])));
						}

						for(int i = 0; i < wrapper.lerpChildTexts.Count; i++) {
                            wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.FadeText(this, wrapper, isBackwards, (i == 0), wrapper.lerpChildTexts[i])));
						}
			}

			void DoColorShiftAnimation(bool isBackwards, AlrenixAnimationWrapper wrapper) {
				switch (wrapper.animationColorShiftType) {
				case AnimationColorShiftType.Material :
                        wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.ColorShift(this, wrapper, isBackwards)));
								break;

				case AnimationColorShiftType.Text :
						wrapper.currentLerps.Add(StartCoroutine (Singleton<AlrenixAnimationHandler>.Instance.ColorShiftText (this, wrapper, isBackwards)));
								break;

				case AnimationColorShiftType.Image :
						wrapper.currentLerps.Add(StartCoroutine (Singleton<AlrenixAnimationHandler>.Instance.ColorShiftImage (this, wrapper, isBackwards)));
								break;
				}
			}

					/// <summary>
					/// Hue shifts choose their target kind from animationColorShiftType, the same
					/// field that color shifts use.
					/// </summary>
					void DoHueShiftAnimation(bool isBackwards, AlrenixAnimationWrapper wrapper) {
							switch (wrapper.animationColorShiftType) {
							case AnimationColorShiftType.Material :
								wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.HueShift (this, wrapper, isBackwards)));
									break;
				
							case AnimationColorShiftType.Text :
								wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.HueShiftText (this, wrapper, isBackwards)));
									break;
				
							case AnimationColorShiftType.Image :
								wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.HueShiftImage (this, wrapper, isBackwards)));
									break;
							}
					}


		void DoPositionAnimation(bool isBackwards, AlrenixAnimationWrapper wrapper) {
			switch (wrapper.animationPositionType) {
			case AnimationPositionType.Force:
                wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.LerpPositionWithForce(this, wrapper, isBackwards)));
					break;

			case AnimationPositionType.ForceWithCurve :
                wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.LerpPositionWithForceCurve(this, wrapper, isBackwards)));
					break;

			case AnimationPositionType.PointToPoint:
                wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.LerpPositionPointToPoint (this, wrapper, isBackwards)));
					break;

			case AnimationPositionType.Point:
                wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.LerpPositionFromObjectTo (this, wrapper, isBackwards)));
					break;

			case AnimationPositionType.ObjectWithOffset :
                wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.LerpPositionToTargetWithOffset (this, wrapper, isBackwards)));
					break;

			case AnimationPositionType.UI_PointToPoint:
                wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.LerpUIPositionPointToPoint (this, wrapper, isBackwards)));
					break;
				
			// UI_Point runs the same coroutine as UI_PointToPoint. They differ only in that
			// SetAnimationData captures UI_Point's start and end from the current
			// anchoredPosition.
			case AnimationPositionType.UI_Point:
                wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.LerpUIPositionPointToPoint (this, wrapper, isBackwards)));
					break;
			}
		}
		
		void DoRotationAnimation(bool isBackwards, AlrenixAnimationWrapper wrapper) {
            wrapper.currentLerps.Add(StartCoroutine(Singleton<AlrenixAnimationHandler>.Instance.LerpRotationVectorTo(this, wrapper, isBackwards)));
		}
		

		
		/// <summary>
		/// Marks the wrapper done and cancels its coroutines; for Force it also zeroes the
		/// Rigidbody's velocity. Unlike ResetAnimation, it leaves the object where it is. It
		/// returns true whenever it returns.
		/// </summary>
		public bool StopAnimation (AlrenixAnimationWrapper wrapper = null) {
			if (wrapper == null) {
				wrapper = animationWrapper;
			}

			wrapper.isDone = true;

			bool didStop = false;

                if (wrapper != null) {
                    StopCoroutines(wrapper.currentLerps);
                }
                else
                {
                    StopCoroutines(animationWrapper.currentLerps);
                }

				if (wrapper.animationType.Equals (AnimationType.Position)) {
						if (wrapper.animationPositionType.Equals (AnimationPositionType.Force)) {
								wrapper.rigid.velocity = new Vector3 (0, 0, 0);
						}
				}

				didStop = true;

			return didStop;
		}

	/// <summary>
	/// Stops all coroutines of the <see cref="AlrenixAnimator"/> supplied in the array
	/// </summary>
	/// <param name="coroutines">Coroutines.</param>
	public void StopCoroutines(List<Coroutine> coroutines)
	{
	    // Null entries are skipped. The list is then emptied, so a later call does not stop the
	    // same coroutines again.
	    for (int i = 0; i < coroutines.Count; i++)
	    {
            if (coroutines[i] != null)
                StopCoroutine(coroutines[i]);
	    }
        coroutines.Clear();
	}

	public void FinishAnimation(AlrenixAnimationWrapper wrapper, bool isBackwards) {

        // isDone is set even when another loop follows; DoLoop clears it again when that loop
        // starts.
        wrapper.isDone = true;

        // amountOfLoops counts total plays, because currentLoops is already 1 after the first
        // play. Example: with 3, plays end with currentLoops at 1, 2 and 3, and only the third
        // moves on to the finish sequence and OnFinished. -1 loops forever and never finishes, and
        // 0 or 1 means one play.
        if (wrapper.currentLoops < wrapper.amountOfLoops || wrapper.amountOfLoops == -1)
        {
            // Restart keeps the direction. Any other loop type reverses it, so each loop plays
            // back the way the previous one came.
            if (wrapper.loopType.Equals(LoopType.Restart))
            {
                DoLoop(wrapper.loopWithDelay, isBackwards, wrapper);
            } else {
                DoLoop(wrapper.loopWithDelay, !isBackwards, wrapper);
            }
            return;
        }

        if (wrapper.FinishAnimations.Length > 0) {
					wrapper.PlayAnimationSequence(wrapper.FinishAnimations);
				}

				if (wrapper.OnFinished != null) {
					wrapper.OnFinished ();
        }
	}

	/// <summary>
	/// The length of the animation with all its loops (one when it loops forever), its start delay added when withDelay.
	/// </summary>
	public float TotalDuration(bool withDelay) {
		// A loop count of -1 (forever), 0 or 1 counts as one play.
		int plays = animationWrapper.amountOfLoops > 1 ? animationWrapper.amountOfLoops : 1;
		float loopDelays = animationWrapper.loopWithDelay ? animationWrapper.startDelay * (plays - 1) : 0;
		// Example: duration 2, 3 loops and startDelay 0.5 with loopWithDelay gives 2 times 3 plus
		// 0.5 times 2, which is 7. With withDelay, adding 0.5 gives 7.5.
		return animationWrapper.duration * plays + loopDelays + (withDelay ? animationWrapper.startDelay : 0);
	}
}
}
