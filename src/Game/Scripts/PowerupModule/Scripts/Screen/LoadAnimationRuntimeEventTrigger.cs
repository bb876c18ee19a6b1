using UnityEngine;
using UnityEngine.UI;

namespace Alrenix.Framework
{
public class LoadAnimationRuntimeEventTrigger : MonoBehaviour
{
	// Played when the button on this object is pressed; found on this object when not set
	public AlrenixAnimation buttonAnimation;

	bool isEnabled = true;

	void Start ()
	{
		if (buttonAnimation == null) {
			buttonAnimation = GetComponent<AlrenixAnimation> ();
		}

		GetComponent<Button> ().onClick.AddListener (Play);
	}

	void Play ()
	{
		if (isEnabled && buttonAnimation != null) {
			buttonAnimation.DoAnimate ();
		}
	}

	public void Enable ()
	{
		isEnabled = true;
	}

	public void Disable ()
	{
		isEnabled = false;
	}
}
}
