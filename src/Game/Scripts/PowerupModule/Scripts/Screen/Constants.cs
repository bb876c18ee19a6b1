namespace Alrenix.Framework
{
	public static class CommonConstants
	{
		public const int moneyRewardPerAd = 25;
	}

	public static class Constants
	{
		public enum TOTAL_CURRENCY_EVENT_SOURCE
		{
			VIDEO
		}
	}
}
