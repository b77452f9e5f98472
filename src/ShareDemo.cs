/*
 * Shares the game through an Android Java plugin. ShareDownUrl sends text chosen by
 * SDKManager.subChannelId, and Capture saves a screenshot and then passes its path to the plugin
 * after a short delay. getScreenTexture captures by reading the frame buffer, scales it to 340×640
 * and writes the same file, and iosShare hands that file to GJCNativeShare. The textures t1 and t2
 * are created once and reused, and the static t holds the last capture.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class ShareDemo : MonoBehaviour
{

    public Text showText;//调试信息;
    public static Texture2D t;
    AndroidJavaObject pluginObject;
    Texture2D t1;

    Texture2D t2;
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    //分享文本和url
    /// <summary>
    public void ShareDownUrl()
    {

        Debug.Log("分享下载链接");
        string shareContent = "步步惊心刀刀动魄，体验刀尖上跳跃的心脏。";
        // Only the taptap sub-channel changes the text, by appending a store link; the other
        // branches set the same default text.
        if (SDKManager.subChannelId == "4399")   //快爆
        {
            shareContent = "步步惊心刀刀动魄，体验刀尖上跳跃的心脏。";
        }
        else if (SDKManager.subChannelId == "ysdk")   //ysdk
        {
            shareContent = "步步惊心刀刀动魄，体验刀尖上跳跃的心脏。";
        }
        else if (SDKManager.subChannelId == "taptap")   //TapSDK
        {
            shareContent = "步步惊心刀刀动魄，体验刀尖上跳跃的心脏。" + "\nhttps://www.taptap.com/app/64412";
        }
        else if (SDKManager.subChannelId == "huawei")   //华为渠道
        {
            shareContent = "步步惊心刀刀动魄，体验刀尖上跳跃的心脏。";
        }
        try
        {
            // The plugin instance is fetched by class name and given this GameObject's name; only
            // AndroidJavaException is caught, and its text goes to showText.
            pluginObject = new AndroidJavaClass("com.fendelio.ninja.myshare.MyPluginClass").CallStatic<AndroidJavaObject>("GetInstance", gameObject.name);
            pluginObject.Call("ShareUrl", shareContent, "分享下载链接", "分享到:");
        }
        catch (AndroidJavaException e)
        {
            showText.text = e.ToString();
        }

    }

    public void Capture()
    {
        Debug.Log("分享本地图片");
        // On mobile, a relative file name is written under Application.persistentDataPath, and the
        // capture finishes at end of frame; the 0.2-second wait in AndroidShare lets the file
        // appear before its path is sent.
        ScreenCapture.CaptureScreenshot("Shot4Share.png");
        StartCoroutine(AndroidShare());
        
    }

    void Copy2SDpath()
    {
        string filePath = Application.persistentDataPath + "/abc.png";

        // The "abc" texture from Resources is copied only once; later calls find the file and
        // skip.
        if (!System.IO.File.Exists(filePath))
        {
            Texture2D tex = Resources.Load("abc") as Texture2D;

            if (tex != null)
            {
                System.IO.File.WriteAllBytes(filePath, tex.EncodeToPNG());
            }


        }
    }

    public IEnumerator iosShare()
    {
        yield return new WaitForSeconds(0.2f);
        GJCNativeShare.Instance.NativeShare(Application.persistentDataPath + "/Shot4Share.png");


    }
    private IEnumerator AndroidShare()
    {
        yield return new WaitForSeconds(0.2f);
        pluginObject = new AndroidJavaClass("com.fendelio.ninja.myshare.MyPluginClass").CallStatic<AndroidJavaObject>("GetInstance", gameObject.name);
        pluginObject.Call("ShareImg", Application.persistentDataPath + "/Shot4Share.png");
    }

    public IEnumerator getScreenTexture()
    {
        // ReadPixels needs the frame fully rendered, hence WaitForEndOfFrame; it copies the whole
        // screen into t1 from the origin.
        yield return new WaitForEndOfFrame();
        if (t1 == null)
        {
            t1 = new Texture2D(Screen.width, Screen.height, TextureFormat.RGBA32, false);
        }
        t = t1;
        Rect r = new Rect(0, 0, Screen.width, Screen.height);
        t.ReadPixels(r, 0, 0, false);
        t.Apply();
        // t now points at t2; both buffers are reused, so the next capture overwrites the texture
        // that t holds.
        t = ScaleTexture(t, 340, 640);
        byte[] byt = t.EncodeToPNG();
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/Shot4Share.png", byt);
    }

    Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        if (t2 == null)
        {
            // t2 takes its size and format from the first call; the loops use result's dimensions,
            // so later calls fill it at that original size.
            t2 = new Texture2D(targetWidth, targetHeight, source.format, false);
        }
        Texture2D result = t2;
        for (int i = 0; i < result.height; ++i)
        {
            for (int j = 0; j < result.width; ++j)
            {
                // Normalized sampling: pixel (j=170, i=320) of a 340×640 target reads the source
                // at (0.5, 0.5), the screen centre, interpolated bilinearly.
                Color newColor = source.GetPixelBilinear((float)j / (float)result.width, (float)i / (float)result.height);
                result.SetPixel(j, i, newColor);
            }
        }
        result.Apply();
        return result;
    }
}
