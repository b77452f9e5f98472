/*
 * Plays boss mode through HostRun scripts and checks the day's boss, the soul-fire price to fight
 * a hunted boss again, the boss rotation, the three life bars and a boss that moves on. The scene
 * command prints a line for the loaded scene, such as 4 boss 1 for the boss or 2 memu 2 for the
 * menu, and show prints "name = value". Runs that share a NewDataDir folder keep the hunt state
 * across a restart.
 */
using Xunit;

/// <summary>The boss hunt menu and the boss fight.</summary>
public class BossTests
{

    [Fact]
    public void BossOfTheDayLoadsItsScene()
    {
        var run = HostRun.Run(HostRun.Boot + "Uimanager.OpenPlayModleMenu\nshow Uimanager.boss_Name_Text\n" +
            "Uimanager.OnBossModeButtonDown\nwait 3\nscene\nshow BossManager.isZhiNianBoss\nshow GameSetting.tili\n");
        Assert.Contains("Uimanager.boss_Name_Text = 执念", run.Out);
        Assert.Contains("4 boss 1", run.Out);
        Assert.Contains("BossManager.isZhiNianBoss = True", run.Out);
        Assert.Contains("GameSetting.tili = 18", run.Out);
    }

    [Fact]
    public void HuntedBossCosts3000SoulFireAgain()
    {
        // 2999 is one short of the 3000 price, so the first press leaves the menu loaded and the
        // soul-fire untouched. With 3500, two presses leave 500, so the second press charges
        // nothing more.
        var run = HostRun.Run(HostRun.Boot + "GameSetting.BossShouLieComplte\nset GameSetting.hunhuonum 2999\n" +
            "Uimanager.OnBossModeButtonDown\nUimanager.OnBossHunHuoButtonDown\nwait 3\nscene\nshow GameSetting.hunhuonum\n" +
            "set GameSetting.hunhuonum 3500\nUimanager.OnBossHunHuoButtonDown\nUimanager.OnBossHunHuoButtonDown\n" +
            "show loadscence.myuser.userhunhuonum\nwait 3\nscene\n");
        Assert.Contains("2 memu 2\nGameSetting.hunhuonum = 2999", run.Out);
        Assert.Contains("loadscence.myuser.userhunhuonum = 500", run.Out);
        Assert.Contains("4 boss 1", run.Out);
        // Too little stamina opens the shortage menu and keeps the soul-fire.
        var tired = HostRun.Run(HostRun.Boot + "GameSetting.BossShouLieComplte\nset GameSetting.hunhuonum 3500\nset GameSetting.tili 1\n" +
            "Uimanager.OnBossModeButtonDown\nUimanager.OnBossHunHuoButtonDown\nwait 3\nscene\nshow GameSetting.hunhuonum\nshow Uimanager.TiLiBZMenu.transform.localScale\n");
        // Order matters: the menu scene line comes first, then the unchanged 3500, then the
        // shortage menu's scale of 1.
        Assert.Contains("2 memu 2\nGameSetting.hunhuonum = 3500\nUimanager.TiLiBZMenu.transform.localScale = (1.00, 1.00, 1.00)", tired.Out);
    }

    [Fact]
    public void HuntedBossChangesAfterFourHours()
    {
        string data = HostRun.NewDataDir();
        // Setting isBosstime to 0 makes the hunt look expired, so reopening the menu clears
        // isBossShoulie and names a boss other than the one shown first.
        var run = HostRun.Run(HostRun.Boot + "GameSetting.BossShouLieComplte\nUimanager.OpenPlayModleMenu\nshow GameSetting.bossModeIndex\n" +
            "Uimanager.ClosePlayModleMenu\nset GameSetting.isBosstime 0\nUimanager.OpenPlayModleMenu\n" +
            "show GameSetting.isBossShoulie\nshow Uimanager.boss_Name_Text\n", data);
        Assert.Contains("GameSetting.bossModeIndex = 0", run.Out);
        Assert.Contains("GameSetting.isBossShoulie = False", run.Out);
        Assert.DoesNotContain("Uimanager.boss_Name_Text = 执念", run.Out);
        // The restart keeps the new pick: the index is no longer 0, and the scene line reads 5 or
        // 6 boss 2 or 3 instead of 4 boss 1.
        var again = HostRun.Run(HostRun.Boot + "show GameSetting.bossModeIndex\nUimanager.OnBossModeButtonDown\nwait 3\nscene\n", data);
        Assert.DoesNotContain("GameSetting.bossModeIndex = 0", again.Out);
        Assert.Matches("[56] boss [23]", again.Out);
    }

