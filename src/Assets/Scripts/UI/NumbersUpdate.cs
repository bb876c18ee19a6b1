using UnityEngine;
using UnityEngine.UI;

namespace Alrenix.Framework.Interface
{
    public class NumbersUpdate : MonoBehaviour {

        public float duration = 0.5f;

        Text numberText;
        int startNumber;
        int shownNumber;
        int targetNumber;
        float elapsed = float.MaxValue;

        public void SetNumber(int number, bool animate)
        {
            if (numberText == null)
                numberText = GetComponent<Text>();

            startNumber = shownNumber;
            targetNumber = number;
            elapsed = animate ? 0 : duration;
            Show(animate ? startNumber : number);
        }

        void Update()
        {
            if (elapsed >= duration)
                return;

            elapsed += Time.deltaTime;
            Show(elapsed >= duration ? targetNumber : Mathf.RoundToInt(Mathf.Lerp(startNumber, targetNumber, elapsed / duration)));
        }

        void Show(int number)
        {
            shownNumber = number;
            numberText.text = number.ToString();
        }
    }
}
