/*
 * Shows how much currency is still needed to buy a character, refreshed on each enable; e.g. cost
 * 500 with 320 held shows 180, and 600 held shows 0.
 */
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Alrenix.Module.Character {
	public class CharacterWidget : MonoBehaviour {
		public Text CurrencyValue;
		

		private void OnEnable() {
			int currentCurrency = StatManager.Instance.GetStatFromName("TotalCurrency").value.GetValue<int>();
			int price = CharacterManager.Instance.CharacterBuyCost;
			CurrencyValue.text = (Mathf.Max(price - currentCurrency, 0)).ToString();
		}
	}
}
