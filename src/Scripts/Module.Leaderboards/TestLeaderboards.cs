/*
 * Exercises the leaderboard module on Start: opens the leaderboard, then two seconds later sends
 * sample UpdateScore, Achievement and Challenge events through a MEC coroutine.
 */
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;
using Alrenix.Framework.Events;
using Alrenix.Module;
using Alrenix.Framework.Utility;

namespace Alrenix.Module.Leaderboard
{
public class TestLeaderboards : MonoBehaviour 
{
	void Start () 
	{
		Timing.RunCoroutine (TestLeaderboard ());	
	}

	IEnumerator<float> TestLeaderboard()
	{
		Leaderboards.Instance.TryOpenLeaderboard();

		yield return Timing.WaitForSeconds(2f);

		SingletonClass<GameEventManager>.Instance.Notify("UpdateScore", new GameEventArgs(20));

		SingletonClass<GameEventManager>.Instance.Notify("Achievement", new GameEventArgs(1, 10));

		SingletonClass<GameEventManager>.Instance.Notify("Challenge", new GameEventArgs(10, 50));

	}

}
}
