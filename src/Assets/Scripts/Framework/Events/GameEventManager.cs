/*
 * Routes named game events to GameEvent objects held in a dictionary keyed by name, and echoes
 * most operations to every registered GameEventLogger before carrying them out. Notify,
 * NotifyWithPriority, Enqueue, Subscribe and SubscribeWithPriority register a missing name and
 * retry themselves, so they return true. The queue, peek and removal methods leave unknown names
 * alone and return false or null. Unsubscribing drops the entry when GameEvent reports the last
 * removal, so a later Subscribe or Notify starts from a fresh GameEvent. AddLogger and
 * RemoveLogger maintain the logger list that every method walks.
 */
using System.Collections;
using System.Collections.Generic;

using Alrenix.Framework.Utility;
using Alrenix.Framework.Events;

namespace Alrenix.Framework.Events
{
	public class GameEventManager : SingletonClass<GameEventManager>
	{
		/// <summary>
		/// Loggers are called in the order they were added; the same logger added twice logs twice,
		/// and RemoveLogger takes out only the first occurrence.
		/// </summary>
		private List<GameEventLogger> loggers = new List<GameEventLogger> ();

		/// <summary>
		/// One GameEvent per event name; keys use the default string comparer, so names are matched
		/// case-sensitively.
		/// </summary>
		private Dictionary<string, GameEvent> eventDictionary = new Dictionary<string, GameEvent> ();
		
		public bool Notify( string eventName, GameEventArgs args )
		{
			bool success = false;

			GameEvent gameEvent;
			// The logging loop runs before gameEvent.Notify, so the notification is logged before
			// any handler is invoked.
			if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {

				foreach ( GameEventLogger logger in loggers ) {
					logger.LogNotification( eventName, args );
				}

				gameEvent.Notify( args );

				success = true;


			} else {

				// An unknown name gets an empty GameEvent and the method calls itself once; that
				// second call finds the entry, so recursion is one level deep and the result is
				// true.
				eventDictionary.Add( eventName, new GameEvent () );
				success = Notify( eventName, args );
			}

			return success;
		}

		public bool NotifyWithPriority (string eventName, GameEventArgs args, bool isInitialNotify = true)
		{
			bool success = false;
			
			GameEvent gameEvent;
			if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {

				foreach ( GameEventLogger logger in loggers ) {
					logger.LogNotification (eventName, args);
				}

				// The first (initial) call always dispatches; callback calls with isInitialNotify
				// false dispatch only while GameEvent reports the priority run unfinished. The
				// notification is logged and true returned even when dispatch is skipped.
				if (!gameEvent.IsPriorityEventFinished () || isInitialNotify)
				{
					gameEvent.NotifyPriority (args, isInitialNotify);
				}

				success = true;
				
				
			} else {
				
				eventDictionary.Add( eventName, new GameEvent () );
                success = NotifyWithPriority(eventName, args);
			}
			
			return success;
		}

		/// <summary>
		/// Can only be called inside event that was triggered with NotifyWithPriority with isInitialNotify set to true
		/// Continues to call event until it finds first unnotified module or priority is lower or equal to current priority
		/// </summary>
		public bool NotifyCallback (string eventName, GameEventArgs args)
		{
			return NotifyWithPriority (eventName, args, false);
		}

		#region GameEvent Queue handling

		public bool Enqueue( string eventName, GameEventArgs args )
		{
			bool success = false;

			GameEvent gameEvent;
			if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {

				foreach ( GameEventLogger logger in loggers ) {
					logger.LogEnqueue( eventName, args );
				}

				gameEvent.Enqueue( args );

				success = true;


			} else {

				eventDictionary.Add( eventName, new GameEvent () );
				success = Enqueue( eventName, args );
			}

			return success;
		}

		public bool DequeueFirst( string eventName )
		{
			bool success = false;

			GameEvent gameEvent;
			// Unlike Enqueue, unknown names are not registered here: nothing is logged and false
			// is returned.
			if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {

				foreach ( GameEventLogger logger in loggers ) {
					// The front item is peeked for the loggers before DequeueFirst removes it;
					// swapping these steps would log the item behind it instead.
					logger.LogDequeueFirst ( eventName, gameEvent.PeekFirst() );
				}
				
				gameEvent.DequeueFirst ();
				
				success = true;
			}
			
			return success;
		}

		public GameEventArgs PeekFirst( string eventName )
		{
			GameEvent gameEvent;
			if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {

				foreach ( GameEventLogger logger in loggers ) {
					logger.LogPeekFirst ( eventName, gameEvent.PeekFirst() );
				}
				
				// PeekFirst on the GameEvent runs once per logger and once more for the returned
				// value.
				return gameEvent.PeekFirst ();
			}
			
			return null;
		}

