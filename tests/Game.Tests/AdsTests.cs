/*
 * Drives the game through HostRun scripts and checks the ads, share sheet and rating page from the
 * lines the run prints. Each script line is a host command, such as a game call, wait, set, show
 * or key. A scene command used as a mark splits the output, so Parts and Count can tally
 * interstitial or video lines step by step. Two runs that share one NewDataDir folder carry saved
 * data across a restart.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Interstitials, share and rate, and the videos that reward (+10 stamina, the free gift).</summary>
public class AdsTests
{
    const string Mark = "scene\n";
    const string Interstitial = "] showInterstitialAd";
    const string Video = "] showRewardedVideoAd";

    /// <summary>The output between the marks (each `scene` line prints "2 memu 2").</summary>
    static string[] Parts(string output) { return output.Split("2 memu 2\n"); }

    /// <summary>
    /// Regex.Escape turns what into a literal pattern, so the bracket in the marks above is not
    /// read as a character class, and the matches counted do not overlap.
    /// </summary>
    static int Count(string text, string what) { return Regex.Matches(text, Regex.Escape(what)).Count; }

    [Fact]
    public void InterstitialOnEveryFourthPanelAndAfterIdle()
    {
        var run = HostRun.Run(HostRun.Boot + "Uimanager.OpenSettingMemu\nUimanager.OpenAchievementMemu\nUimanager.OpenSettingMemu\n" + Mark +
            "Uimanager.OnfuwenButtondown\n" + Mark + "wait 118\n" + Mark + "wait 2.5\n" + Mark +
            "UnityEngine.SceneManagement.SceneManager.LoadScene 1\nwait 0.1\nset MyBackTime.stayTime 0\nwait 1\nshow MyBackTime.stayTime\n");
        // parts[i] holds the output printed before mark i + 1, so each index checks one step of
        // the script.
        string[] parts = Parts(run.Out);
        Assert.Equal(0, Count(parts[0], Interstitial));
        Assert.Equal(1, Count(parts[1], Interstitial));
        Assert.Equal(0, Count(parts[2], Interstitial));
        Assert.Equal(1, Count(parts[3], Interstitial));
        // The loading scene loaded again keeps one idle timer.
        Assert.Matches(@"MyBackTime.stayTime = 1\.0", run.Out);
    }

    [Fact]
    public void InterstitialOnReturnOnlyAfterMoreThan90sAway()
    {
        var run = HostRun.Run(HostRun.Boot + "Uimanager.OpenSettingMemu\nMyBackTime.OnApplicationFocus False\nwait 60\n" + Mark +
            "MyBackTime.OnApplicationFocus True\n" + Mark + "Uimanager.OpenSettingMemu\nMyBackTime.OnApplicationFocus False\nwait 91\n" + Mark +
            "MyBackTime.OnApplicationFocus True\n" + Mark + "MyBackTime.OnApplicationFocus False\n" + Mark + "MyBackTime.OnApplicationFocus True\n" + Mark +
            "set MyBackTime.stayTime 0\nMyBackTime.OnApplicationPause True\nwait 91\nMyBackTime.OnApplicationPause False\n" + Mark +
            "MyBackTime.OnApplicationPause True\nMyBackTime.OnApplicationPause False\n" + Mark);
        string[] parts = Parts(run.Out);
        // parts[1] is the return after 60 s away and shows none; parts[3] is the return after 91 s
        // away and shows one.
        Assert.Equal(0, Count(parts[1], Interstitial));
        Assert.Equal(1, Count(parts[3], Interstitial));
        // After a long stay away, losing focus or a short stay away shows none.
        Assert.Equal(0, Count(parts[4], Interstitial));
        Assert.Equal(0, Count(parts[5], Interstitial));
        // The pause pair acts the same way: 91 s paused shows one and an instant pause shows none.
        // stayTime is zeroed first, so only the pause can account for that interstitial.
        Assert.Equal(1, Count(parts[6], Interstitial));
        Assert.Equal(0, Count(parts[7], Interstitial));
    }

    [Fact]
    public void ShareSheetAndRatingPageAreLogged()
    {
        var run = HostRun.Run(HostRun.Boot + "ShareDemo.ShareDownUrl\nShareDemo.Capture\nwait 0.5\nUimanager._On5xinGood\nUnityEngine.PlayerPrefs.GetInt pingjia\n");
        Assert.Contains("] ShareUrl 步步惊心刀刀动魄，体验刀尖上跳跃的心脏。 | 分享下载链接 | 分享到:", run.Out);
        // Searches only from the first ShareImg log on; if none was logged, IndexOf gives -1 and
        // Substring throws, which fails the test.
        Assert.Contains("Shot4Share.png", run.Out.Substring(run.Out.IndexOf("] ShareImg ")));
        Assert.Contains("[GJCNativeShare] rating page", run.Out);
        Assert.Contains("UnityEngine.PlayerPrefs.GetInt = 1", run.Out);
    }

    [Fact]
    public void RewardedVideoGivesTenStaminaUpTo20()
    {
        var run = HostRun.Run(HostRun.Boot + "set GameSetting.tili 5\nUimanager.OnFreeReward10Tili\nwait 4\nshow GameSetting.tili\n" +
            "set GameSetting.tili 15\nUimanager.OnFreeReward10Tili\nwait 4\nshow GameSetting.tili\n");
        // Worked: 5 + 10 gives 15, while 15 + 10 would be 25 and stops at 20.
        Assert.Contains("GameSetting.tili = 15\n", run.Out);
        Assert.Contains("GameSetting.tili = 20\n", run.Out);
    }

    [Fact]
    public void VideoRewardGoesOnlyToTheHandlerRegisteredLast()
    {
        // The gift's video pays 1500 soul-fire first. The stamina video that follows must not pay
        // the gift again, so hunhuonum stays 1500 while tili goes from 5 to 15.
        var run = HostRun.Run(HostRun.Boot + "set GameSetting.tili 5\nUimanager.OnHuoDeLiPing\nwait 1.5\nUimanager.OnFreeReward10Tili\nwait 4\n" +
            "show GameSetting.hunhuonum\nshow GameSetting.tili\n");
        Assert.Contains("GameSetting.hunhuonum = 1500\n", run.Out);
        Assert.Contains("GameSetting.tili = 15\n", run.Out);
    }

    [Fact]
    public void FreeGiftIsKeptAfterRestartAndNoVideoBeforeSixHours()
    {
        string data = HostRun.NewDataDir();
        var first = HostRun.Run(HostRun.Boot + "Uimanager.OpenRedeemCodePanel\nUimanager.OnHuoDeLiPing\nwait 1.5\nshow GameSetting.hunhuonum\n", data);
        Assert.Contains("GameSetting.hunhuonum = 1500", first.Out);
        // The mark right after boot makes parts[1] cover only the second run's gift attempt, which
        // may show no video and must leave the 1500 as it is.
        var second = HostRun.Run(HostRun.Boot + Mark + "Uimanager.OpenRedeemCodePanel\nUimanager.OnHuoDeLiPing\nwait 1.5\nshow GameSetting.hunhuonum\n", data);
        Assert.DoesNotContain(Video, Parts(second.Out)[1]);
        Assert.Contains("GameSetting.hunhuonum = 1500", second.Out);
    }
}
