/*
 * Tracks how far each powerup has been upgraded, sells upgrades for the shared currency, and
 * counts platform events to decide when to spawn a pickup. Tiers live in one array indexed like
 * powerupSettings.powerups, so every lookup assumes the two have the same order and length.
 * OnEnable loads the tiers from saves or defaults, and StartGame or StartIfNeeded then draws the
 * first spawn countdown. Each AddPowerupSpawnPlatformCount call lowers that countdown, and at zero
 * a random unlocked pickup is created and held until GetReadyPowerup takes it. Tiers are written
 * back after each purchase and on destroy.
 */
using System.Collections.Generic;
using Alrenix.Framework.Events;
using Alrenix.Framework.Saving;
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;
using UnityEngine;

namespace Alrenix.Module.Powerup
{
	public class PowerupManager : Singleton<PowerupManager>
	{
		/// <summary>
		/// Count of tiers bought per powerup, with the same index as powerupSettings.powerups; 0
		/// means none bought, and a value equal to tiers.Length means maxed.
		/// </summary>
		int[] powerupUnlockedTiers;
		public PowerupSettings powerupSettings;
		GameObject activeObject;
		/// <summary>
		/// Platforms left before the next spawn; a spawn happens only once this drops below zero.
		/// </summary>
		int countTilNextSpawn = 0;
		public bool powerupActive;

		void OnEnable ()
		{
			// Load must run before the handlers can fire, since they read the tier array it
			// builds.
			Load ();
			GameEventManager.Instance.Subscribe ("OnGameStart", StartGame);
			GameEventManager.Instance.Subscribe ("OnGameEnd", UpdateSaveKey);

		}

		void OnDisable ()
		{
			GameEventManager.Instance.Unsubscribe ("OnGameStart", StartGame);
			GameEventManager.Instance.Unsubscribe ("OnGameEnd", UpdateSaveKey);
		}

		bool started;

		public void StartIfNeeded ()
		{
			// Cleared on every call, but the countdown is drawn only on the first call.
			powerupActive = false;
			if (!started) {
				StartGame (null, null);
				started = true;
			}
		}

		void Load ()
		{
			if (powerupSettings == null) {
				// The settings asset is found by type when none is assigned in the inspector.
				powerupSettings = Resources.FindObjectsOfTypeAll<PowerupSettings> () [0];
			}
			powerupUnlockedTiers = new int[powerupSettings.powerups.Count];
			int i = 0;
			// Only the key for index 000 is checked; if it exists, every index is read from its
			// own key, with the index padded to three digits (5 becomes "005").
			bool hasSave = SaveManager.Exists (PowerupSaveKeys.PowerupUnlockedTier.identifier + 0.ToString ("D3"));
			if (hasSave) {
				for (i = 0; i < powerupSettings.powerups.Count; i++) {
					powerupUnlockedTiers [i] = SaveManager.Load<int> (PowerupSaveKeys.PowerupUnlockedTier.identifier + (i).ToString ("D3"));
				}
			} else {
				getStartingUnlocks ();
			}

			// Refreshes the stored menu-indicator flag from the tiers just loaded.
			UpdateSaveKey (null, null);
		}

		void getStartingUnlocks ()
		{
			powerupUnlockedTiers = new int[powerupSettings.powerups.Count];
			for (int i = 0; i < powerupSettings.powerups.Count; i++) {
				// New players start at each powerup's configured default tier rather than at 0.
				powerupUnlockedTiers [i] = powerupSettings.powerups [i].defaultUnlockingTier;
			}
		}

		void OnDestroy ()
		{
			Save ();
		}

		void Save ()
		{
			if (powerupUnlockedTiers != null) {
				for (int i = 0; i < powerupUnlockedTiers.Length; i++) {
					SaveManager.Save (powerupUnlockedTiers [i], PowerupSaveKeys.PowerupUnlockedTier.identifier + (i).ToString ("D3"));
				}
			}

		}

		public int GetUnlockedTier (int powerup)
		{
			return powerupUnlockedTiers [powerup];
		}

		void UpgradeTier (int powerup)
		{
			powerupUnlockedTiers [powerup]++;
		}

		public int GetAmountOfPowerups ()
		{
			return powerupUnlockedTiers.Length;
		}

		public void SetUnlockTier (int powerup, int value)
		{
			powerupUnlockedTiers[powerup]=value;
		}

		public void BuyPowerup (PanelPowerup powerup)
		{
			Stat totalCurrency = StatManager.Instance.GetStatFromName ("TotalCurrency");

			// Charges the price of the next tier, since unlockedTier is both the count bought and
			// the index of the next tier; if the charge fails, nothing changes.
			if (!totalCurrency.TrySpendCurrency (powerup.powerupData.tiers [powerup.unlockedTier].price)) {
				Debug.Log ("not enought money.");
				return;
			}
			AudioController._.Purchase();
			Debug.Log ("Buy Powerup, amount:" + powerup.powerupData.tiers [powerup.unlockedTier].price);
			UpgradeTier (powerup.id);
			powerup.UpdatePanel ();
			GameEventManager.Instance.Notify ("Powerup", new GameEventArgs (powerup.id, powerup.unlockedTier));
			// Tiers are saved before the stats so the purchase and the spent currency are both
			// written.
			Save ();

			StatManager.Instance.SaveAllStats ();
		}

		void UpdateSaveKey (object sender, GameEventArgs args)
		{
			SaveManager.Save (ShowPowerupMenuIndicator (), PowerupSaveKeys.ShowMenuIndicator.identifier);
		}

