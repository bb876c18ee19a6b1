/*
 * Substitutes placeholders in the Localize translation with values from callback components,
 * replacing every occurrence of each parameter in list order. An empty or null translation is left
 * untouched.
 */
using UnityEngine;
using I2.Loc;

namespace Alrenix.Framework
{
	[RequireComponent(typeof(Localize))]
	public class CallBackReplace : MonoBehaviour {

		[System.Serializable]
		public struct ParameterReplace
		{
			public string parameter;
			public LocalizationCallbackBase replaceWith;
		}

		public ParameterReplace[] callbackList;

		public void OnModifyLocalization ()
		{
			if (string.IsNullOrEmpty(Localize.MainTranslation))
			{
				return;
			}

			for (int i = 0; i < callbackList.Length; i++)
			{
				// Entries run one after another on the updated string, so text inserted by an
				// earlier entry can be matched by a later parameter.
				Localize.MainTranslation = Localize.MainTranslation.Replace(callbackList[i].parameter, callbackList[i].replaceWith.GetReplacedStat());
			}
		}
	}
}
