// Stand-in for the Unity engine API (UnityEngine): coroutines, yield instructions and Invoke, run by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitWhile : YieldInstruction
	{
		internal readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object wait;
		int frame;
		float until;

		internal Coroutine() { }

		internal void Step()
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Console.Error.WriteLine(e); more = false; }
			if (!more) done = true;
			if (done) return;
			wait = routine.Current;
			frame = Time.frameCount;
			if (wait is WaitForSeconds w) until = Time.time + w.seconds;
		}

		// Anything not named here waits for the next frame.
		internal bool Ready(bool endOfFrame) => endOfFrame ? wait is WaitForEndOfFrame : wait switch
		{
			WaitForEndOfFrame _ => false,
			_ when Time.frameCount == frame => false,
			WaitForSeconds _ => Time.time >= until,
			WaitWhile w => !w.predicate(),
			Coroutine c => c.done,
			AsyncOperation op => op.isDone,
			_ => true
		};
	}

	sealed class Invocation
	{
		internal MonoBehaviour owner;
		internal string method;
		internal float time;
		internal int frame;
		internal bool done;
	}

	static class Scheduler
	{
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
				if (!c.done && c.Ready(endOfFrame)) c.Step();
			coroutines.RemoveAll(c => c.done);
		}

		internal static void RunInvokes()
		{
			foreach (var i in invokes.OrderBy(i => i.time).ToArray())
			{
				if (i.done || i.owner.destroyed) { i.done = true; continue; }
				if (Time.frameCount == i.frame || Time.time < i.time) continue;
				i.done = true;
				if (!i.owner.Call(i.method))
					Console.Error.WriteLine("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
			invokes.RemoveAll(i => i.done);
		}

		internal static void Clear()
		{
			coroutines.Clear();
			invokes.Clear();
		}
	}
}
