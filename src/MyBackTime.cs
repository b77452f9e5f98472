/*
 * Keeps one persistent event object that counts play time and measures how long the app was out of
 * focus or paused. It requests BaiDuSDKHandle.ShowInterAd after 120 seconds of frame time, or on
 * return from an absence longer than 90 seconds. Absence is timed with Time.realtimeSinceStartup
 * so background time counts, while play time sums Time.deltaTime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MyBackTime : MonoBehaviour
{
    static float preFocusTime = 0;
    static float prePauseTime;
    static float focusContinueTime;
    static float pauseContinueTime;
    public static bool instance = false;//单例

    /// <summary>
    /// 进入后台的时长
    /// </summary>
    public static float FocusContinueTime { get { return focusContinueTime; } }
    /// <summary>
    /// 离开应用的时长
    /// </summary>
    public static float PauseContinueTime { get { return pauseContinueTime; } }

    /// <summary>
    /// 从打开游戏到游戏界面蒙版结束的时间
    /// </summary>
    public static float  stayTime = 0;


    void Awake()
    {
        gameObject.name = "ApplicationEvent";
        // Both marks are seeded at startup so the first OnApplicationFocus(true) measures from
        // Awake rather than from zero.
        prePauseTime = Time.realtimeSinceStartup;
        preFocusTime = Time.realtimeSinceStartup;
        // The first instance survives scene loads; any later copy finds instance already true and
        // destroys its own GameObject.
        if (!instance)
        {
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
        instance = true;
    }

    void Update()
    {
        stayTime += Time.deltaTime;
        // Resetting after the request gives ads at 120 s, 240 s and so on; stayTime is public
        // static, so other code can reset it too.
        if (stayTime >= 120)
        {
            BaiDuSDKHandle.ShowInterAd();
            stayTime = 0;
        }
    }

    public void Init()
    {

    }

    public void Release()
    {

    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            // Example: focus lost at 300 s and regained at 400 s gives 100 s, which exceeds 90 and
            // requests an ad.
            focusContinueTime = Time.realtimeSinceStartup - preFocusTime;
        }
        else
        {
            preFocusTime = Time.realtimeSinceStartup;
        }

        if (hasFocus && FocusContinueTime > 90)
        {
            BaiDuSDKHandle.ShowInterAd();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            prePauseTime = Time.realtimeSinceStartup;
        }
        else
        {
            // Same scheme for pause: pausing at 50 s and resuming at 100 s gives 50 s, below the
            // threshold, so no ad.
            pauseContinueTime = Time.realtimeSinceStartup - prePauseTime;
        }

        if (!pauseStatus && PauseContinueTime > 90)
        {
            BaiDuSDKHandle.ShowInterAd();
        }
    }


}
