namespace Alrenix.Framework.Rewards
{
    public enum RewardTypes
    {
        CURRENCY
    }
}
