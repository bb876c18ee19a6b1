/*
 * Decides whether a revive may be offered after a run and drives the revive flow. IsReviveReady
 * needs a ready rewarded ad and one of two conditions: a score close to, but below, the stored top
 * score, or enough partial progress on the current challenge. OpenReviveMenu shows the panel after
 * 0.1 s. OnReviveButton plays the ad and hands its outcome to DoRevive or DoNotRevive, and both of
 * those hide the offer and clear Active.
 */
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;
using Alrenix.Module.Challenge;
using UnityEngine;

public class Revive : MonoBehaviour {

    public static Revive _;
    [HideInInspector]
    public bool Active = false;
    public float ReviveTimer = 5f;
    public int minScoreToShowRevive = 15;
    [Tooltip("Percentage Of Hightscore needed to show a revive.")]
    public float minimumPercentageOfHightscore = 50f;

    [Header("Challenge Revive")]
    public int MinimumChallenge = 5;
    public float PercentFromXValueChallenge = 0.7f;
    public float PercentFromZValueChallenge = 0.5f;

    /// <summary>
    /// Keeps the first instance as the shared _ and destroys the GameObject of any later copy.
    /// </summary>
    void Awake()
    {
        if (_ == null)
        {
            _ = this;
        }else
        {
            Destroy(gameObject);
        }
    }

    bool ReviveRequirementsMet()
    {
        return ReviveHighscoreRequirementsMet() || ReviveChallengeRequirementsMet();
    }

    bool ReviveHighscoreRequirementsMet()
    {
        int highscore = Singleton<StatManager>.Instance.GetStatFromName("TopScore").value.GetValue<int>();
        // The score must exceed minScoreToShowRevive, reach the set percentage of the top score
        // and stay below it. Example: top score 40, score 25 gives 25/40 = 0.625, which is at
        // least 0.5, so the result is true.
        return ScoreController._.score > minScoreToShowRevive && ((ScoreController._.score * 1f) / (highscore * 1f)) >= (minimumPercentageOfHightscore * 0.01) && ScoreController._.score < highscore;
    }

    bool ReviveChallengeRequirementsMet()
    {
        // Challenge numbers below MinimumChallenge never qualify. Above that, the current model
        // must be a ChallengeModel whose partial-completion check passes with the two percentages.
        if (Singleton<ChallengeManager>.Instance.GetChallengeNumber() < MinimumChallenge)
        {
            return false;
        }
        var model = Singleton<ChallengeManager>.Instance.challengeController.GetCurrentModel() as ChallengeModel;
        return model != null && model.GetPartialCompletion(PercentFromXValueChallenge, PercentFromZValueChallenge);
    }

    public bool IsReviveReady()
    {
        return ReviveRequirementsMet() && Ads._.RewardAdReady();
    }

    public void OpenReviveMenu()
    {
        Invoke("DelayOpenReviveMenu", 0.1f);
    }

    public void DelayOpenReviveMenu()
    {
        AudioController._.Revive();
        var child = ReviveUI._.transform.GetChild(0).gameObject;
        // Active is the flag that lets OnReviveButton start the ad. The UI timer and its maximum
        // both restart from ReviveTimer.
        Active = true;
        ReviveUI._.GetComponent<ReviveUI>().timer = ReviveTimer;
        ReviveUI._.GetComponent<ReviveUI>().maxTimer = ReviveTimer;
        UICanvas._.EnableRaycast();
        child.SetActive(true);
        LavaFloorController._.DeletePoppup();
    }

    public void OnReviveButton()
    {
        if(Active)
        {
            AudioController._.StopRevive();
            Ads._.OnRewardAction = DoRevive;
            Ads._.OnNoRewardAction = DoNotRevive;
            Ads._.PlayRewardedAd();
            // Clearing Active here stops a second press from playing another ad while the first is
            // still running.
            Active = false;
        }
    }

    public void DoRevive()
    {
        PlayerController._.DoRevive();
        GameObject child = ReviveUI._.transform.GetChild(0).gameObject;
        child.SetActive(false);
        UICanvas._.DisableRaycast();
        Active = false;
    }

    public void DoNotRevive()
    {
        PlayerController._.EndRun();
        ReviveUI._.GetComponent<ReviveUI>().Close();
        UICanvas._.DisableRaycast();
        Active = false;
    }
}
