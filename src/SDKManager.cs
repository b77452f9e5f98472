/*
 * Static layer over Unity's Social API and the NativeMedia component. It authenticates the local
 * user, loads and shows leaderboards and achievements, routes save and load through the registered
 * NativeMedia, and redeems codes from opened URLs for hunhuo currency. A successful login copies
 * the user's name, id and underage flag into userInfo and sets loadscence.isLogin. Load results
 * arrive at LoadDataResult, which rebuilds myUser and the task list, then calls loadFuWen.
 * Redemption runs OnFocusWXPublic, GetHunHuoNumByCode, then AddHunHuoByCode, which share the
 * static openUrlCode and addHunHuoNumByCode.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class SDKManager
{

    /// <summary>
    /// 登录是否成功      用于判断云存储时使用哪个接口
    /// </summary>
    public static bool loginState = false;


    /// <summary>
    /// While this is true, ReportProgress returns immediately and no achievement progress is sent.
    /// </summary>
    private static  bool isCloseProgressFunc = true;

    #region 外部需要的参数 存入userInfo中   用于在google .IOS等平台使用

    /// <summary>
    /// Starts as an empty JsonData and gets keys only after a successful login.
    /// </summary>
    public static JsonData userInfo = new JsonData();
    /// <summary>
    /// curChannelId decides branching: "google" selects the fixed leaderboard ids and makes save,
    /// load and ReportScore return early; subChannelId matters to IsCanShowAD only when
    /// curChannelId is "anysdk".
    /// </summary>
    public static string curChannelId = "google";
    public static string subChannelId = "google";

    /// <summary>
    /// 读数据用的名称
    /// </summary>
    public static string dataName { get { return dataFileName; } }
    #endregion


    /// <summary>
    /// Sub-channels with ads suppressed; IsCanShowAD consults the list only under the anysdk
    /// channel.
    /// </summary>
    private static string[] notShowADChannel = { "noADs", "OPPO", "huawei", "4399" };

    private static NativeMedia _nativeMedia;


    /// <summary>
    /// One fixed name is used for every save and load; dataName exposes it read-only.
    /// </summary>
    private static string dataFileName = "bddc1a11e84ca0c9ade5b85685890dce";

    #region Platform

    #region Login

    /// <summary>
    /// 登陆 google/Facebook/IOS/iOS
    /// </summary>
    public static void Login()
    {
        // Authentication is asynchronous; LoginResult runs when the platform answers.
        Social.localUser.Authenticate(LoginResult);

    }

    private static void AuthenticatingCallBack(bool success, string uname)
    {
        if (success)
        {
            Debug.Log("Authenticating success : " + uname);
        }
        else
        {
            Debug.Log("Authenticating failed  ");
        }
    }

    private static void LoginResult(bool success)
    {

        // A failed attempt stores false as well, so it clears an earlier success.
        loginState = success;
        

        Debug.Log("*** LoginResult: success = " + success);
        if (success)
        {

            userInfo["userName"] = Social.localUser.userName;
            userInfo["id"] = Social.localUser.id;
            userInfo["underage"] = Social.localUser.underage;

            Debug.Log(userInfo.ToJson());

          

            loadscence.isLogin = true;
            Debug.Log("isLogin*******" + loadscence.isLogin);

        }
        else
        {

        }

    }
    #endregion

    #region LeaderBoard
    /// <summary>
    /// 拉取排行版上面的玩家名次信息 google 4个 firebase  
    /// </summary>
    /// <param name="data"></param>
    public static void GetLeaderBoardData(LeaderBoardType board)
    {
        // GetLeaderBoardId maps the enum to a platform id; the loaded scores are only logged.
        Social.LoadScores(GetLeaderBoardId(board), GetLeaderBoardDataResult);

    }

    private static void GetLeaderBoardDataResult(IScore[] data)
    {
        Debug.Log(JsonMapper.ToJson(data));
       
        Debug.Log("排行榜人数:" + data.Length);



    }

    /// <summary>
    /// 显示排行榜  google firebase
    /// </summary>
    public static void ShowLeaderboardUI()
    {
        if (!Social.localUser.authenticated)
        {
            Debug.Log("账号未登陆");
           
        }
        // The authentication check above only logs; the platform UI is requested either way.
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// 上传积分 int  Facebook的积分只能上传int  google可以传long  onesdk也只能传Int 
    /// </summary>
    /// <param name="key"></param>
    /// <param name="score"></param>
    public static void  ReportScore(long score , LeaderBoardType board)
    {


        if (curChannelId == "google")
        {
          
            return;
        }
       
    }
    private static string GetLeaderBoardId( LeaderBoardType board)
    {
        string key = string.Empty;
        // Example: on "google", BestScore and Honor get their fixed ids and any other enum value
        // gets an empty string; on any other channel the enum name itself, such as "Honor", is the
        // id.
        switch (curChannelId)
        {
            case "google":
                if (board == LeaderBoardType.BestScore)
                {
                    //连赢榜
                    key = "YOUR_BEST_SCORE_LEADERBOARD_ID";
                }
                else if (board == LeaderBoardType.Honor)
                {
                    //荣誉榜
                    key = "YOUR_HONOR_LEADERBOARD_ID";
                }
                break;
            default:
                key = board.ToString();
                break;
        }

        return key;
    }

    private static void ReportScoreResult(bool success)
    {
        Debug.Log("*** ReportScoreResult: success = " + success);
        if (success)
        {
           
        }
        else
        {
           
        }
    }

    /// <summary>
    /// 检测是否是不展示广告的渠道
    /// </summary>
    /// <returns></returns>
    public static bool  IsCanShowAD()
    {
        // Every channel other than anysdk shows ads. Under anysdk the result is false only for an
        // exact, case-sensitive match: "huawei" gives false, "taptap" gives true.
        if (curChannelId != "anysdk")
            return true;
        for (int i =0;i< notShowADChannel.Length;i++)
        {
            if (notShowADChannel[i] == subChannelId)
                return false;
        }
        return true;

    }


    #endregion

    #region Achievement
    /// <summary>
    /// 成就  google
    /// </summary>
    public static void GetAchievementsData()
    {
        if (!Social.localUser.authenticated)
        {
            Debug.Log("账号未登陆");
          
        }

        // The authentication check only logs; achievements are loaded regardless, and the results
        // are only logged.
        Social.LoadAchievements(GetAchievementsDataResult);


    }

    /// <summary>
    /// 获取成就回调
    /// </summary>
    /// <param name="data"></param>
    private static void GetAchievementsDataResult(IAchievement[] data)
    {
        Debug.Log("成就个数:" + data.Length);
        Debug.Log(JsonMapper.ToJson(data));

       



    }

    /// <summary>
    /// 显示小华就界面 google
    /// </summary>
    public static void ShowAchievementsUI()
    {
        if (!Social.localUser.authenticated)
        {
            Debug.Log("账号未登陆");
          
        }
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// 完成成就目标  google
    /// </summary>
    /// <param name="isComplete">是否已经达到关闭成就的目标</param>
    /// <param name="ach"></param>
    public static void ReportProgress(bool isComplete, AchievementType ach)
    {
        if (isCloseProgressFunc) return;
        if (Social.localUser.authenticated)
        {
            // Progress is a percentage, so completion sends 100 and anything else sends 0, with
            // nothing in between; the achievement id is the AchievementType name.
            double  nowProgress = isComplete ? 100f : 0f ;
            Social.ReportProgress(ach.ToString(), nowProgress, ReportProgressResult);
        }
        
    }

    private static void ReportProgressResult(bool success)
    {
        Debug.Log("*** ReportProgressResult: success = " + success);
        if (success)
        {
          
        }
        else
        {
           
        }
    }

    #endregion

    #endregion

    #region User Data


    /// <summary>
    /// 保存NativeMedia实例  所有Android iOS生成的回调都会赋值到这个实例里    内部调用
    /// </summary>
    /// <param name="nativeMedia"></param>
    public static void SetNativeMedia(NativeMedia nativeMedia)
    {
        // The last caller wins; NativeMedia.Awake calls this only while none is registered, so in
        // practice the first instance is kept.
        _nativeMedia = nativeMedia;
    }
    /// <summary>
    /// 返回唯一的NativeMedia实例  若没有则new   内部调用
    /// </summary>
    /// <returns></returns>
    public static NativeMedia GetNativeMedia()
    {

        // Returns null until a NativeMedia has registered; nothing is created here.
        return _nativeMedia;
    }

    public static bool IsNativeInit()
    {
        return _nativeMedia == null ? false : true;
    }

    #region Data



    #region Load
    /// <summary>
    /// 加载数据
    /// </summary>
    public static void LoadData()
    {
        // With no registered NativeMedia, the load request is dropped without any callback.
        if (_nativeMedia == null)
        {
            return;
        }
        _nativeMedia.LoadData(dataFileName);
    }
    /// <summary>
    /// Android生成的加载数据回调
    /// </summary>
    /// <param name="isOK">是否成功</param>
    /// <param name="data">成功时的数据</param>
    public static void LoadDataResult(bool isOK, string data)   //再这里做数据的赋值
    {
        if (isOK)
        {
           
            Debug.Log("数据加载回调");
            // Order matters: myUser must be set before its userTaskList string is parsed into
            // taskManager.mytaskList, and loadFuWen runs last on the filled data. A failed load
            // leaves the current data untouched.
            loadscence.myuser = JsonMapper.ToObject<myUser>(data);
            taskManager.mytaskList = JsonMapper.ToObject<List<task>>(loadscence.myuser.userTaskList);

            loadscence._instance.loadFuWen();
            Debug.Log(taskManager.mytaskList);

        }
        else
        {
            
        }
    }

    #endregion

    #region Save
    /// <summary>
    /// 保存游戏数据
    /// </summary>
    /// <param name="gameData">数据</param>
    public static void SaveGameData(string gameData)
    {
        if (_nativeMedia == null) return;
        _nativeMedia.SaveGameData(gameData, dataFileName);
    }
    /// <summary>
    /// Android生成的保存游戏数据回调
    /// </summary>
    public static void SaveGameDataResult(string result)
    {
        Debug.Log("保存游戏数据回调" + result);
    }


    #endregion



    #endregion
    #endregion
    #region 公众号
    public static void OnFocusWXPublic(string url)
    {
        if (url.Contains("hmninja://"))
        {
            // Splitting on "//" makes arr[1] the text between the first and second "//", which is
            // the code; anything after a further "//" is dropped.
            string[] arr = url.Split(new string[] { "//" },System.StringSplitOptions.None);
            if (arr.Length > 1)
            {
                openUrlCode = arr[1];
                // Codes shorter than 16 characters, and codes already marked in ObscuredPrefs, are
                // ignored; the mark is written only when AddHunHuoByCode grants the amount.
                if (openUrlCode.Length<16)
                    return;
                if (ObscuredPrefs.HasKey(openUrlCode))
                    return;

                addHunHuoNumByCode = GetHunHuoNumByCode(openUrlCode);
                AddHunHuoByCode();
            }
        }
    }


    /// <summary>
    /// The pending amount stays nonzero until AddHunHuoByCode runs in the menu scene, so a later
    /// call can still grant it.
    /// </summary>
    static ObscuredInt addHunHuoNumByCode = 0;
    static string openUrlCode = string.Empty;

    /// <summary>
    /// 根据code 获取到阿拉伯数字 
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public static int GetHunHuoNumByCode(string code)
    {
        // Only exact, case-sensitive matches with the ten fixed codes count, returning 1000 to
        // 10000 in steps of 1000; an empty or unknown code returns 0, which AddHunHuoByCode treats
        // as nothing to grant.
        if (code == string.Empty)
            return 0;
        if (code == "5f8d096431d28413")
        {
            return 1000;
        }
        if (code == "0298acb017796f9c")
        {
            return 2000;
        }
        if (code == "cf8ffdce7fd26759")
        {
            return 3000;
        }
        if (code == "65c6a1c70268eb2f")
        {
            return 4000;
        }
        if (code == "d6beac96f94e1982")
        {
            return 5000;
        }
        if (code == "002f252710efacdc")
        {
            return 6000;
        }
        if (code == "165a8e1853fda367")
        {
            return 7000;
        }
        if (code == "bed433a6f9ff233b")
        {
            return 8000;
        }
        if (code == "7ef8462a7f8dac40")
        {
            return 9000;
        }
        if(code == "6f23c87905958164")
        {
            return 10000;
        }
        return 0;
    }
    /// <summary>
    /// 通过加密规则后的字符串直接增加魂火量
    /// </summary>
    /// <returns></returns>
    public static void AddHunHuoByCode()
    {
        if (addHunHuoNumByCode>0)
        {
            // The grant happens only in the "memu 2" scene; elsewhere both static fields keep
            // their values for a later call.
            if (SceneManager.GetActiveScene().name == "memu 2")
            {
                // The code is marked used before the amount is added; the pending amount is then
                // cleared and the user saved. Example: 5000 pending with 1200 owned gives 6200 in
                // both labels and in loadscence.myuser.
                ObscuredPrefs.SetInt(openUrlCode, 1);
                GameSetting.hunhuonum += addHunHuoNumByCode;
                // These null checks let the grant go ahead when either UI object is not loaded.
                if (myfuwen._instance != null && myfuwen._instance.hunhuoui_text != null)
                {
                    myfuwen._instance.hunhuoui_text.text = GameSetting.hunhuonum + "";
                }
               
                if (Uimanager._instance != null && Uimanager._instance.iaphunhuonum != null)
                {
                    Uimanager._instance.iaphunhuonum.text = GameSetting.hunhuonum + "";
                }
               
                loadscence.myuser.userhunhuonum = GameSetting.hunhuonum;
                addHunHuoNumByCode = 0;
                loadscence.mSaveUser(true);
            }
            
        }
       

    }
    #endregion

}
