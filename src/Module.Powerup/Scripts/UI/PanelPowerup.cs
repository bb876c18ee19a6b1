/*
 * Drives one powerup's shop panel: title, icon, price, one indicator per tier, description and buy
 * button, all based on the tier unlocked in PowerupManager. SetupPanel must run first, because it
 * stores id and powerupData and builds the indicator list that UpdatePanel only toggles. Pressing
 * buy asks PowerupManager to buy, then refreshes the panels through PowerupScreen.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using UnityEngine.UI;
using Alrenix.Framework;
using Alrenix.Framework.Utility;

namespace Alrenix.Module.Powerup
{
	public class PanelPowerup : MonoBehaviour
	{

		public Image powerupIcon;

		public Text powerupTitle;

		public Text powerupDescription;

		public Text cost;

		public Button buyButton;

		public Text buyButtonText;

		public GameObject buyButtonCheckmark;

		public GameObject indicatorPrefab;

		public GameObject indicatorListParent;

		public int id;

		public PowerupData powerupData;

		public int unlockedTier;

		List<GameObject> indicators;

		public AlrenixAnimator[] animators;

		public void SetupPanel(PowerupData powerupData, int id)
		{
			powerupTitle.text = powerupData.powerupName;

			powerupIcon.sprite = powerupData.icon;

			cost.text = powerupData.tiers[0].price.ToString();

			unlockedTier = PowerupManager.Instance.GetUnlockedTier(id);

			this.id = id;

			// The field must be set before the helpers below, which read this.powerupData rather
			// than the parameter.
			this.powerupData = powerupData;

			SetIndicators();

			SetDescription();

			SetBuyButton();
		}

		void SetDescription()
		{
			// With 3 tiers: 0 shows the locked text, 1 or 2 shows the powerup's description, and 3
			// or more shows the maxed text.
			if (unlockedTier == 0)
			{
				powerupDescription.text = PowerupManager.Instance.powerupSettings.lockedDescription;
			} 
			else if(unlockedTier < powerupData.tiers.Length)
			{
				powerupDescription.text = powerupData.Description;
			}
			else
			{
				powerupDescription.text  = PowerupManager.Instance.powerupSettings.maxedDescription;
			}
		}

		/// <summary>
		/// Animates the backwards.
		/// </summary>
		/// <returns>The backwards wait time.</returns>
		internal float AnimateBackwards()
		{
			float waitTime = 0;

			for (int i = 0; i < animators.Length; i++)
			{
				// Returns the sum of all durations, not the longest, even though every reverse
				// animation is started in this same pass.
				waitTime += animators[i].TotalDuration(true);

				animators[i].DoAnimateBackwardsWithoutDelay();
			}

			return waitTime;
		}

		/// <summary>
		/// Updates the panel.
		/// </summary>
		public void UpdatePanel()
		{
			unlockedTier = PowerupManager.Instance.GetUnlockedTier(id);

			UpdateIndictors();

			SetDescription();

			SetBuyButton();
		}

		void SetBuyButton()
		{
			if (unlockedTier < powerupData.tiers.Length)
			{
				// unlockedTier indexes the next tier to buy: with 1 tier unlocked, the button
				// shows tiers[1].price.
				buyButtonText.text = powerupData.tiers[unlockedTier].price.ToString();

			}
			else//Powerup is maxed
			{
				buyButton.gameObject.SetActive(false);
				buyButtonCheckmark.SetActive(true);
				buyButtonCheckmark.GetComponent<AlrenixAnimator>().DoAnimate();
			}
		}

		public void BuyButtonPressed()
		{
			PowerupManager.Instance.BuyPowerup(this);
			PowerupScreen._.UpdatePanels();
		}

		public void SetIndicators()
		{
			RemoveIndicators();

			for (int i = 0; i < powerupData.tiers.Length; i++)
			{
				GameObject list_item = Instantiate(indicatorPrefab, indicatorListParent.transform, false);

				if (list_item.GetComponent<PanelIndicator>())
				{
					// Indicators before unlockedTier are full: 2 unlocked out of 4 fills the first
					// two.
					list_item.GetComponent<PanelIndicator>().SetIndictator((i < unlockedTier));

					// UpdateIndictors expects one entry per tier, so every indicator prefab needs
					// a PanelIndicator.
					indicators.Add(list_item);

				}
				else
				{
					Debug.LogWarning("No panelindicator attached to powerup panel!");
				}
			}
		}


		void UpdateIndictors()
		{
			for (int i = 0; i < powerupData.tiers.Length; i++)
			{
				indicators[i].GetComponent<PanelIndicator>().SetIndictator((i < unlockedTier));
			}
		}

		public void RemoveIndicators()
		{
			for (int i = 0; i < indicatorListParent.transform.childCount; i++)
			{
				// Destroy is deferred to the end of the frame, so childCount stays fixed and each
				// child is reached.
				Destroy(indicatorListParent.transform.GetChild(i).gameObject);
			}
			indicators = new List<GameObject>();
		}

	}
}
