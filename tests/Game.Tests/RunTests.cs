/*
 * Plays runs in the game scene from scripts that start a mode from the menu, tap Z and X, force
 * state with set and print values for line-by-line assertions. Tutorial, Trial, Die and
 * LowerRunAfterRestart are script fragments, and their order inside a concatenated script is the
 * order the host executes them. Numeric checks go through Values, which collects every printed
 * value of one name in output order, so index 0 is the first show of that name.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>A run from the menu's start through play, death and settlement to the restart.</summary>
public class RunTests
{
    // The 教程 toggle: its first ten tiles hold enemies (attack) and the next ten are empty (jump).
    const string Tutorial = HostRun.Boot + "Uimanager.OpenPlayModleMenu\nset Uimanager.nanDuTogoole[3].isOn true\nUimanager.OnNormalStartButtonDown\nwait 3\n";
    /// <summary>
    /// The shared death step: forces num_lifetime below zero, waits half a second, then calls
    /// Playerdie. Tests append SkipRevive when they want settlement without the revive window.
    /// </summary>
    const string Die = "set GameManger.num_lifetime -1\nwait 0.5\nplayercontrol.Playerdie\n";

    /// <summary>
    /// Keys("Z", 3) yields three key Z lines.
    /// </summary>
    static string Keys(string key, int n) { return string.Concat(Enumerable.Repeat("key " + key + "\n", n)); }

    /// <summary>
    /// Escapes the name so dots and brackets match literally, and parses with the invariant
    /// culture. A name that was never printed gives an empty array, so indexing into it throws.
    /// </summary>
    static float[] Values(string output, string name)
    {
        return Regex.Matches(output, "^" + Regex.Escape(name) + " = (\\S+)$", RegexOptions.Multiline)
            .Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
    }

    /// <summary>A blood-trial run of that role on the tutorial's tiles.</summary>
    static string Trial(string role)
    {
        // Starts the role in blood-trial mode, clears fristopengame and waits three seconds for
        // the game scene.
        return HostRun.Boot + "Uimanager.OnXueLianModeOpen\nUimanager.OnXueLianButtonDown " + role + "\nUnityEngine.PlayerPrefs.SetInt fristopengame 0\nwait 3\n";
    }

    /// <summary>A restart, one tap and death: a lower run, then the saved best under that key.</summary>
    static string LowerRunAfterRestart(string best)
    {
        // One tap before death scores below the first run, so the best read back under the key
        // must still be the first run's score.
        return "GameManger._OnRestartButtonDown\nwait 3\nkey Z\n" + Die + "GameManger.SkipRevive\nwait 0.5\nshow playercontrol.score\n" +
            "CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt " + best + "\n";
    }

    [Fact]
    public void DifficultySetsItsNumbersSpendsStaminaAndLoadsTheGame()
    {
        // Toggle 1 and then toggle 0 are set before the start. The numbers are read after the
        // scene reports 3 game, and tili 18 reflects one start's cost of two.
        var run = HostRun.Run(HostRun.Boot + "Uimanager.OpenPlayModleMenu\nset Uimanager.nanDuTogoole[1].isOn true\nset Uimanager.nanDuTogoole[0].isOn true\n" +
            "Uimanager.OnNormalStartButtonDown\nwait 3\nscene\nshow GameSetting.kouXueNum\nshow GameSetting.scoreMultiple\nshow GameSetting.jiaXueNum\nshow GameSetting.tili\n");
        Assert.Contains("3 game\nGameSetting.kouXueNum = 3\nGameSetting.scoreMultiple = 1\nGameSetting.jiaXueNum = 1.2\nGameSetting.tili = 18\n", run.Out);
        Assert.DoesNotContain("Exception", run.Err);
    }

    [Fact]
    public void BloodTrialPlaysItsRoleAndLevelAndSavesTheSkinBest()
    {
        // Three Z taps score 6, two per tap for this role, and xueLianDaoKuangScore saves 6. The
        // restart's single tap scores 2 and the best stays 6.
        var run = HostRun.Run(Trial("daokuang") + "scene\nshow GameManger.player_num\nshow playercontrol.cruentlevel\nshow GameSetting.tili\n" +
            Keys("Z", 3) + Die + "GameManger.SkipRevive\nwait 0.5\nshow playercontrol.score\n" +
            "CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt xueLianDaoKuangScore\n" + LowerRunAfterRestart("xueLianDaoKuangScore"));
        Assert.Contains("3 game\nGameManger.player_num = 1\nplayercontrol.cruentlevel = 1\nGameSetting.tili = 18\n", run.Out);
        Assert.Contains("playercontrol.score = 6\nCodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt = 6\n", run.Out);
        Assert.Contains("playercontrol.score = 2\nCodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt = 6\n", run.Out);
    }

    [Fact]
    public void RunStartsWithTheCharacterStatsOnTheChosenLevelWithTilesAhead()
    {
        var run = HostRun.Run(Tutorial + "show GameManger.num_blood\nshow GameSetting.numPlayer1_MaxlifeValue\nshow GameManger.num_lifetime\n" +
            "show GameManger.level1fog.activeSelf\nshow playercontrol.transform.position\nshow floorcreat.floorlist[0].transform.position\nshow floorcreat.enmylist\n");
        // The concatenation fixes the indices: 0 is num_blood, 1 the max-life stat and 2
        // num_lifetime, each the first printed value of its name.
        float[] life = Values(run.Out, "GameManger.num_blood").Concat(Values(run.Out, "GameSetting.numPlayer1_MaxlifeValue")).Concat(Values(run.Out, "GameManger.num_lifetime")).ToArray();
        Assert.True(life[0] > 0 && life[0] == life[1] && life[1] == life[2]);
        Assert.Contains("GameManger.level1fog.activeSelf = True\nplayercontrol.transform.position = (0.00, 0.00, 0.00)\nfloorcreat.floorlist[0].transform.position = (0.00, 0.00, 2.00)\n", run.Out);
        Assert.Contains("floorcreat.enmylist = [" + string.Join(", ", Enumerable.Repeat("enmy(Clone)", 10)) + "]", run.Out);
    }

    [Fact]
    public void RightInputScoresWithTheComboWrongOrLateInputIsAMiss()
    {
        // Three correct Z taps, with num_lianji forced to 30 and then 100 between them, must score
        // 19 over three moves. The combo count therefore changes what a tap is worth.
        var run = HostRun.Run(Tutorial + "key Z\nset playercontrol.num_lianji 30\nkey Z\nset playercontrol.num_lianji 100\nkey Z\n" +
            "show playercontrol.score\nshow playercontrol.move_num\n" +
            // Bairen's shield is emptied so the misses count.
            "set playercontrol.slider_skilltime_left.value 0\nshow GameManger.num_lifetime\nkey X\nshow GameManger.num_lifetime\n" +
            "show playercontrol.num_lianji\nshow playercontrol.move_num\nwait 1\nshow GameSetting.missNum\nshow GameManger.num_lifetime\n");
        Assert.Contains("playercontrol.score = 19\nplayercontrol.move_num = 3\n", run.Out);
        // The wrong X resets the combo to 0 without advancing move_num.
        Assert.Contains("playercontrol.num_lianji = 0\nplayercontrol.move_num = 3\n", run.Out);
        // life[0] is read before the X, life[1] right after it and life[2] after the one-second
        // wait. The two differences separate the wrong-key cost from the late miss plus the drain.
        float[] life = Values(run.Out, "GameManger.num_lifetime");
        Assert.InRange(life[0] - life[1], 4.8f, 4.8f + 0.2f);          // a wrong key costs 4 × jiaXueNum 1.2
        Assert.InRange(life[1] - life[2], 4.8f + 3, 4.8f + 3.4f);   // one late miss, and 3 a second drained
        Assert.Contains("GameSetting.missNum = 1\n", run.Out);         // the late one is not counted as a wrong key
    }

    [Fact]
    public void ItemsAndSoulFirePickups()
    {
        // Six Z taps pass the soul fires on tiles 0 and 5. Each item is then planted by retagging
        // enmylist[0] with layer 8 before the next tap: blood, then wudi, then juanzhou. Each
        // first pick-up's pop-up is closed before the script goes on.
        var run = HostRun.Run(Tutorial + Keys("Z", 6) + "wait 0.3\nshow GameManger.shoujihunhuonum\nshow GameManger.num_lifetime\n" +
            "set floorcreat.enmylist[0].tag blood\nset floorcreat.enmylist[0].layer 8\nkey X\nshow GameManger.num_lifetime\n" +
            "show GameManger.frist_xuepingMemu.activeSelf\nUnityEngine.Time.get_timeScale\nGameManger.CloseFrist_xuepingMemu\nUnityEngine.PlayerPrefs.GetInt frist_xueping\n" +
            "set floorcreat.enmylist[0].tag wudi\nset floorcreat.enmylist[0].layer 8\nkey Z\nGameManger.CloseFrist_wudiMemu\nshow playercontrol.iswudi\n" +
            "key X\nshow playercontrol.move_num\nshow GameSetting.missNum\n" +
            // Its 4 s run out, a wrong key (jump on an enemy) is a miss again; bairen's shield is emptied.
            "wait 4\nset GameManger.num_lifetime 30\nset playercontrol.slider_skilltime_left.value 0\nshow playercontrol.iswudi\n" +
            "show playercontrol.wudishow.activeSelf\nkey X\nshow playercontrol.move_num\nshow GameSetting.missNum\n" +
            "set floorcreat.enmylist[0].tag juanzhou\nset floorcreat.enmylist[0].layer 8\nkey Z\nGameManger.CloseFrist_juanzhouMemu\nwait 5\n" +
            "show playercontrol.move_num\nshow GameManger.num_cross\n");
        Assert.Contains("GameManger.shoujihunhuonum = 2\n", run.Out);   // tiles 0 and 5, +1 each in the tutorial
        float[] life = Values(run.Out, "GameManger.num_lifetime");
        // The blood pick-up must add between 10 and 11.5 to num_lifetime.
        Assert.InRange(life[1] - life[0], 10, 11.5f);
        Assert.Contains("GameManger.frist_xuepingMemu.activeSelf = True\nUnityEngine.Time.get_timeScale = 0\nUnityEngine.PlayerPrefs.GetInt = 1\n", run.Out);
        // While invincible a wrong key (jump on an enemy) still moves on.
        Assert.Contains("playercontrol.iswudi = True\nplayercontrol.move_num = 9\nGameSetting.missNum = 0\n", run.Out);
        Assert.Contains("playercontrol.iswudi = False\nplayercontrol.wudishow.activeSelf = False\nplayercontrol.move_num = 9\nGameSetting.missNum = 1\n", run.Out);
        float[] after = Values(run.Out, "playercontrol.move_num");
        // The third move_num must equal 9, plus the tap onto the scroll, plus the num_cross
        // printed at the end. For example, num_cross 10 gives 20.
        Assert.Equal(9 + 1 + Values(run.Out, "GameManger.num_cross")[0], after[2]);
    }

    [Fact]
    public void EachCharactersSkill()
    {
        // Bairen: Z then a wrong X keeps the combo at 1, counts no miss and uses currentBRskillnum
        // once. Daokuang scores two per tap, giving 8 after four. Xueji moves two per tap, giving
        // 16 after eight.
        var bairen = HostRun.Run(Tutorial + "key Z\nkey X\nshow playercontrol.num_lianji\nshow GameSetting.missNum\nshow GameSetting.currentBRskillnum\n");
        Assert.Contains("playercontrol.num_lianji = 1\nGameSetting.missNum = 0\nGameSetting.currentBRskillnum = 1\n", bairen.Out);
        var daokuang = HostRun.Run(Trial("daokuang") + Keys("Z", 4) + "show playercontrol.score\nshow playercontrol.num_lianji\n");
        Assert.Contains("playercontrol.score = 8\nplayercontrol.num_lianji = 8\n", daokuang.Out);
        var xueji = HostRun.Run(Trial("xueji") + Keys("Z", 8) + "wait 2\nshow playercontrol.move_num\n");
        Assert.Contains("playercontrol.move_num = 16\n", xueji.Out);
    }

    [Fact]
    public void FlightLandsOnTheNextLevelAndSavesProgress()
    {
        // A scroll on tile 7: its pass-through of 10 reaches the flight tile (13th) and ends there; after the landing the
        // next scroll passes all its tiles.
        const string Scroll = "set floorcreat.enmylist[0].tag juanzhou\nset floorcreat.enmylist[0].layer 8\n";
        // Setting num_creatfloor2chushi to 12 is what puts the flight tile within the scroll's
        // reach. isfly must be True after 2 s and False 4 s later, and level, jiesuo_num, task 18
        // and bestlevel must all read 1.
        var run = HostRun.Run(Tutorial + "set floorcreat.num_creatfloor2chushi 12\n" + Keys("Z", 6) + Scroll + "key Z\nGameManger.CloseFrist_juanzhouMemu\n" +
            "wait 2\nshow playercontrol.isfly\nwait 4\n" +
            "show playercontrol.isfly\nshow playercontrol.cruentlevel\nshow GameManger.level_num\nshow GameSetting.jiesuo_num\n" +
            "show taskManager.mytaskList[18].currentvalue\nUnityEngine.PlayerPrefs.GetInt bestlevel\n" + Scroll + "key X\nwait 4\nshow playercontrol.move_num\n");
        Assert.Contains("playercontrol.isfly = True\nplayercontrol.isfly = False\nplayercontrol.cruentlevel = 1\nGameManger.level_num = 1\n" +
            "GameSetting.jiesuo_num = 1\ntaskManager.mytaskList[18].currentvalue = 1\nUnityEngine.PlayerPrefs.GetInt = 1\n", run.Out);
        Assert.True(Values(run.Out, "playercontrol.move_num")[0] >= 24);   // a scroll rolled on one of the 10 tiles adds its own
        Assert.DoesNotContain("Exception", run.Err);

        // A tap on a pass-through's last tile that reaches the flight tile: one step, one flight, one level.
        run = HostRun.Run(Tutorial + "set floorcreat.num_creatfloor2chushi 12\n" + Keys("Z", 10) + Keys("X", 2) +
            "set playercontrol.num_cross 1\nset playercontrol.iscross True\nwait 0.13\nkey Z\nwait 0.5\nshow playercontrol.move_num\nshow GameManger.level_num\n");
        // Ten Z and two X make 12 moves; a forced one-tile pass-through plus a tap gives the 13th.
        // move_num 13 with level_num 1 means the step and the flight each counted once.
        Assert.Contains("playercontrol.move_num = 13\nGameManger.level_num = 1\n", run.Out);
    }

    [Fact]
    public void TimeModeClockEndsTheRunAndSavesItsBest()
    {
        // The timer holds at 100 until the first input. Ten floors lead to the flight tile, and
        // ten Z plus an X reach it. Forcing the timer to 0.2 ends the run, and 11 taps save a
        // score of 11 as timeModMaxScore, while the restart's single tap scores 1.
        var run = HostRun.Run(HostRun.Boot + "Uimanager.OpenPlayModleMenu\nset Uimanager.nanDuTogoole[4].isOn true\nUimanager.OnNormalStartButtonDown\n" +
            "UnityEngine.PlayerPrefs.SetInt fristopengame 0\nwait 3\nwait 1\nshow GameManger.timeModeTimer\nset floorcreat.num_creatfloor2chushi 10\n" +
            Keys("Z", 10) + "key X\nshow GameManger.timeModeTimer\nwait 5\nset GameManger.timeModeTimer 0.2\nwait 0.5\nshow GameManger.GameOver\n" +
            "show GameManger.jiSuText.activeSelf\nGameManger.SkipRevive\nwait 0.5\nshow playercontrol.score\n" +
            "CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt timeModMaxScore\n" + LowerRunAfterRestart("timeModMaxScore"));
        Assert.Contains("GameManger.timeModeTimer = 100\n", run.Out);   // the clock waits for the first input
        Assert.InRange(Values(run.Out, "GameManger.timeModeTimer")[1], 119.5f, 120);   // +20 s for the flight
        Assert.Contains("GameManger.GameOver = True\nGameManger.jiSuText.activeSelf = True\n", run.Out);
        Assert.Contains("playercontrol.score = 11\nCodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt = 11\n", run.Out);
        Assert.Contains("playercontrol.score = 1\nCodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt = 11\n", run.Out);
    }

    [Fact]
    public void TimeModeMissIsNeverAbsorbedAndCostsMore()
    {
        // Unlike RightInputScoresWithTheComboWrongOrLateInputIsAMiss, the shield is not emptied
        // here, yet the wrong X still costs life and counts a miss.
        var run = HostRun.Run(HostRun.Boot + "Uimanager.OpenPlayModleMenu\nset Uimanager.nanDuTogoole[4].isOn true\nUimanager.OnNormalStartButtonDown\n" +
            "UnityEngine.PlayerPrefs.SetInt fristopengame 0\nwait 3\nkey Z\nshow GameManger.num_lifetime\nkey X\nshow GameManger.num_lifetime\nshow GameSetting.missNum\n");
        float[] life = Values(run.Out, "GameManger.num_lifetime");
        Assert.InRange(life[0] - life[1], 7.2f, 7.2f + 0.2f);   // 6 × jiaXueNum 1.2, bairen's shield left full
        Assert.Contains("GameSetting.missNum = 1\n", run.Out);
    }

    [Fact]
    public void TutorialGuidesTwentyMovesAndHandednessPicksTheButtons()
    {
        // During the first ten tutorial taps only the attack mask shows, and during the next ten
        // only the jump mask. After all twenty, fristopengame is stored as 1, and myhandedness 1
        // swaps AttackBtn for AttackBtn2.
        var run = HostRun.Run(Tutorial + "show GameManger.jiaoCheng.activeSelf\nshow GameManger.AttackButMask.activeSelf\nshow GameManger.JumpButMaks.activeSelf\n" +
            Keys("Z", 10) + "wait 0.1\nshow GameManger.AttackButMask.activeSelf\nshow GameManger.JumpButMaks.activeSelf\n" + Keys("X", 10) + "wait 0.1\nUnityEngine.PlayerPrefs.GetInt fristopengame\n" +
            "show GameManger.AttackBtn.activeSelf\nset Uimanager.myhandedness 1\nshow GameManger.AttackBtn.activeSelf\nshow GameManger.AttackBtn2.activeSelf\n");
        Assert.Contains("GameManger.jiaoCheng.activeSelf = True\nGameManger.AttackButMask.activeSelf = True\nGameManger.JumpButMaks.activeSelf = False\n", run.Out);
        Assert.Contains("GameManger.AttackButMask.activeSelf = False\nGameManger.JumpButMaks.activeSelf = True\n", run.Out);
        Assert.Contains("UnityEngine.PlayerPrefs.GetInt = 1\nGameManger.AttackBtn.activeSelf = True\nGameManger.AttackBtn.activeSelf = False\nGameManger.AttackBtn2.activeSelf = True\n", run.Out);
    }

    [Fact]
    public void PauseStopsTimeAndPlayGoesOn()
    {
        // The Z after resuming must still count, taking move_num from 1 to 2.
        var run = HostRun.Run(Tutorial + "key Z\nGameManger.OnPauseButtonDown\nUnityEngine.Time.get_timeScale\nshow GameManger.playButton.activeSelf\n" +
            "GameManger.OnPlayButtonDown\nshow GameManger.playButton.activeSelf\nshow GameManger.PauseText.activeSelf\nUnityEngine.Time.get_timeScale\n" +
            "key Z\nshow playercontrol.move_num\n");
        Assert.Contains("UnityEngine.Time.get_timeScale = 0\nGameManger.playButton.activeSelf = True\nGameManger.playButton.activeSelf = False\nGameManger.PauseText.activeSelf = True\n" +
            "UnityEngine.Time.get_timeScale = 1\nplayercontrol.move_num = 2\n", run.Out);
    }

    [Fact]
    public void DeathOpensTheReviveWindowThenSettlesAndTheProfileKeepsIt()
    {
        string data = HostRun.NewDataDir();
        // The shared data directory lets the second run read what settlement saved. With the score
        // forced to 40, the revive button shows first, and the game-over menu appears only after 5
        // s more.
        var run = HostRun.Run(Tutorial + Keys("Z", 6) + "wait 0.3\nset playercontrol.score 40\n" + Die + "wait 1\n" +
            "show GameManger.fuHuoBtn.activeSelf\nshow GameManger.MemuGameover.activeSelf\nwait 5\nshow GameManger.MemuGameover.activeSelf\n" +
            "show GameSetting.hunhuonum\nshow loadscence.myuser.userleijiScore\nshow GameManger.coin\n", data);
        Assert.Contains("GameManger.fuHuoBtn.activeSelf = True\nGameManger.MemuGameover.activeSelf = False\nGameManger.MemuGameover.activeSelf = True\n", run.Out);
        // Two pickups and the tier bonus of 5 for a score over 30; a fifth of the score in coins.
        Assert.Contains("GameSetting.hunhuonum = 7\nloadscence.myuser.userleijiScore = 40\nGameManger.coin = 8\n", run.Out);
        var again = HostRun.Run(HostRun.Boot + "show GameSetting.hunhuonum\nshow loadscence.myuser.userleijiScore\n", data);
        Assert.Contains("GameSetting.hunhuonum = 7\nloadscence.myuser.userleijiScore = 40\n", again.Out);
    }

    [Fact]
    public void ReviveByVideoRefillsOneBarOnce()
    {
        // After the video revive, num_fuhuo is 0 and the revive button and countdown are hidden,
        // and play resumes. The second death, with score forced to 20, therefore goes straight to
        // the game-over menu and settles once.
        var run = HostRun.Run(Tutorial + "key Z\n" + Die + "wait 1\nGameManger._onfuhuoButtonDown\nwait 2\nshow GameManger.GameOver\n" +
            "show GameManger.num_fuhuo\nshow GameManger.MemuGameover.activeSelf\nshow GameManger.fuHuoBtn.activeSelf\nshow GameManger.fuHuoTimeDaoJiShi.gameObject.activeSelf\nkey Z\nwait 0.2\nshow playercontrol.move_num\nset playercontrol.score 20\n" + Die + "wait 0.5\n" +
            "show GameManger.fuHuoBtn.activeSelf\nshow GameManger.MemuGameover.activeSelf\nwait 2\nshow GameManger.coin\nshow loadscence.myuser.userleijiScore\n");
        Assert.Contains("GameManger.GameOver = False\nGameManger.num_fuhuo = 0\nGameManger.MemuGameover.activeSelf = False\n" +
            "GameManger.fuHuoBtn.activeSelf = False\nGameManger.fuHuoTimeDaoJiShi.gameObject.activeSelf = False\nplayercontrol.move_num = 2\n", run.Out);
        // The second death settles once, after its pop-up (the revive task): a fifth of the score in coins.
        Assert.Contains("GameManger.fuHuoBtn.activeSelf = False\nGameManger.MemuGameover.activeSelf = True\nGameManger.coin = 4\nloadscence.myuser.userleijiScore = 20\n", run.Out);
    }

    [Fact]
    public void RestartCostsTwoStaminaAndResetsTheRunMenuGoesBack()
    {
        // The restart must take tili from 18 to 16 and reset score, moves and GameOver. It must
        // rebuild ten floors with floor 0 back at z = 2 and accept a tap. The menu button must
        // then leave 2 memu 2 as the last output line.
        var run = HostRun.Run(Tutorial + Keys("Z", 3) + Die + "GameManger.SkipRevive\nwait 0.5\nGameManger._OnRestartButtonDown\nwait 3\n" +
            "scene\nshow GameSetting.tili\nshow playercontrol.score\nshow playercontrol.move_num\nshow GameManger.GameOver\nshow floorcreat.num_creat\n" +
            "show floorcreat.floorlist[0].transform.position\nkey Z\nshow playercontrol.move_num\nGameManger._OnmemuButtonDown\nwait 2\nscene\n");
        Assert.Contains("3 game\nGameSetting.tili = 16\nplayercontrol.score = 0\nplayercontrol.move_num = 0\nGameManger.GameOver = False\nfloorcreat.num_creat = 10\n" +
            "floorcreat.floorlist[0].transform.position = (0.00, 0.00, 2.00)\nplayercontrol.move_num = 1\n", run.Out);
        Assert.EndsWith("2 memu 2\n", run.Out);
        Assert.DoesNotContain("Exception", run.Err);
    }
}
