/*
 * Takes a screenshot on a button press, shows it in a preview image and hands it to the share
 * button. The first press builds a timestamped path for the platform, moves the front panel off
 * screen, starts the capture and polls until the file appears. CaptureEnd then restores the panel,
 * asks the Android media scanner to index the file, loads the preview, fills the share text and
 * shares. Later presses skip the capture and share the last file again.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Cross.Android;
using Cross;
using UnityEngine.UI;
using System;
using Cross.WebService;

// スクリーンショットを撮影し保存
public class ScreenShotButton : MonoBehaviour
{
    // 保存するフォルダ名
    private const string folderName = "HyperDome";
    // 保存するファイル名
    private const string ssName = "";
    // 拡張子
    private const string extension = ".png";
    // セーブパス
    private string path = string.Empty;
    // ファイル名
    private string fileName = string.Empty;
    // フォルダのパス
    private string folderPath = string.Empty;

    /// <summary>
    /// Static, so a value set by UrlCheck's server callback is seen by every instance and included
    /// in later share texts.
    /// </summary>
    public static string AndroidURL = "https://play.google.com/store/apps/details?id=com.obveza.hyperdome";
    
    // 絶対パスフォルダ
    private string AbsoluteFolderPath
    {
        get
        {
            // The external storage root plus the pictures-folder path set in Start, joined without
            // adding a separator.
            return Cross.Android.UserData.ExternalStorageDirectory + folderPath;
        }
    }

    // 絶対パス: on Android the pictures folder, elsewhere the capture path itself
    private string AbsolutePath
    {
        get
        {
            // CaptureWait polls this path, so the coroutine finishes only after a file exists
            // here.
            return Application.platform == RuntimePlatform.Android ? AbsoluteFolderPath + "/" + fileName : path;
        }
    }

    [SerializeField]
    RawImage targetTexture;

    [SerializeField]
    GameObject frontPanel;

    [SerializeField]
    ScreenShotShareButton screenShotShareButton;
    [SerializeField]
    Text screenShotShareButtonLabel;

    bool click;
    /// <summary>
    /// The preview height from the scene, read in Start; CaptureEnd fits the longer side of each
    /// capture to this value.
    /// </summary>
    float textureHeight;

    /// <summary>
    /// Moves the panel far enough to be off screen during the capture; the same amount is added
    /// back afterwards.
    /// </summary>
    private const float PanelOffsetY = 10000F;

    private const string line1Jp = "絶対ハマる！新感覚アクションゲーム";
    private const string line1En = "OMG!!";
    private const string line2Jp = "いっしょにあそぼう！！";
    private const string line2En = "Let's play together!";
    private const string hashTag = "#hyperdome_game";

    /// <summary>
    /// Set after the first capture starts and never cleared, so later presses go to the share-only
    /// branch of SaveScreenShot.
    /// </summary>
    private bool snapFlg;
    private bool zoom;
    private bool zoomAnim;

    [SerializeField]
    GameObject zoomFilter;

    void Start()
    {
        // セーブパス取得
        folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures) + "/" + folderName;

        if (targetTexture != null)
        {
            textureHeight = targetTexture.rectTransform.sizeDelta.y;
        }

        UrlCheck();
    }

    // クリック
    public void OnClick()
    {
        // click blocks repeated presses until the capture finishes or the share-only branch resets
        // it.
        if (this.click) return;

        this.click = true;

        SaveScreenShot();

        // Set after SaveScreenShot, so this first call still takes the capture branch.
        this.snapFlg = true;
    }

    // スクリーンショットをのセーブ
    public void SaveScreenShot()
    {
        if (!this.snapFlg)
        {
            // Timestamps to the second give each capture its own file name unless two captures
            // start within the same second.
            string date = System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
            fileName = "" + date + extension;
            path = "";

            switch (Application.platform)
            {
                // iOS端末
                case RuntimePlatform.IPhonePlayer:
                    path = Application.persistentDataPath + "/" + fileName;
                    break;

                // Android端末
                case RuntimePlatform.Android:
                    // フォルダが無ければ作成
                    if (!System.IO.Directory.Exists(AbsoluteFolderPath))
                    {
                        try
                        {
                            var info = System.IO.Directory.CreateDirectory(AbsoluteFolderPath);
                        }
                        catch
                        {
                        }
                    }

                    // The capture call receives this relative path built from the pictures folder,
                    // while AbsolutePath is the path the wait loop checks.
                    var assetsPath = "../../../.." + folderPath;
                    path = assetsPath + "/" + fileName;
                    break;

                default:
                    path = Application.persistentDataPath + "/" + fileName;
                    break;
            }

            if (string.IsNullOrEmpty(path))
            {
                this.click = false;
                return;
            }

            if (targetTexture != null)
            {
                // The old preview is hidden so that it does not appear in the new screenshot.
                targetTexture.gameObject.SetActive(false);
            }

            // Deleting an existing file first stops CaptureWait from finishing early on a stale
            // file; a failed delete is ignored.
            try
            {
                // セーブ予定のファイルがあった場合は、削除しておく
                if (System.IO.File.Exists(AbsolutePath))
                {
                    System.IO.File.Delete(AbsolutePath);
                }
            }
            catch { }

            if (frontPanel != null)
            {
                frontPanel.transform.localPosition += Vector3.down * PanelOffsetY;
            }

            // CaptureScreenshot writes the file later rather than during this call, so the wait
            // coroutine polls for it.
            Application.CaptureScreenshot(path);
            Debug.Log("path:" + path);
            StartCoroutine(CaptureWait());
        }
        else
        {
            this.click = false;
            screenShotShareButton.OnClick();
        }
    }

    // 撮影終了待ち
    private IEnumerator CaptureWait()
    {
        while (!System.IO.File.Exists(AbsolutePath))
        {
            yield return null;
        }

        // Three more frame ends pass after the file appears and before it is read, giving the
        // write time to complete.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        CaptureEnd();
    }

    private void CaptureEnd()
    {
        if (frontPanel != null)
        {
            frontPanel.transform.localPosition += Vector3.up * PanelOffsetY;
        }

        // MediaScannerはファイル削除時には動かなかったので、
        // ここで呼び出しておく
        ScanMedia(folderPath + "/" + fileName);

        if (targetTexture != null)
        {
            byte[] bytes = File.ReadAllBytes(AbsolutePath);
            // The preview texture starts at size 0; LoadImage resizes it to the PNG's dimensions.
            Texture2D capture = new Texture2D(0, 0, TextureFormat.RGB24, false);
            capture.Apply(true, true);
            capture.LoadImage(bytes);
            bytes = null;

            // The previous preview texture is destroyed before the new one is assigned, so
            // repeated captures do not pile up textures.
            TextureRelease();
            targetTexture.texture = capture;
            targetTexture.SetNativeSize();

            float h;
            float w;

            Vector2 vec = targetTexture.rectTransform.sizeDelta;
            // Fits the longer side to textureHeight and keeps the aspect ratio: with textureHeight
            // at 400, a 1920x1080 capture becomes 400x225 and a 1080x1920 capture becomes 225x400.
            if (vec.x > targetTexture.rectTransform.sizeDelta.y)
            {
                h = textureHeight * (float)targetTexture.rectTransform.sizeDelta.y / (float)targetTexture.rectTransform.sizeDelta.x;
                targetTexture.rectTransform.sizeDelta = new Vector2((int)(textureHeight), (int)(h));
            }
            else
            {
                w = textureHeight * (float)targetTexture.rectTransform.sizeDelta.x / (float)targetTexture.rectTransform.sizeDelta.y;
                targetTexture.rectTransform.sizeDelta = new Vector2((int)(w), (int)(textureHeight));
            }

            targetTexture.gameObject.SetActive(true);
        }

        // The share has no separate link; the store link goes into the message text, alongside the
        // image path.
        screenShotShareButton.url = string.Empty;
        screenShotShareButton.textureUrl = AbsolutePath;
        screenShotShareButton.text = "" + (Utility.Japanese ? line1Jp : line1En) + "\n\n";
        screenShotShareButton.text += "" + (Utility.Japanese ? line2Jp : line2En) + "\n";
        screenShotShareButton.text += "\n";

        screenShotShareButton.text += "Android\n" + AndroidURL;
        screenShotShareButton.text += "\n";
        screenShotShareButton.text += "\n";
        screenShotShareButton.text += "" + hashTag + "";

        if (screenShotShareButtonLabel != null)
        {
            screenShotShareButtonLabel.text = Utility.Japanese ? "シェアする！" : "SHARE";
        }

        // Reset before sharing so the next press is accepted; because snapFlg is set, that press
        // only shares again.
        this.click = false;

        screenShotShareButton.OnClick();
    }

    // MediaScannerConnectionでファイルのスキャンを行う
    private static void ScanMedia(string fileName)
    {
        // Android以外では処理しない
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        using (var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (var currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity"))
        using (var context = currentActivity.Call<AndroidJavaObject>("getApplicationContext"))
        using (var scaner = new AndroidJavaClass("android.media.MediaScannerConnection"))
        using (var environment = new AndroidJavaClass("android.os.Environment"))
        using (var path = environment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
        {
            string str = path.Call<string>("toString") + fileName;
            Debug.Log("search path : " + str);
            scaner.CallStatic("scanFile", context, new string[] { str }, new string[] { "image/png" }, null);
        }
    }

    private void TextureRelease()
    {
        if (targetTexture.mainTexture != null)
        {
            Destroy(targetTexture.mainTexture);
        }
    }

    private void TextureZoom()
    {
        // zoomAnim blocks a new zoom until ZoomEnd or ZoomBackEnd clears it; each call flips zoom
        // and shows the filter, which only ZoomBackEnd hides.
        if (this.zoomAnim) return;

        this.zoomAnim = true;
        this.zoomFilter.SetActive(true);
        this.zoom = !this.zoom;
    }

    private void ZoomEnd()
    {
        this.zoomAnim = false;
    }

    private void ZoomBackEnd()
    {
        this.zoomAnim = false;
        this.zoomFilter.SetActive(false);
    }

    private static System.Action<Cross.WebService.Main> urlCheckCallback;
    private void UrlCheck()
    {
        if (urlCheckCallback == null)
        {
            // Cached statically so every instance passes the same delegate; the link is replaced
            // only when the first data row and its string01 both exist.
            urlCheckCallback = (m) =>
            {
                if (m == null || m.data.Length == 0
                    || m.data[0] == null
                    || m.data[0].string01 == null)
                {
                    return;
                }

                ScreenShotButton.AndroidURL = m.data[0].string01.ToString();
            };
        }

        Cross.WebService.Service.LoadMain(urlCheckCallback);
    }
}
