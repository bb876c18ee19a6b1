namespace Alrenix.Framework {
	using System;
	using UnityEngine;
	using System.Collections;
	using Alrenix.Framework.Utility;
	using UnityEngine.UI;

	/// <summary>
	/// Runs the lerps of every <see cref="AlrenixAnimator"/>: each moves its property from start to end
	/// (end to start when backwards) over the wrapper's duration along its curve, then finishes the animation.
	/// </summary>
	public class AlrenixAnimationHandler : Singleton<AlrenixAnimationHandler> {

		/// <summary>
		/// Puts the animated object in the state the animation starts from.
		/// </summary>
		public void SetupLerp (AlrenixAnimationWrapper wrapper, bool isBackwards) {
			Apply (wrapper, isBackwards ? 1 : 0);
		}

		public IEnumerator Scale (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return LerpWrapper (animator, wrapper, isBackwards);
		}

		public IEnumerator LerpRotationVectorTo (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return LerpWrapper (animator, wrapper, isBackwards);
		}

		#region Position
		public IEnumerator LerpPositionPointToPoint (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return LerpWrapper (animator, wrapper, isBackwards);
		}

		public IEnumerator LerpPositionFromObjectTo (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return LerpWrapper (animator, wrapper, isBackwards);
		}

		public IEnumerator LerpPositionToTargetWithOffset (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return LerpWrapper (animator, wrapper, isBackwards);
		}

		public IEnumerator LerpUIPositionPointToPoint (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return LerpWrapper (animator, wrapper, isBackwards);
		}

		/// <summary>
		/// Pushes the rigidbody at an even speed from start to end.
		/// </summary>
		public IEnumerator LerpPositionWithForce (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return Lerp (animator, wrapper, isBackwards, true, k => Push (wrapper, k), true);
		}

		public IEnumerator LerpPositionWithForceCurve (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return Lerp (animator, wrapper, isBackwards, true, k => Push (wrapper, k));
		}

		void Push (AlrenixAnimationWrapper wrapper, float k) {
			Vector3 next = Between (wrapper.startPos, wrapper.endPos, k);
			Transform t = wrapper.objectToLerp.transform;
			wrapper.rigid.velocity = Time.deltaTime > 0 ? (next - t.position) / Time.deltaTime : Vector3.zero;
			t.position = next;
		}
		#endregion

		#region Color
		public IEnumerator ColorShift (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return LerpWrapper (animator, wrapper, isBackwards);
		}

		public IEnumerator ColorShiftText (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return LerpWrapper (animator, wrapper, isBackwards);
		}

		public IEnumerator ColorShiftImage (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return LerpWrapper (animator, wrapper, isBackwards);
		}

		public IEnumerator HueShift (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return LerpWrapper (animator, wrapper, isBackwards);
		}

		public IEnumerator HueShiftText (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return LerpWrapper (animator, wrapper, isBackwards);
		}

		public IEnumerator HueShiftImage (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return LerpWrapper (animator, wrapper, isBackwards);
		}

		// The animator starts one fade per child, in the order images, raw images, materials, texts, each list's
		// first flagged isFirst: only the very first of them finishes the animation, so it finishes once.
		public IEnumerator FadeImage (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards, bool isFirst, Image image) {
			return Lerp (animator, wrapper, isBackwards, isFirst, k => image.color = WithAlpha (image.color, Alpha (wrapper, k)));
		}

		public IEnumerator FadeImage (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards, bool isFirst, RawImage image) {
			return Lerp (animator, wrapper, isBackwards, isFirst && wrapper.lerpChildImages.Count == 0, k => image.color = WithAlpha (image.color, Alpha (wrapper, k)));
		}

		public IEnumerator FadeOtherMaterial (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards, bool isFirst, Material material, GameObject child) {
			bool finishes = isFirst && wrapper.lerpChildImages.Count + wrapper.lerpChildRawImages.Count == 0;
			return Lerp (animator, wrapper, isBackwards, finishes, k => FadeMaterial (wrapper, material, Alpha (wrapper, k)));
		}

		public IEnumerator FadeText (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards, bool isFirst, Text text) {
			bool finishes = isFirst && wrapper.lerpChildImages.Count + wrapper.lerpChildRawImages.Count + wrapper.lerpChildMaterials.Count == 0;
			return Lerp (animator, wrapper, isBackwards, finishes, k => text.color = WithAlpha (text.color, Alpha (wrapper, k)));
		}

		static float Alpha (AlrenixAnimationWrapper wrapper, float k) {
			return wrapper.startAlpha + (wrapper.endAlpha - wrapper.startAlpha) * k;
		}

		static Color WithAlpha (Color color, float alpha) {
			color.a = alpha;
			return color;
		}

		static void FadeMaterial (AlrenixAnimationWrapper wrapper, Material material, float alpha) {
			material.SetColor (WithAlpha (MaterialColorHelper.GetColor (material, wrapper.materialId), alpha), wrapper.materialId);
		}

		void SetColor (AlrenixAnimationWrapper wrapper, Color color) {
			switch (wrapper.animationColorShiftType) {
			case AnimationColorShiftType.Material:
				foreach (Material material in wrapper.lerpChildMaterials) {
					material.SetColor (color, wrapper.materialId);
				}
				break;

			case AnimationColorShiftType.Text:
				foreach (Text text in wrapper.lerpChildTexts) {
					text.color = color;
				}
				break;

			case AnimationColorShiftType.Image:
				foreach (Image image in wrapper.lerpChildImages) {
					image.color = color;
				}
				foreach (RawImage image in wrapper.lerpChildRawImages) {
					image.color = color;
				}
				break;
			}
		}

		// Hue, saturation and value each go from a to b.
		static Color HueLerp (Color a, Color b, float k) {
			Vector3 from = ToHSV (a), to = ToHSV (b);
			Vector3 hsv = Between (from, to, k);
			Func<float, float> channel = n => {
				float x = ((n + hsv.x * 6) % 6 + 6) % 6;
				return hsv.z - hsv.z * hsv.y * Math.Max (0, Math.Min (x, Math.Min (4 - x, 1)));
			};
			return new Color (channel (5), channel (3), channel (1), a.a + (b.a - a.a) * k);
		}

		static Vector3 ToHSV (Color c) {
			float max = Math.Max (c.r, Math.Max (c.g, c.b)), d = max - Math.Min (c.r, Math.Min (c.g, c.b));
			float h = d == 0 ? 0 : max == c.r ? (c.g - c.b) / d : max == c.g ? 2 + (c.b - c.r) / d : 4 + (c.r - c.g) / d;
			return new Vector3 ((h / 6 + 1) % 1, max == 0 ? 0 : d / max, max);
		}
		#endregion

		IEnumerator LerpWrapper (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards) {
			return Lerp (animator, wrapper, isBackwards, true, k => Apply (wrapper, k));
		}

		/// <summary>
		/// Calls apply each frame with how far (0 = start, 1 = end) the animation is, then finishes it when asked.
		/// </summary>
		IEnumerator Lerp (AlrenixAnimator animator, AlrenixAnimationWrapper wrapper, bool isBackwards, bool finishes, Action<float> apply, bool linear = false) {
			for (float time = 0; time < wrapper.duration; time += Time.deltaTime) {
				float p = linear ? time / wrapper.duration : wrapper.curve.Evaluate (time / wrapper.duration);
				apply (isBackwards ? 1 - p : p);
				yield return null;
			}

			float end = linear ? 1 : wrapper.curve.Evaluate (1);
			apply (isBackwards ? 1 - end : end);

			if (finishes) {
				animator.FinishAnimation (wrapper, isBackwards);
			}
		}

		/// <summary>
		/// Sets the wrapper's property to its value at k between start (0) and end (1).
		/// </summary>
		void Apply (AlrenixAnimationWrapper wrapper, float k) {
			Transform t = wrapper.objectToLerp.transform;

			switch (wrapper.animationType) {
			case AnimationType.Position:
				if (wrapper.animationPositionType == AnimationPositionType.UI_PointToPoint || wrapper.animationPositionType == AnimationPositionType.UI_Point) {
					wrapper.rectTransform.anchoredPosition = wrapper.UI_StartPosition + (wrapper.UI_EndPosition - wrapper.UI_StartPosition) * k;
				} else {
					t.position = Between (wrapper.startPos, wrapper.endPos, k);
				}
				break;

			case AnimationType.Rotation:
				t.localEulerAngles = Between (wrapper.startRotation, wrapper.endRotation, k);
				break;

			case AnimationType.Scale:
				t.localScale = Between (wrapper.startScale, wrapper.endScale, k);
				break;

			case AnimationType.Color:
				if (wrapper.animationColorType == AnimationColorType.Fade) {
					float alpha = Alpha (wrapper, k);
					foreach (Image image in wrapper.lerpChildImages) {
						image.color = WithAlpha (image.color, alpha);
					}
					foreach (RawImage image in wrapper.lerpChildRawImages) {
						image.color = WithAlpha (image.color, alpha);
					}
					foreach (Material material in wrapper.lerpChildMaterials) {
						FadeMaterial (wrapper, material, alpha);
					}
					foreach (Text text in wrapper.lerpChildTexts) {
						text.color = WithAlpha (text.color, alpha);
					}
				} else if (wrapper.animationColorType == AnimationColorType.ColorShift) {
					SetColor (wrapper, Color.Lerp (wrapper.startColor, wrapper.endColor, k));
				} else {
					SetColor (wrapper, HueLerp (wrapper.startColor, wrapper.endColor, k));
				}
				break;
			}
		}

		static Vector3 Between (Vector3 a, Vector3 b, float k) {
			return a + (b - a) * k;
		}
	}
}