        public bool RemoveFirst( string eventName )
        {
            bool success = false;

            GameEvent gameEvent;
            if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {

                foreach ( GameEventLogger logger in loggers ) {
                    // Loggers get only the name here, unlike DequeueFirst which passes the removed
                    // item.
                    logger.LogRemoveFirst ( eventName );
                }

                gameEvent.RemoveFirst ();

                success = true;
            }
            
            return success;
        }

        public bool DequeueLast( string eventName )
        {
            bool success = false;

            GameEvent gameEvent;
            if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {

                foreach ( GameEventLogger logger in loggers ) {
                    // As in DequeueFirst, the last item is read for the log before it is removed.
                    logger.LogDequeueLast ( eventName, gameEvent.PeekLast() );
                }

                gameEvent.DequeueLast ();

                success = true;
            }
            
            return success;
        }

        public GameEventArgs PeekLast( string eventName )
        {
            GameEvent gameEvent;
            if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {

                foreach ( GameEventLogger logger in loggers ) {
                    logger.LogPeekLast ( eventName, gameEvent.PeekLast() );
                }

                return gameEvent.PeekLast ();
            }
            
            return null;
        }

        public bool EmptyQueue( string eventName )
        {
            bool success = false;

            GameEvent gameEvent;
            if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {

                foreach ( GameEventLogger logger in loggers ) {
                    logger.LogEmptyQueue ( eventName );
                }

                gameEvent.EmptyQueue ();

                success = true;
            }
            
            return success;
        }

		public bool DequeueAll( string eventName )
		{
			bool success = false;
			
			GameEvent gameEvent;
			if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {
				
				foreach ( GameEventLogger logger in loggers ) {
					logger.LogDequeueAll ( eventName );
				}

				gameEvent.DequeueAll ();
				
				success = true;
			}
			
			return success;
		}

		#endregion

		public bool Subscribe( string eventName, System.EventHandler< GameEventArgs > notifyEvent )
		{
			bool success = false;

			GameEvent gameEvent;

			if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {

				foreach ( GameEventLogger logger in loggers ) {
					logger.LogSubscription( eventName, notifyEvent );
				}

				gameEvent.Subscribe( notifyEvent );
				success = true;

			} else {

				eventDictionary.Add( eventName, new GameEvent() );
				success = Subscribe( eventName, notifyEvent );
			}

			return success;
		}

		public bool SubscribeWithPriority( string eventName, System.EventHandler< GameEventArgs > notifyEvent, int priority )
		{
			bool success = false;
			
			GameEvent gameEvent;
			
			if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {
				
				foreach ( GameEventLogger logger in loggers ) {
					logger.LogSubscription( eventName, notifyEvent );
				}
				
				gameEvent.SubscribeWithPriority( notifyEvent, priority );
				success = true;
				
			} else {
				
				eventDictionary.Add( eventName, new GameEvent() );
				success = SubscribeWithPriority( eventName, notifyEvent, priority );
			}
			
			return success;
		}
		
		public bool Unsubscribe( string eventName, System.EventHandler< GameEventArgs > notifyEvent )
		{
			bool success = false;

			GameEvent gameEvent;

			if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {

				// A true result from GameEvent.Unsubscribe triggers the log and deletes the name's
				// entry; on false nothing is logged. Either way success only means the name was
				// registered.
				bool lastUnsub = gameEvent.Unsubscribe( notifyEvent );

				if (lastUnsub)
				{

					foreach ( GameEventLogger logger in loggers ) {
						logger.LogUnsubscription( eventName, notifyEvent );
					}

					// Remove event name from dictionary
					eventDictionary.Remove (eventName);

				}

				// Return true if succeeded
				success = true;
			}

			return success;
		}
		
		public bool UnsubscribeWithPriority( string eventName, System.EventHandler< GameEventArgs > notifyEvent )
		{
			bool success = false;
			
			GameEvent gameEvent;
			
			if ( eventDictionary.TryGetValue( eventName, out gameEvent ) ) {

				// Same last-removal handling as Unsubscribe, using the priority subscription list
				// of the GameEvent.
				bool lastUnsub = gameEvent.UnsubscribeWithPriority( notifyEvent );
				
				if (lastUnsub)
				{
					
					foreach ( GameEventLogger logger in loggers ) {
						logger.LogUnsubscription( eventName, notifyEvent );
					}
					
					// Remove event name from dictionary
					eventDictionary.Remove (eventName);
					
				}
				
				// Return true if succeeded
				success = true;
			}
			
			return success;
		}

		public void AddLogger( GameEventLogger logger )
		{
			// No duplicate check is made, so adding a logger twice doubles its output.
			loggers.Add( logger );
		}

		public void RemoveLogger( GameEventLogger logger )
		{
			loggers.Remove( logger );
		}
	}
}
