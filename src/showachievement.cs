using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就完成弹窗
/// </summary>
public class showachievement : MonoBehaviour
{
    public Text des;
}
