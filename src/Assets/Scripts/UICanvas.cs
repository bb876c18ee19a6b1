/*
 * Turns the canvas's GraphicRaycaster off on OnGameStart, so its UI stops receiving pointer events
 * during play, and back on at OnGameEnd. The subscriptions made in Start are removed in OnDestroy.
 */
using UnityEngine;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;
using UnityEngine.UI;

public class UICanvas : MonoBehaviour
{
    public static UICanvas _;

    void Start()
    {
        _ = this;
        SingletonClass<GameEventManager>.Instance.Subscribe("OnGameStart", OnGameStart);
        SingletonClass<GameEventManager>.Instance.Subscribe("OnGameEnd", OnGameEnd);
    }

    void OnGameStart(object sender, GameEventArgs args)
    {
        DisableRaycast();
    }

    void OnGameEnd(object sender, GameEventArgs args)
    {
        EnableRaycast();
    }

    public void DisableRaycast()
    {
        // The raycaster is looked up on every call; if the object has none, this throws.
        GetComponent<GraphicRaycaster>().enabled = false;
    }
    public void EnableRaycast()
    {
        GetComponent<GraphicRaycaster>().enabled = true;
    }

    private void OnDestroy()
    {
        SingletonClass<GameEventManager>.Instance.Unsubscribe("OnGameStart", OnGameStart);
        SingletonClass<GameEventManager>.Instance.Unsubscribe("OnGameEnd", OnGameEnd);
    }

}