    /// <summary>Seven attacks on the first (enemy) tiles bring the player to the encounter point 10 tiles ahead.</summary>
    const string ToTheBoss = "key Z\nkey Z\nkey Z\nkey Z\nkey Z\nkey Z\nkey Z\nwait 0.3\n";

    [Fact]
    public void HitsTakeTheThreeBarsDownAndTheDeadBossEndsTheHunt()
    {
        string data = HostRun.NewDataDir();
        // With playerDamage 30, the 90 life takes three hits, one bar each. Yellow, then violet,
        // then red fall to 0, and the third hit ends the hunt.
        var run = HostRun.Run(HostRun.Boot + "Uimanager.OnBossModeButtonDown\nwait 4\nset playercontrol.playerDamage 30\n" + ToTheBoss +
            "show BossManager.bossLifeValue\nshow BossManager.isBossMove\n" +
            "key Z\nshow BossManager.bossLifeSliderYellow.value\nkey Z\nshow BossManager.bossLifeSliderViolet.value\n" +
            "key Z\nshow BossManager.bossLifeSliderRed.value\nshow GameSetting.isBossShoulie\n" +
            "GameManger.JiuZiFlop 0\nshow GameManger.jiuZiCost\nGameManger.JiuZiFlop 1\nshow GameManger.jiuZiCost\n" +
            "GameManger.JiuZiFlop 0\nshow GameManger.jiuZiCost\n", data);
        Assert.Contains("BossManager.bossLifeValue = 90\nBossManager.isBossMove = False", run.Out);
        Assert.Contains("BossManager.bossLifeSliderYellow.value = 0\nBossManager.bossLifeSliderViolet.value = 0\nBossManager.bossLifeSliderRed.value = 0\n" +
            "GameSetting.isBossShoulie = True", run.Out);
        // jiuZiCost reads 0 after the first flip, 500 after the second and 750 after the third;
        // the next flip's output line after each value keeps the checks apart.
        Assert.Contains("GameManger.jiuZiCost = 0\nGameManger.JiuZiFlop = ", run.Out);
        Assert.Contains("GameManger.jiuZiCost = 500\nGameManger.JiuZiFlop = ", run.Out);
        Assert.Contains("GameManger.jiuZiCost = 750", run.Out);
        Assert.Contains("GameSetting.isBossShoulie = True", HostRun.Run(HostRun.Boot + "show GameSetting.isBossShoulie\n", data).Out);
    }

    [Fact]
    public void BossMovesOnWhenTheTimeRunsOutAndIsFoughtAgain()
    {
        // One hit followed by 5 s without another sets the boss moving. Half a second later it
        // stands at x 0, y 0, with z starting with 3.
        var run = HostRun.Run(HostRun.Boot + "UnityEngine.SceneManagement.SceneManager.LoadScene 6\nwait 1\n" + ToTheBoss +
            "key Z\nwait 5\nshow BossManager.isBossMove\nwait 0.5\nshow BossManager.transform.position\n" +
            "key Z\nkey Z\nkey Z\nkey X\nkey X\nkey X\nkey X\nwait 0.3\nshow BossManager.isBossMove\nkey Z\nshow BossManager.bossLifeValue\n");
        Assert.Contains("BossManager.isBossMove = True\nBossManager.transform.position = (0.00, 0.00, 3", run.Out);
        // After seven more key presses the boss has stopped moving, and the next hit leaves it 88
        // life.
        Assert.Contains("BossManager.isBossMove = False\nBossManager.bossLifeValue = 88", run.Out);
    }
}
