/*
 * Persistent receiver that SDKManager hands save and load requests to; the native side calls its
 * methods by name. Result callbacks such as LoadDataResult and SaveGameDataResult forward straight
 * to SDKManager's static handlers. Only the first instance registers itself with SDKManager in
 * Awake. On the "google" channel, LoadData and SaveGameData return at once.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using LitJson;
using UnityEngine.UI;

public class NativeMedia : MonoBehaviour
{

    string userData = string.Empty;
    string dataName = string.Empty;

    private bool isAvailabilityGoogleChannel;

    void Awake()
    {
        // Once an instance is registered, later ones return here: they are neither registered nor
        // kept across scene loads.
        if (SDKManager.IsNativeInit())
        {
            return;
        }

        SDKManager.SetNativeMedia(this);
        DontDestroyOnLoad(this);

    }


    /// <summary>
    /// 自动保存数据  /1分钟
    /// </summary>
    void AutoSaveData()
    {
        Debug.Log("自动保存");
        // Skips the save while the task list is null; otherwise the whole user object is
        // serialized with LitJson under SDKManager.dataName.
        if (loadscence.myuser.userTaskList == null) return;

        SaveGameData(JsonMapper.ToJson(loadscence.myuser), SDKManager.dataName);
    }

    void OnDestroy()
    {
        Debug.Log("OnDestroy  我被删除了");
    }
    #region IOS Data保存接口
    /// <summary>
    /// These externs resolve only in an iOS player where functions of these names are statically
    /// linked, which is what "__Internal" selects.
    /// </summary>
    [DllImport("__Internal")]
    static extern void IOSLoadData(string name);
    [DllImport("__Internal")]
    static extern void IOSSaveGameData(string data, string name);
    [DllImport("__Internal")]
    static extern void IOSDeleteSaveGameData(string name);
    [DllImport("__Internal")]
    static extern void IOSLoadAllData(string name);
    [DllImport("__Internal")]
    static extern void IOSResolveSavedGames(string data, string name);
    #endregion

    #region User Data   保存接口
    #region Load
    /// <summary>
    /// 加载数据
    /// </summary>
    public void LoadData(string name)
    {
        if (SDKManager.curChannelId == "google")
        {
           
            return;
        }
       
    }
    /// <summary>
    /// Android生成的加载数据回调
    /// </summary>
    /// <param name="result"></param>
    void LoadDataResult(string result)
    {
        // Success and failure share one SDKManager entry point and differ only by the flag;
        // SDKManager's failure branch does nothing with the string.
        SDKManager.LoadDataResult(true, result);
    }
    void OnLoadDataFailed(string result)
    {
        SDKManager.LoadDataResult(false, result);
    }
    #endregion

    #region Save
    /// <summary>
    /// iOS生成的保存数据接口
    /// </summary>
    /// <param name="name"></param>
    public void SaveGameData(string data, string name)
    {
        if (SDKManager.curChannelId == "google")
        {
        
            return;
        }
       
    }
    /// <summary>
    /// Android生成的保存游戏数据回调
    /// </summary>
    /// <param name="result"></param>
    void SaveGameDataResult(string result)
    {
        // Both this and the failure callback below reach the same handler, which only logs, so the
        // two outcomes differ only in the logged text.
        SDKManager.SaveGameDataResult(result);
    }
    void OnSaveGameDataFailed(string result)
    {
        SDKManager.SaveGameDataResult(result);
    }
    #endregion

    #region Delete
    /// <summary>
    /// Android生成的删除游戏数据结果回调
    /// </summary>
    /// <param name="result"></param>
    void DelelteDataResult(string result)
    {

    }
    void OnDelelteDataFailed(string result)
    {

    }
    #endregion

    #region ErrorMessage
    /// <summary>
    /// 错误信息回调
    /// </summary>
    void OnErrorMessage(string result)
    {
    }
    #endregion
    #endregion

    #region 云数据保存
    #region Load
    /// <summary>
    /// iOS加载云存储游戏数据
    /// </summary>
    void LoadAllData(string name)
    {

    }
    void LoadingAllData(string result)
    {

    }
    void OnLoadingAllDataFailed(string result)
    {

    }

    #endregion

    #region Save
    /// <summary>
    /// iOS冲突解决接口
    /// </summary>
    /// <param name="data"></param>
    /// <param name="name"></param>
    void ResolveSavedGames(string data, string name)
    {
       
    }
    void OnResolveSavedGamesResult(string result)
    {

    }
    void OnResolveSavedGamesFailed(string result)
    {
    }

    #endregion

    #endregion




}
