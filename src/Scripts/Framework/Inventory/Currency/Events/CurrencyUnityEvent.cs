/*
 * Concrete int UnityEvent, marked serializable so the Inspector can show it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Alrenix.Framework.Inventory.Currency.Events
{
	[System.Serializable]
	public class CurrencyUnityEvent : UnityEvent< int >
	{
	}
}
