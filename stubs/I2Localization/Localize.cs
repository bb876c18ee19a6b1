// Stand-in for I2 Localization's Localize component (I2.Loc): shows its term's text in the Text on its object,
// letting LocalizeEvent's listeners (CallBackReplace) change MainTranslation first.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace I2.Loc
{
	public class Localize : MonoBehaviour
	{
		// The translation being applied, while LocalizeEvent runs.
		public static string MainTranslation;

		public string Term;
		public UnityEvent LocalizeEvent = new UnityEvent();

		void OnEnable()
		{
			if (!string.IsNullOrEmpty(Term))
				OnLocalize();
		}

		public void SetTerm(string term)
		{
			Term = term;
			OnLocalize();
		}

		// A term no source holds leaves the text as it is.
		public void OnLocalize()
		{
			TermData data = LocalizationManager.GetTermData(Term);
			if (data == null)
				return;
			MainTranslation = data.Languages[0];
			LocalizeEvent.Invoke();
			Text text = GetComponent<Text>();
			if (text != null)
				text.text = MainTranslation;
		}
	}
}
