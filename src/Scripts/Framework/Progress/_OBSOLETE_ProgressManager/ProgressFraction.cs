using UnityEngine;

namespace Alrenix.Framework.Progress
{
	/// <summary>
	/// Represents a progress fraction of items collected from items to collect
	/// </summary>
	public struct ProgressFraction
	{
		/// <summary>
		/// Num of items collected
		/// </summary>
		public int Divident;

		/// <summary>
		/// Total num of items to be collected
		/// </summary>
		public int Divisor;

		/// <summary>
		/// Represents a progress fraction of items collected from items to collect
		/// </summary>
		/// <param name="divident">Num of items collected</param>
		/// <param name="divisor">Total num of items to be collected</param>
		public ProgressFraction( int divident, int divisor )
		{
			Divident = divident;
			Divisor = divisor;
		}

		/// <summary>
		/// Fraction of items collected
		/// </summary>
		public float Fraction
		{
			get { return ( float ) Divident / ( float ) Divisor; }
		}

		/// <summary>
		/// Percentage of items collected
		/// </summary>
		public float Percentage
		{
			get { return ( float ) Divident / ( float ) Divisor * 100; }
		}
	}
}
