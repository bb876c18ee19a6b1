/*
 * Replaces UnityEngine.Debug for unqualified Debug calls in the global namespace. Every method
 * carries Conditional("UNITY_EDITOR"), so where that symbol is undefined the compiler drops the
 * call sites and their arguments are never evaluated. Inside the editor the LogEnabled constant
 * still gates all the logging methods.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public class Debug
{
	/// <summary>
	/// Because this is a const, every guarded call compiles to a constant false branch, and no
	/// logging method writes anything until this is set to true.
	/// </summary>
	public const bool LogEnabled = false;

	[Conditional("UNITY_EDITOR")]
	public static void Log(object message)
	{
		if (LogEnabled)
			UnityEngine.Debug.Log(message.ToString());
	}

	[Conditional("UNITY_EDITOR")]
	public static void Log(object message, UnityEngine.Object context)
	{
		if (LogEnabled)
			UnityEngine.Debug.Log(message.ToString(), context);
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogWarning(object message)
	{
		if (LogEnabled)
			UnityEngine.Debug.LogWarning(message.ToString());
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogWarning(object message, UnityEngine.Object context)
	{
		if (LogEnabled)
			UnityEngine.Debug.LogWarning(message.ToString(), context);
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogError(object message)
	{
		if (LogEnabled)
			UnityEngine.Debug.LogError(message.ToString());
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogError(object message, UnityEngine.Object context)
	{
		if (LogEnabled)
			UnityEngine.Debug.LogError(message.ToString(), context);
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogFormat(string format, params object[] args)
	{
		if (LogEnabled)
			UnityEngine.Debug.LogFormat (format, args);
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogWarningFormat(string format, params object[] args)
	{
		if (LogEnabled)
			UnityEngine.Debug.LogWarningFormat (format, args);
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogErrorFormat(string format, params object[] args)
	{
		if (LogEnabled)
			UnityEngine.Debug.LogErrorFormat (format, args);
	}

	/// <summary>
	/// Break is the only method that LogEnabled does not gate, so it pauses the editor whenever
	/// UNITY_EDITOR is defined.
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	public static void Break ()
	{
		UnityEngine.Debug.Break ();
	}
}
