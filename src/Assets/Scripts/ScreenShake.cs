/*
 * Plays or pauses a screen-shake tween. Pausing keeps the tween's current position, so the next
 * start resumes from there rather than restarting.
 */
using UnityEngine;
using DG.Tweening;

public class ScreenShake : MonoBehaviour {
    public DOTweenAnimation screenshakeAnimation;
    public static ScreenShake _;

    void Awake()
    {
        _ = this;
    }

	public void StartScreenShake()
    {
        screenshakeAnimation.DOPlay();
    }

    public void StopScreenShake()
    {
        screenshakeAnimation.DOPause();
    }
}
