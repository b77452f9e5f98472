/*
 * CheckReset runs the callback at once and synchronously, so a null callback throws.
 */
using System;
using UnityEngine;

public class ClearNativeScore : MonoBehaviour
{
    /// <summary>
    /// 检查完本地分数后打开排行榜
    /// </summary>
    public void CheckReset(Action callback)
    {
        callback();
    }
}
