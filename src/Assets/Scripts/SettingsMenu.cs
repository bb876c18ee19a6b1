/*
 * Runs the settings panel. When the panel is shown, it replays its entrance tweens and matches the
 * sound and music toggles to the audio mute state. It turns toggle changes into mute calls and
 * opens the store, social pages and purchase actions. On close, it plays the tweens backwards
 * before hiding. Each social button first tries the native app link and falls back to the web URL
 * if the game did not pause within a short delay. The static IsActive is set on enable and cleared
 * in Close, and Update uses it to let Escape close the panel.
 */
using System.Collections;
using System.Collections.Generic;
using Alrenix.Framework.Utility;
using Alrenix.Module.IAP;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using DG.Tweening;

public class SettingsMenu : MonoBehaviour {


    bool leftApp = false;

    public Toggle audioToggle;
    public Toggle musicToggle;

    public string twitterURL = "https://twitter.com/studiogames";
    public string twitterPage = "twitter://user?screen_name=studiogames";
    public string facebookURL = "https://www.facebook.com/studiogames/";
    public string facebookPageIOS = "fb://profile/000000000000000";
    public string facebookPageAndroid = "fb://page/000000000000000";
    public string googlePlayPackageName = "com.example.game";
    public string appStoreID = string.Empty;

    [HideInInspector]
    public static bool IsActive = false;

    static SettingsMenu()
    {

    }

    void OnEnable()
    {
        IsActive = true;
        KetchappPromo.RemoveKetchappSquare();
        foreach (var item in GetComponentsInChildren<DOTweenAnimation>())
        {
            if(item.id != "buttonPress")
            {
                item.DORestart();
            }
        }
        AudioController._.SettingsIn();
        // Only a muted channel changes its toggle here; for an unmuted channel the toggle keeps
        // whatever state it already has.
        if(AudioController._.SFXIsMute())
        {
            audioToggle.isOn = false;
        }
        if(AudioController._.MusicIsMute())
        {
            musicToggle.isOn = false;
        }
    }

    private void Update()
    {
        if(IsActive && Input.GetKeyDown(KeyCode.Escape))
        {
            OnCloseButton();
        }
    }

    public void OnSoundPressed(bool isOn)
    {
        if(isOn)
        {
            AudioController._.MuteSFX(false);
        }else
        {
            AudioController._.MuteSFX(true);
        }
    }
    public void OnMusicPressed(bool isOn)
    {
        if (isOn)
        {
            AudioController._.MuteMusic(false);
        }
        else
        {
            AudioController._.MuteMusic(true);
        }
    }

    public void OnRatePressed()
    {
        NPBinding.Utility.OpenStoreLink(NPBinding.Utility.GetBundleIdentifier());
    }

    public void OnLikePressed()
    {
        StartCoroutine(OpenFacebookPage());
    }

    public void OnFollowPressed()
    {
        StartCoroutine(OpenTwitterPage());
    }

    public void OnRemoveAdsPressed()
    {
        Singleton<IAPManager>.Instance.BuyProduct(0);
    }

    public void OnRestorePurchasesPressed()
    {
        Singleton<IAPManager>.Instance.RestorePurchases();
    }

    IEnumerator OpenFacebookPage()
    {
        leftApp = false;
        // If the native app opens, the game pauses and OnApplicationPause sets leftApp. If no
        // pause comes within 0.3 s, the web page is opened instead.
        Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? facebookPageIOS : facebookPageAndroid);
        yield return new WaitForSeconds(0.3f);
        if (leftApp)
        {
            leftApp = false;
        }
        else
        {
            Application.OpenURL(facebookURL);
        }
    }

    IEnumerator OpenTwitterPage()
    {
        // Uses the same app-then-web fallback as the Facebook page, but waits 1 s before opening
        // the web URL.
        leftApp = false;
        Application.OpenURL(twitterPage);
        yield return new WaitForSeconds(1f);
        if (leftApp)
        {
            leftApp = false;
        }
        else
        {
            Application.OpenURL(twitterURL);
        }
    }

    void OnApplicationPause()
    {
        leftApp = true;
    }

    public void OnCloseButton()
    {
        // Close runs after 0.5 s so the reverse tweens can play. DOComplete first snaps each tween
        // to its end, so the reverse starts from the fully open state.
        Invoke("Close", 0.5f);
        foreach (var item in GetComponentsInChildren<DOTweenAnimation>())
        {
            if (item.id != "buttonPress")
            {
                item.DOComplete();
                item.DOPlayBackwards();
            }
        }
        AudioController._.SettingsOut();
    }

    public void Close()
    {
        IsActive = false;
        gameObject.SetActive(false);
    }
}
