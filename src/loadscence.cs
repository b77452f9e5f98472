/*
 * Boots the game from its loading scene. It keeps one persistent instance, restores the saved user
 * record from obscured player prefs (or asks the SDK to load data when none is stored), and
 * preloads the next scene by build index while holding back the switch until a timed delay ends.
 * Saves go through mSaveUser, which either writes at once or throttles and defers the write by 0.1
 * seconds. Pending order numbers are polled against a payment server; a paid order grants currency
 * and advances task 18, and a settled order is removed and saved at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadscence : MonoBehaviour
{
    
    [HideInInspector]
    public static loadscence _instance;
    /// <summary>
    /// Assigned in loadScene and read by CompletLoadScene. Start launches the delay coroutine
    /// first, but that coroutine yields on WaitForSeconds right away, so loadScene assigns this
    /// before the delay ends.
    /// </summary>
    private AsyncOperation async;
    public static List<testfuwen> loadMyFuWenList = new List<testfuwen>();
    public static List<string> loadMyFuWenNumberList = new List<string>();
    public static myUser myuser;
    public static int num;
    public static List<string> usermydingdan = new List<string>();
    public static bool isLogin;
    public static bool ishavefuwen;
    private testfuwen loadfuwen;

    
    public GameObject startAnimationImage;

    private void Awake()
    {
        _instance = this;
        Application.targetFrameRate = 45;
        // Keeps this object alive across the scene switch, so coroutines it hosts, such as
        // Cheakdingdan, keep running.
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // English systems keep the start animation and wait 2.6 seconds; all others hide it and
        // wait 2.0 seconds.
        if (Application.systemLanguage == SystemLanguage.English)
        {
            StartCoroutine(CompletLoadScene(2.6f));
        }
        else
        {
            startAnimationImage.SetActive(false);
            StartCoroutine(CompletLoadScene(2.0f));
        }

        myuser = new myUser();
        SDKManager.Login();
        // The null default lets a missing key reach the SDK load branch below.
        string gamedatastr = ObscuredPrefs.GetString("myuser", null);
        if (gamedatastr != null)
        {
            myuser = JsonMapper.ToObject<myUser>(gamedatastr);
            // Tasks are stored as a JSON string nested inside the user record, so they need a
            // second parse.
            taskManager.mytaskList = JsonMapper.ToObject<List<task>>(myuser.userTaskList);
            if (myuser.usermydingdan != null)
            {
                usermydingdan = JsonMapper.ToObject<List<string>>(myuser.usermydingdan);
            }

            if (isLogin)
            {
                SDKManager.SaveGameData(gamedatastr);
            }
        }
        else
        {
            SDKManager.LoadData();
        }

        StartCoroutine(loadScene());
        ishavefuwen = false;
    }

    public void loadFuWen()
    {
        var fuwenstr = myuser.userFuWenList;
        if (fuwenstr != null && fuwenstr != "[]")
        {
            if (myuser.userFuWenList != "[]")
            {
                loadMyFuWenList = JsonMapper.ToObject<List<testfuwen>>(myuser.userFuWenList);
                Debug.Log(loadMyFuWenList.Count);
                loadfuwen = JsonMapper.ToObject<List<testfuwen>>(myuser.userFuWenList)[loadMyFuWenList.Count - 1];
                Debug.Log(loadfuwen.number);
                // Continues numbering from the last stored entry; for example, a last number of 7
                // gives num 8.
                num = loadfuwen.number + 1;
            }

            ishavefuwen = true;
        }
    }

    private IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
        // Stops the loaded scene from activating until CompletLoadScene sets this to true.
        async.allowSceneActivation = false;

        yield return async;
    }
    
    //进度条加载完后进入游戏场景
    IEnumerator CompletLoadScene(float time)
    {
        yield return new WaitForSeconds(time);
        async.allowSceneActivation = true;
    }

    /// <summary>
    /// 保存游戏数据
    /// </summary>
    private static long endSaveGameTime = 0;
    /// <summary>
    /// With isImmediately false, calls are throttled. For example, a save at time 5000 sets
    /// endSaveGameTime to 5100. A call at 5050 sees 5100 - 5050 = 50 &gt; 0 and is dropped, while a
    /// call at 5100 proceeds. The deferred coroutine runs on SDKManager.GetNativeMedia() because
    /// this static method has no MonoBehaviour of its own.
    /// </summary>
    public static void mSaveUser(bool isImmediately = false)
    {
        if (isImmediately)
        {
            SaveGame();
        }
        else
        {
            Debug.Log("尝试保存游戏数据....");
            long tempTime = Utils.GetNowTime(true);
            if ((endSaveGameTime - tempTime) > 0)
                return;
            endSaveGameTime = Utils.GetNowTime(true) + 100;
            var ie = OnDelayDo(() => { SaveGame(); }, 0.1f);
            SDKManager.GetNativeMedia().StartCoroutine(ie);
        }
    }

    private static IEnumerator OnDelayDo(Action action, float delaySeconds = 0)
    {
        yield return new WaitForSeconds(delaySeconds);
        action?.Invoke();
    }

    private static void SaveGame()
    {
        var myuserstr = JsonMapper.ToJson(myuser);
        var userhunhuonum = myuser.userhunhuonum;
        var userleijiScore = (int)myuser.userleijiScore;
        // The prefs copy gets userhunhuonum and userleijiScore overwritten with values read
        // straight from myuser, and the score is truncated to int. The SDK copy below is the plain
        // serialization without this replacement.
        JsonData temp = JsonMapper.ToObject<JsonData>(myuserstr);
        temp["userhunhuonum"] = userhunhuonum;
        temp["userleijiScore"] = userleijiScore;
        string myuserjsonstr = JsonMapper.ToJson(temp);
        ObscuredPrefs.SetString("myuser", myuserjsonstr);
        Debug.Log(myuserjsonstr);

        Debug.Log("已保存游戏数据");
        if (isLogin)
        {
            SDKManager.SaveGameData(JsonMapper.ToJson(myuser));
        }
    }

    public void myCheakdingdan()
    {
        if (usermydingdan != null && usermydingdan.Count > 0)
        {
            // Starts one coroutine per order. Each removes its own order only after yielding, so
            // the list is not changed while this loop runs.
            for (int i = 0; i < usermydingdan.Count; i++)
            {
                StartCoroutine(Cheakdingdan(usermydingdan[i]));
            }
        }
    }

    public IEnumerator Cheakdingdan(string orderNo)
    {
        yield return new WaitForSeconds(2f);
        WWWForm form = new WWWForm();
        form.AddField("orderNo", orderNo);
        WWW www = new WWW("http://www.payserver.example:82/shop/index.php/ajaxgateway/index/pay_c/billSubmit", form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            yield break;
        }

        // Expects result.billInfoChange.result and productId in the response. "0" drops the order
        // without a reward, "1" grants it, and any other value keeps the order for a later check.
        JsonData dats = JsonMapper.ToObject(www.text);
        var ok = dats["result"]["billInfoChange"]["result"].ToString();
        var productId = dats["result"]["billInfoChange"]["productId"].ToString();
        Debug.Log(ok + "ok");
        Debug.Log(productId + "productId");

        if (ok == "0")
        {
            usermydingdan.Remove(orderNo);
            myuser.usermydingdan = JsonMapper.ToJson(usermydingdan);
            mSaveUser(true);
        }

        if (ok == "1")
        {
            if (productId == "hunhuo_1")
            {
                GameSetting.hunhuonum += 3300;
                // hunhuo_1 adds 3300 and raises the unlock stage to 1, unless it is already 1 or
                // higher or is -1.
                if (GameSetting.jiesuo_num < 1 && GameSetting.jiesuo_num != -1)
                {
                    GameSetting.jiesuo_num = 1;
                    taskManager.mytaskList[18].currentvalue = GameSetting.jiesuo_num + "";
                    taskManager._instacnce.CheakTasksComplete();
                    taskManager._instacnce.OnOpenTaskMemu();
                    taskManager._instacnce.ShowCompleteAchTip(18, 0);
                }
            }

            if (productId == "hunhuo_2")
            {
                GameSetting.hunhuonum += 13200;
                // Steps through stage 1 and then stage 2, calling CheakTasksComplete after each so
                // both stages are evaluated in order.
                if (GameSetting.jiesuo_num < 2)
                {
                    GameSetting.jiesuo_num = 1;
                    taskManager.mytaskList[18].currentvalue = GameSetting.jiesuo_num + "";
                    taskManager._instacnce.CheakTasksComplete();
                    GameSetting.jiesuo_num = 2;
                    taskManager.mytaskList[18].currentvalue = GameSetting.jiesuo_num + "";
                    taskManager._instacnce.CheakTasksComplete();
                    taskManager._instacnce.OnOpenTaskMemu();
                    taskManager._instacnce.ShowCompleteAchTip(18, 1);
                }
            }

            if (productId == "hunhuo_3")
            {
                GameSetting.hunhuonum += 33000;
                // Walks stages 1 and 2 and then marks task 18 with "-1" and jiesuo_num with -1,
                // checking tasks after each step. The tip index is 2 here, against 0 and 1 for the
                // smaller packs.
                if (GameSetting.jiesuo_num < 2 || taskManager.mytaskList[18].currentvalue != "-1")
                {
                    GameSetting.jiesuo_num = 1;
                    taskManager.mytaskList[18].currentvalue = GameSetting.jiesuo_num + "";
                    taskManager._instacnce.CheakTasksComplete();
                    GameSetting.jiesuo_num = 2;
                    taskManager.mytaskList[18].currentvalue = GameSetting.jiesuo_num + "";
                    taskManager._instacnce.CheakTasksComplete();
                    GameSetting.jiesuo_num = 2;
                    taskManager.mytaskList[18].currentvalue = "-1";
                    GameSetting.jiesuo_num = -1;
                    taskManager._instacnce.CheakTasksComplete();
                    taskManager._instacnce.OnOpenTaskMemu();
                    taskManager._instacnce.ShowCompleteAchTip(18, 2);
                }
            }

            // Copies the granted currency into myuser so that the immediate save below stores it
            // together with the shortened order list.
            myuser.userhunhuonum = GameSetting.hunhuonum;
            usermydingdan.Remove(orderNo);
            myuser.usermydingdan = JsonMapper.ToJson(usermydingdan);
            mSaveUser(true);
        }
    }

    private static Action da;
}
