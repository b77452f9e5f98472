/*
 * Shows a message panel and, when it is hidden, reports to the callback given with the message
 * which button index closed it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示面板, 关闭时回调是哪个按钮关闭的
/// </summary>
public class TipPanel : MonoBehaviour
{
    public Text tipText;
    private Action<int> callback;

    public void Tip(string text, Action<int> cb)
    {
        tipText.text = text;
        callback = cb;
        ShowPanel();
    }

    public void ShowPanel()
    {
        gameObject.SetActive(true);
    }

    public void HidePanel(int index)
    {
        gameObject.SetActive(false);
        // The callback is cleared before it runs, so a second hide reports nothing, and a callback
        // that opens a new tip keeps that tip's own callback.
        Action<int> cb = callback;
        callback = null;
        if (cb != null)
        {
            cb(index);
        }
    }
}
