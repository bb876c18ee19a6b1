/*
 * Drives the character selection menu. It restores and saves the chosen character through ES2,
 * opens and closes the menu with DOTween animations, and keeps the buy and rewarded-ad buttons in
 * step with the player's TotalCurrency stat. Buying spends currency, unlocks a random character
 * through CharacterManager, waits for the unlock machine to finish, scrolls the
 * CharacterSelectScroll to the new item and raises the price. Rewarded ads take two presses: the
 * first plays the ad, whose callback shows a claim button, and the second pays out.
 */
using UnityEngine;
using System.Collections;
using Alrenix.Framework;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Events;
using Alrenix.Framework.Stats;
using UnityEngine.UI;
using DG.Tweening;

namespace Alrenix.Module.Character
{
	public class CharacterSelect : MonoBehaviour
	{
		/// <summary>
		/// Assigned in Awake to the most recently awakened instance; CharacterSelectPanel and other
		/// scripts reach the menu through it.
		/// </summary>
		public static CharacterSelect _;

		[Header ("Character Select")]
		public CharacterItem SelectedCharacter;
		/// <summary>
		/// When true, GetSelectedCharacter returns null instead of SelectedCharacter;
		/// ToggleRandomCharacter sets it.
		/// </summary>
		public bool SelectRandomCharacter;

		public GameObject CharacterBuyButton;

        public GameObject RewardButton;
        public GameObject RewardSubButton;
        public GameObject RewardClaimButton;
        public GameObject RewardParticles;

		public Text CharacterBuyText;

		public CharacterSelectPanel panel;
		public CharacterSelectScroll scroll;

		public DOTweenAnimation CharacterBuyAnimation;
		public DOTweenAnimation CharacterRewardAnimation;
        public DOTweenAnimation CharacterClaimAnimation;

		private Color GrayColor = new Color(0.5f, 0.5f, 0.5f, 1);

		private bool hasStarted;

        /// <summary>
        /// Holds the buy button's own Image color, captured the first time the button is grayed
        /// out, so it can be restored once the player can afford a character again; normalColorSet
        /// stops a later capture from storing the gray instead.
        /// </summary>
        private Color normalColor;
        private bool normalColorSet;

		void Awake ()
		{
			_ = this;
		}

        private static string currentCharacterKey = "currentCharacterKey";

		void OnDestroy () 
		{
			if (SelectedCharacter != null) { 
				// The ID saved under currentCharacterKey is read back in Start on the next load.
				ES2.Save (SelectedCharacter.ID, currentCharacterKey);
				Debug.Log ("Id saved: " + SelectedCharacter.Name);
			}
		}

		void Start ()
		{
			CharacterBuyText.text = CharacterManager.Instance.CharacterBuyCost.ToString ();
			// OnMenuOpen only replays tweens once this is set, because the attention animations it
			// uses are resolved below.
			hasStarted = true;

			if (ES2.Exists (currentCharacterKey)) {
				SelectedCharacter = CharacterManager.Instance.CharacterSettings.GetCharacterFromID (ES2.Load<int> (currentCharacterKey));
				Debug.LogWarning ("Setting saved character " + SelectedCharacter.Name);
				PlayerSetupManager._.SetupCharacter ();
			}

			// The inspector fields may point at any DOTweenAnimation on their GameObjects. These
			// loops swap in the component whose id is "attention", taking the last one if several
			// match and keeping the assigned one if none does.
			DOTweenAnimation[] doTweenAnimations = CharacterRewardAnimation.gameObject.GetComponents < DOTweenAnimation> ();
			foreach (DOTweenAnimation d in doTweenAnimations) {

				if (d.id == "attention") {
					CharacterRewardAnimation = d;
				}
			}

			doTweenAnimations = CharacterBuyAnimation.gameObject.GetComponents <DOTweenAnimation> ();
			foreach (DOTweenAnimation d in doTweenAnimations) {
				if (d.id == "attention") {
					CharacterBuyAnimation = d;
				}
			}
		}
        /// <summary>
        /// Static, so all instances share it; it is true from OnMenuOpen until DoClose runs half a
        /// second after CloseMenu.
        /// </summary>
        [HideInInspector]
        public static bool IsActive = false;
		void Update ()
		{
			if (IsActive && Input.GetKeyDown (KeyCode.Escape)) {
                CloseMenu();
				MainMenu._.OpenMenu ();
			}
		}

