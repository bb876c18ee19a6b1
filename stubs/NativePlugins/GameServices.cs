// Stand-in for Voxel Busters Native Plugins' game services (VoxelBusters.NativePlugins): plain and local; one
// local player, each leaderboard keeps that player's best score; reports and views print "[leaderboard] ...".
// Like the real service, loading scores and showing a leaderboard fail with an error while no one is signed in.
using System;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
	public enum eLeaderboardTimeScope { ALL_TIME }

	public class Score
	{
		public int Rank;
		public string User;
		public long Value;
	}

	public class LocalUser
	{
		public string Name = "Player";
		public bool IsAuthenticated;

		// Like the real service, the answer comes on a later frame.
		public void Authenticate(Action<bool, string> completion)
		{
			MovementEffects.Timing.RunCoroutine(Answer(completion));
		}

		IEnumerator<float> Answer(Action<bool, string> completion)
		{
			yield return 0f;
			IsAuthenticated = true;
			completion?.Invoke(true, null);
		}
	}

	public class Leaderboard
	{
		public readonly string GlobalIdentifier;

		public Leaderboard(string globalIdentifier) => GlobalIdentifier = globalIdentifier;

		public void LoadTopScores(Action<Score[], Score, string> completion)
		{
			if (!NPBinding.GameServices.LocalUser.IsAuthenticated)
			{
				completion?.Invoke(null, null, "not signed in");
				return;
			}
			Score[] scores = NPBinding.GameServices.ScoresOf(GlobalIdentifier);
			completion?.Invoke(scores, scores.Length > 0 ? scores[0] : null, null);
		}
	}

	public class GameServices
	{
		public readonly LocalUser LocalUser = new LocalUser();

		readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

		public bool IsAvailable() => true;

		public Leaderboard CreateLeaderboardWithGlobalID(string globalId) => new Leaderboard(globalId);

		public void ReportScoreWithGlobalID(string globalId, long score, Action<bool, string> completion)
		{
			if (!bestScores.TryGetValue(globalId, out long best) || score > best)
				bestScores[globalId] = score;
			Console.WriteLine("[leaderboard] " + globalId + " " + score);
			completion?.Invoke(true, null);
		}

		public void ShowLeaderboardUIWithGlobalID(string globalId, eLeaderboardTimeScope timeScope, Action<string> completion)
		{
			if (!LocalUser.IsAuthenticated)
			{
				Console.WriteLine("[leaderboard] " + globalId + ": not signed in");
				completion?.Invoke("not signed in");
				return;
			}
			Score[] scores = ScoresOf(globalId);
			Console.WriteLine("[leaderboard] " + globalId + ": " + (scores.Length == 0 ? "no scores" : string.Join(", ", Array.ConvertAll(scores, s => s.Rank + ". " + s.User + " " + s.Value))));
			completion?.Invoke(null);
		}

		internal Score[] ScoresOf(string globalId)
		{
			return bestScores.TryGetValue(globalId, out long best)
				? new[] { new Score { Rank = 1, User = LocalUser.Name, Value = best } }
				: new Score[0];
		}
	}
}
