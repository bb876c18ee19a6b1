using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrenix.Framework.Events
{
	public class GameEvent
	{
		private class PriorityHandler
		{
			public EventHandler<GameEventArgs> handler;
			public int priority;
		}

		private List<EventHandler<GameEventArgs>> handlers = new List<EventHandler<GameEventArgs>> ();
		private List<PriorityHandler> priorityHandlers = new List<PriorityHandler> ();
		private List<GameEventArgs> queue = new List<GameEventArgs> ();

		// Priority level notified last by NotifyPriority; null before the first level of a round
		private int? notifiedPriority;

		#region Handlers

		public void Subscribe( EventHandler<GameEventArgs> handler )
		{
			handlers.Add( handler );
		}

		public bool Unsubscribe( EventHandler<GameEventArgs> handler )
		{
			handlers.Remove( handler );
			return IsEmpty();
		}

		public void SubscribeWithPriority( EventHandler<GameEventArgs> handler, int priority )
		{
			priorityHandlers.Add( new PriorityHandler { handler = handler, priority = priority } );
		}

		public bool UnsubscribeWithPriority( EventHandler<GameEventArgs> handler )
		{
			int index = priorityHandlers.FindIndex( p => p.handler == handler );
			if ( index >= 0 ) {
				priorityHandlers.RemoveAt( index );
			}
			return IsEmpty();
		}

		private bool IsEmpty()
		{
			return handlers.Count == 0 && priorityHandlers.Count == 0;
		}

		#endregion

		#region Notify

		/// <summary>
		/// Plain handlers in order of subscription, then priority handlers, highest priority first
		/// </summary>
		public void Notify( GameEventArgs args )
		{
			foreach ( EventHandler<GameEventArgs> handler in handlers.ToArray() ) {
				handler( this, args );
			}

			foreach ( PriorityHandler p in priorityHandlers.OrderByDescending( p => p.priority ).ToArray() ) {
				p.handler( this, args );
			}
		}

		/// <summary>
		/// Notifies the next priority level not yet notified (the highest one when initial)
		/// </summary>
		public void NotifyPriority( GameEventArgs args, bool isInitial )
		{
			if ( isInitial ) {
				notifiedPriority = null;
			}

			PriorityHandler[] next = NextLevel();
			if ( next.Length == 0 ) {
				return;
			}

			notifiedPriority = next[ 0 ].priority;
			foreach ( PriorityHandler p in next ) {
				p.handler( this, args );
			}
		}

		public bool IsPriorityEventFinished()
		{
			return NextLevel().Length == 0;
		}

		private PriorityHandler[] NextLevel()
		{
			List<PriorityHandler> lower = priorityHandlers.FindAll( p => notifiedPriority == null || p.priority < notifiedPriority );
			if ( lower.Count == 0 ) {
				return lower.ToArray();
			}

			int level = lower.Max( p => p.priority );
			return lower.FindAll( p => p.priority == level ).ToArray();
		}

		#endregion

		#region Queue

		public void Enqueue( GameEventArgs args )
		{
			queue.Add( args );
		}

		public GameEventArgs PeekFirst()
		{
			return queue.Count > 0 ? queue[ 0 ] : null;
		}

		public GameEventArgs PeekLast()
		{
			return queue.Count > 0 ? queue[ queue.Count - 1 ] : null;
		}

		public void DequeueFirst()
		{
			if ( queue.Count > 0 ) {
				GameEventArgs args = queue[ 0 ];
				queue.RemoveAt( 0 );
				Notify( args );
			}
		}

		public void DequeueLast()
		{
			if ( queue.Count > 0 ) {
				GameEventArgs args = queue[ queue.Count - 1 ];
				queue.RemoveAt( queue.Count - 1 );
				Notify( args );
			}
		}

		public void DequeueAll()
		{
			for ( int count = queue.Count; count > 0; count-- ) {
				DequeueFirst();
			}
		}

		public void RemoveFirst()
		{
			if ( queue.Count > 0 ) {
				queue.RemoveAt( 0 );
			}
		}

		public void EmptyQueue()
		{
			queue.Clear();
		}

		#endregion
	}
}
