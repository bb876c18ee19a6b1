using UnityEngine;
using UnityEngine.UI;

namespace Alrenix.Framework
{
public class LoadAnimationRuntimeEventTrigger : MonoBehaviour
{
	// Played when the button on this object is pressed
	public AlrenixAnimation buttonAnimation;

	bool isEnabled = true;

	void Start ()
	{
		GetComponent<Button> ().onClick.AddListener (Play);
	}

	void Play ()
	{
		if (isEnabled) {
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