		/// <summary>
		/// True when the currency covers the dearest next tier among powerups not yet maxed. For
		/// example, with next prices of 100 and 250 and a currency of 200, the result is false.
		/// </summary>
		public bool ShowPowerupMenuIndicator ()
		{
			int mostExpensive = GetMostExpensivePowerup ();

			if (mostExpensive == -1) {
				//No powerups left
				return false;
			}

			Stat totalCurrency = StatManager.Instance.GetStatFromName ("TotalCurrency");
			int currency = totalCurrency.value.GetValue<int> ();

			return (currency >= mostExpensive);
		}

		public int GetMostExpensivePowerup ()
		{
			// Stays -1 when every powerup is maxed, because maxed entries are skipped before their
			// tiers are read.
			int mostExpensive = -1;

			for (int i = 0; i < powerupSettings.GetPowerupsAmount (); i++) {
				if (powerupUnlockedTiers [i] < powerupSettings.powerups [i].tiers.Length && powerupSettings.powerups [i].tiers [powerupUnlockedTiers [i]].price > mostExpensive) {
					mostExpensive = powerupSettings.powerups [i].tiers [powerupUnlockedTiers [i]].price;
				}
			}

			return mostExpensive;
		}

		public int GetMaxUpgradeTier (int powerup)
		{
			// The tier count is also the highest value an unlocked tier can reach.
			return powerupSettings.powerups [powerup].tiers.Length;
		}

		public int GetAmountOfAvailableUnlocks ()
		{
			int count = 0;
			for (int i = 0; i < powerupSettings.GetPowerupsAmount (); i++) {
				count += GetMaxUpgradeTier (i);
			}
			return count;
		}

		public int GetAmountUnlocked ()
		{
			int count = 0;
			for (int i = 0; i < powerupSettings.GetPowerupsAmount (); i++) {
				count += GetUnlockedTier (i);
			}
			return count;
		}

		public void StartGame (object sender, GameEventArgs args)
		{
			countTilNextSpawn = GetNextInterval ();
		}

		public void AddPowerupSpawnPlatformCount ()
		{
			// Each platform counts as one step of the spawn countdown.
			ScoreIncreased (this, new GameEventArgs (1));
		}


		void ScoreIncreased (object sender, GameEventArgs args)
		{
			if (powerupActive) {
				//Powerup still left on the map
			} else {				
				// With a countdown of 3, the fourth call takes it to -1 and causes a spawn.
				countTilNextSpawn -= (int)args.GetArg (0);

				if (countTilNextSpawn < 0) {
					SpawnPowerup ();
					countTilNextSpawn = GetNextInterval ();
				}
			}
		}

		void SpawnPowerup ()
		{
			List<PowerupData> powerupsToSpawn = new List<PowerupData> ();
			Dictionary<PowerupData, int> powerupIndexes = new Dictionary<PowerupData, int> ();
			for (int i = 0; i < powerupSettings.GetPowerupsAmount (); i++) {
				// Spawn_Frequency powerups only change the spawn interval and are never picked up,
				// so they are left out, along with powerups that have no tier bought.
				if (powerupSettings.powerups [i].powerupType != PowerupType.Spawn_Frequency) {
					if (powerupUnlockedTiers [i] > 0) {
						// Maps the chosen data back to its index so the pickup can be given its
						// tier.
						powerupIndexes.Add (powerupSettings.powerups [i], i);
						powerupsToSpawn.Add (powerupSettings.powerups [i]);
					}
				}
			}

			if (powerupsToSpawn.Count > 0) {
				// Blocks the countdown until this flag is cleared again, for example by
				// StartIfNeeded.
				powerupActive = true;
				PowerupData p = powerupsToSpawn [Random.Range (0, powerupsToSpawn.Count)];
				GameObject prefab = GameObject.Instantiate (p.PickupPrefab);
				Powerup powerup = prefab.GetComponent<Powerup> ();
				powerup.SetData (p, powerupIndexes [p], powerupUnlockedTiers [powerupIndexes [p]]);
				Debug.Log ("Spawn Powerup:" + p.powerupName);
				activeObject = prefab;
			} else {
				Debug.Log ("No powerup to spawn!, no powerups unlocked yet.");
			}

		}

		public GameObject GetReadyPowerup ()
		{
			// Hands over the pickup only once; a second call returns null until another one
			// spawns.
			GameObject ret = activeObject;
			activeObject = null;
			return ret;
		}

		int GetNextInterval ()
		{
			float multiplier = 1;
			//calculate interval transform
			for (int i = 0; i < powerupSettings.GetPowerupsAmount (); i++) {
				PowerupData p = powerupSettings.GetPowerupData (i);
				if (p.powerupType == PowerupType.Spawn_Frequency && GetUnlockedTier (i) > 0) {	
					// Tier n uses tiers[n-1], the last tier bought. Several frequency powerups
					// multiply together, for example 0.8 × 0.5 = 0.4.
					multiplier *= p.tiers [GetUnlockedTier (i) - 1].value;
				}
			}
			Debug.Log ("GetNextInterval multiplier:" + multiplier + " minInterval:" + (powerupSettings.minInterval * multiplier) + " maxInterval:" + (powerupSettings.maxInterval * multiplier));
			// The float range is scaled and then truncated: a minimum of 10, a maximum of 20 and a
			// multiplier of 0.5 give a value from 5 up to 10.
			return (int)Random.Range (powerupSettings.minInterval * multiplier, powerupSettings.maxInterval * multiplier);
		}

		class PowerupSaveKeys : SaveIdentifier
		{
			public static readonly SaveKeyPair PowerupUnlockedTier = new SaveKeyPair ("PowerupModule__PowerupUnlockedTier", SaveObjectType.Integer);
			public static readonly SaveKeyPair ShowMenuIndicator = new SaveKeyPair ("PowerupModule__ShowMenuIndicator", SaveObjectType.Boolean);
		}
	}
}
