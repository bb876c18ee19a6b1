/*
 * Shows the TotalCurrency stat in a Text. Start shows the value without animation, and each
 * UpdateCurrency event re-reads the stat and animates to it through NumbersUpdate. An undefined
 * stat is set to 0 before it is read. The subscription made in Start is removed in OnDestroy.
 */
using Alrenix.Framework.Events;
using Alrenix.Framework.Interface;
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;
using UnityEngine;
using UnityEngine.UI;

public class UICurrencyIngame : MonoBehaviour {

    private Text currencyText;
    private NumbersUpdate numbersUpdate;
    private StatValue value;
    void Start()
    {
        SingletonClass<GameEventManager>.Instance.Subscribe("UpdateCurrency", UpdateText);
        currencyText = GetComponent<Text>();
        numbersUpdate = GetComponent<NumbersUpdate>();
        value = Singleton<StatManager>.Instance.GetStatValue("TotalCurrency");
        // Sets an undefined stat to 0 so GetValue<int> reads a number.
        if (value.type == StatValue.StatValueType.Undefined)
        {
            value.SetValue(0);
        }
        currencyText.text = value.GetValue<int>().ToString();
        numbersUpdate.SetNumber(value.GetValue<int>(), false);
    }

    void UpdateText(object sender, GameEventArgs args)
    {
        value = Singleton<StatManager>.Instance.GetStatValue("TotalCurrency");
        if (value.type == StatValue.StatValueType.Undefined)
        {
            value.SetValue(0);
        }
        // The event's argument is ignored. The shown amount is whatever TotalCurrency holds when
        // the event arrives.
        numbersUpdate.SetNumber(value.GetValue<int>(), true);
    }

    private void OnDestroy()
    {
        SingletonClass<GameEventManager>.Instance.Unsubscribe("UpdateCurrency", UpdateText);
    }
}
