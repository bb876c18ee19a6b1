/*
 * Drives banner, interstitial and rewarded ads through the Heyzap SDK from one persistent
 * singleton. Awake keeps the first instance and applies the saved "AdsFree" flag, and Start starts
 * the SDK, the polling coroutines and the display listeners. The coroutines fetch ads every few
 * seconds so that a later Play call finds one ready. A rewarded ad runs through PlayRewardedAd,
 * then the incentivized listener, then one of the three Do*Action handlers, and these share
 * RewardTimer, _didDoReward and _isPlayingRewardedAd. Promotion callbacks arrive in
 * KetchappListener and toggle _doNotShowBanner, which suppresses the bottom banner while a
 * promotion is on screen.
 */
using Heyzap;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Ads : MonoBehaviour
{
	/// <summary>
	/// Singleton instance, set in Awake; any later copy destroys its own GameObject.
	/// </summary>
	public static Ads _;

	/// <summary>
	/// When true, Awake ignores a saved ads-free flag and Start opens the mediation test suite.
	/// </summary>
	public bool OpenMediationSuiteOnLaunch;

	[HideInInspector]
	public UnityAction OnRewardAction;

	[HideInInspector]
	public UnityAction OnNoRewardAction;

	/// <summary>
	/// Seconds left before Update calls DoNoResponseAction. It is set to 3 on the rewarded "show"
	/// event and zeroed by each result handler.
	/// </summary>
	private float RewardTimer;

	/// <summary>
	/// Makes sure OnRewardAction runs at most once per rewarded show, whether the completion
	/// callback or the timeout comes first.
	/// </summary>
	private bool _didDoReward;

	public string HeyzapID = string.Empty;

	private bool _isPlayingRewardedAd;

	private bool _doNotShowBanner;

	private bool _gotResponseFromKetchapp;

	[HideInInspector]
	public bool didShowKetchapp;

	/// <summary>
	/// Master mixer volume saved when rewarded-ad audio starts, so it can be restored when that
	/// audio finishes.
	/// </summary>
	private float bufferVolumeMusic;

	private bool _adsEnabled = true;

	public bool adsEnabled
	{
		get
		{
			return this._adsEnabled;
		}
		set
		{
			this._adsEnabled = value;
			// Disabling stops every coroutine, the fetch loops included, then restarts only the
			// reward loop, so rewarded ads still work with ads turned off.
			if (!value)
			{
				PlayerPrefs.SetInt("AdsFree", 1);
				base.StopAllCoroutines();
				HZBannerAd.Hide();
				base.StartCoroutine(this.RewardRoutine());
			}
			else
			{
				PlayerPrefs.SetInt("AdsFree", 0);
				this.PlayBannerAd();
				base.StartCoroutine(this.BannerRoutine());
				base.StartCoroutine(this.KetchappCheckRoutine());
				base.StartCoroutine(this.InterstitialRoutine());
				base.StartCoroutine(this.RewardRoutine());
			}
		}
	}

	public void FreeRemoveAds()
	{
		Ads._.adsEnabled = false;
	}

	private void Awake()
	{
		if (Ads._ != null)
		{
			UnityEngine.Object.DestroyImmediate(base.gameObject);
			return;
		}
		Ads._ = this;
		int adsFree = PlayerPrefs.GetInt("AdsFree", 0);
		// Assigns the property rather than the field, so the setter's side effects run: the banner
		// is hidden and the reward loop starts.
		if (adsFree > 0 && !OpenMediationSuiteOnLaunch)
		{
			this.adsEnabled = false;
			return;
		}
		
	}

	private void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		HeyzapAds.Start(this.HeyzapID, HeyzapAds.FLAG_NO_OPTIONS);
		// The reward loop starts whether or not ads are enabled; the other loops need adsEnabled.
		base.StartCoroutine(this.RewardRoutine());
		if (this.adsEnabled)
		{
			base.StartCoroutine(this.BannerRoutine());
			base.StartCoroutine(this.InterstitialRoutine());
			base.StartCoroutine(this.KetchappCheckRoutine());
			if (this.OpenMediationSuiteOnLaunch)
			{
				HeyzapAds.ShowMediationTestSuite();
			}
		}
		HZInterstitialAd.SetDisplayListener(delegate(string adState, string adTag)
		{
			Debug.Log("heyzap: interstitial: " + adState + ", " + adTag);
			switch (adState)
			{
			case "show":
				// Fetches the next interstitial as soon as one is shown, so IsAvailable is likely
				// true by the next PlayInterstitialAd.
				HZInterstitialAd.Fetch();
				break;
			}
		});
		HZIncentivizedAd.SetDisplayListener(delegate(string adState, string adTag)
		{
			Debug.Log("heyzap: incentivized: " + adState + ", " + adTag);
			switch (adState)
			{
			case "show":
				// Starts the 3 second window. If neither incentivized result arrives before it
				// runs out, Update calls DoNoResponseAction, which grants the reward.
				this._didDoReward = false;
				Debug.Log("heyzap: call Show and set timer");
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				this.RewardTimer = 3f;
				Handheld.StartActivityIndicator();
				HZIncentivizedAd.Fetch();
				break;
			case "incentivized_result_incomplete":
				this.DoNoRewardAction();
				break;
			case "incentivized_result_complete":
				this.DoRewardAction();
				break;
			case "audio_starting":
				// The saved value is reused on "audio_finished"; -80 dB effectively silences the
				// game while the ad plays sound.
				AudioController._.mixer.GetFloat("MasterVolume", out this.bufferVolumeMusic);
				AudioController._.mixer.SetFloat("MasterVolume", -80f);
				break;
			case "audio_finished":
				AudioController._.mixer.SetFloat("MasterVolume", this.bufferVolumeMusic);
				break;
			}
		});
		HZBannerAd.SetDisplayListener(delegate(string adState, string adTag)
		{
			Debug.Log("heyzap: banner: " + adState + ", " + adTag);
		});
		// Routes promotion callbacks into KetchappListener only when a promo delegate instance
		// exists at Start.
		if (KetchappPromoDelegate.instance)
		{
			KetchappPromoDelegate.instance.listener = KetchappListener;
		}
	}

	private void Update()
	{
		if (RewardTimer > 0)
		{
			RewardTimer -= Time.deltaTime;
			if (RewardTimer <= 0)
			{
				DoNoResponseAction();
			}
		}
	}

	public void PlayBannerAd()
	{
		// Shows nothing while ads are disabled or while a promotion is on screen.
		if (this.adsEnabled && !this._doNotShowBanner)
		{
			HZBannerShowOptions options = new HZBannerShowOptions();
			options.Tag = "default";
			options.Position = "bottom";
			HZBannerAd.ShowWithOptions(options);
		}
	}

	public void PlayInterstitialAd()
	{
		if (this.adsEnabled)
		{
			HZShowOptions options = new HZShowOptions();
			options.Tag = "default";
			if (HZInterstitialAd.IsAvailable())
			{
				HZInterstitialAd.ShowWithOptions(options);
			}
		}
	}

	public void PlayRewardedAd()
	{
		// Blocks repeated taps. The flag is cleared by any result handler, or by the Invoke 5
		// seconds later if no callback comes.
		if (this._isPlayingRewardedAd)
		{
			return;
		}
		this._isPlayingRewardedAd = true;
		base.Invoke("InvokePlayingRewardedAd", 5f);
		HZIncentivizedShowOptions options = new HZIncentivizedShowOptions();
		options.Tag = "default";
		HZIncentivizedAd.ShowWithOptions(options);
	}

	private void InvokePlayingRewardedAd()
	{
		this._isPlayingRewardedAd = false;
	}

	/// <summary>
	/// Checks every 3 seconds while ads are enabled and requests one promotion the first time the
	/// player is not in a game, then stops.
	/// </summary>
	private IEnumerator KetchappRoutine()
	{
        if (adsEnabled)
        {
            while (adsEnabled)
            {
                yield return new WaitForSeconds(3f);
                if (adsEnabled)
                {
                    if (!ScoreController._.isInGame)
                    {
                        KetchappPromo.RequestKetchappPromo();
                        break;
                    }
                }
                else
                    break;
            }
        }
	}

	private IEnumerator BannerRoutine()
	{
		// Waits 10 seconds, then retries PlayBannerAd up to 15 times at 1.1 second intervals
		// (about 26.5 seconds in all), stopping early if ads get disabled.
		yield return new WaitForSeconds(10f);
		int counter = 0;
		while (this.adsEnabled && counter < 15)
		{
			counter++;
			yield return new WaitForSeconds(1.1f);
			this.PlayBannerAd();
		}
		yield return null;
		yield break;
	}

	private IEnumerator RewardRoutine()
	{
		// Never ends by itself; only the adsEnabled setter's StopAllCoroutines stops it.
		while (true)
		{
			if (!HZIncentivizedAd.IsAvailable())
			{
				HZIncentivizedAd.Fetch();
			}
			yield return new WaitForSeconds(5f);
		}
	}

	private IEnumerator InterstitialRoutine()
	{
		while (this.adsEnabled)
		{
			if (!HZInterstitialAd.IsAvailable())
			{
				HZInterstitialAd.Fetch();
			}
			yield return new WaitForSeconds(5f);
		}
		yield break;
	}

	public bool RewardAdReady()
	{
		return HZIncentivizedAd.IsAvailable();
	}

	public void DoRewardAction()
	{
		Handheld.StopActivityIndicator();
		Debug.Log("heyzap: call DoRewardAction");
		this._isPlayingRewardedAd = false;
		this.RewardTimer = 0;
		// Unlike DoNoRewardAction, this checks _didDoReward, so a timeout that has already paid
		// out is not paid again.
		if (this.OnRewardAction != null && !this._didDoReward)
		{
			this._didDoReward = true;
			this.OnRewardAction.Invoke();
		}
	}

	public void DoNoRewardAction()
	{
		Handheld.StopActivityIndicator();
		Debug.Log("heyzap: call DoNoRewardAction");
		this._isPlayingRewardedAd = false;
		this.RewardTimer = 0;
		if (this.OnNoRewardAction != null)
		{
			this.OnNoRewardAction.Invoke();
		}
	}

	public void DoNoResponseAction()
	{
		Handheld.StopActivityIndicator();
		this._isPlayingRewardedAd = false;
		this.RewardTimer = 0;
		// The timeout path grants the same reward as a completed ad, guarded by the same
		// _didDoReward flag.
		if (this.OnRewardAction != null && !this._didDoReward)
		{
			this._didDoReward = true;
			this.OnRewardAction.Invoke();
		}
	}

	public void KetchappListener(string msg)
	{
		Debug.Log("KETCHAPP: " + msg);
		switch (msg)
		{
		case "PromotionDidShow":
			this._doNotShowBanner = true;
			this.didShowKetchapp = true;
			HZBannerAd.Hide();
			this._gotResponseFromKetchapp = true;
			return;
		case "PromotionDidClose":
			this._doNotShowBanner = false;
			this.PlayBannerAd();
			this._gotResponseFromKetchapp = true;
			return;
		case "PromotionDidFailToLoad":
			this._doNotShowBanner = false;
			this.PlayBannerAd();
			this._gotResponseFromKetchapp = true;
			break;
		}
	}

	/// <summary>
	/// A fallback. If no promotion callback has arrived 60 seconds after start, the banner is shown
	/// anyway.
	/// </summary>
	private IEnumerator KetchappCheckRoutine()
	{
        if (adsEnabled)
        {
            yield return new WaitForSeconds(60f);
            if (adsEnabled)
                if (!this._gotResponseFromKetchapp)
                {
                    Debug.Log("KETCHAPP: no response from ketchapp. show banner");
                    this.PlayBannerAd();
                }
        }
	}
}
