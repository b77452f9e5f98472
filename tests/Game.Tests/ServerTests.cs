/*
 * Starts a GameServer on a free loopback port for each test and points the host at it through
 * GAME_SERVER and GAME_DEVICE. Each test then checks what the host shows and the forms the server
 * recorded. Uploads made by the test go out as device phone2, so Posted lists them before the
 * host's requests. xUnit makes one instance per test, so each test gets its own server, stopped in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Xunit;

/// <summary>Usage statistics, leaderboards, pending orders and App Store receipts, against the server stand-in.</summary>
public class ServerTests : IDisposable
{
    const string RankUrl = "/index.php/ajaxgateway/index/user_c/getRankList";

    readonly GameServer server = new GameServer();
    readonly string url;
    readonly Dictionary<string, string> env;

    public ServerTests()
    {
        // Binding port 0 lets the OS choose a free port, which is read and released before the
        // server starts on it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server.Start(port);
        url = "http://127.0.0.1:" + port;
        // phone1 is the device key the host sends as simDeviceKey, distinct from the phone2 used
        // by Upload.
        env = new Dictionary<string, string> { ["GAME_SERVER"] = url, ["GAME_DEVICE"] = "phone1" };
    }

    public void Dispose() { server.Stop(); }

    static string Cell(string board, int row, int column)
    {
        // The second component of the cell at that row and column of the named board, whose shown
        // value is the cell's content.
        return "Uimanager." + board + ".transform.children[" + row + "].children[" + column + "].gameObject.components[1]";
    }

    /// <summary>Another phone's upload, made by the test itself.</summary>
    void Upload(string name, string score, string type)
    {
        using var client = new HttpClient();
        var fields = new Dictionary<string, string> { ["userName"] = name, ["score"] = score, ["simDeviceKey"] = "phone2", ["occupation"] = "刀狂", ["type"] = type };
        // Blocks on the post and throws on a non-success status, so a failed upload ends the test
        // before the host runs.
        client.PostAsync(url + RankUrl, new FormUrlEncodedContent(fields)).Result.EnsureSuccessStatusCode();
    }

    List<Dictionary<string, string>> Posted(string route)
    {
        // Form fields of every recorded request on that route, in recorded order.
        return server.Requests.Where(r => r.Route == route).Select(r => r.Form).ToList();
    }

    [Fact]
    public void MenuHandlersRecordUsageStatus()
    {
        HostRun.Run(HostRun.Boot + "Uimanager.OnPlayerButtondown\nwait 0.1\n", env: env);
        var status = Assert.Single(Posted("user_c/recordUserStatus"));
        Assert.Equal("打开角色面板", status["status"]);
        Assert.Equal("phone1", status["simDeviceKey"]);
    }

    [Fact]
    public void LeaderboardsUploadAndShowTheRankedRows()
    {
        // Bob holds 900 on board -1, 70 on board 1 and 90 on board 4. Alice's 500 ranks 2 on board
        // -1. Her 80 beats 70 for rank 1 of 2 on board 1, and her 33 ranks 2 below 90 on board 4.
        // Board 3 has no upload, so she ranks 1 there.
        Upload("Bob", "900", "-1");
        Upload("Bob", "70", "1");
        Upload("Bob", "90", "4");
        var run = HostRun.Run(HostRun.Boot + "Uimanager.OpenRank\nshow Uimanager.CreatUserMenu.activeSelf\n" +
            "set GameSetting.maxscore 500\nset Uimanager.input_username Alice\nUimanager.OnCreatUser\nwait 0.1\n" +
            "show Uimanager.CreatUserMenu.activeSelf\nshow Uimanager.mypaihangnum\nshow " + Cell("paihangmemu", 0, 1) + ".color\n" +
            "show " + Cell("paihangmemu", 1, 1) + "\n" +
            "UnityEngine.PlayerPrefs.SetString timeModMaxScorec 雪姬\nset GameSetting.timeModMaxScore 80\n" +
            "Uimanager.On100sButtonDown\nwait 0.1\nshow Uimanager.paihanglist.Count\nshow Uimanager.mypaihangnum\nshow " + Cell("paihangmemu", 0, 3) + "\n" +
            "set GameSetting.xueLianXueJiScore 33\nUimanager.JudgeUserAndOpenRankXueLian 雪峰\nwait 0.1\n" +
            "show Uimanager.rankTitleXueLian_Text\nshow Uimanager.mypaihangnumXueLian\n" +
            "Uimanager.JudgeUserAndOpenRankXueLian 雨夜\nwait 0.1\nshow Uimanager.rankTitleXueLian_Text\nshow Uimanager.mypaihangnumXueLian\n", env: env);
        Assert.Contains("Uimanager.CreatUserMenu.activeSelf = True", run.Out);
        Assert.Contains("Uimanager.CreatUserMenu.activeSelf = False\nUimanager.mypaihangnum = 2", run.Out);
        Assert.Contains("RGBA(1.000, 0.000, 0.000, 1.000)", run.Out);
        Assert.Contains("[1].gameObject.components[1] = Alice", run.Out);
        Assert.Contains("Uimanager.paihanglist.Count = 2\nUimanager.mypaihangnum = 1", run.Out);
        Assert.Contains("[3].gameObject.components[1] = 雪姬", run.Out);
        Assert.Contains("Uimanager.rankTitleXueLian_Text = 雪峰排行\nUimanager.mypaihangnumXueLian = 2", run.Out);
        // A board with fewer rows than the last one shows its own.
        Assert.Contains("Uimanager.rankTitleXueLian_Text = 雨夜排行\nUimanager.mypaihangnumXueLian = 1", run.Out);
        // Skip(3) drops the test's own uploads, leaving the host's four requests in the order the
        // script opened the boards.
        Assert.Equal(new[] { "-1", "1", "4", "3" }, Posted("user_c/getRankList").Skip(3).Select(f => f["type"]));
    }

    [Fact]
    public void TakenOrEmptyNameGetsTheMessageAndIsNotKept()
    {
        Upload("Bob", "900", "-1");
        string data = HostRun.NewDataDir();
        // Bob is already on the server, so the taken-name tip shows and userName stays empty. An
        // empty name shows its own tip and keeps the menu open, and the next run on the same data
        // confirms nothing was saved.
        var run = HostRun.Run(HostRun.Boot + "Uimanager.OpenRank\nset Uimanager.input_username Bob\nUimanager.OnCreatUser\nwait 0.1\n" +
            "show Uimanager.showTiptext\nshow Uimanager.userName\nset Uimanager.input_username\nUimanager.OnCreatUser\nwait 0.1\n" +
            "show Uimanager.showTiptext\nshow Uimanager.CreatUserMenu.activeSelf\n", data, env);
        Assert.Contains("Uimanager.showTiptext = 用户名已被使用，请重新输入\nUimanager.userName = \n", run.Out);
        Assert.Contains("Uimanager.showTiptext = 用户名不能为空，请重新输入\nUimanager.CreatUserMenu.activeSelf = True", run.Out);
        var again = HostRun.Run(HostRun.Boot + "show Uimanager.userName\n", data, env);
        Assert.Contains("Uimanager.userName = \n", again.Out);
    }

    [Fact]
    public void WithNoServerTheErrorShowsAndTheNameIsNotKept()
    {
        string data = HostRun.NewDataDir();
        // Port 1 on loopback refuses the connection, and the refusal message must appear in
        // showTiptext.
        var none = new Dictionary<string, string> { ["GAME_SERVER"] = "http://127.0.0.1:1" };
        var run = HostRun.Run(HostRun.Boot + "Uimanager.OpenRank\nset Uimanager.input_username Alice\nUimanager.OnCreatUser\nwait 0.1\n" +
            "show Uimanager.showTiptext\nshow Uimanager.CreatUserMenu.activeSelf\n", data, none);
        Assert.Contains("Uimanager.showTiptext = Connection refused (127.0.0.1:1)\nUimanager.CreatUserMenu.activeSelf = True", run.Out);
        var again = HostRun.Run(HostRun.Boot + "show Uimanager.userName\n", data, none);
        Assert.Contains("Uimanager.userName = \n", again.Out);
    }

    /// <summary>Saves a profile holding the pending orders, then starts again and opens the character panel.</summary>
    HostRun.Result CheckOrders(string data, string then)
    {
        HostRun.Run(HostRun.Boot + "set loadscence.myuser.usermydingdan [\"A1\",\"A2\"]\nloadscence.mSaveUser True\n", data, env);
        // The second start calls _OnlevelButtondown and waits 3 s before the caller's commands
        // run.
        return HostRun.Run(HostRun.Boot + "Uimanager._OnlevelButtondown\nwait 3\n" + then, data, env);
    }

    [Fact]
    public void UnpaidPendingOrderIsDroppedAndNothingGranted()
    {
        string data = HostRun.NewDataDir();
        var run = CheckOrders(data, "show GameSetting.hunhuonum\n");
        // Both orders must be submitted; they are compared sorted, and with none marked paid
        // nothing is granted and the list is emptied.
        Assert.Equal(new[] { "A1", "A2" }, Posted("pay_c/billSubmit").Select(f => f["orderNo"]).Order());
        Assert.Contains("GameSetting.hunhuonum = 0", run.Out);
        var again = HostRun.Run(HostRun.Boot + "show loadscence.myuser.usermydingdan\nshow GameSetting.hunhuonum\n", data, env);
        Assert.Contains("loadscence.myuser.usermydingdan = []\nGameSetting.hunhuonum = 0", again.Out);
    }

    [Fact]
    public void PaidPendingOrderGrantsItsProductOnceAndKeepsIt()
    {
        // Only A2 is paid, as hunhuo_1, and the grant of hunhuonum 3300 and jiesuo_num 1 must
        // survive the next start.
        server.MarkPaid("A2", "hunhuo_1");
        string data = HostRun.NewDataDir();
        var run = CheckOrders(data, "show GameSetting.hunhuonum\nshow GameSetting.jiesuo_num\n");
        Assert.Contains("GameSetting.hunhuonum = 3300\nGameSetting.jiesuo_num = 1", run.Out);
        var again = HostRun.Run(HostRun.Boot + "show loadscence.usermydingdan\nshow GameSetting.hunhuonum\n", data, env);
        Assert.Contains("loadscence.usermydingdan = []\nGameSetting.hunhuonum = 3300", again.Out);
    }

    [Fact]
    public void AppStoreReceiptIsPostedAndAnsweredUnpaid()
    {
        // With no receipt marked paid, hunhuonum stays 0.
        var run = HostRun.Run(HostRun.Boot + "GameSetting.IosCheakPay receipt-123\nwait 0.1\nshow GameSetting.hunhuonum\n", env: env);
        var post = Assert.Single(Posted("pay_c/payResult2"));
        Assert.Equal("receipt-123", post["purseData"]);
        Assert.Equal("phone1", post["simDeviceKey"]);
        Assert.Contains("GameSetting.hunhuonum = 0", run.Out);
    }
}
