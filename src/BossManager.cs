/*
 * Runs one boss fight: the boss flies along z to targetPos and waits there, its health shows on
 * three equal sliders, and reaching zero health reports the hunt complete once. BossMovePause and
 * BossMovePlay stop the flight and send it on to the farthest tile in floorcreat.floorlist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossManager : MonoBehaviour
{
    public static BossManager _instance;
    public float bossLifeValue = 90;   //boss血量
    public float lastBossLifeValue;   //boss总血量 三条血各占三分之一
    public float bossTime = 5;   //每次打boss的时间
    public float speed = 80;
    public Slider bossLifeSliderYellow;
    public Slider bossLifeSliderViolet;
    public Slider bossLifeSliderRed;
    public GameObject bossTimeSlider;
    public GameObject bossTimeSliderTu;
    public GameObject targetPos;   //boss要去的位置 玩家走到这里开始打boss
    public bool isZhiNianBoss;
    public bool isWangNianBoss;
    public bool isTanNianBoss;
    public bool isBossMove = true;
    public bool isBossWangNianSkill;
    private float mbossTime;
    private bool isdie;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // Each of the three bars holds a third of the total: with the default 90, every slider
        // starts at 30 of 30.
        lastBossLifeValue = bossLifeValue;
        mbossTime = bossTime;
        bossLifeSliderYellow.maxValue = lastBossLifeValue / 3;
        bossLifeSliderYellow.value = lastBossLifeValue / 3;
        bossLifeSliderViolet.maxValue = lastBossLifeValue / 3;
        bossLifeSliderViolet.value = lastBossLifeValue / 3;
        bossLifeSliderRed.maxValue = lastBossLifeValue / 3;
        bossLifeSliderRed.value = lastBossLifeValue / 3;
    }

    void Update()
    {
        //boss往前飞到targetPos等玩家
        if (isBossMove && transform.position.z < targetPos.transform.position.z)
        {
            // x and y snap to the target while z advances speed units per second; the flight ends
            // once z reaches the target.
            transform.position = new Vector3(targetPos.transform.position.x, targetPos.transform.position.y, transform.position.z + speed * Time.deltaTime);
        }
        //boss死了 狩猎完成
        if (bossLifeValue <= 0 && !isdie)
        {
            // isdie limits the completion call to a single time, even though health stays at or
            // below zero.
            isdie = true;
            GameSetting.BossShouLieComplte();
        }
    }

    public void BossMovePause()
    {
        isBossMove = false;
        // Restores bossTime to the value it had at Start.
        bossTime = mbossTime;
    }

    public void BossMovePlay()
    {
        // Resumes flight; reading the last entry below needs floorlist to hold at least one tile.
        isBossMove = true;
        //下一个位置是前面最远的地
        targetPos.transform.position = floorcreat.floorlist[floorcreat.floorlist.Count - 1].transform.position;
    }

    public void BossWangNianSkill()
    {
        isBossWangNianSkill = true;
    }
}
