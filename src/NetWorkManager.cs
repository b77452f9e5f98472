/*
 * A lazily created single instance builds request dictionaries whose "url" points at a controller
 * action on the payment backend, and hands out a fresh MyNetWork per call for sending them.
 */
using System.Collections.Generic;

public class NetWorkManager
{
    private static NetWorkManager _instance;
    public static NetWorkManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NetWorkManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 支付后台地址
    /// </summary>
    private const string payUrl = "http://www.payserver.example:82/shop/index.php/ajaxgateway/index/";

    public MyNetWork<T> GetNetInstance<T>()
    {
        return new MyNetWork<T>();
    }

    /// <summary>
    /// 请求参数  url为controller/action的地址，其余为提交的字段
    /// </summary>
    public Dictionary<string, object> GetData(string controller, string action)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        // For controller "shop" and action "buy", the url is the base address followed by
        // "shop/buy"; callers add the form fields afterwards.
        data.Add("url", payUrl + controller + "/" + action);
        return data;
    }
}
