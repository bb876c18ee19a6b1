/*
 * Connects a named GameEventManager event to an int UnityEvent set up in the Inspector. It
 * subscribes in Start and unsubscribes in OnDestroy. Each notification casts its first argument to
 * int and forwards it.
 */
using UnityEngine;
using UnityEngine.UI;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Inventory.Currency.Events;

namespace Alrenix.Framework.Inventory.Currency.Events
{
	public class CurrencyEventSubscriber : MonoBehaviour
	{

		[SerializeField]
		private string currencyEvent;

		[SerializeField]
		private CurrencyUnityEvent onCurrencyEvent;

		private int currencyAmount;


		#region Unity Methods
		void Start()
		{
			// Subscribe registers the event name if it is new, so this works even before anything
			// has notified it.
			SingletonClass<GameEventManager>.Instance.Subscribe( currencyEvent, OnCurrencyEvent );
		}
		
		void Update()
		{
			
		}
		
		void OnDestroy()
		{
			if ( SingletonClass<GameEventManager>.InstanceExists() ) {
				SingletonClass<GameEventManager>.Instance.Unsubscribe( currencyEvent, OnCurrencyEvent );
			}
		}
		#endregion

		#region Event Callback Methods
		void OnCurrencyEvent( object sender, GameEventArgs args )
		{
			// The cast expects the first argument to hold an int.
			currencyAmount = ( int ) args.GetArg( 0 );

			onCurrencyEvent.Invoke( currencyAmount );
		}
		#endregion
	}
}
