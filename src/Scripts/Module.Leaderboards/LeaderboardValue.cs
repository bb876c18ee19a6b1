namespace Alrenix.Module.Leaderboard
{
    public enum LeaderboardValue
    {
        Absolute,
        Percentage
    }
}