		protected void OnMenuOpen ()
		{
			IsActive = true;

			Stat totalCurrency = StatManager.Instance.GetStatFromName("TotalCurrency");

			AudioController._.SettingsIn ();

			// The buy button is hidden when nothing is left to unlock. Otherwise it is shown, but
			// grayed out and made non-interactable while TotalCurrency is below CharacterBuyCost.
			if (CharacterManager.Instance.CanUnlockRandomCharacter() == false) {
				CharacterBuyButton.SetActive (false);
			} else {
				CharacterBuyButton.SetActive (true);

				if (!totalCurrency.HasCurrency(CharacterManager.Instance.CharacterBuyCost)) {
                    if (!normalColorSet)
                    {
                        normalColor = CharacterBuyButton.GetComponent<Image>().color;
                        normalColorSet = true;
                    }
					CharacterBuyButton.GetComponent<Image> ().color = GrayColor;
					CharacterBuyButton.GetComponent <Button> ().interactable = false;
				} else {
                    if (normalColorSet)
                    {
                        CharacterBuyButton.GetComponent<Image>().color = normalColor;
                    }
					CharacterBuyButton.GetComponent <Button> ().interactable = true;
				}
			}

			// On opens after Start, replays every child tween except the press and attention ones.
			// It then gives the attention pulse to the buy button when a purchase is possible and
			// to the reward button otherwise, rewinding the other one.
			if (hasStarted) {
                DOTweenAnimation[] components = GetComponentsInChildren<DOTweenAnimation>();
                foreach (DOTweenAnimation d in components)
                {
                    if (d.id != "buttonPress" && d.id != "attention")
                    {
                        Debug.Log("Playing animation " + d.id);
                        d.DORestart(false);
                    }
                }

				if (CharacterManager.Instance.CanUnlockRandomCharacter() 
					&& totalCurrency.HasCurrency(CharacterManager.Instance.CharacterBuyCost))
				{
					CharacterBuyAnimation.DORestart (false);
					CharacterRewardAnimation.DORewind ();
				}
				else
				{
					CharacterRewardAnimation.DORestart (false);
					CharacterBuyAnimation.DORewind ();
				}
			}

            if (!Ads._.RewardAdReady())
            {
				RewardButton.SetActive (false);
			} else {
				RewardButton.SetActive (true);
			}

            // Returns the rewarded-ad flow to its first step, so a claim state left over from an
            // earlier open is dropped.
            RewardSubButton.SetActive(true);
            RewardClaimButton.SetActive(false);
            CharacterClaimAnimation.DORewind();
		}


		public CharacterItem GetSelectedCharacter ()
		{
			// Callers receive null while random selection is on.
			if (SelectRandomCharacter) {
				return null;
			} else {
				return SelectedCharacter;
			}
		}

		public void ToggleRandomCharacter (bool setting)
		{
			Debug.Log ("Random character set: " + setting);
			SelectRandomCharacter = setting;
		}

		public void UnlockCharacterForCurrency ()
		{
			Stat totalCurrency = StatManager.Instance.GetStatFromName("TotalCurrency");
            // Read before spending, so both log lines below report the balance from before the
            // purchase.
            int currency = totalCurrency.value.GetValue<int>();

			if (CharacterManager.Instance.CanUnlockRandomCharacter ()) {
                // TrySpendCurrency both checks and deducts; the unlock coroutine starts only when
                // it succeeds.
                if (!totalCurrency.TrySpendCurrency(CharacterManager.Instance.CharacterBuyCost))
                {
					Debug.Log ("Could not unlock character; player has too little currency: required " + CharacterManager.Instance.CharacterBuyCost + ", available " + currency);
				} else {
					Debug.Log ("Sufficient currency to buy character: required " + CharacterManager.Instance.CharacterBuyCost + ", available " + currency);
                    Debug.Log ("Bought character; currency now available is " + totalCurrency.value.GetValue<int>());
					StartCoroutine (UnlockCharacterCoroutine ());

				}
			} else {
				Debug.Log ("Could not unlock character; no characters to unlock!");
			}
		}

		IEnumerator UnlockCharacterCoroutine ()
		{
			CharacterRewardAnimation.DORewind ();
			CharacterBuyAnimation.DORewind ();

			// After the unlock, waits until the unlock machine is no longer active, then scrolls
			// to the new character and raises the cost by the "IncreasePrice" entry of the
			// settings' PriceItem. Example: a cost of 100 with an increase of 50 makes the next
			// purchase cost 150.
			CharacterItem characterItem = CharacterManager.Instance.UnlockRandomCharacter (-1, true);
			if (characterItem != null) {
				yield return new WaitWhile (() => CharacterUnlockMachine.Instance.IsActive);  

				scroll.GoToCharacterID (panel.GetCharacterArrayPos (characterItem));


                CharacterManager.Instance.CharacterBuyCost += CharacterManager.Instance.CharacterSettings.PriceItem.GetPrice("IncreasePrice");
				CharacterBuyText.text = CharacterManager.Instance.CharacterBuyCost.ToString ();

			}

            // Runs whether or not a character came back. It refreshes the buy button and hides it
            // once nothing is left to unlock.
            DoButtonCheck();
            if (CharacterManager.Instance.CanUnlockRandomCharacter() == false)
            {
                CharacterBuyButton.SetActive(false);
            }
		}

