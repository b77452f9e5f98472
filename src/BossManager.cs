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
    public GameObject targetPos;   //玩家走到这里开始打boss
    public bool isZhiNianBoss;
    public bool isWangNianBoss;
    public bool isTanNianBoss;
    public bool isBossMove = true;
    public bool isBossWangNianSkill;

    void Awake()
    {
        _instance = this;
    }

    public void BossMovePause()
    {
        isBossMove = false;
    }

    public void BossMovePlay()
    {
        isBossMove = true;
    }

    public void BossWangNianSkill()
    {
        isBossWangNianSkill = true;
    }
}
