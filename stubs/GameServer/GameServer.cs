// Stand-in for the game's HTTP servers, which do not resolve here: the rank server (user_c/getRankList),
// the pay server (pay_c/billSubmit, pay_c/payResult2) and the stats server (user_c/recordUserStatus).
// One HttpListener on 127.0.0.1 answers by the end of the path; the game reaches it through GAME_SERVER.
// Pay routes answer unpaid unless a test's own call marked the order paid (MarkPaid).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
    class Row
    {
        public string Device, UserName, Score, Occupation;
    }

    static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) };

    HttpListener listener;
    readonly object gate = new object();
    // board type -> one row per device, in order of arrival
    readonly Dictionary<string, List<Row>> boards = new Dictionary<string, List<Row>>();
    readonly Dictionary<string, string> paid = new Dictionary<string, string>();

    /// <summary>Every request answered: the route (end of the path) and its form fields.</summary>
    public readonly List<(string Route, Dictionary<string, string> Form)> Requests = new List<(string, Dictionary<string, string>)>();

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8082;
        new GameServer().Start(port);
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start(int port)
    {
        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(Loop);
    }

    public void Stop()
    {
        listener.Close();
    }

    /// <summary>Marks an order number (billSubmit) or a receipt (payResult2) paid for a product.</summary>
    public void MarkPaid(string order, string productId)
    {
        lock (gate) paid[order] = productId;
    }

    async Task Loop()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            // a caller that went away must not stop the server
            try { Handle(ctx); }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }
    }

    void Handle(HttpListenerContext ctx)
    {
        string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
        Dictionary<string, string> form = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(p => p.Split('=', 2))
            .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
        string path = ctx.Request.Url.AbsolutePath;
        string answer;
        lock (gate) answer = Answer(path, form);
        Console.WriteLine(path + " " + string.Join("&", form.Select(f => f.Key + "=" + f.Value)) + " -> " + (answer ?? "404"));
        if (answer == null)
        {
            ctx.Response.StatusCode = 404;
        }
        else
        {
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
        ctx.Response.Close();
    }

    string Answer(string path, Dictionary<string, string> form)
    {
        string route = string.Join("/", path.TrimEnd('/').Split('/').TakeLast(2));
        string field(string key) => form.TryGetValue(key, out string v) ? v : "";
        switch (route)
        {
            case "user_c/getRankList":
                Requests.Add((route, form));
                return Rank(field("type"), field("simDeviceKey"), field("userName"), field("score"), field("occupation"));
            case "pay_c/billSubmit":
                Requests.Add((route, form));
                paid.TryGetValue(field("orderNo"), out string product);
                return JsonSerializer.Serialize(new { result = new { billInfoChange = new { result = product == null ? "0" : "1", productId = product ?? "" } } }, json);
            case "pay_c/payResult2":
                Requests.Add((route, form));
                return JsonSerializer.Serialize(new { result = paid.ContainsKey(field("purseData")) ? "1" : "0" }, json);
            case "user_c/recordUserStatus":
                Requests.Add((route, form));
                return JsonSerializer.Serialize(new { result = "ok" }, json);
        }
        return null;
    }

    string Rank(string type, string device, string userName, string score, string occupation)
    {
        if (userName == "")
        {
            return JsonSerializer.Serialize(new { message = "用户名不能为空，" }, json);
        }
        if (boards.Values.Any(b => b.Any(r => r.UserName == userName && r.Device != device)))
        {
            return JsonSerializer.Serialize(new { message = "用户名已被使用，" }, json);
        }
        if (!boards.TryGetValue(type, out List<Row> board))
        {
            boards[type] = board = new List<Row>();
        }
        Row mine = board.FirstOrDefault(r => r.Device == device);
        if (mine == null)
        {
            board.Add(mine = new Row { Device = device, Score = score, Occupation = occupation });
        }
        else if (Number(score) > Number(mine.Score))
        {
            mine.Score = score;
            mine.Occupation = occupation;
        }
        mine.UserName = userName;
        List<Row> ranked = board.OrderByDescending(r => Number(r.Score)).ToList();
        return JsonSerializer.Serialize(new
        {
            result = new
            {
                rankListChange = new
                {
                    rankList = ranked.Select(r => new { userName = r.UserName, score = r.Score, occupation = r.Occupation }),
                    myRankInfo = new { rankNum = ranked.IndexOf(mine) + 1 }
                }
            }
        }, json);
    }

    static double Number(string s)
    {
        return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
    }
}
