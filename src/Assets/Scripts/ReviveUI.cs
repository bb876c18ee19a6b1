/*
 * Shows a countdown fill bar for a revive offer and passes the button press on to Revive. While
 * Revive._.Active is true, Update drains timer by the frame time and calls DoNotRevive once the
 * timer drops below zero. Other code sets timer and maxTimer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ReviveUI : MonoBehaviour {

    public static ReviveUI _;
    [HideInInspector]
    public float timer;
    [HideInInspector]
    public float maxTimer;
    public Image fillImage;

    void Start()
    {
        _ = this;
    }

    public void ReviveButton()
    {
        Revive._.OnReviveButton();
    }

    void Update()
    {
        if(Revive._.Active)
        {
            if (timer >= 0)
            {
                timer -= Time.deltaTime;
            }
            // A negative timer stays negative, so DoNotRevive runs every frame until Active turns
            // false.
            if (timer < 0)
            {
                Revive._.DoNotRevive();
            }

            // For example, timer 1.5 with maxTimer 3 gives a half-full bar. A maxTimer of 0 shows
            // empty instead of dividing by zero.
            fillImage.fillAmount = maxTimer != 0 ? timer / maxTimer: 0;
        }
    }
    public void Close()
    {
        // The 0.4 second delay lets the reversed tweens play before the first child is hidden.
        Invoke("DoClose", 0.4f);
        DOTweenAnimation[] anims = GetComponentsInChildren<DOTweenAnimation>();
        foreach(DOTweenAnimation anim in anims)
        {
            // DOComplete jumps each tween to its end, so the backward play starts from the fully
            // shown state.
            anim.DOComplete();
            anim.DOPlayBackwards();
        }
    }

    void DoClose()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
