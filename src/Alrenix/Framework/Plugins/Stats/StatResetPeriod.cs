namespace Alrenix.Framework.Stats
{
	public enum StatResetPeriod
	{
		Never,
		Daily
	}
}
