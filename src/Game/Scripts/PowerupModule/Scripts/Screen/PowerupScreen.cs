/*
 * Runs the powerup shop screen, which is reached through the static _ instance. Opening it shows
 * the first child and enables the CanvasGroup. It then rebuilds one panel per configured powerup
 * and animates the panels in one after another. Closing plays the animations in reverse before
 * hiding the screen. A rewarded-ad button works in two presses: the first plays an ad, whose
 * reward callback shows a claim button, and the second press requests the currency reward through
 * an event and refreshes which buy buttons are enabled.
 */
using System.Collections;
using System.Collections.Generic;
using Alrenix.Framework.Events;
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;
using UnityEngine;
using UnityEngine.UI;
using Alrenix.Framework;
using DG.Tweening;

namespace Alrenix.Module.Powerup
{
public class PowerupScreen : MonoBehaviour
{
	public static PowerupScreen _;

	public GameObject powerupPanelPrefab;
	public RectTransform powerupPanelFrame;
	List<GameObject> panels;
	public float delayBetweenPanels = 0.1f;

	public Color[] AlternatingColors;

	public AlrenixAnimator[] animations;

	public GameObject RewardButton;
	public GameObject RewardSubButton;
	public GameObject RewardClaimButton;
	public DOTweenAnimation ClaimAnimation;
	public ParticleSystem RewardParticles;
	bool IsActive = false;
	void Awake ()
	{
		_ = this;
	}

	public void OpenMenu ()
	{
		IsActive = true;
		// Stops any close animation still running so that its DoClose cannot hide the menu just
		// opened.
		StopAllCoroutines ();
		transform.GetChild (0).gameObject.SetActive (true);

		CanvasGroup group = GetComponent<CanvasGroup> ();
		if (group)
		{
			group.interactable = true;
			group.blocksRaycasts = true;
		}
		foreach (AlrenixAnimator anim in animations) {
			anim.DoAnimate ();
		}

		OnMenuOpen ();
	}

	protected void OnMenuOpen ()
	{
		StartCoroutine (CreatePanelsWithDelays ());
	}

	void CreatePowerupPanel (PowerupData powerupData, int id)
	{
		GameObject powerupPanel = Instantiate (powerupPanelPrefab, powerupPanelFrame, false);
		powerupPanel.transform.localScale = Vector3.one;
		panels.Add (powerupPanel);
		powerupPanel.SetActive (false);
		powerupPanel.GetComponent<PanelPowerup> ().SetupPanel (powerupData, id);
		// Colors cycle by id, so with two colors, id 3 gets color 1.
		powerupPanel.GetComponent<Image> ().color = AlternatingColors [id % AlternatingColors.Length];
	}

	IEnumerator CreatePanelsWithDelays ()
	{
		Debug.Log ("IEnumerator CreatePanelsWithDelays started!");
		// A fresh list keeps panels[i] matching powerup i, which UpdatePanels relies on.
		panels = new List<GameObject> ();
		// Destroy takes effect later in the frame, so the children stay in place while this loop
		// runs by index.
		RemovePowerups ();
		for (int i = 0; i < PowerupManager.Instance.powerupSettings.GetPowerupsAmount (); i++) {
			CreatePowerupPanel (PowerupManager.Instance.powerupSettings.GetPowerupData (i), i);
			panels [i].SetActive (true);
		}
		// Runs after every panel exists, because it indexes panels by powerup.
		UpdatePanels ();
		for (int i = 0; i < PowerupManager.Instance.powerupSettings.GetPowerupsAmount (); i++) {
			panels [i].GetComponent<AlrenixAnimator> ().DoAnimate ();
			yield return new WaitForSeconds (delayBetweenPanels);
		}

	}

	public void RemovePowerups ()
	{

		for (int i = 0; i < powerupPanelFrame.transform.childCount; i++) {
			Destroy (powerupPanelFrame.transform.GetChild (i).gameObject);
		}
	}

