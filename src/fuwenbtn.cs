using UnityEngine;

/// <summary>
/// 符文面板里的一个符文按钮
/// </summary>
public class fuwenbtn : MonoBehaviour
{
    public string des;
    public string colorstr;
}
