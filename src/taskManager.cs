/*
 * Tracks achievement progress: taskname and tasktarget hold 22 parallel entries, each pairing a
 * counter kept as a string in the static mytaskList with up to three thresholds. Awake builds the
 * list with "0" counters when none exists yet, stores it as JSON on loadscence.myuser, calls
 * GameSetting.InitTaskValue, then derives each entry's reached level and the honor totals.
 * CheakTasksComplete later compares the counters with those levels, queues each newly reached
 * level, adds its honor and stores the list again. OnOpenTaskMemu draws the levels into the panel,
 * one child per entry.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就任务管理, mytaskList 的下标对应 GameSetting.InitTaskValue 里的各项计数
/// </summary>
public class taskManager : MonoBehaviour
{
    public static taskManager _instacnce;
    /// <summary>
    /// Static, so it outlives this component; Awake fills it only while it is still null, and every
    /// index in it must stay below the 22 rows of tasktarget.
    /// </summary>
    public static List<task> mytaskList;
    //新完成的成就和档位, 结算时弹出
    public List<task> comptletask = new List<task>();
    /// <summary>
    /// Parallel to comptletask: entry k holds the level label for comptletask[k].
    /// </summary>
    public List<string> completestr = new List<string>();
    public int numtotalcompletetask;
    public int numhonor;
    //成就面板, 第i个子物体显示第i个任务
    public GameObject taskcontent;
    //成就弹窗预制体和弹出的位置
    public GameObject achievements;
    public GameObject achievementpanel;

    /// <summary>
    /// Index 20 has an empty name and an empty target row, so its level is always 0 and the panel
    /// shows it as 完成.
    /// </summary>
    private static string[] taskname =
    {
        "最高分数", "最高连击", "绘制符文", "飞跃关卡", "拾取道具", "收集魂火", "白刃时长", "刀狂时长",
        "雪姬时长", "连续卷轴", "连续无敌", "连续血瓶", "死亡次数", "白刃技能", "刀狂技能", "雪姬技能",
        "十秒连击", "符文破坏", "解锁角色", "复活次数", "", "单关踏板"
    };
    //每个任务三档目标, 20 暂无计数
    private static float[][] tasktarget =
    {
        new float[] { 1000, 5000, 20000 }, new float[] { 50, 100, 200 }, new float[] { 1, 10, 50 },
        new float[] { 10, 50, 100 }, new float[] { 50, 200, 1000 }, new float[] { 100, 1000, 5000 },
        new float[] { 600, 1800, 3600 }, new float[] { 600, 1800, 3600 }, new float[] { 600, 1800, 3600 },
        new float[] { 3, 5, 10 }, new float[] { 3, 5, 10 }, new float[] { 3, 5, 10 },
        new float[] { 10, 50, 100 }, new float[] { 10, 50, 100 }, new float[] { 10, 50, 100 },
        new float[] { 10, 50, 100 }, new float[] { 20, 50, 100 }, new float[] { 1, 10, 50 },
        new float[] { 1, 2, 3 }, new float[] { 1, 10, 50 }, new float[0], new float[] { 50, 100, 200 }
    };
    //每档的荣誉
    private static int[] taskhonor = { 10, 20, 30 };
    //每个任务已完成的档数
    private int[] completenum;

    void Awake()
    {
        _instacnce = this;
        if (mytaskList == null)
        {
            mytaskList = new List<task>();
            for (int i = 0; i < taskname.Length; i++)
            {
                task temp = new task();
                temp.name = taskname[i];
                temp.currentvalue = "0";
                mytaskList.Add(temp);
            }
            loadscence.myuser.userTaskList = JsonMapper.ToJson(mytaskList);
        }
        GameSetting.InitTaskValue();
        completenum = new int[mytaskList.Count];
        for (int i = 0; i < mytaskList.Count; i++)
        {
            // Honor is the sum of taskhonor over the reached levels: an entry at level 2 counts as
            // two completed tasks and adds 10 + 20 = 30.
            completenum[i] = GetCompleteNum(i);
            for (int j = 0; j < completenum[i]; j++)
            {
                numtotalcompletetask++;
                numhonor += taskhonor[j];
            }
        }
    }

    void Start()
    {
        // Runs after Awake, so completenum is already filled when the panel is drawn.
        OnOpenTaskMemu();
        if (Uimanager._instance != null)
        {
            Uimanager._instance.loadgame();
        }
    }

    /// <summary>
    /// 当前计数达到了几档, 解锁全部角色时计数为 -1
    /// </summary>
    int GetCompleteNum(int i)
    {
        // The counter must parse as a number; -1 counts as every level reached.
        float value = float.Parse(mytaskList[i].currentvalue);
        if (value == -1)
        {
            return tasktarget[i].Length;
        }
        int num = 0;
        // Counts the leading thresholds the value meets: with {1000, 5000, 20000}, a value of 6000
        // passes 1000 and 5000 and stops at 20000, giving 2.
        while (num < tasktarget[i].Length && value >= tasktarget[i][num])
        {
            num++;
        }
        return num;
    }

    public void CheakTasksComplete()
    {
        //结算时只清空 comptletask, 这里同步清空 completestr
        if (comptletask.Count == 0)
        {
            completestr.Clear();
        }
        for (int i = 0; i < mytaskList.Count; i++)
        {
            int num = GetCompleteNum(i);
            // A counter that crossed several thresholds since the last check adds one entry per
            // level: at level 0 with value 6000 it adds " Lv1" and " Lv2" and 10 + 20 honor. A
            // counter that dropped adds nothing, since completenum never decreases.
            while (completenum[i] < num)
            {
                comptletask.Add(mytaskList[i]);
                completestr.Add(" Lv" + (completenum[i] + 1));
                numtotalcompletetask++;
                numhonor += taskhonor[completenum[i]];
                completenum[i]++;
            }
        }
        loadscence.myuser.userTaskList = JsonMapper.ToJson(mytaskList);
    }

    /// <summary>
    /// 刷新成就面板
    /// </summary>
    public void OnOpenTaskMemu()
    {
        for (int i = 0; i < mytaskList.Count; i++)
        {
            // GetChild throws if taskcontent has fewer children than mytaskList has entries.
            Transform item = taskcontent.transform.GetChild(i);
            item.GetChild(0).GetComponent<Text>().text = mytaskList[i].name + " Lv" + completenum[i];
            if (completenum[i] < tasktarget[i].Length)
            {
                // Shows progress toward the next threshold, for example "3000/5000" for 最高分数 at
                // level 1.
                item.GetChild(1).GetComponent<Text>().text = mytaskList[i].currentvalue + "/" + tasktarget[i][completenum[i]];
            }
            else
            {
                item.GetChild(1).GetComponent<Text>().text = "完成";
            }
        }
    }

    /// <summary>
    /// 弹出第i个任务第j档完成的提示
    /// </summary>
    public void ShowCompleteAchTip(int i, int j)
    {
        GameObject gb = Instantiate(achievements);
        // j is the 0-based level index, so Lv j + 1 matches the labels CheakTasksComplete builds
        // from completenum + 1.
        gb.GetComponent<showachievement>().des.text = mytaskList[i].name + " Lv" + (j + 1);
        gb.transform.SetParent(achievementpanel.transform);
    }
}
