/*
 * Loads scene index 1 in the background and holds its activation until loading is ready and a
 * minimum time has passed; when ads are enabled it then waits, up to a maximum time, for the promo
 * to be shown before activating.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreloadScene : MonoBehaviour {
    AsyncOperation op;
    float loadState;
    float loadBarState;
    float wait;
    readonly WaitForSeconds Wait0_1s = new WaitForSeconds(0.1f);

    public bool EnableKetchapp = true;
    public float minimumLoadTime = 3;
    public float maximumLoadTime = 5;

    private void Start()
    {
        if (EnableKetchapp && Ads._.adsEnabled)
        {
            KetchappPromo.RequestKetchappPromo();
        }
        StartCoroutine(LoadNextScene());
    }

    IEnumerator LoadNextScene()
    {
        wait = 0;
        op = SceneManager.LoadSceneAsync(1);
        op.allowSceneActivation = false;
        // Unity reports progress only up to 0.9 while activation is off, so 0.9 marks "loaded".
        // wait grows by 0.1 per tick, so the default 3 s takes 30 ticks.
        while (op.progress < 0.9f || wait < minimumLoadTime)
        {
            yield return Wait0_1s;
            wait += 0.1f;
        }
        while (!Ads._.didShowKetchapp && wait < maximumLoadTime && Ads._.adsEnabled)
        {
            yield return Wait0_1s;
            wait += 0.1f;
        }
        op.allowSceneActivation = true;
        yield return op;
    }
}
