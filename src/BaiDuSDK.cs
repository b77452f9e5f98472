/*
 * Forwards Unity calls to Java methods on the Android player's current activity to set up, preload
 * and show interstitial and rewarded video ads. Each ad kind has its own init flag: its Init
 * method must run first, or the Preload and Show calls for that kind return without doing
 * anything. Any exception from the Java side is logged as a warning and not rethrown.
 */
using System;
using UnityEngine;
using DoodleRunner;

public class BaiDuSDK
{
    public static Action<string> AdRewardSuccessCallback;
    private static Boolean init;
    private static Boolean initVd;
    private static AndroidJavaObject _currentActivity = null;

    /// <summary>
    /// Looks up the activity on the first call and reuses the cached object after that.
    /// </summary>
    private static AndroidJavaObject currentActivity()
    {
        if (_currentActivity == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }

        return _currentActivity;
    }

    private static void InitIntersitialAd()
    {
        currentActivity().Call("initIntersitialAd");
    }

    private static void LoadInterstitialAd()
    {
        currentActivity().Call("loadInterstitialAd");
    }

    private static void ShowInterstitialAd()
    {
        currentActivity().Call("showInterstitialAd");
    }

    private static void InitRewardVideoAd()
    {
        currentActivity().Call("initRewardVideoAd");
    }

    private static void LoadRewardedVideoAd()
    {
        currentActivity().Call("loadRewardedVideoAd");
    }

    private static void ShowRewardedVideoAd()
    {
        currentActivity().Call("showRewardedVideoAd");
    }

    public static void InitVideoAd()
    {
        if (initVd) return;
        BDGameObject.Instance();
        // The flag is set before the Java call, so if that call throws, later InitVideoAd calls
        // still return early and never retry.
        initVd = true;

        try
        {
            InitRewardVideoAd();
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
    }

    public static void PreloadVideoAdAd()
    {
        // Quietly does nothing until InitVideoAd has run.
        if (!initVd) return;
        try
        {
            LoadRewardedVideoAd();
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
    }

    public static void ShowVideoAd()
    {
        if (!initVd) return;
        try
        {
            ShowRewardedVideoAd();
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
    }

    public static void InitInterAd()
    {
        if (init) return;
        BDGameObject.Instance();
        // As with the video ads, this is marked done even if InitIntersitialAd then fails.
        init = true;

        try
        {
            InitIntersitialAd();
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
    }

    public static void PreloadInterAd()
    {
        if (!init) return;
        try
        {
            LoadInterstitialAd();
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
    }

    public static void ShowInterAd()
    {
        if (!init) return;
        try
        {
            ShowInterstitialAd();
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
    } 
}
