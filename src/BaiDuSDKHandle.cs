using System;
using UnityEngine;

public class BaiDuSDKHandle
{
    private static Action<bool, bool> rewardCallback;
    private static GameObject lockGo;

    /// <summary>
    /// Inits both ads once (BaiDuSDK keeps its own flags) and routes the finished video to the
    /// handler registered last.
    /// </summary>
    public static void InitAd()
    {
        BaiDuSDK.AdRewardSuccessCallback = OnAdRewardSuccess;
        BaiDuSDK.InitVideoAd();
        BaiDuSDK.InitInterAd();
    }

    public static void LoadAd()
    {
        BaiDuSDK.PreloadVideoAdAd();
        BaiDuSDK.PreloadInterAd();
    }

    /// <summary>
    /// The "ad loading" cover of the current scene.
    /// </summary>
    public static void SetLockGo(GameObject go)
    {
        lockGo = go;
    }

    public static void AdRewardSuccessCallback(Action<bool, bool> callback)
    {
        rewardCallback = callback;
    }

    public static void ShowInterAd()
    {
        BaiDuSDK.ShowInterAd();
    }

    public static void ShowVideoAd()
    {
        BaiDuSDK.ShowVideoAd();
    }

    public static void OpenLockUI()
    {
        lockGo.SetActive(true);
    }

    public static void CloseLockUI2()
    {
        lockGo.SetActive(false);
    }

    /// <summary>
    /// The SDK sends "1" when the reward of the finished video is verified.
    /// </summary>
    private static void OnAdRewardSuccess(string msg)
    {
        rewardCallback?.Invoke(true, msg == "1");
    }
}
