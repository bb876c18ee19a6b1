/*
 * Holds the string keys for challenge notifications, so code that raises an event and code that
 * listens to it use one spelling.
 */
using Alrenix.Framework.Events;

namespace Alrenix.Module.Challenge
{
	public class ChallengeEvents
	{
		public const string onChallengeCreatedEvent = "OnChallengeCreatedEvent";
		public const string onProgressChangedEvent = "OnProgressChangedEvent";
		public const string onInGameChallengeCompleteEvent = "OnInGameChallengeCompleteEvent";
		public const string onChallengeCompleteEvent = "OnChallengeCompleted";
		public const string onCompletionCheckEvent = "OnCompletionCheckEvent";
        public const string onHandleSkipEvent = "OnHandleSkipEvent";

        /// <summary>
        /// Its value does not follow the pattern of the event names above, so any lookup must use
        /// this exact string.
        /// </summary>
        public const string onChallengeCompletedProgress = "Challenge";
    }
}
