/*
 * Logging component that writes every GameEventManager operation to the Unity console. It
 * registers itself with the manager in Start and unregisters in OnDestroy, so it reports only
 * while its GameObject is alive. Payload hooks print args.ArgsToString(), and subscription hooks
 * print the handler's Method.
 */
using Alrenix.Framework.Utility;

namespace Alrenix.Framework.Events.Logging
{
	public class DebugEventLogger : GameEventLogger
	{
		void Start()
		{
			// Registration waits for Start, so operations that run before this component starts
			// are not logged.
			SingletonClass<GameEventManager>.Instance.AddLogger( this );
		}

		void OnDestroy()
		{
			// Instance is used only when InstanceExists reports a manager, which matters during
			// teardown when the manager may already be gone.
			if ( SingletonClass<GameEventManager>.InstanceExists () ) {
				SingletonClass<GameEventManager>.Instance.RemoveLogger( this );
			}
		}

		public override void LogNotification (string eventName, GameEventArgs args)
		{
			UnityEngine.Debug.Log( "Notified " + eventName + " with args: " + args.ArgsToString () );
		}

		public override void LogSubscription (string eventName, System.EventHandler<GameEventArgs> notifyEvent)
		{
			// Delegate.Method is the MethodInfo of the handler, so the log shows the handler
			// method's signature rather than its target object.
			UnityEngine.Debug.Log( "Subscribed to " + eventName + " by: " + notifyEvent.Method );
		}

		public override void LogUnsubscription (string eventName, System.EventHandler<GameEventArgs> notifyEvent)
		{
			UnityEngine.Debug.Log( "Unsubscribed from " + eventName + " by: " + notifyEvent.Method );
		}

		public override void LogEnqueue (string eventName, GameEventArgs args)
		{
			UnityEngine.Debug.Log( "Event " + eventName + " queued with args: " + args.ArgsToString() );
		}

		/// <summary>
		/// The args passed here were peeked by the manager before removal, so they describe the
		/// item that was dequeued.
		/// </summary>
		public override void LogDequeueFirst( string eventName, GameEventArgs args )
		{
			UnityEngine.Debug.Log( "Event " + eventName + " dequeued first item with args: " + args.ArgsToString() );
			
		}

		public override void LogDequeueLast( string eventName, GameEventArgs args )
		{
			UnityEngine.Debug.Log( "Event " + eventName + " dequeued last item with args: " + args.ArgsToString() );
		}

		public override void LogDequeueAll( string eventName )
		{
			UnityEngine.Debug.Log( "Event " + eventName + " dequeued all items" );
		}

		public override void LogPeekFirst( string eventName, GameEventArgs args )
		{
			UnityEngine.Debug.Log( "Event " + eventName + " peeked first item with args: " + args.ArgsToString() );
		}

		public override void LogPeekLast( string eventName, GameEventArgs args )
		{
			UnityEngine.Debug.Log( "Event " + eventName + " peeked last item with args: " + args.ArgsToString() );
		}

		public override void LogRemoveFirst ( string eventName )
		{
			UnityEngine.Debug.Log( "Event " + eventName + " removed first item" );
		}
		
		public override void LogEmptyQueue ( string eventName )
		{
			UnityEngine.Debug.Log( "Event " + eventName + " removed all queued items" );
		}
	}
}