	public void UpdatePanels ()
	{
		int val = StatManager.Instance.GetStatFromName ("TotalCurrency").value.GetValue<int> ();
		for (int i = 0; i < PowerupManager.Instance.powerupSettings.GetPowerupsAmount (); i++) {
			PanelPowerup panel = panels [i].GetComponent<PanelPowerup> ();

			//check if not maxed;
			if (panel.unlockedTier >= panel.powerupData.tiers.Length) {
				//powerup maxed
				continue;
			}

			int price = panel.powerupData.tiers [panel.unlockedTier].price;



			if (price > val) {
				panel.buyButton.interactable = false;
				panel.buyButton.GetComponent<LoadAnimationRuntimeEventTrigger> ().Disable ();
			} else {
				panel.buyButton.interactable = true;
				panel.buyButton.GetComponent<LoadAnimationRuntimeEventTrigger> ().Enable ();
			}
		}
	}

	IEnumerator AnimateReverse ()
	{
		if (panels != null) {
			// Panels animate out from last to first, the reverse of opening.
			for (int i = panels.Count - 1; i >= 0; i--) {            
				panels [i].GetComponent<PanelPowerup> ().AnimateBackwards ();
				yield return new WaitForSeconds (delayBetweenPanels);
			}
			yield return new WaitForSeconds (delayBetweenPanels);
		}
		foreach (AlrenixAnimator anim in animations) {
			anim.DoAnimateBackwardsWithoutDelay ();
		}
		yield return new WaitForSeconds (0.5f);

		DoClose ();
	}

	public void CloseMenu ()
	{
		// Cancels a panel build or close already in progress before starting a new close.
		StopAllCoroutines ();
		StartCoroutine (AnimateReverse ());
	}

	void DoClose ()
	{
		IsActive = false;
		CanvasGroup group = GetComponent<CanvasGroup> ();
		if (group)
		{
			group.interactable = false;
			group.blocksRaycasts = false;
		}

		transform.GetChild (0).gameObject.SetActive (false);
	}

	public void RewardVideoForMoney () {
		// While the claim button is hidden, a press starts the ad, and if no ad is ready nothing
		// happens.
		if (!RewardClaimButton.activeSelf){
			//Activate
			if (Ads._.RewardAdReady())
			{
				// Clears any handler left over from an earlier ad so only the reward callback
				// applies.
				Ads._.OnNoRewardAction = null;
                Ads._.OnRewardAction = RewardClaimable;
                Ads._.PlayRewardedAd();
			}
		} else {
			RewardMoney();
		}
	}

	public void RewardClaimable () {
		ScoreController._.runCounter = 0;
		RewardSubButton.SetActive(false);
		RewardClaimButton.SetActive(true);
		ClaimAnimation.DORestart();
	}

	public void RewardMoney () {
        // Sends the ad reward amount and the video source to whoever handles the currency event.
        GameEventManager.Instance.Notify("RewardTotalCurrency", new GameEventArgs(new object[] { CommonConstants.moneyRewardPerAd, Constants.TOTAL_CURRENCY_EVENT_SOURCE.VIDEO }));
		AudioController._.CurrencyReward();

		RewardClaimButton.SetActive(false);
		RewardSubButton.SetActive(true);
		ClaimAnimation.DORewind();
		// Each particle system is stopped, cleared and replayed, so the burst restarts even if it
		// is still playing.
		foreach (ParticleSystem ps in RewardParticles.GetComponentsInChildren<ParticleSystem>())
		{
			ps.Stop(true);
			ps.Clear(true);
            ps.Play(true);
		}
		
		if (!Ads._.RewardAdReady()) {
			// The reward button is hidden once no further ad is ready.
			RewardButton.SetActive(false);
		}
		UpdatePanels();
	}

	void Update () {
		if (IsActive)
	        {
	            if (Input.GetKeyDown(KeyCode.Escape))
	            {
					CloseMenu();
					// Escape returns to the main menu while the screen is open.
					MainMenu._.OpenMenu();
	            }
	        }
	}
}
}
