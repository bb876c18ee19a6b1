/*
 * Shows a named stat from StatManager in a sibling Text component. Start must run before
 * UpdateMenu, because UpdateMenu writes to the Text it caches.
 */
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Alrenix.Framework.Progress
{
	public class ProgressStatItem : MonoBehaviour
	{
		public int StatID;
		public string StatName;
		public int Decimals;

		private Text StatText;

		private void Start()
		{
            StatText = transform.GetComponent<Text>();
		}

		public void UpdateMenu()
		{
			var statValue = Singleton<StatManager>.Instance.GetStatValue(StatName);

            // An undefined stat is shown as 0 instead.
            if(statValue.type == StatValue.StatValueType.Undefined)
            {
                statValue.SetValue(0);
            }

            // Decimals of 2 builds the format string "N2".
            StatText.text = statValue.ToString("N" + Decimals);
		}
	}

}
