using System;
using System.Collections.Generic;
using System.IO;
using Alrenix.Framework.Events;
using Alrenix.Framework.Events.Logging;
using UnityEngine;
using Xunit;

namespace FloorIsLava.Tests
{
	public class GameEventTests
	{
		readonly List<string> log = new List<string>();

		EventHandler<GameEventArgs> H(string name) => (sender, args) => log.Add(name + args.ArgsToString());

		[Fact]
		public void NotifyRunsPlainHandlersInOrderThenPriorityHighestFirst()
		{
			using var session = new GameSession(boot: false);
			GameEventManager events = GameEventManager.Instance;
			events.SubscribeWithPriority("E", H("p1:"), 1);
			events.Subscribe("E", H("a:"));
			events.SubscribeWithPriority("E", H("p3:"), 3);
			events.Subscribe("E", H("b:"));
			events.Notify("E", new GameEventArgs(7, "x"));
			Assert.Equal(new[] { "a:7, x", "b:7, x", "p3:7, x", "p1:7, x" }, log);
		}

		[Fact]
		public void PriorityLevelsGoOneAtATimeOnEachCallback()
		{
			using var session = new GameSession(boot: false);
			GameEvent e = new GameEvent();
			e.SubscribeWithPriority(H("low"), 1);
			e.SubscribeWithPriority(H("high"), 5);
			e.SubscribeWithPriority(H("high2"), 5);
			e.Subscribe(H("plain"));
			e.NotifyPriority(new GameEventArgs(), true);
			Assert.Equal(new[] { "high", "high2" }, log);
			Assert.False(e.IsPriorityEventFinished());
			e.NotifyPriority(new GameEventArgs(), false);
			Assert.Equal(new[] { "high", "high2", "low" }, log);
			Assert.True(e.IsPriorityEventFinished());
			e.NotifyPriority(new GameEventArgs(), true);
			Assert.Equal(new[] { "high", "high2", "low", "high", "high2" }, log);

			// Through the manager: a handler calls NotifyCallback to let the next level run; a finished round stays quiet.
			GameEventManager events = GameEventManager.Instance;
			log.Clear();
			events.SubscribeWithPriority("End", (s, a) => { log.Add("screen"); events.NotifyCallback("End", a); }, 2);
			events.SubscribeWithPriority("End", H("stats"), 1);
			events.NotifyWithPriority("End", new GameEventArgs());
			events.NotifyCallback("End", new GameEventArgs());
			Assert.Equal(new[] { "screen", "stats" }, log);
		}

		[Fact]
		public void DequeueNotifiesRemoveAndEmptyDoNot()
		{
			using var session = new GameSession(boot: false);
			GameEventManager events = GameEventManager.Instance;
			events.Subscribe("Q", H(""));
			foreach (int i in new[] { 1, 2, 3, 4 })
				events.Enqueue("Q", new GameEventArgs(i));
			Assert.Empty(log);
			Assert.Equal(1, events.PeekFirst("Q").GetArg(0));
			Assert.Equal(4, events.PeekLast("Q").GetArg(0));
			events.DequeueFirst("Q");
			events.DequeueLast("Q");
			events.RemoveFirst("Q");
			Assert.Equal(new[] { "1", "4" }, log);
			events.Enqueue("Q", new GameEventArgs(5));
			events.DequeueAll("Q");
			Assert.Equal(new[] { "1", "4", "3", "5" }, log);
			events.Enqueue("Q", new GameEventArgs(6));
			events.EmptyQueue("Q");
			events.DequeueFirst("Q");
			Assert.Equal(4, log.Count);
			Assert.Null(events.PeekFirst("Q"));
			Assert.Null(events.PeekLast("Q"));
		}

		[Fact]
		public void UnsubscribeTellsWhenTheLastHandlerWentAndTheManagerDropsTheEvent()
		{
			using var session = new GameSession(boot: false);
			EventHandler<GameEventArgs> a = H("a"), b = H("b");
			GameEvent e = new GameEvent();
			e.Subscribe(a);
			e.SubscribeWithPriority(b, 1);
			Assert.False(e.Unsubscribe(a));
			Assert.True(e.UnsubscribeWithPriority(b));

			GameEventManager events = GameEventManager.Instance;
			events.Subscribe("U", a);
			events.Subscribe("U", b);
			events.Enqueue("U", new GameEventArgs(1));
			Assert.True(events.Unsubscribe("U", a));
			Assert.NotNull(events.PeekFirst("U"));
			events.Unsubscribe("U", b);
			Assert.Null(events.PeekFirst("U"));
			Assert.False(events.DequeueFirst("U"));
			Assert.False(events.Unsubscribe("U", b));
			events.Notify("U", new GameEventArgs());
			Assert.Empty(log);
		}

		[Fact]
		public void DebugLoggerLogsNotificationsFromItsStartUntilDestroyed()
		{
			using var session = new GameSession(boot: false);
			GameObject go = new GameObject("Logger");
			go.AddComponent<DebugEventLogger>();
			StringWriter err = new StringWriter();
			TextWriter console = Console.Error;
			Console.SetError(err);
			try
			{
				Host.Step(1 / 30f);
				GameEventManager.Instance.Notify("OnGameEnd", new GameEventArgs(12, 3));
				UnityEngine.Object.Destroy(go);
				Host.Step(1 / 30f);
				GameEventManager.Instance.Notify("OnGameStart", new GameEventArgs(1));
			}
			finally
			{
				Console.SetError(console);
			}
			Assert.Contains("Notified OnGameEnd with args: 12, 3", err.ToString());
			Assert.DoesNotContain("OnGameStart", err.ToString());
		}
	}
}
