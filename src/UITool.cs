/*
 * Static helpers attach click, toggle and scroll handlers to UnityEngine.UI controls. Each
 * callback is wrapped in a delegate that checks it for null when the event fires and passes the
 * control or its GameObject. The array and GameObject overloads loop over controls and call the
 * single-control overloads. The GameObject forms find controls with GetComponentsInChildren, which
 * includes the root itself.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 控件的hepler
/// </summary>
public class UITool
{
    public static void AddBtnLisener(Button btn, Action onBtnClickCallBack)
    {
        // Listeners are added, never replaced: registering twice on one button runs the callback
        // twice per click. The anonymous delegate can't be removed with RemoveListener, only by
        // RemoveAllListeners.
        btn.onClick.AddListener(delegate ()
        {
            if (null != onBtnClickCallBack)
            {
                onBtnClickCallBack();
            }
        }
        );
    }

    /// <summary>
    /// Passing the GameObject lets one handler serve many buttons and tell from the argument which
    /// was clicked.
    /// </summary>
    public static void AddBtnLisener(Button btn, Action<GameObject> onBtnClickCallBack)
    {
        btn.onClick.AddListener(delegate ()
        {
            if (null != onBtnClickCallBack)
            {
                onBtnClickCallBack(btn.gameObject);
            }
        }
        );
    }

    public static void AddBtnLisener(Button btn, Action<Button> onBtnClickCallBack)
    {
        btn.onClick.AddListener(delegate ()
        {
            if (null != onBtnClickCallBack)
            {
                onBtnClickCallBack(btn);
            }
        }
        );
    }

    /// <summary>
    /// Because the Action&lt;Button&gt; and Action&lt;GameObject&gt; overloads share a name, a
    /// lambda with an untyped parameter may need its type written out to choose one.
    /// </summary>
    public static void AddBtnsLisener(Button[] btns, Action<Button> onBtnClickCallBack)
    {
        for (int i = 0; i < btns.Length; i++)
        {
            AddBtnLisener(btns[i], onBtnClickCallBack);
        }
    }

    public static void AddBtnsLisener(Button[] btns, Action<GameObject> onBtnClickCallBack)
    {
        for (int i = 0; i < btns.Length; i++)
        {
            AddBtnLisener(btns[i], onBtnClickCallBack);
        }
    }

    public static void AddBtnsLisener(GameObject uiGo, Action<GameObject> onBtnClickCallBack, bool includeInactive = false)
    {
        // With includeInactive false, buttons under inactive objects are skipped and get no
        // listener even if activated later.
        Button[] btns = uiGo.GetComponentsInChildren<Button>(includeInactive);

        for (int i = 0; i < btns.Length; i++)
        {
            AddBtnLisener(btns[i], onBtnClickCallBack);
        }
    }


    public static void AddTogLisener(Toggle tog, Action<GameObject, bool> onTogClickCallBack)
    {
        // isChanged is the toggle's new isOn value, not a flag saying that a change happened.
        tog.onValueChanged.AddListener(delegate (bool isChanged)
        {
            if (null != onTogClickCallBack)
            {
		        onTogClickCallBack(tog.gameObject, isChanged);
            }
        }
        );
    }

    public static void AddTogsLisener(Toggle[] togs, Action<GameObject, bool> onTogClickCallBack)
    {
        for (int i = 0; i < togs.Length; i++)
        {
            AddTogLisener(togs[i], onTogClickCallBack);
        }
    }

    public static void AddTogsLisener(GameObject uiGo, Action<GameObject, bool> onTogClickCallBack, bool includeInactive = false)
    {
        Toggle[] togs = uiGo.GetComponentsInChildren<Toggle>(includeInactive);

        for (int i = 0; i < togs.Length; i++)
        {
            AddTogLisener(togs[i], onTogClickCallBack);
        }
    }

    public static void AddSrtListener(ScrollRect srt, Action<GameObject,Vector2> onValueChangedCallBack)
    {
        // The Vector2 is the ScrollRect's normalized position, each axis from 0 to 1.
        srt.onValueChanged.AddListener(delegate(Vector2 vector2)
        {
            if (null != onValueChangedCallBack)
            {
                onValueChangedCallBack(srt.gameObject,vector2);
            }
        }
        );
    }

    public static void AddSrtsListener(ScrollRect[] srts, Action<GameObject,Vector2> onValueChangedCallBack)
    {
        for (int i = 0; i < srts.Length; i++)
        {
            AddSrtListener(srts[i], onValueChangedCallBack);
        }
    }

    public static void AddSrtsListener(GameObject uiGo, Action<GameObject,Vector2> onValueChangedCallBack, bool includeInactive = false)
    {
        ScrollRect[] srts = uiGo.GetComponentsInChildren<ScrollRect>(includeInactive);

        for (int i = 0; i < srts.Length; i++)
        {
            AddSrtListener(srts[i], onValueChangedCallBack);
        }
    }
}
