// Stand-in for the Unity engine API (UnityEngine.MonoBehaviour): life-cycle messages by reflection, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Awoken behaviours (compacted each frame) and those waiting for their Start.
		internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>(), starting = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool awoken, started, enabledCalled;

		internal override void Refresh()
		{
			if (dying || destroyed) return;
			if (!gameObject.activeInHierarchy)
			{
				if (enabledCalled) { enabledCalled = false; Call("OnDisable"); }
				StopAllCoroutines();
				return;
			}
			if (!awoken)
			{
				awoken = true;
				live.Add(this);
				Call("Awake");
			}
			bool on = enabled && gameObject.activeInHierarchy && !dying && !destroyed;
			if (on && !enabledCalled)
			{
				enabledCalled = true;
				Call("OnEnable");
				if (!started) starting.Add(this);
			}
			else if (!on && enabledCalled)
			{
				enabledCalled = false;
				Call("OnDisable");
			}
		}

		internal override void Die()
		{
			if (dying || destroyed) return;
			dying = true;
			if (enabledCalled) { enabledCalled = false; Call("OnDisable"); }
			StopAllCoroutines();
			if (awoken) Call("OnDestroy");
			destroyed = true;
		}

		// The most derived method of that name (private, inherited or overridden).
		internal static MethodInfo Method(Type type, string name, Type argType = null)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
					null, argType == null ? Type.EmptyTypes : new[] { argType }, null);
			return methods[(type, name)] = m;
		}

		// Calls a message if the script has it; an exception is logged and the game goes on, as in Unity.
		internal bool Call(string name, Type argType = null, object arg = null)
		{
			var m = Method(GetType(), name, argType);
			if (m == null) return false;
			try { m.Invoke(this, argType == null ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
			return true;
		}

		internal bool Running => started && enabledCalled && !dying && !destroyed;

		internal static void RunStarts()
		{
			while (starting.Count > 0)
			{
				var batch = starting.ToArray();
				starting.Clear();
				foreach (var b in batch)
					if (!b.started && b.enabledCalled && !b.dying && !b.destroyed) { b.started = true; b.Call("Start"); }
			}
		}

		internal static void RunAll(string message)
		{
			foreach (var b in live.ToArray())
				if (b.Running) b.Call(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			Scheduler.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && ReferenceEquals(routine.owner, this)) routine.done = true;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var c in Scheduler.coroutines)
				if (ReferenceEquals(c.owner, this) && c.routine == routine) c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (var c in Scheduler.coroutines)
				if (ReferenceEquals(c.owner, this)) c.done = true;
		}

		// Runs even while the object is inactive (as Unity's Invoke does); ends with the behaviour.
		public void Invoke(string methodName, float time) =>
			Scheduler.invokes.Add(new Invocation { owner = this, method = methodName, time = Time.time + time, frame = Time.frameCount });

		public void CancelInvoke(string methodName)
		{
			foreach (var i in Scheduler.invokes)
				if (ReferenceEquals(i.owner, this) && i.method == methodName) i.done = true;
		}
	}
}
