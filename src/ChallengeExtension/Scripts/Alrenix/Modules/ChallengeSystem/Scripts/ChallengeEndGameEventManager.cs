/*
 * Shows the end screen at game end only after a challenge was completed, and hides it when the
 * completion animation reports it has finished. The completion event sets a flag, the game-end
 * handler uses that flag and clears it, and a separate event closes both objects.
 */
using UnityEngine;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;
using UnityEngine.UI;

namespace Alrenix.Module.Challenge
{
    public class ChallengeEndGameEventManager : MonoBehaviour
    {
        public GameObject endScreen;
        public GameObject endScreenBG;
        /// <summary>
        /// Set by the completion event and cleared when the end screen opens, so one completion
        /// opens the screen at most once.
        /// </summary>
        private bool OpenPrompt;

        void Start()
        {
            GameEventManager.Instance.Subscribe(ChallengeEvents.onChallengeCompleteEvent, EnablePrompt);
            GameEventManager.Instance.SubscribeWithPriority("OnGameEnd", OpenEndScreen, 2);
            GameEventManager.Instance.Subscribe("challengeCompletedAnimationFinish", CloseEndScreen);
        }

        void EnablePrompt(object sender, GameEventArgs args)
        {
            OpenPrompt = true;
        }

        void OpenEndScreen(object sender, GameEventArgs args)
        {
            // With no completion since the last opening, the game end leaves the screen untouched.
            if (OpenPrompt)
            {
                endScreenBG.SetActive(true);
                endScreen.SetActive(true);
                OpenPrompt = false;
            }
        }

        void CloseEndScreen(object sender, GameEventArgs args)
        {
            // Hides both objects without checking the flag, so this works whether or not this
            // handler opened them.
            endScreen.SetActive(false);
            endScreenBG.SetActive(false);
        }
    }
}
