/*
 * Fills the challenge-completed panel each time it is enabled: it plays an alert, then shows the
 * challenge just finished and the next one, with their texts taken from ChallengeManager's
 * settings.
 */
using UnityEngine;
using UnityEngine.UI;
using Alrenix.Framework.Utility;

namespace Alrenix.Module.Challenge
{
    public class ChallengeCompletedText : MonoBehaviour
    {
        public Text completedChallengeText;
        public Text descriptionCompletedText;
        public Text newChallengeText;
        public Text descriptionNewText;
        public Text textReward;

        void OnEnable()
        {
            // The number is used as a 1-based label, while challenge data is indexed from zero.
            // With 3, the panel shows completed challenge 3 from data index 2 and new challenge 4
            // from data index 3.
            int index = ChallengeManager.Instance.GetChallengeNumber();
            AudioController._.ChallengeCompleteAlert();
            completedChallengeText.text = string.Format("completed challenge {0}", index);
            descriptionCompletedText.text = ChallengeManager.Instance.challengeSettings.GetChallengeData(index - 1).GetFilteredChallengeText();
            newChallengeText.text = string.Format("new challenge {0}", (index + 1));
            descriptionNewText.text = ChallengeManager.Instance.challengeSettings.GetChallengeData(index).GetFilteredChallengeText();
        }

        void OnDisable()
        {
            // Returns the reward text's parent to unit scale when the panel is hidden.
            textReward.transform.parent.localScale = Vector3.one;
        }
    }
}
