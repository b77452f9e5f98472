/*
 * Drives the menu scene through scripted host runs and checks printed lines of the form name =
 * value. Many tests use Two, which starts the host twice on one data directory, so whatever the
 * first run saves is what the second run loads. Assertions embed newlines to match consecutive
 * lines, so the order of show commands in a script is part of what is checked.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The menu scene's characters, skins, runes, weapons, settings, achievements, soul realm, stamina and
/// panels.</summary>
public class MenuTests
{

    /// <summary>
    /// The runs are sequential because Run waits for exit. The first run's output is returned and
    /// the second's comes back through secondOut.
    /// </summary>
    static string Two(string first, string second, out string secondOut)
    {
        string data = HostRun.NewDataDir();
        string firstOut = HostRun.Run(HostRun.Boot + first, data).Out;
        secondOut = HostRun.Run(HostRun.Boot + second, data).Out;
        return firstOut;
    }

    [Fact]
    public void LockedCharactersStayLockedUntilTheUnlockProgressThatSurvivesARestart()
    {
        // The first run expects the character to stay locked, then sets jiesuo_num and the task 18
        // counter and saves. The second run expects daokuangistrue to become True while
        // xuejiistrue stays False, with 1 stored in PlayerPrefs.
        string first = Two("Uimanager._OnlevelButtondown\nshow Uimanager.daokuangsuo.activeSelf\nGameSetting.OnDaoKuangButtonDown\n" +
            "show GameSetting.daokuangistrue\nset GameSetting.jiesuo_num 1\nGameSetting.CheakCurrentIntTaskValue2 18 1\nloadscence.mSaveUser True\n",
            "show GameSetting.jiesuo_num\nGameSetting.OnDaoKuangButtonDown\nGameSetting.OnXueJiButtonDown\nshow GameSetting.daokuangistrue\n" +
            "show GameSetting.xuejiistrue\nUnityEngine.PlayerPrefs.GetInt daokuangistrue\n", out string second);
        Assert.Contains("Uimanager.daokuangsuo.activeSelf = True\nGameSetting.daokuangistrue = False", first);
        Assert.Contains("GameSetting.jiesuo_num = 1", second);
        Assert.Contains("GameSetting.daokuangistrue = True\nGameSetting.xuejiistrue = False\nUnityEngine.PlayerPrefs.GetInt = 1", second);
    }

    [Fact]
    public void UnlockingEveryCharacterCountsAllThreeTiersOfTask18()
    {
        // The first run completes tasks with task 18's counter at -1 and saves. The second run
        // expects xueji to unlock and numhonor to read 60.
        Two("set taskManager.mytaskList[18].currentvalue -1\ntaskManager.CheakTasksComplete\nshow taskManager.numtotalcompletetask\n" +
            "show taskManager.numhonor\nloadscence.mSaveUser True\n",
            "GameSetting.OnXueJiButtonDown\nshow GameSetting.xuejiistrue\nshow taskManager.numhonor\n", out string second);
        Assert.Contains("GameSetting.xuejiistrue = True\ntaskManager.numhonor = 60", second);
    }

    /// <summary>
    /// Path to the second component of one child under skinValue; a show of it prints that slot's
    /// bonus line, such as 穿梭数量x3.
    /// </summary>
    static string Line(int slot) { return "Uimanager.skinValue.transform.children[" + slot + "].gameObject.components[1]"; }

    [Fact]
    public void ThirtyFragmentsUnlockASkinThenRerollItsBonuses()
    {
        // Pairs each bonus label, as it appears in a bonus line, with the numPlayer1 stat suffix
        // it should raise.
        var stats = new[] { ("最大生命值", "MaxlifeValue"), ("生命回复速度", "lifeRecoverSpeed"), ("穿梭数量", "crossnumber"), ("无敌时间", "wuditime"),
            ("元精恢复速度", "skillRecoverSpeed"), ("白刃技能", "bairenskill") };
        var run = HostRun.Run(HostRun.Boot + "Uimanager._OnlevelButtondown\nGameSetting.OnBaiRenChangeNextSkin\nGameSetting.OnUpgradeSkinButtonDown\n" +
            "show Uimanager.tipPanel.activeSelf\nshow GameSetting.jiesuoSkin[1]\nset GameSetting.suiPianNum 180\nGameSetting.OnUpgradeSkinButtonDown\n" +
            "show GameSetting.jiesuoSkin[1]\nshow GameSetting.CurrentSkin[1]\nshow GameSetting.suiPianNum\nGameSetting.OnUpgradeSkinButtonDown\n" +
            "GameSetting.OnUpgradeSkinButtonDown\n" + string.Concat(Enumerable.Repeat("GameSetting.OnUpgradeSkinButtonDown\nshow GameSetting.suiPianNum\n", 3)) +
            "show GameSetting.list_baiRen_WuMian1\nGameSetting.SkinEffect\n" +
            string.Concat(stats.Select(s => "show GameSetting.init_numPlayer1_" + s.Item2 + "\nshow GameSetting.numPlayer1_" + s.Item2 + "\n")) +
            "UnityEngine.PlayerPrefs.GetString jiesuoSkin\nUnityEngine.PlayerPrefs.GetInt suipiannum\n" +
            "set GameSetting.suiPianNum 30\nset Uimanager.baoliu2Toggle True\nset " + Line(1) + " 穿梭数量x3\nGameSetting.OnUpgradeSkinButtonDown\n" +
            "show " + Line(0) + "\nshow " + Line(1) + "\n");
        Assert.Contains("Uimanager.tipPanel.activeSelf = True\nGameSetting.jiesuoSkin[1] = False", run.Out);
        Assert.Contains("GameSetting.jiesuoSkin[1] = True\nGameSetting.CurrentSkin[1] = True\nGameSetting.suiPianNum = 150", run.Out);
        Assert.Contains("GameSetting.suiPianNum = 60\nGameSetting.suiPianNum = 30\nGameSetting.suiPianNum = 0\n", run.Out);
        Assert.DoesNotContain("Exception", run.Err);
        // Each bonus line raises its own kind's stat and no other.
        string lines = Regex.Match(run.Out, @"list_baiRen_WuMian1 = (.*)").Groups[1].Value;
        // Reads the value on a line of exactly GameSetting.name = value and parses it with the
        // invariant culture; if no line matches, the group is empty and float.Parse throws.
        float Stat(string name) { return float.Parse(Regex.Match(run.Out, "^GameSetting." + name + " = (\\S+)$", RegexOptions.Multiline).Groups[1].Value, CultureInfo.InvariantCulture); }
        // A label followed by x in list_baiRen_WuMian1 must coincide with that stat rising above
        // its init value, and an absent label must leave the stat no higher.
        foreach (var (kind, stat) in stats)
            Assert.Equal(lines.Contains(kind + "x"), Stat("numPlayer1_" + stat) > Stat("init_numPlayer1_" + stat));
        // These reads run before the final set of 30, so the fragment count stored after the
        // spending is 0.
        Assert.Contains("GetString = [true,true,false,true,false,false,true,false,false]\nUnityEngine.PlayerPrefs.GetInt = 0", run.Out);
        // Keeping the second bonus rerolls the first.
        Assert.Matches(@"components\[1\] = \S+x1\.2\n.*components\[1\] = 穿梭数量x3\n", run.Out);
    }

    [Fact]
    public void RunesPanelShowsOneButtonPerSavedRuneWithTheLastSelected()
    {
        // The saved rune list has two entries, the second red. After the restart, two button
        // clones are expected, with the second entry's text and colour, and
        // init_numPlayer3_xuejiskill at 15.
        Two("set loadscence.myuser.userFuWenList [{\"number\":0,\"des\":\"first\",\"colorstr\":\"green\"},{\"number\":1,\"des\":\"second\",\"colorstr\":\"red\"}]\n" +
            "loadscence.mSaveUser True\n",
            "show myfuwen.showfuwen\nUimanager.OnfuwenButtondown\nshow Uimanager.fuwentext2\nshow Uimanager.fuwentext2.color\n" +
            "show GameSetting.init_numPlayer3_xuejiskill\n", out string second);
        Assert.Contains("myfuwen.showfuwen = [fuwenpre(Clone), fuwenpre(Clone)]", second);
        Assert.Contains("Uimanager.fuwentext2 = second\nUimanager.fuwentext2.color = RGBA(1.000, 0.000, 0.000, 1.000)", second);
        Assert.Contains("GameSetting.init_numPlayer3_xuejiskill = 15", second);
    }

    [Fact]
    public void WeaponsAreSavedOnTheFirstStartAndLoadedOnTheNext()
    {
        string data = HostRun.NewDataDir();
        // The first run reads the saved weapon list, then calls SetWeapon 0 0 atk+5. The second
        // run shows the loaded value before overwriting the list with a one-entry JSON.
        string first = HostRun.Run(HostRun.Boot + "CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString testaaweapon\nGameSetting.SetWeapon 0 0 atk+5\n", data).Out;
        // A save that holds fewer weapons than the editor list still loads.
        var second = HostRun.Run(HostRun.Boot + "show MyWeaponGM.myweaponStruct[0].weaponConten\n" +
            "CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString testaaweapon [{\"Content\":[\"x\"]}]\nMyWeaponGM.InitWeapon\n", data);
        Assert.Contains("ObscuredPrefs.GetString = [{\"Content\":[]", first);
        Assert.Contains("MyWeaponGM.myweaponStruct[0].weaponConten = [atk+5]", second.Out);
        // The one-entry list written just before InitWeapon is checked only by the absence of
        // exceptions on stderr.
        Assert.DoesNotContain("Exception", second.Err);
    }

    [Fact]
    public void SettingsAreSavedAndTheGameSceneAppliesThemAfterARestart()
    {
        // No explicit save is issued in the first run, so the second run passes only if these
        // handlers or CloseSettingMemu persist the settings. The second run loads scene 3 and
        // expects music, effects and fog all inactive.
        Two("Uimanager.OpenSettingMemu\nset Uimanager.BgmmusicT True\nUimanager.BGMMusicSwitch\nset Uimanager.soundeffectT True\n" +
            "Uimanager.SoundEffectSwitch\nset Uimanager.fanzhuanT True\nUimanager.Handedness\nset Uimanager.qualityDrop.value 0\n" +
            "Uimanager.ChangeQuality\nUimanager.CloseSettingMemu\n",
            "show Uimanager.myhandedness\nUnityEngine.SceneManagement.SceneManager.LoadScene 3\nwait 1\nshow GameManger.mMusic.activeSelf\n" +
            "show GameManger.mMuEffect.activeSelf\nshow GameManger.myfog.activeSelf\n", out string second);
        Assert.Contains("Uimanager.myhandedness = 1", second);
        Assert.Contains("mMusic.activeSelf = False\nGameManger.mMuEffect.activeSelf = False\nGameManger.myfog.activeSelf = False", second);
    }

    [Fact]
    public void ACounterReachingItsTargetCompletesItsTierWithHonourAndPopsUpOnce()
    {
        // Counter 12 at 9 leaves numhonor at 0, while the 1500 score task gives 10. In scene 3,
        // currentdienum 10 makes showComplettask pop up a single Lv1 entry.
        string first = Two("Uimanager.OpenAchievementMemu\nGameSetting.CheakCurrentIntTaskValue2 12 9\nshow taskManager.numhonor\n" +
            "GameSetting.CheakCurrentIntTaskValue 0 1500 0\nshow taskManager.numhonor\nloadscence.mSaveUser True\n",
            "show Uimanager.maxscore\nshow Uimanager.honortext\nUnityEngine.SceneManagement.SceneManager.LoadScene 3\nwait 1\n" +
            "set GameSetting.currentdienum 10\nGameManger.showComplettask\nwait 1\nshow showachievement.des\nshow taskManager.completestr\n", out string second);
        Assert.Contains("taskManager.numhonor = 0\ntaskManager.numhonor = 10", first);
        Assert.Contains("Uimanager.maxscore = 1500\nUimanager.honortext = 10", second);
        Assert.Contains("showachievement.des = 死亡次数 Lv1\ntaskManager.completestr = [ Lv1]", second);
    }

    [Fact]
    public void SoulRealmLevelFollowsTheCumulativeScoreAndUnlocksModes()
    {
        // The level text first reads 1. Setting userleijiScore to 21000 and reloading scene 2
        // makes it read 3 while the stored hunjinlevel reads 2, and the play-mode menu then hides
        // both blockers and shows difficulty button 1.
        var run = HostRun.Run(HostRun.Boot + "show Uimanager.hunjingleveltext\nset loadscence.myuser.userleijiScore 21000\n" +
            "UnityEngine.SceneManagement.SceneManager.LoadScene 2\nwait 8\nshow Uimanager.hunjingleveltext\nUnityEngine.PlayerPrefs.GetInt hunjinlevel\n" +
            "Uimanager.OpenPlayModleMenu\nshow Uimanager.liLianDangban.activeSelf\nshow Uimanager.bossDangBan.activeSelf\n" +
            "show Uimanager.nanDuZheDang_button[1].activeSelf\n");
        Assert.Contains("Uimanager.hunjingleveltext = 1", run.Out);
        Assert.Contains("Uimanager.hunjingleveltext = 3\nUnityEngine.PlayerPrefs.GetInt = 2", run.Out);
        Assert.Contains("liLianDangban.activeSelf = False\nUimanager.bossDangBan.activeSelf = False\nUimanager.nanDuZheDang_button[1].activeSelf = True", run.Out);
    }

    [Fact]
    public void AStartCostsTwoStaminaAndTooLittleOpensTheShortageMenu()
    {
        // With tili at 1, a start must leave it at 1, open TiLiBZMenu at full scale and stay in 2
        // memu 2. After isRecoverTiliTime is set to 0, tili is expected to reach 2 within 0.1 s,
        // and the next start spends both and loads 3 game.
        var run = HostRun.Run(HostRun.Boot + "set GameSetting.tili 1\nUimanager.OnNormalStartButtonDown\nwait 1\nshow GameSetting.tili\n" +
            "show Uimanager.TiLiBZMenu.transform.localScale\nscene\nUimanager.ClosedTiLiBuCuMenu\nset GameSetting.isRecoverTiliTime 0\nwait 0.1\n" +
            "show GameSetting.tili\nUimanager.OnNormalStartButtonDown\nwait 3\nshow GameSetting.tili\nscene\n");
        Assert.Contains("GameSetting.tili = 1\nUimanager.TiLiBZMenu.transform.localScale = (1.00, 1.00, 1.00)\n2 memu 2", run.Out);
        Assert.Contains("GameSetting.tili = 2\n", run.Out);
        Assert.Contains("GameSetting.tili = 0\n3 game", run.Out);
    }

    [Fact]
    public void StaminaRecoveredWhileAwayStopsAtTwenty()
    {
        // Unix seconds 3000 s before DateTime.Now. It is written after SaveTiliNum, so it is the
        // last value under that key; the second start recovers from tili 5 over that gap and must
        // stop at 20.
        long saved = Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds) - 3000;
        Two("set GameSetting.tili 5\nwait 0.1\nGameSetting.SaveTiliNum\nUnityEngine.PlayerPrefs.SetFloat lastRecoverTiliTime " + saved + "\n",
            "show GameSetting.tili\n", out string second);
        Assert.Contains("GameSetting.tili = 20", second);
    }

    [Fact]
    public void ShopDescriptionsHelpAndTipPanelsOpenAndClose()
    {
        // Each panel is opened and closed in turn, and the level description is toggled twice.
        // Pressing myBtns[2] must disable button 0 and leave button 2 enabled until
        // CloseSettingMemu enables button 0 again.
        var run = HostRun.Run(HostRun.Boot + "show Uimanager.shopMemu.activeSelf\nUimanager.OpenShop\nshow Uimanager.shopMemu.activeSelf\n" +
            "Uimanager.OpenNextShop\nshow Uimanager.IapMemu02.activeSelf\nUimanager.CloseShop\nshow Uimanager.shopMemu.activeSelf\n" +
            "levelButton.mBloodDescribe\nshow levelButton.leveldescribe.activeSelf\nlevelButton.mBloodDescribe\nshow levelButton.leveldescribe.activeSelf\n" +
            "Uimanager.HelpPaiHangBang\nshow Uimanager.helpMenu.activeSelf\nUimanager.ClosedHelpMenu\nshow Uimanager.helpMenu.activeSelf\n" +
            "Uimanager.Tip short\nshow TipPanel.tipText\nTipPanel.HidePanel 1\nshow Uimanager.tipPanel.activeSelf\n" +
            "press Uimanager.myBtns[2]\nshow Uimanager.myBtns[0].enabled\nshow Uimanager.myBtns[2].enabled\nUimanager.CloseSettingMemu\nshow Uimanager.myBtns[0].enabled\n");
        Assert.Contains("Uimanager.shopMemu.activeSelf = False\nUimanager.shopMemu.activeSelf = True\n", run.Out);
        Assert.Contains("Uimanager.IapMemu02.activeSelf = True\nUimanager.shopMemu.activeSelf = False", run.Out);
        Assert.Contains("leveldescribe.activeSelf = True\nlevelButton.leveldescribe.activeSelf = False", run.Out);
        Assert.Contains("Uimanager.helpMenu.activeSelf = True\nUimanager.helpMenu.activeSelf = False", run.Out);
        Assert.Contains("TipPanel.tipText = short\nUimanager.tipPanel.activeSelf = False", run.Out);
        Assert.Contains("Uimanager.myBtns[0].enabled = False\nUimanager.myBtns[2].enabled = True\nUimanager.myBtns[0].enabled = True\n", run.Out);
    }
}
