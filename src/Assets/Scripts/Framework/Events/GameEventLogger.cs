/*
 * Abstract MonoBehaviour contract through which GameEventManager reports event operations to
 * attached logging components. The manager calls the matching hook before it acts, so hooks taking
 * args receive the payload being sent, queued, peeked or about to be removed. Name-only hooks
 * cover operations where no payload is passed along.
 */
using Alrenix.Framework.Events;
using UnityEngine;

namespace Alrenix.Framework.Events
{
	public abstract class GameEventLogger : MonoBehaviour {

		public abstract void LogNotification ( string eventName, GameEventArgs args );
		public abstract void LogSubscription ( string eventName, System.EventHandler< GameEventArgs > notifyEvent );
		public abstract void LogUnsubscription ( string eventName, System.EventHandler< GameEventArgs > notifyEvent );

		public abstract void LogEnqueue ( string eventName, GameEventArgs args );

		public abstract void LogDequeueFirst ( string eventName, GameEventArgs args );
		public abstract void LogDequeueLast ( string eventName, GameEventArgs args );
        public abstract void LogDequeueAll ( string eventName );

		public abstract void LogPeekFirst ( string eventName, GameEventArgs args );
		public abstract void LogPeekLast ( string eventName, GameEventArgs args );

        public abstract void LogRemoveFirst ( string eventName );
        public abstract void LogEmptyQueue ( string eventName );
	}
}
