namespace Alrenix.Framework.Utility
{
	public static class TimeUtility
	{
		// Use the device-independent (cheat-proof) clock for timed rewards.
		public static bool UnbiasedTimeEnabled = true;
	}
}
