namespace Alrenix.Framework.Stats
{
	public enum StatType
	{
		Current,
		Total,
		Top,
		Average,
		AverageTop
	}
}
