// Stand-in for More Effective Coroutines (MovementEffects.Timing): real; the coroutines run on the stand-in
// engine's frame loop, stepped by a runner object made on first use (and again after it was destroyed).
using System.Collections.Generic;
using UnityEngine;

namespace MovementEffects
{
	public class Timing : MonoBehaviour
	{
		static Timing runner;

		readonly List<IEnumerator<float>> coroutines = new List<IEnumerator<float>>();

		// Runs the coroutine up to its first yield now; each yield gives the Time.time to go on at.
		public static void RunCoroutine(IEnumerator<float> coroutine)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("[MEC Timing]");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<Timing>();
			}
			if (coroutine.MoveNext())
				runner.coroutines.Add(coroutine);
		}

		public static float WaitForSeconds(float seconds) => Time.time + seconds;

		void Update()
		{
			// Coroutines started during this step wait for the next frame.
			int count = coroutines.Count;
			for (int i = 0; i < count;)
			{
				IEnumerator<float> coroutine = coroutines[i];
				if (coroutine.Current > Time.time || coroutine.MoveNext())
					i++;
				else
				{
					coroutines.RemoveAt(i);
					count--;
				}
			}
		}
	}
}
