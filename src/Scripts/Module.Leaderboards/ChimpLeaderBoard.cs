/*
 * Binds one platform leaderboard, identified by global ID, to a game value and reports that value
 * as a score whenever the matching game event fires. SubscribeToEvent takes the event name from
 * the stat for Statistic boards and from the progress string otherwise. UpdateLeaderBoard scales
 * the event arguments and reports them. LoadScores fetches and stores the top scores, creating the
 * platform object first if needed.
 */
using System;
using UnityEngine;
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Events;
using VoxelBusters.Utility;
using VoxelBusters.NativePlugins;

namespace Alrenix.Module.Leaderboard
{

[System.Serializable]
public class ChimpLeaderBoard {
    [Header("Global ID")]
    public string global_ID;
    [Header("Type")]
    public LeaderboardType type;
    [Header("Statistic")]
    public string stat;
    [Header("Value")]
    public LeaderboardValue value;

    [Header("Progress")]
    public string progress;

    public VoxelBusters.NativePlugins.Leaderboard leaderBoard;

    private bool isCreated;

    public Score[] scores;
    [Header("Decimals")]
    public int decimals;

    public ChimpLeaderBoard(string global_ID)
    {
        this.global_ID = global_ID;
    }

    public ChimpLeaderBoard(string global_ID, string stat)
    {
        this.global_ID = global_ID;
        this.type = LeaderboardType.Statistic;
        this.stat = stat;
    }

    public ChimpLeaderBoard(string global_ID, LeaderboardValue value, string progress)
    {
        this.global_ID = global_ID;
        this.type = LeaderboardType.Progress;
        this.value = value;
        this.progress = progress;
    }

    public bool IsCreated { get { return isCreated; } }

    /// <summary>
    /// Uses data only for Statistic boards, where this.stat must name a stat in it; the other
    /// branch ignores data.
    /// </summary>
    public void SubscribeToEvent(StatsData data)
    {
        if (type.Equals(LeaderboardType.Statistic))
        {
            Stat stat = data.GetStat(this.stat);

            stat.GetStatEvent();


            SingletonClass<GameEventManager>.Instance.Subscribe(stat.GetStatEvent(), UpdateLeaderBoard);

        }
        else
        {
            SingletonClass<GameEventManager>.Instance.Subscribe(this.progress, UpdateLeaderBoard);
        }

    }

    public void CreateLeaderBoard()
    {
        this.leaderBoard = NPBinding.GameServices.CreateLeaderboardWithGlobalID(this.global_ID);

        this.isCreated = true;
    }

    public void UpdateLeaderBoard(object sender, GameEventArgs args)
    {
        // Argument 0 is unboxed as int before it becomes a float, so the event must carry an int
        // in that slot; argument 1 is read the same way for Progress boards.
        float value = (int)args.GetArg(0);

        float target = 0;
        if (type.Equals(LeaderboardType.Progress))
        {
            target = (int)args.GetArg(1);

            // Example: args (3, 4) on a Percentage board give 3 / 4 = 0.75.
            if (this.value.Equals(LeaderboardValue.Percentage))
            {
                value /= target;
            }
        }

        // Moves the value left by decimals places, so 0.75 with decimals 2 becomes 75. The long
        // cast below then truncates any remaining fraction, and decimals of 0 or less leave the
        // value unchanged.
        for (int i = 0; i < decimals; i++)
        {
            value *= 10f;
        }

        NPBinding.GameServices.ReportScoreWithGlobalID(this.global_ID, (long)value, OnReportScoreCompletion);
    }

    void OnReportScoreCompletion (bool _success, string _error)
	{
		if (_success)
		{
		}
		else
		{
			Debug.LogWarning("ReportScorecompletion: Things went wrong : "+_error+" for " + global_ID);
		}
	}

    public void LoadScores()
    {

        // A board with no platform object is created first, which also marks it IsCreated.
        if (this.leaderBoard != null)
        {
            this.leaderBoard.LoadTopScores(OnLoadScoreCompletion);
        }
        else
        {
            this.CreateLeaderBoard();
            this.leaderBoard.LoadTopScores(OnLoadScoreCompletion);
        }
    }

    void OnLoadScoreCompletion (Score[] _scores, Score _localUserScore, string _error)
    {
        // A null array is treated as failure, and any previously loaded scores are kept in that
        // case.
        if (_scores == null)
        {
            Debug.LogWarning("LoadScoreCompletion: Things went wrong : " + _error + " for " + global_ID);
            return;
        }

        this.scores = _scores;


        foreach (var score in this.scores)
        {
            Debug.Log(score.Rank + " - " + score.User + " - " + score.Value);
        }
    }
}
}
