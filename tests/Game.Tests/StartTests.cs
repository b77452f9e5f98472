/*
 * Drives the game through HostRun with command scripts (one command per line, such as set, show,
 * wait and direct method calls) and checks the captured output and error text. Most scripts start
 * with HostRun.Boot. Tests that take a directory from HostRun.NewDataDir can run the host twice
 * against it, so state written by the first run is read by the second.
 */
using Xunit;

/// <summary>Boot, save and restore, redeem code by link, the platform wrappers, speed hack.</summary>
public class StartTests
{

    [Fact]
    public void BootReachesTheMenuSignedIn()
    {
        // The first scene command runs before any wait, so it reports the starting scene. After
        // one second the second reports the next scene, and Boot then leads to the menu.
        var run = HostRun.Run("scene\nwait 1\nscene\n" + HostRun.Boot + "scene\nshow loadscence.isLogin\n");
        Assert.Contains("0 logo", run.Out);
        Assert.Contains("1 loading", run.Out);
        Assert.Contains("2 memu 2", run.Out);
        Assert.Contains("loadscence.isLogin = True", run.Out);
        Assert.DoesNotContain("Exception", run.Err);
    }

    [Fact]
    public void SavedProfileComesBackOnTheNextStart()
    {
        // A fresh data directory keeps saved state from other tests out of both runs.
        string data = HostRun.NewDataDir();
        // mSaveUser is called with False only after every value is set, and the half-second wait
        // gives the save time to finish before the host exits.
        HostRun.Run(HostRun.Boot +
            "set loadscence.myuser.userhunhuonum 777\nset loadscence.myuser.userleijiScore 6000\n" +
            "set loadscence.myuser.usermydingdan [\"order1\"]\n" +
            "set loadscence.myuser.userFuWenList [{\"number\":4,\"des\":\"d\",\"colorstr\":\"red\"}]\n" +
            "set taskManager.mytaskList[19].currentvalue 3\ntaskManager.CheakTasksComplete\n" +
            "loadscence.mSaveUser False\nwait 0.5\n", data);
        // The second run sets nothing, so every value it shows must come from what the first run
        // saved.
        var second = HostRun.Run(HostRun.Boot + "show GameSetting.hunhuonum\nshow loadscence.myuser.userleijiScore\nshow loadscence.usermydingdan\n" +
            "show loadscence.num\nshow taskManager.mytaskList[19].currentvalue\n", data);
        Assert.Contains("GameSetting.hunhuonum = 777", second.Out);
        Assert.Contains("loadscence.myuser.userleijiScore = 6000", second.Out);
        Assert.Contains("loadscence.usermydingdan = [order1]", second.Out);
        Assert.Contains("loadscence.num = 5", second.Out);
        Assert.Contains("taskManager.mytaskList[19].currentvalue = 3", second.Out);
    }

    [Fact]
    public void RedeemCodeAddsItsAmountOnce()
    {
        string data = HostRun.NewDataDir();
        // The same link is sent twice, then a shorter link and an all-zero one. Only the first is
        // expected to add anything, so both shows print 1000.
        var run = HostRun.Run(HostRun.Boot + "SDKManager.OnFocusWXPublic hmninja://5f8d096431d28413\nshow GameSetting.hunhuonum\n" +
            "SDKManager.OnFocusWXPublic hmninja://5f8d096431d28413\nSDKManager.OnFocusWXPublic hmninja://5f8d0964\n" +
            "SDKManager.OnFocusWXPublic hmninja://0000000000000000\nshow GameSetting.hunhuonum\n", data);
        Assert.Contains("GameSetting.hunhuonum = 1000\nGameSetting.hunhuonum = 1000", run.Out);
        // Reusing the data directory checks that the spent code is still refused after a restart.
        var again = HostRun.Run(HostRun.Boot + "SDKManager.OnFocusWXPublic hmninja://5f8d096431d28413\nshow GameSetting.hunhuonum\n", data);
        Assert.Contains("GameSetting.hunhuonum = 1000", again.Out);
    }

    [Fact]
    public void RedeemCodeHandedOverBeforeTheMenuCountsWhenTheMenuOpens()
    {
        // The link arrives before Boot, so the first show prints 0 and the amount is expected only
        // once the menu has opened.
        var run = HostRun.Run("SDKManager.OnFocusWXPublic hmninja://0298acb017796f9c\nshow GameSetting.hunhuonum\n" + HostRun.Boot + "show GameSetting.hunhuonum\n");
        Assert.Contains("GameSetting.hunhuonum = 0", run.Out);
        Assert.Contains("GameSetting.hunhuonum = 2000", run.Out);
    }

    [Fact]
    public void PlatformWrappersFollowTheGoogleChannel()
    {
        // There is no Boot here: the wrappers are called directly and must answer with local
        // placeholder data instead of throwing.
        var run = HostRun.Run("SDKManager.Login\nshow SDKManager.userInfo\nSDKManager.GetLeaderBoardData BestScore\nSDKManager.ReportScore 100 Score\n" +
            "SDKManager.ReportProgress True 0\nSDKManager.GetAchievementsData\nSDKManager.ShowLeaderboardUI\nSDKManager.ShowAchievementsUI\n");
        Assert.Contains("SDKManager.userInfo = {\"userName\":\"LocalPlayer\",\"id\":\"local\",\"underage\":false}", run.Out);
        Assert.Contains("排行榜人数:0", run.Out);
        Assert.Contains("成就个数:0", run.Out);
        Assert.Contains("[Social] ShowLeaderboardUI", run.Out);
        Assert.Contains("[Social] ShowAchievementsUI", run.Out);
        Assert.DoesNotContain("Exception", run.Err);
    }

    [Fact]
    public void SpeedHackDetectorReportsGameTimeOutrunningTheClock()
    {
        // This loads scene 3 and waits ten seconds, and the test expects the detector to have set
        // _cheated by then.
        var run = HostRun.Run(HostRun.Boot + "UnityEngine.SceneManagement.SceneManager.LoadScene 3\nwait 10\nshow GameManger._cheated\n");
        Assert.Contains("GameManger._cheated = True", run.Out);
    }
}
