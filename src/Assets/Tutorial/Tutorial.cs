/*
 * ShowTutorial activates the object and plays its tween. After showTime seconds, Disable plays the
 * tween backwards. After the tween's duration, DisableObject hides the object. The steps are
 * chained with Invoke by method name, so renaming Disable or DisableObject breaks the chain.
 */
using DG.Tweening;
using UnityEngine;

public class Tutorial : MonoBehaviour {

    public static Tutorial _;
    public DOTweenAnimation inoutAnimation;
    public float showTime = 2;

    void Awake()
    {
        _ = this;
    }

    public void ShowTutorial()
    {
        Debug.Log("ShowTutorial");
        inoutAnimation.gameObject.SetActive(true);
        inoutAnimation.DORestart();
        //Move back up
        Invoke("Disable", showTime);
    }

    void Disable()
    {
        inoutAnimation.DOPlayBackwards();
        // Waiting one tween duration hides the object only after the reverse animation has
        // finished.
        Invoke("DisableObject", inoutAnimation.duration);
    }

    void DisableObject()
    {
        inoutAnimation.gameObject.SetActive(false);
    }

}
