/*
 * Enabling the component scales its object to full size and disabling it shrinks it to zero, so
 * the menu hides without deactivating the object.
 */
using UnityEngine;

/// <summary>
/// 开启脚本即打开菜单, 关闭脚本即收起菜单
/// </summary>
public class UiMenu : MonoBehaviour
{
    void OnEnable()
    {
        transform.localScale = new Vector3(1, 1, 1);
    }

    void OnDisable()
    {
        transform.localScale = new Vector3(0, 0, 0);
    }
}
