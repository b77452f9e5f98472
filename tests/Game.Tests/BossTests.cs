using Xunit;

/// <summary>Jobs 19 and 35: the boss hunt menu and the boss fight.</summary>
public class BossTests
{
    const string Boot = "wait 6\n";

    [Fact]
    public void BossOfTheDayLoadsItsScene()
    {
        var run = HostRun.Run(Boot + "Uimanager.OpenPlayModleMenu\nshow Uimanager.boss_Name_Text\n" +
            "Uimanager.OnBossModeButtonDown\nwait 3\nscene\nshow BossManager.isZhiNianBoss\nshow GameSetting.tili\n");
        Assert.Contains("Uimanager.boss_Name_Text = 执念", run.Out);
        Assert.Contains("4 boss 1", run.Out);
        Assert.Contains("BossManager.isZhiNianBoss = True", run.Out);
        Assert.Contains("GameSetting.tili = 18", run.Out);
    }

    [Fact]
    public void HuntedBossCosts3000SoulFireAgain()
    {
        var run = HostRun.Run(Boot + "GameSetting.BossShouLieComplte\nset GameSetting.hunhuonum 2999\n" +
            "Uimanager.OnBossModeButtonDown\nUimanager.OnBossHunHuoButtonDown\nwait 3\nscene\nshow GameSetting.hunhuonum\n" +
            "set GameSetting.hunhuonum 3500\nUimanager.OnBossHunHuoButtonDown\nUimanager.OnBossHunHuoButtonDown\n" +
            "show loadscence.myuser.userhunhuonum\nwait 3\nscene\n");
        Assert.Contains("2 memu 2\nGameSetting.hunhuonum = 2999", run.Out);
        Assert.Contains("loadscence.myuser.userhunhuonum = 500", run.Out);
        Assert.Contains("4 boss 1", run.Out);
    }

    [Fact]
    public void HuntedBossChangesAfterFourHours()
    {
        string data = HostRun.NewDataDir();
        var run = HostRun.Run(Boot + "GameSetting.BossShouLieComplte\nUimanager.OpenPlayModleMenu\nshow GameSetting.bossModeIndex\n" +
            "Uimanager.ClosePlayModleMenu\nset GameSetting.isBosstime 0\nUimanager.OpenPlayModleMenu\n" +
            "show GameSetting.isBossShoulie\nshow Uimanager.boss_Name_Text\n", data);
        Assert.Contains("GameSetting.bossModeIndex = 0", run.Out);
        Assert.Contains("GameSetting.isBossShoulie = False", run.Out);
        Assert.DoesNotContain("Uimanager.boss_Name_Text = 执念", run.Out);
        var again = HostRun.Run(Boot + "show GameSetting.bossModeIndex\nUimanager.OnBossModeButtonDown\nwait 3\nscene\n", data);
        Assert.DoesNotContain("GameSetting.bossModeIndex = 0", again.Out);
        Assert.Matches("[56] boss [23]", again.Out);
    }
}
