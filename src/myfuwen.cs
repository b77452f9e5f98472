/*
 * Manages the rune panel: it fills a content object with one button per saved rune, keeps the
 * buttons in showfuwen, and maps a rune's colour name to a Unity colour. It also holds three
 * characters' base stats as static fields that last across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 符文面板管理
/// </summary>
public class myfuwen : MonoBehaviour
{
    public static myfuwen _instance;
    public Text hunhuoui_text;
    //符文按钮预制体和它们的父物体
    public GameObject fuwenpre;
    public GameObject fuwencontent;
    public List<GameObject> showfuwen = new List<GameObject>();
    public bool isfuwendefeat;

    #region 角色基础数值
    /// <summary>
    /// The number suffix picks the character: 1, 2 and 3 share the same life, recovery, cross and
    /// invincibility values and differ only in their named skill field.
    /// </summary>
    public static float numPlayer1_MaxlifeValue = 20;//玩家生命上限 {白刃}
    public static float numPlayer1_lifeRecoverSpeed = 1.5f;//玩家生命回复速度
    public static float numPlayer1_crossnumber = 10;//穿越基础费用
    public static float numPlayer1_wuditime = 4;//无敌持续时间s
    public static float numPlayer1_bairenskill = 200;//白忍技能距离
    public static float numPlayer1_skillRecoverSpeed = 0.5f;//技能恢复速度

    public static float numPlayer2_MaxlifeValue = 20;
    public static float numPlayer2_lifeRecoverSpeed = 1.5f;
    public static float numPlayer2_crossnumber = 10;
    public static float numPlayer2_wuditime = 4;
    public static float numPlayer2_daokuangskill = 10;
    public static float numPlayer2_skillRecoverSpeed = 0.5f;

    public static float numPlayer3_MaxlifeValue = 20;
    public static float numPlayer3_lifeRecoverSpeed = 1.5f;
    public static float numPlayer3_crossnumber = 10;
    public static float numPlayer3_wuditime = 4;
    public static float numPlayer3_xuejiskill = 15;
    public static float numPlayer3_skillRecoverSpeed = 0.5f;
    #endregion

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 每个已保存的符文生成一个按钮
    /// </summary>
    public IEnumerator LoadFuWen()
    {
        // Yields a frame after each button, so 30 saved runes take 30 frames; calling it again
        // adds another set, since showfuwen is not cleared here.
        for (int i = 0; i < loadscence.loadMyFuWenList.Count; i++)
        {
            // The prefab must carry a fuwenbtn component, or the next line throws.
            GameObject temp = Instantiate(fuwenpre, fuwencontent.transform);
            temp.GetComponent<fuwenbtn>().des = loadscence.loadMyFuWenList[i].des;
            temp.GetComponent<fuwenbtn>().colorstr = loadscence.loadMyFuWenList[i].colorstr;
            showfuwen.Add(temp);
            yield return null;
        }
    }

    public Color ShowFuWenColor(string colorstr)
    {
        switch (colorstr)
        {
            case "green":
                return Color.green;
            case "yellow":
                return Color.yellow;
            case "magenta":
                return Color.magenta;
            case "red":
                return Color.red;
            default:
                // Any other name, including null, gives opaque white.
                return new Color(1, 1, 1, 1);
        }
    }
}
