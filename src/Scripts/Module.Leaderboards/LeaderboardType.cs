namespace Alrenix.Module.Leaderboard
{
    public enum LeaderboardType
    {
        Statistic,
        Progress
    }
}
