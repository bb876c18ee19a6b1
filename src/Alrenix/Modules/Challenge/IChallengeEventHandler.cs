using Alrenix.Framework.Events;

namespace Alrenix.Module.Challenge
{
	// Subscribed by ChallengeEventFactory: CreateEvent binds the receiver, ExecuteEvent runs on the game event.
	public interface IChallengeEventHandler<T>
	{
		void CreateEvent(T receiver);
		void ExecuteEvent(object sender, GameEventArgs args);
	}
}
