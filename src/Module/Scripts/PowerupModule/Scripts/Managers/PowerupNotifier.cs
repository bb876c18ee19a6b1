/*
 * Shows or hides the notifier object from ShowPowerupMenuIndicator, checking first 0.2 seconds
 * after enable and then every 0.5 seconds while active.
 */
using UnityEngine;
using Alrenix.Framework;
using Alrenix.Framework.Saving;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;
using Alrenix.Module.Powerup;

namespace Alrenix.Module.Powerup
{
	public class PowerupNotifier : MonoBehaviour
	{
		public GameObject notifier;

		void OnEnable ()
		{
			Invoke ("UpdateNotifier", 0.2f);
		}

		void UpdateNotifier ()
		{		
			notifier.SetActive (PowerupManager.Instance.ShowPowerupMenuIndicator ());

			// Stops rescheduling once the object is inactive; OnEnable starts the checks again.
			if (gameObject.activeInHierarchy) {
				Invoke ("UpdateNotifier", 0.5f);
			}
		}
	}
}
