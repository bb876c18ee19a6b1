/*
 * Shows the last score and the best score from the Score and TopScore stats. OnEnable runs before
 * Start on the first enable, so the hasStarted guard leaves that first refresh to Start. Every
 * later enable refreshes both texts again by calling Start.
 */
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;
using UnityEngine;
using UnityEngine.UI;

public class UIScore : MonoBehaviour {
    private bool hasStarted = false;
    public Text lastScore;
    public Text bestScore;

    private void OnEnable()
    {
        if (!hasStarted) { return; }
        Start();
    }

    void Start () {
        hasStarted = true;
        lastScore.text = Singleton<StatManager>.Instance.GetStatFromName("Score").value.ToString(null);
        bestScore.text = Singleton<StatManager>.Instance.GetStatFromName("TopScore").value.ToString(null);

    }
}
