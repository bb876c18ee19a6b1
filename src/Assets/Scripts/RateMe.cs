/*
 * Shows a native rate-the-app alert and remembers, under the SaveManager key RateMeDisabled, when
 * the player has rated or declined. Start loads that flag, and DoCallRateMe shows the dialog only
 * while it is still enabled. OnRateCompletion reacts by the pressed button's position in Options:
 * the first opens the store and disables the alert, the second does nothing, and the third
 * disables it.
 */
using System;
using Alrenix.Framework.Saving;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class RateMe : MonoBehaviour {

    public static RateMe _;

    /// <summary>
    /// The order of the button labels matters: index 0 is treated as yes, 1 as later and 2 as no.
    /// </summary>
    public string[] Options;
    public string IOSAppStoreID;
    public string Title = "Having fun?";
    public string Description = "If you are, please take a moment to rate in the App Store.";
    private bool RateEnabled = true;

    void Awake()
    {
        _ = this;
    }

    void Start()
    {
        // A saved true disables the alert; a missing key or a saved false leaves it enabled.
        if (SaveManager.Exists("RateMeDisabled"))
        {
            if (SaveManager.Load<bool>("RateMeDisabled"))
            {
                RateEnabled = false;
            }else
            {
                RateEnabled = true;
            }
        }else
        {
            RateEnabled = true;
        }
    }

    public void DoCallRateMe()
    {
        Debug.Log("RateMe: called!");
        if(!RateEnabled)
        {
            return;
        }
        Debug.Log("RateMe: ShowAlert!");
        NPBinding.UI.ShowAlertDialogWithMultipleButtons(Title, Description, Options, OnRateCompletion);
    }

    public void OnRateCompletion(string _buttonPressed)
    {
        // A label not found in Options gives -1 and falls to default. For example, with Options
        // {"Yes","Later","No"}, pressing "No" gives 2.
        int index = Array.FindIndex(Options, _opt => _opt.Equals(_buttonPressed));
        switch (index)
        {
            //YES
            case 0:
                // The store link is built from the bundle identifier; IOSAppStoreID is not used
                // here.
                NPBinding.Utility.OpenStoreLink(NPBinding.Utility.GetBundleIdentifier());
                RateEnabled = false;
                SaveManager.Save<bool>(true, "RateMeDisabled");
                break;
            //LATER
            case 1:
                break;
            //NO
            case 2:
                RateEnabled = false;
                SaveManager.Save<bool>(true, "RateMeDisabled");
                break;
            default:
                break;

        }
    }
}
