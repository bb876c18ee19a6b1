/*
 * Keeps one challenge canvas alive across scene loads, switches its UI raycasting off when the
 * game starts and on again at death, and gives the canvas a camera whenever it has none. Awake
 * settles the single instance; Start caches the Canvas and subscribes the two handlers, which
 * OnDestroy removes again.
 */
using UnityEngine;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;
using UnityEngine.UI;

namespace Alrenix.Module.Challenge
{
    public class ChallengeCanvas : MonoBehaviour
    {
        public static ChallengeCanvas _;

        Canvas c;

        void Awake()
        {
            // The first instance becomes the shared static reference and survives scene loads,
            // while any later copy is destroyed at once.
            if (_ == null)
            {
                DontDestroyOnLoad(gameObject);
                _ = this;
            }
            else DestroyImmediate(gameObject);
        }

        void Start()
        {
            c = GetComponent<Canvas>();
            GameEventManager.Instance.Subscribe("OnGameStart", OnGameStart);
            GameEventManager.Instance.Subscribe("OnDeath", OnGameEnd);
        }

        void OnGameStart(object sender, GameEventArgs args)
        {
            GetComponent<GraphicRaycaster>().enabled = false;
        }

        void OnGameEnd(object sender, GameEventArgs args)
        {
            GetComponent<GraphicRaycaster>().enabled = true;
        }

        void OnDestroy()
        {
            GameEventManager.Instance.Unsubscribe("OnGameStart", OnGameStart);
            GameEventManager.Instance.Unsubscribe("OnDeath", OnGameEnd);
        }

        private void Update()
        {
            // Rechecked every frame, so the canvas gets the second entry of Camera.allCameras
            // whenever its worldCamera is null.
            if(c.worldCamera == null)
            {
                c.worldCamera = Camera.allCameras[1];
            }
        }
    }

}
