/*
 * Drives the main menu panel. OpenMenu enables it and restarts its DOTween animations, OnClose
 * plays them backwards, and Close rewinds them and hides the panel half a second later. Each
 * enable after the first re-checks TotalCurrency to pulse or rewind the character and powerup
 * buttons. Start does the first check and open once, and when ads are on it fetches or shows a
 * promo square on a three-run cycle. Escape asks to quit through a native dialog.
 */
using UnityEngine;
using Alrenix.Framework.Events;
using Alrenix.Framework.Stats;
using Alrenix.Module.Powerup;
using Alrenix.Framework.Utility;
using VoxelBusters.NativePlugins;

using UnityEngine.SceneManagement;
using Alrenix.Module.IAP;
using Alrenix.Module.Leaderboard;

using Alrenix.Module.Character;

public class MainMenu : MonoBehaviour 
{
	public static MainMenu _;

	public Texture2D[] ShareImages;
	
	/// <summary>
	/// Fractions of the screen: Start scales x by Screen.width and y by Screen.height, so (0.5,
	/// 0.1) on a 1080x1920 screen is (540, 192).
	/// </summary>
	public Vector2 ketchappSquarePosition;

	public DG.Tweening.DOTweenAnimation CharacterButtonAnimation;
	public DG.Tweening.DOTweenAnimation PowerupButtonAnimation;
	
	/// <summary>
	/// Still false during the first OnEnable, which Unity runs before Start, so Start makes the
	/// first currency check itself.
	/// </summary>
	private bool hasStarted = false;
	
	void OnEnable()
	{
		
		
        SingletonClass<GameEventManager>.Instance.Notify("OnMenuOpened", new GameEventArgs());
		
		if( hasStarted ) {
		
			Stat currency = StatManager.Instance.GetStatFromName("TotalCurrency");
		
		
			bool hasRandomCharacter = CharacterManager.Instance.CanUnlockRandomCharacter();
			bool enoughCurrency = currency.HasCurrency(CharacterManager.Instance.CharacterBuyCost);
		
			if (hasRandomCharacter && enoughCurrency)
			{
				CharacterButtonAnimation.DORestart(false);
			}
			else
			{
				CharacterButtonAnimation.DORewind();
			}
		
			int mostExpensivePowerup = PowerupManager.Instance.GetMostExpensivePowerup();
		
			int currencyAmount = currency.value.GetValue<int>();
		
			// Example: 150 against a top price of 120 pulses; 80 against 60 does not, being under
			// the 100 floor; a top price of 0 never pulses.
			bool enoughCurrencyForPowerup = currencyAmount >= mostExpensivePowerup && mostExpensivePowerup > 0 && currencyAmount >= 100;
		
			if (enoughCurrencyForPowerup)
			{
				PowerupButtonAnimation.DORestart(false);
			}
			else
			{
				PowerupButtonAnimation.DORewind();
			}
		}
		
	}
	
	public void OpenMenu()
	{		
		gameObject.SetActive(true);
		
		foreach( var animator in GetComponentsInChildren<DG.Tweening.DOTweenAnimation>() ) {
			
			// Tweens with these ids are skipped here, in OnClose and in Close.
			if( animator.id != "buttonPress" && animator.id != "onEnoughCurrency") {
				animator.DORestart(false);
			}
			
		}
	}
	
	public void OnClose()
	{
		SingletonClass<GameEventManager>.Instance.Notify("OnMenuClosed", new GameEventArgs());
		
		// The delay lets the backward tweens play before Close rewinds them.
		Invoke("Close", 0.5f);
		
		KetchappPromo.RemoveKetchappSquare();
		
		foreach( var animator in GetComponentsInChildren<DG.Tweening.DOTweenAnimation>() ) {
			if( animator.id != "buttonPress" && animator.id != "onEnoughCurrency") {
			  animator.DOComplete();
			  animator.DOPlayBackwards();
			}
		}	
		
	}
	
	public void Close()
	{
		
		foreach( var animator in GetComponentsInChildren<DG.Tweening.DOTweenAnimation>() ) {
			if( animator.id != "buttonPress" && animator.id != "onEnoughCurrency") {
				animator.DORewind();
			}
		}
		
		gameObject.SetActive(false);
		
	}
	
    public void DoBuyIAP()
    {
        IAPManager.Instance.BuyProduct(0);
    }
	
	public void DoOpenLeaderboard()
	{
		Leaderboards.Instance.TryOpenLeaderboard();
	}
	
	public void DoShare()
	{
		ShareManager._.SaveScreenshot();
	}

    void Awake()
    {
        _ = this;
    }

    // Use this for initialization
    void Start()
    {
		if( hasStarted == false ) {
			hasStarted = true;
			
			OnEnable();
			OpenMenu();
		}
		
		if( Ads._.adsEnabled ) {
			// Fetches on runs 1, 4 and 7 and shows on runs 3, 6 and 9; run 0 shows nothing.
			if( ScoreController._.runCounter % 3 == 1 ) {
				KetchappPromo.FetchKetchappSquare();
			}
			
			if( ScoreController._.runCounter % 3 == 0 && ScoreController._.runCounter > 0) {
				KetchappPromo.ShowKetchappSquare(ketchappSquarePosition.x * Screen.width, ketchappSquarePosition.y * Screen.height);
			}
		}

	}

    // Update is called once per frame
    void Update()
    {
        if( SettingsMenu.IsActive == false && CharacterSelect.IsActive == false && Input.GetKeyDown(KeyCode.Escape) ) {
			NPBinding.UI.ShowAlertDialogWithMultipleButtons("Quit Game?", "Are you sure you want to stop playing?", new string[]{
				"Yes","No"
			}, EscapeResult);
		}
    }
	
	private void EscapeResult(string _buttonPressed)
	{
		switch(_buttonPressed) {
			case("Yes"):
				Application.Quit();
				break;
		}
	}


	private void OnFinishedSharing(eShareResult result)
	{
		Debug.Log(result);
	}
}
