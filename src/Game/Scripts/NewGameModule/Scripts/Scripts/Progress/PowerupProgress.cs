/*
 * Reports powerup progress as unlocked count over available unlocks, both read from the
 * PowerupManager singleton whenever progress is requested.
 */
using Alrenix.Framework.Progress;
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;
using Alrenix.Module.Powerup;
using UnityEngine;

namespace Alrenix.Module.Powerup
{
	public class PowerupProgress : ProgressItem
	{
		public override string GetName {
			get {
				return GetProgressName ();
			}
		}

		/// <summary>
		/// Static, so callers can get the name without an instance; GetName returns this same
		/// value.
		/// </summary>
		public static string GetProgressName ()
		{
			return "Powerup";
		}

		protected override ProgressFraction GetProgress ()
		{
			int total = PowerupManager.Instance.GetAmountOfAvailableUnlocks ();
			int unlocked = PowerupManager.Instance.GetAmountUnlocked ();

			// Unlocked count goes first, so 3 of 10 unlocks gives ProgressFraction(3, 10).
			return new ProgressFraction (unlocked, total);
		}
	}
}
