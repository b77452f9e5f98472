// Stand-in for Unity's web and platform services: WWW (real HTTP; the setting GAME_SERVER points every request at
// this machine), the phone's Java side (the ad SDK and the share sheet log what they would do) and Social (a local
// user kept in memory). Not the real engine, SDKs or services.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>Posts the form in the background; done when the answer is in.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<(string text, string error)> request;

        public WWW(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (!string.IsNullOrEmpty(server))
            {
                var u = new Uri(url);
                url = server.TrimEnd('/') + u.PathAndQuery;
            }
            request = Post(url, form.fields);
        }

        static async Task<(string, string)> Post(string url, List<KeyValuePair<string, string>> fields)
        {
            try
            {
                var answer = await client.PostAsync(url, new FormUrlEncodedContent(fields));
                string body = await answer.Content.ReadAsStringAsync();
                return answer.IsSuccessStatusCode ? (body, null) : (body, (int)answer.StatusCode + " " + answer.ReasonPhrase);
            }
            catch (Exception e) { return ("", e.Message); }
        }

        readonly int frame = Time.frameCount;

        /// <summary>
        /// The answer comes two frames later (a real request takes some frames), and that frame waits for it: the host
        /// never sleeps, so game time would outrun any server.
        /// </summary>
        public bool isDone { get { return Time.frameCount > frame + 1 && request.Wait(client.Timeout); } }
        public string text { get { return request.Result.text; } }
        public string error { get { return request.Result.error; } }
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    /// <summary>
    /// The phone build's Java side: com.unity3d.player.UnityPlayer.currentActivity is an ad SDK that always has a
    /// video, com.fendelio.ninja.myshare.MyPluginClass the share sheet; any other class throws.
    /// </summary>
    public class AndroidJavaObject
    {
        internal string className;
        public AndroidJavaObject Call(string methodName, params object[] args) { return Java.Call(className, methodName, args); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            if (className != "com.unity3d.player.UnityPlayer" && className != "com.fendelio.ninja.myshare.MyPluginClass")
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            this.className = className;
        }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject { return (T)new AndroidJavaObject { className = className + "." + fieldName }; }
        public T CallStatic<T>(string methodName, params object[] args) where T : AndroidJavaObject { return (T)Java.Call(className, methodName, args); }
    }

    static class Java
    {
        /// <summary>The method that BDGameObject defines for a finished rewarded video.</summary>
        internal const string RewardMethod = "OnRewardVideoComplete";

        internal static AndroidJavaObject Call(string className, string method, object[] args)
        {
            Console.WriteLine("[" + className + "] " + method + (args.Length > 0 ? " " + string.Join(" | ", args) : ""));
            if (method == "showRewardedVideoAd") Player.After(1, () => Player.FindObject("BDGameObject")?.SendMessage(RewardMethod, "1"));
            return new AndroidJavaObject { className = className };
        }
    }

    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public bool underage { get { return false; } }
            public string userName { get { return "LocalPlayer"; } }
            public string id { get { return "local"; } }
            public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
        }

        public sealed class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
        public static ILocalUser localUser { get; } = new LocalUser();

        /// <summary>Nothing reports scores on the google channel, so every board answers empty.</summary>
        public static void LoadScores(string board, Action<IScore[]> callback) { callback(new IScore[0]); }
        public static void ReportProgress(string id, double progress, Action<bool> callback)
        {
            achievements[id] = new Achievement { id = id, percentCompleted = progress };
            callback(true);
        }
        public static void LoadAchievements(Action<IAchievement[]> callback) { callback(achievements.Values.ToArray()); }
        public static void ShowLeaderboardUI() { Console.WriteLine("[Social] ShowLeaderboardUI"); }
        public static void ShowAchievementsUI() { Console.WriteLine("[Social] ShowAchievementsUI"); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
    }
}