        public void RewardVideoForMoney()
        {
            // First press: if the claim button is hidden and an ad is ready, clears the no-reward
            // callback, registers RewardClaimable and plays the ad; with no ad ready it does
            // nothing. Second press, with the claim button showing, pays out through RewardMoney.
            if (!RewardClaimButton.activeSelf)
            {
                if (Ads._.RewardAdReady())
                {
                    Ads._.OnNoRewardAction = null;
                    Ads._.OnRewardAction = RewardClaimable;
                    Ads._.PlayRewardedAd();
                }
            }
            else
            {
                RewardMoney();
            }
        }

        public void RewardClaimable()
        {
            // Resets the score controller's run counter, then switches the reward button to its
            // claim state and starts the claim animation.
            ScoreController._.runCounter = 0;
            RewardSubButton.SetActive(false);
            RewardClaimButton.SetActive(true);
            CharacterClaimAnimation.DORestart(false);
        }

		public void RewardMoney ()	
		{
			// The currency is not added here; it is sent as a "RewardTotalCurrency" game event
			// carrying the per-ad amount and Stat.RewardCode.
			GameEventManager.Instance.Notify ("RewardTotalCurrency", new GameEventArgs (CommonConstants.moneyRewardPerAd, Stat.RewardCode));

			AudioController._.CurrencyReward ();

            RewardClaimButton.SetActive(false);
            RewardSubButton.SetActive(true);
            CharacterClaimAnimation.DORewind();

			// Stop and Clear before Play restart each particle system from empty, even while an
			// earlier burst is still playing; the true arguments apply this to child systems too.
			foreach (ParticleSystem p in RewardParticles.GetComponentsInChildren<ParticleSystem>()) {
				p.Stop (true);
				p.Clear (true);
				p.Play (true);
			}
            if (!Ads._.RewardAdReady())
            {
                RewardButton.SetActive(false);
            }			
			// Re-evaluates the buy button now that the balance has grown.
			DoButtonCheck ();
		}

		/// <summary>
		/// Repeats the affordability check and attention-animation choice from OnMenuOpen, but only
		/// while the buy button is active; purchases and rewards call it after the balance changes.
		/// </summary>
		public void DoButtonCheck ()
		{
			if (CharacterBuyButton.activeSelf) {
				Stat totalCurrency = StatManager.Instance.GetStatFromName("TotalCurrency");

				if (!totalCurrency.HasCurrency(CharacterManager.Instance.CharacterBuyCost)) {
					if (!normalColorSet) {
						normalColor = CharacterBuyButton.GetComponent<Image> ().color;
						normalColorSet = true;
					}
					CharacterBuyButton.GetComponent <Button> ().interactable = false;
					CharacterBuyButton.GetComponent<Image> ().color = GrayColor;
				} else {
					if (normalColorSet) {
						CharacterBuyButton.GetComponent<Image> ().color = normalColor;
					}
					CharacterBuyButton.GetComponent <Button> ().interactable = true;
				}

				bool hasRandomCharacter = CharacterManager.Instance.CanUnlockRandomCharacter ();
				bool enoughCurrency = totalCurrency.HasCurrency (CharacterManager.Instance.CharacterBuyCost);

				if (hasRandomCharacter && enoughCurrency) {
					CharacterBuyAnimation.DORestart (false);
					CharacterRewardAnimation.DORewind ();
				} else {
					CharacterRewardAnimation.DORestart (false);
					CharacterBuyAnimation.DORewind ();
				}
			}

		}

		public void OpenMenu ()
		{
			// Child 0 holds the menu contents; it is shown before OnMenuOpen so its tweens can
			// play.
			transform.GetChild (0).gameObject.SetActive (true);
			OnMenuOpen ();
		}

		public void CloseMenu ()
		{
			// DoClose runs after 0.5 seconds so the reversed tweens can play out first.
			// PlayerSetupManager then rebuilds the character from the selection made in the menu.
			Invoke ("DoClose", 0.5f);
			AudioController._.SettingsOut ();
            PlayerSetupManager._.SetupCharacter();

			DOTweenAnimation[] components = GetComponentsInChildren <DOTweenAnimation> ();
			foreach (DOTweenAnimation d in components) {
                if (d.id != "buttonPress" && d.id != "attention")
                {
                    // DOComplete jumps each tween to its end first, so DOPlayBackwards plays the
                    // full reverse even if the opening animation was still running.
                    d.DOComplete();
                    d.DOPlayBackwards();
                }
			}
		}

		private void DoClose ()
		{
			DOTweenAnimation[] components = GetComponentsInChildren <DOTweenAnimation> ();
			foreach (DOTweenAnimation d in components) {
                if (d.id != "buttonPress" && d.id != "attention")
                {
                    // Rewinding returns the tweens to their start state before child 0 is hidden,
                    // so the next OpenMenu restarts them from the beginning.
                    d.DORewind();
                }
			}
			transform.GetChild (0).gameObject.SetActive (false);
			IsActive = false;
		}
	}
}
