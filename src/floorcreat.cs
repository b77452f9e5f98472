/*
 * Builds the track ahead of the player one tile at a time, each tile carrying an enemy, an empty
 * spot or an item. After each level's tile count it places a landing tile far ahead that starts
 * the next level. The static lists and counters are shared with other code and reset when this
 * object is destroyed, so a new run starts again from the player's position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class floorcreat : MonoBehaviour
{
    public static List<GameObject> enmylist = new List<GameObject>();  //每块地上的东西（小怪、空地、道具） 和floorlist一一对应
    public static List<GameObject> floorlist = new List<GameObject>();  //玩家前面的地
    public static List<GameObject> movelist = new List<GameObject>();  //玩家每一步要走到的地
    public static float a;  //飞行的抛物线
    public static int num_floor;  //这一关生成的地
    public static int num_creat;  //一共生成的地
    public static int current_num_creat;  //这一关开始时候一共生成的地
    public static int num_creatboss = 50;
    public static int num_creatfloor2add = 50;  //每过一关多走的地
    public static int num_creatfloor2chushi = 50;  //这一关走多少块地之后飞行

    public GameObject floor;  //地
    public GameObject yufloor;  //飞行落地的地（下一关的第一块地）
    public GameObject enmy;  //小怪
    public GameObject kongdi;  //空地
    public GameObject juanzhou;  //穿梭
    public GameObject blood;  //血瓶
    public GameObject wudi;  //无敌
    public GameObject reward;  //魂火碎片

    public float floorspace = 2;  //两块地的距离
    public float flyspace = 60;  //飞行的距离
    private Vector3 lastposition;
    private List<GameObject> oldfloor = new List<GameObject>();

    void Update()
    {
        //玩家前面永远保持10块地
        while (GameManger.Gameiskanguai && floorlist.Count < 10)
        {
            CreatFloor();
        }
    }

    void OnDestroy()
    {
        //离开场景时地随之销毁（重新开始时这一帧可能又生成了地） 下一局从出生点重新生成
        enmylist.Clear();
        floorlist.Clear();
        movelist.Clear();
        num_creat = 0;
        num_floor = 0;
    }

    void CreatFloor()
    {
        if (num_creat == 0)
        {
            lastposition = playercontrol._instance.transform.position;  //从出生点开始
        }
        GameObject gb;
        GameObject enmygb;
        // The threshold grows by 50 after each level: the first landing tile comes after 50 tiles,
        // the next after 100 more, then 150.
        if (num_floor >= num_creatfloor2chushi)  //这一关走完了 生成飞行落地的地 下一关开始
        {
            gb = Instantiate(yufloor, transform);
            gb.transform.position = lastposition + new Vector3(0, 0, flyspace);
            // 起飞时高度为0 中点最高16.9
            a = -16.9f / (flyspace / 2 * (flyspace / 2));
            enmygb = Instantiate(kongdi, gb.transform.position, Quaternion.identity);
            num_floor = 0;
            current_num_creat = num_creat;
            num_creatfloor2chushi += num_creatfloor2add;
            NextLevel();
        }
        else
        {
            gb = Instantiate(floor, transform);
            gb.transform.position = lastposition + new Vector3(0, 0, floorspace);
            enmygb = Instantiate(CreatEnmy(), gb.transform.position, Quaternion.identity);
            //每5块地一个魂火碎片
            if (num_creat % 5 == 0)
            {
                // num_creat is checked before it is incremented, so the first tile (count 0) gets
                // a fragment, then counts 5, 10 and so on among normal tiles.
                Instantiate(reward, gb.transform).transform.position = gb.transform.position;
            }
            num_floor++;
        }
        num_creat++;
        lastposition = gb.transform.position;
        floorlist.Add(gb);
        movelist.Add(gb);
        enmylist.Add(enmygb);
        //走过的地删掉
        oldfloor.Add(gb);
        // Only the newest 20 tiles are kept; adding the 21st destroys the oldest tile, together
        // with any fragment parented to it.
        if (oldfloor.Count > 20)
        {
            Destroy(oldfloor[0]);
            oldfloor.RemoveAt(0);
        }
    }

    GameObject CreatEnmy()
    {
        //新手引导：前10块地攻击 后10块地跳跃
        if (PlayerPrefs.GetInt("fristopengame", 0) != 1 && num_creat < 20)
        {
            // Until the tutorial flag is 1, tiles 0 to 9 get an enemy and tiles 10 to 19 an empty
            // spot.
            return num_creat < 10 ? enmy : kongdi;
        }
        // Random.Range with ints excludes the maximum, so an item comes with odds of 1 in 15, each
        // of the three equally likely; otherwise enemy and empty spot are even.
        if (Random.Range(0, 15) == 0)  //道具
        {
            int i = Random.Range(0, 3);
            return i == 0 ? juanzhou : i == 1 ? blood : wudi;
        }
        return Random.Range(0, 2) == 0 ? enmy : kongdi;
    }

    /// <summary>
    /// 下一关（第8关存为-1）
    /// </summary>
    void NextLevel()
    {
        // Levels cycle 0 through 6, then -1 as the eighth, then back to 0; -1 takes sky colour 7,
        // the others their own index.
        if (GameSetting.chooeslevel_num == -1)
        {
            GameSetting.chooeslevel_num = 0;
        }
        else if (GameSetting.chooeslevel_num == 6)
        {
            GameSetting.chooeslevel_num = -1;
        }
        else
        {
            GameSetting.chooeslevel_num++;
        }
        GameManger._instance.targetSkycolor = GameManger._instance.Skycolor[GameSetting.chooeslevel_num == -1 ? 7 : GameSetting.chooeslevel_num];
    }
}
