using UnityEngine;
using UnityEngine.UI;

public class ShareManager : MonoBehaviour {

    /// <summary>
    /// ShareManager picks a random background texture on enable and again before each screenshot.
    /// In Start, it publishes its ShareScreenshot reference through ShareScreenshot._.
    /// </summary>
    public static ShareManager _;

    public ShareScreenshot ShareScreenshot;
    public Texture2D[] BackgroundImages;
    public Image CanvasImage;

	void OnEnable ()
    {
        _ = this;
        // Random.Range with ints excludes the maximum, so the index runs from 0 to Length-1. An
        // empty array fails on the indexing.
        CanvasImage.material.mainTexture = BackgroundImages[Random.Range(0, BackgroundImages.Length)];
	}
	
    private void Start()
    {
        ShareScreenshot._ = this.ShareScreenshot;
    }

    public void SaveScreenshot()
    {
        CanvasImage.material.mainTexture = BackgroundImages[Random.Range(0, BackgroundImages.Length)];
        ShareScreenshot._.SaveScreenShotNormal();
    }
}
