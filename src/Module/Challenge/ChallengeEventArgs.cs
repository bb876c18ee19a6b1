using UnityEngine;
using System;

namespace Alrenix.Module.Challenge
{
	public class ChallengeEvent
	{
		public const string OnChallengeRewardEarned = "ChallengeRewardEarned";
	}

	public class ChallengeEventArgs : EventArgs
	{
		private object[] args;
		public ChallengeEventArgs(params object[] args)
		{
			this.args = args;
		}
		public object[] GetArgs()
		{
			return args;
		}
		public object GetArg(int index)
		{
			return args[index];
		}
	}
}
