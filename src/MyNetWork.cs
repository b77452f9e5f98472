/*
 * Posts a field dictionary as a form to the address in its "url" entry from a coroutine on a
 * caller's MonoBehaviour. It then reports through the callback either the error text or the
 * response parsed into LitJson data.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class MyNetWork<T>
{
    /// <summary>
    /// 在mono上开协程提交data，完成后回调
    /// </summary>
    public void Request(MonoBehaviour mono, Dictionary<string, object> data, CallBackDelegate callBack)
    {
        mono.StartCoroutine(Post(data, callBack));
    }

    IEnumerator Post(Dictionary<string, object> data, CallBackDelegate callBack)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, object> post_arg in data)
        {
            // The "url" entry is the target, not a posted field; the dictionary must contain it.
            if (post_arg.Key != "url")
            {
                form.AddField(post_arg.Key, post_arg.Value.ToString());
            }
        }
        WWW www = new WWW(data["url"].ToString(), form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            callBack(false, www.error);
            yield break;
        }
        callBack(true, JsonMapper.ToObject(www.text));
    }
}
