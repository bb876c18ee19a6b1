/*
 * Renders this object's camera into a 500x500 texture with the current score on it. The image is
 * then either used for an in-game widget, or saved as a PNG and shared through the native share
 * sheet with text built from a template. The object is switched on for the capture and off again
 * once it is done. Widget captures hide the top and bottom bars first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Stats;
using VoxelBusters.NativePlugins;
using Alrenix.Framework.Events;

[RequireComponent(typeof(Camera))]
public class ShareScreenshot : MonoBehaviour {

    public static ShareScreenshot _;

    public        Text score;
    private       string SaveFolder;
    public        RenderTexture finalTex;

    [Header("Screenshots")]
    public        RawImage screenshotSlot; 
    public        RawImage widgetImage;

    [Header("UI Parts")]
    public        GameObject topBar;
    public        GameObject bottomBar;

    public string shareText = "OMG! I scored [score] points in #JellyEscape ! Can you beat my score? [link]!";
    private string currentShareText = "OMG! I scored [score] points in #JellyEscape ! Can you beat my score? [link]!";

    public string linkToJellyEscape = "http://link.example/game";

    void Awake()
    {
        _ = this;
    }

    // Use this for initialization
    void OnEnable()
    {
        // Sets the save folder once, on the first enable, to the persistent data path.
        if (string.IsNullOrEmpty(SaveFolder))
        {
            SaveFolder = Application.persistentDataPath;
        }
    }

    public void SaveScreenshotWidget()
    {
        topBar.SetActive(false);
        bottomBar.SetActive(false);
        SaveScreenShot(false);
    }

    public void SaveScreenShotNormal()
    {
        SaveScreenShot(true);
    }

    [ContextMenu("save screenshot")]
    public void SaveScreenShot(bool save)
    {
        gameObject.SetActive(true);
        string value = Singleton<StatManager>.Instance.GetStatFromName("Score").value.ToString(null);
        currentShareText = shareText.Replace("[score]", value);
        currentShareText = currentShareText.Replace("[link]", linkToJellyEscape);
        score.text = value; 
        StartCoroutine(Save(save));
    }

    IEnumerator Save(bool save)
    {
        finalTex = new RenderTexture(500, 500, 0, RenderTextureFormat.ARGB32);
        GetComponent<Camera>().targetTexture = finalTex;

        // Waits one frame so the enabled object and the new score text are in place before the
        // camera renders.
        yield return null;

        GetComponent<Camera>().Render();

        Texture2D newTex = new Texture2D(finalTex.width, finalTex.height, TextureFormat.RGB24, false);
        // ReadPixels copies from the active RenderTexture, so finalTex is made active for the copy
        // and reset afterwards. The camera's target is cleared before the render texture is
        // destroyed.
        RenderTexture.active = finalTex;
        newTex.ReadPixels(new Rect(0, 0, finalTex.width, finalTex.height), 0, 0);
        newTex.Apply();
        RenderTexture.active = null;
        GetComponent<Camera>().targetTexture = null;
        Destroy(finalTex);

        if (!save)
        {
            widgetImage.texture = newTex;
        }

        if (save)
        {
            byte[] bytes = newTex.EncodeToPNG();
            Destroy(newTex);
            // The same file name is reused for every share, so each capture replaces the previous
            // image on disk.
            System.IO.File.Delete(SaveFolder + "/screenshot.png");
            System.IO.File.WriteAllBytes(SaveFolder + "/screenshot.png", bytes);

            ShareSheet _shareSheet = new ShareSheet();
            _shareSheet.AttachImageAtPath(SaveFolder + "/screenshot.png");
            _shareSheet.Text = currentShareText;
            // Anchors the share view's popover at the last touch position before the view is
            // shown.
            NPBinding.UI.SetPopoverPointAtLastTouchPosition();

            NPBinding.Sharing.ShowView(_shareSheet, callback);
        }
        gameObject.SetActive(false);

    }

    void callback(eShareResult response)
    {
        
    }
}
