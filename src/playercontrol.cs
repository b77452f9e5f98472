/*
 * Runs the player in a tile-by-tile runner. Each Update resolves boss timing, combo windows,
 * character skills and input, then JudgePlayerMove turns the isattack and isjump flags into a step
 * or a miss. A step goes PlayerMove → test: it tweens onto the next tile taken from
 * floorcreat.movelist and hands the front of floorcreat.enmylist to Cheakenmy, or it starts a
 * flight on a tile tagged yufloor. Pickups found by Cheakenmy are carried out over later frames by
 * PlayerIsCross, Playercross and invincible, and PlayerIsFly lands the flight. Score, combo and
 * life live in static fields shared with GameManger.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A single scene instance is reached through _instance. Other scripts and UI events call its
/// public methods. States such as isfly, isinvincible, isboss, iscross and iswudi are public flags
/// that this class and its callers both read and write.
/// </summary>
public class playercontrol : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is valid only after this object has woken. A second instance would
    /// overwrite it.
    /// </summary>
    public static playercontrol _instance;

    /// <summary>
    /// Holds the UI clone created in OnTriggerEnter until it is destroyed half a second later.
    /// </summary>
    private GameObject gb;  //吃到道具获得时候的gb

    /// <summary>
    /// Steering flags for flight, written through SetLeft, SetRight and SetLeftAndRight, and by
    /// AttackButton and JumpButton while flying. MobileFly moves the player 10 units per second for
    /// each flag that is set. A flag stays set until it is cleared.
    /// </summary>
    public bool left, right;  //摇杆左右移动

    /// <summary>
    /// Goes up by 2 per counted hit when the second character is active outside recovery, otherwise
    /// by 1, whatever scoreMultiple is. For example, with scoreMultiple 2 one such hit adds 4 to
    /// num_lianji but only 2 here. mSetLianjinum(0) clears it.
    /// </summary>
    public int lianji_hanjiao;//当玩家打出25连击之后分数要提高为原来的两倍，而这个函数是为了检测25连击之后的分数提高。而不是练击达到25时就提高

    /// <summary>
    /// InitPlayerTuoWei picks one of these by the first character's skin and stores it in
    /// bairendun. Player1Skill plays bairendun when a shield charge is spent.
    /// </summary>
    public ParticleSystem[] bairenduns; //3个护盾
    private List<Vector3> vector = new List<Vector3>();  //用于移动
    public GameObject gb_null;
    public GameObject mycamera;  //用于摇晃
    public GameObject[] piaodai;  //用于摇晃

    /// <summary>
    /// Set true by the first attack or jump and never cleared in this class. Until then the idle
    /// strike, miss checks and the drain of the second and third characters' skill bars do not run.
    /// </summary>
    public bool onecattack;  //是否攻击过

    [Header("特效")]
    public GameObject blood;  //血不够时候的效果
    public GameObject texiao_juanzhou;  //穿梭特效
    public GameObject texiao_xueping;  //血瓶
    public GameObject texiao_wudi;  //无敌
    public GameObject texiao_xueji;  //学姬技能
    public GameObject texiao_jiaxuelizi; //加血粒子
    public GameObject texiao_speedline; //穿梭道具的速度效果

    [Header("分数")]
    public Text scoretext;
    public Text textshowscore;
    /// <summary>
    /// Static, so Start resets it to 0 for each run. PlayerMove adds to it and UpdateUI shows it
    /// every frame.
    /// </summary>
    public static ObscuredInt score;

    [Header("bool判定")]
    public bool isattack;
    public bool isjump;
    /// <summary>
    /// While true, JudgePlayerMove skips all hit checks and any press simply steps forward.
    /// Pass-through endings, landings, boss engagement and the invincibility pickup set it.
    /// setwuditime or the end of invincible clears it.
    /// </summary>
    public bool isinvincible; //是否无敌 穿梭 鬼针草无敌
    public bool iscross;
    public bool isboss;
    public bool isdie;
    /// <summary>
    /// Copied from GameManger in Start. Each invincibility pickup adds this many seconds to
    /// wuditime.
    /// </summary>
    private float time_invincible;
    /// <summary>
    /// Copied from GameManger in Start. This is the number of steps that one scroll pickup grants
    /// to a pass-through.
    /// </summary>
    private int num_cross; //能穿过几个方格
    /// <summary>
    /// Seconds an enemy has stood in front without a step. JudgePlayerMove lets the enemy strike at
    /// 0.7, and PlayerMove resets it on every step.
    /// </summary>
    public float time;   //表示玩家还没攻击过   听音乐收音时候计时器归0
    private int num_blood;
    public GameObject[] daoju;

    
    [Header("连击")]
    public int num_lianji;
    public Text text_lianji;
    public int num_maxlianji; 
    public Text text_maxlianji;
    public GameObject gb_lianji;

    //防滞排
    public GameObject fangchuban;

    [Header("音乐")]
    public AudioClip[] music_attack;
    public AudioClip[] music_jump;

    [Header("玩家动作")]
    public bool ismove;
    /// <summary>
    /// 0.15 s for ground steps. test sets it to 10 when a flight starts and back to 0.15 on the
    /// next ground step.
    /// </summary>
    public float movetime = 0.15f; //玩家移动时间
    private float anjiantime; //玩家点击屏幕时间 飞行时候判断

    public GameObject player_guge; 


    public GameObject miss;//miss

    /// <summary>
    /// Life added per step. It starts at GameSetting.jiaXueNum, and PlayerMove lowers it by
    /// 0.0033333334 × jiaXueNum per step down to 0.7 × jiaXueNum. That floor is reached after 90
    /// steps.
    /// </summary>
    public float kouxuetime = GameSetting.jiaXueNum;//当前扣血的时间

    /// <summary>
    /// Steps still left in the running pass-through; 0 means none is running. PlayerIsCross adds to
    /// it when a scroll is picked up mid-pass, and Playercross puts it back to 0 when it ends.
    /// </summary>
    public int crossnumber;
    /// <summary>
    /// Seconds of pickup invincibility left. Each pickup adds time_invincible, and invincible
    /// subtracts the frame time while iswudi is set.
    /// </summary>
    public float wuditime; //无敌时间

    [Header("穿梭")]
    public int move_num;
    /// <summary>
    /// Length of the pass-through bar's shrink tween. Playercross and PlayerIsCross set it to
    /// crossnumber × 0.1 s.
    /// </summary>
    public float cross_time;
    public GameObject crossshow;
    public Animator crosstu;

    [Header("无敌")]
    public GameObject wudishow;
    public Animator wuditu;
    /// <summary>
    /// Copy of wuditime taken by invincible before it subtracts the frame time. It decides whether
    /// the effect is still on.
    /// </summary>
    public float wuditshijian;
    public bool iswudi;


    /// <summary>
    /// wudiTw drives the invincibility bar. tweener is the ground step move, which PlayerIsFly
    /// kills at landing. flytweener is the short landing drop, which AttackButton can cut short.
    /// </summary>
    private Tween wudiTw;
    private Tweener tweener;
    private Tweener flytweener;


    //飞行系统
    public float flyspeed = 15f;//玩家的飞行速度
    public bool isfly;
    /// <summary>
    /// The three character roots; whichever one is active selects the character everywhere in this
    /// class. Index 0 spends shield charges, index 1 doubles score and combo while its skill is up,
    /// and index 2 counts hits toward an automatic pass-through. InitPlayerTuoWei sets
    /// GameManger.player_num from them.
    /// </summary>
    public GameObject[] myplayer;
    /// <summary>
    /// Queue between floorcreat.movelist and the real moves. PlayerMove appends one tile per step,
    /// and test or the landing in PlayerIsFly removes tiles from the front.
    /// </summary>
    private List<GameObject> targetfloors = new List<GameObject>();//用于飞行
    /// <summary>
    /// Position at takeoff. PlayerIsFly uses its z together with the landing tile's z to find the
    /// midpoint of the flight arc.
    /// </summary>
    public Vector3 playercurrentposition;
    #region 不会用
    /// <summary>
    /// Index of the last attack or jump pose. PlayerAnimation reads it so that the same pose never
    /// plays twice in a row.
    /// </summary>
    private int lastattack;
    private int lastjump;
    #endregion
    /// <summary>
    /// Tween that eases Time.timeScale down to 0.1 during a pass-through. Most input paths, flight
    /// and death kill it and put timeScale back to 1.
    /// </summary>
    public Tweener crosstweener;
    /// <summary>
    /// Set when pass-through slow motion starts; PlayerIsCross clears it when a new scroll is
    /// taken.
    /// </summary>
    public bool iszidantimer;
    public float crossKouXueTime;
    /// <summary>
    /// Set at landing from GameSetting.chooeslevel_num, with -1 mapped to 7.
    /// </summary>
    public int cruentlevel;
    /// <summary>
    /// Cleared in test at takeoff and set true once PlayerIsFly has handled the landing tile and
    /// level visuals.
    /// </summary>
    public bool stopfly;

    [Header("技能UI")]
    public GameObject playerskillgb; //播放技能动画
    private int num_daokuangskill = 1;
    /// <summary>
    /// maxValue of both skill bars during the recovery phase of the second and third characters.
    /// PlayerSkillRecover refills the bar to this value before the skill returns.
    /// </summary>
    public int num_skillrecover=13;   //技能回复速度
    public Slider slider_skilltime_left;  //技能条1
    public Slider slider_skilltime_right; //技能条2
    public Image playerskillimage; //动画的图片
    public Sprite[] playerskillimages;  //切换的图片
    public Color[] slider_color; //技能条的颜色

    //技能（变量、特效）
    float f_bairenskill;
    /// <summary>
    /// True while the active character's skill is unavailable: for the first character the bar is
    /// under 100, for the second and third the bar is recovering. Bonus score, doubled combo, skill
    /// drain and the third character's hit count all require it to be false.
    /// </summary>
    bool isqiehuan; //技能是否完全结束了
    /// <summary>
    /// Counted correct actions for the third character. At exactly 8, PlayerMove starts an 8-step
    /// pass-through and resets it, and a combo break resets it too.
    /// </summary>
    int num_xuejiskill;
    public ParticleSystem bairendun;
    public GameObject daokuangskill_left;
    public GameObject daokuangskill_left2;
    public GameObject daokuangskill_left3;
    public GameObject daokuangskill_right;
    public GameObject daokuangskill_right2;
    public GameObject daokuangskill_right3;

    #region 击中的sb
    /// <summary>
    /// Subtracted from the boss's life on each boss-hit press in OnBossButtonDown.
    /// </summary>
    public float playerDamage = 1;
    #endregion


    [Header("角色模型砖块时候需要改的文字")]
    public GameObject[] tuoweisgb;    //模型
    public Texture[] tuoweis;         //贴图
    public Material[] currenttuowei;   //需要改得的材质

    #region 限定时间
    /// <summary>
    /// Prefab cloned in OnTriggerEnter under hunhuoshoujimemu and flown to the counter position.
    /// </summary>
    public GameObject hunhuoshouji;
    public GameObject hunhuoshoujimemu;
    #endregion


    /// <summary>
    /// Countdown of the current 10-second combo window. Update runs it only while num_lianji is
    /// above 1, and mSetLianjinum(0) resets it to 10.
    /// </summary>
    public float timeforlianji = 10;//进入飞行模式前多久没有连击数则收玩家道具

    /// <summary>
    /// Best numlianjifor10s seen at the end of any window.
    /// </summary>
    public int lianjifor10s;

    public  int numlianjifor10s = 0;//每10s存这10s内最大连击数 当10s内无道具时候则此数重归0

    /// <summary>
    /// Incremented on every takeoff in test.
    /// </summary>
    public  int oncelevel; //进入飞行模式一次走的格子数

    int testmovernum = 0;
    /// <summary>
    /// Each pickup type increments its own counter in Cheakenmy and zeroes the other two. Each
    /// counter therefore holds the length of the current unbroken run of that type.
    /// </summary>
    public int lianxuhuodeJZ = 0;//记录连续获得穿梭界面的数
    public int lianxuhuodeWD = 0;//记录连续获得无敌界面的数
    public int lianxuhuodeXP = 0; //记录连续获得血瓶界面的数
    /// <summary>
    /// Sets the 60 fps cap and the singleton before any Start runs, so other scripts can reach
    /// _instance from their Start.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = 60;
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Cancels any pause or slow motion left over from earlier play, since Time.timeScale is
        // global. It also resets the static score.
        Time.timeScale = 1;
        kouxuetime = GameSetting.jiaXueNum;
        GameManger.Gameiskanguai = true;
        isboss = false;
        score = 0;

        // Pickup tuning is read once here, so later changes to these GameManger values do not
        // reach this run.
        time_invincible = GameManger.time_invincible;
        num_cross = GameManger.num_cross;

    }

    // Update is called once per frame
    void Update()
    {
        // While engaged with a living boss and still alive, bossTime counts down in scaled time.
        // The timer bar is re-tweened each frame toward y scale 0 over the remaining bossTime, so
        // it reaches 0 as bossTime does. The bar starts at scale 2 in CheakBoss, and below 1 its
        // animator plays.
        if (GameManger._instance.isBossScence && isboss && BossManager._instance.bossLifeValue > 0 && GameManger.num_lifetime > 0)
        {

            BossManager._instance.bossTime -= Time.deltaTime;
            if (!BossManager._instance.isZhiNianBoss)
            {
                // The boss's first child turns toward the player, except for the boss flagged
                // isZhiNianBoss.
                BossManager._instance.transform.GetChild(0).transform.LookAt(transform.position);
            }
            BossManager._instance.bossTimeSlider.transform.DOScaleY(0, BossManager._instance.bossTime);

            if (BossManager._instance.bossTimeSlider.transform.localScale.y < 1)
            {
                BossManager._instance.bossTimeSliderTu.SetActive(true);
                BossManager._instance.bossTimeSliderTu.GetComponent<Animator>().enabled = true;
                BossManager._instance.bossTimeSliderTu.GetComponent<Animator>().SetBool("play", true);
            }
            else
            {
                if (BossManager._instance.bossTimeSliderTu.activeSelf)
                {
                    BossManager._instance.bossTimeSliderTu.GetComponent<Animator>().SetBool("play", false);
                }
                BossManager._instance.bossTimeSliderTu.GetComponent<Animator>().enabled = false;
            }

        }
        // The order matters. CheakBoss can set isboss and isinvincible before JudgePlayerMove
        // reads them this frame. ComperterControl can set isattack or isjump, which
        // JudgePlayerMove then consumes in the same frame.
        CheakBoss();
        TatleTime();
        #region 连击逻辑
        // The 10-second window runs only while the combo is above 1. When it ends, the window's
        // count replaces lianjifor10s if it is larger, and then both window values restart.
        // Example: 12 counted in a window with a best of 9 raises lianjifor10s to 12.
        if (num_lianji > 1)
        {
            timeforlianji -= Time.deltaTime;
            if (timeforlianji <= 0)
            {
                if (numlianjifor10s > lianjifor10s)
                {
                    lianjifor10s = numlianjifor10s;
                }
                timeforlianji = 10;
                numlianjifor10s = 0;
            }
        }
        #endregion
        // The second and third characters' skill bars drain only after the first action, outside
        // time mode, and while not recovering.
        if (!isqiehuan && onecattack && myplayer[1].activeSelf && !GameManger._instance.isTimeMode)
        {
            Player2Skill();
        }
        if (!isqiehuan && onecattack && myplayer[2].activeSelf && !GameManger._instance.isTimeMode)
        {
            Player3Skill();
        }
        // Only an entry tagged enmy at the front of the list is turned and animated. Facing is
        // skipped under the guzhen camera.
        if (floorcreat.enmylist.Count > 0 && floorcreat.enmylist[0].CompareTag("enmy"))
        {
            if (!cameracontrol._instance.isguzhen)
            {
                floorcreat.enmylist[0].transform.GetChild(0).transform.localEulerAngles = new Vector3(0, 0, 0);
                //圈圈永远面向玩家  但是鬼针草的摄像机是个60度的俯视位置 所以要圈圈永远保持水平
                floorcreat.enmylist[0].transform.LookAt(transform.position);
            }
            // In boss scenes the judao trigger is skipped only for the boss flagged isTanNianBoss.
            if (GameManger._instance.isBossScence && !BossManager._instance.isTanNianBoss)
            {
                floorcreat.enmylist[0].GetComponent<Animator>().SetTrigger("judao");//圈圈动画
            }
            else if (!GameManger._instance.isBossScence)
            {
                floorcreat.enmylist[0].GetComponent<Animator>().SetTrigger("judao");//圈圈动画

            }
        }
        // On the ground the player turns toward the next tile every frame.
        if (floorcreat.floorlist.Count != 0 && !isfly && !cameracontrol._instance.isguzhen)
        {
            transform.LookAt(floorcreat.floorlist[0].transform);
            //飞行时候和鬼针草模式不会让角色转向
        }
        if (!GameManger._instance.isTimeMode)
        {
            PlayerSkillRecover();              //技能恢复
        }
        ComperterControl();   //电脑游戏（我也不知道怎么回事不加这个手机端就bug）
        if (!right || !left)  //摇杆控制
        {
            MobileControl();
        }

        // Input is resolved before the pass-through, invincibility and flight updates. A flight
        // started by this step is therefore already advanced by PlayerIsFly in the same frame.
        JudgePlayerMove();

        PlayerIsCross();

        PlayerIsWuDi();
        PlayerIsFly();
        UpdateUI();



        MobileFly(); //手机飞行


    }


    /// <summary>
    /// Only colliders tagged reward count, and the item is destroyed at once. A UI clone moves in
    /// local space from (-24, -38) to (-204.4, 383.1) over 0.5 s and is destroyed at that same 0.5
    /// s mark.
    /// </summary>
    void OnTriggerEnter(Collider col)  //吃道具的处理逻辑
    {
        if (col.CompareTag("reward"))
        {
            Destroy(col.gameObject);
            gb = Instantiate(hunhuoshouji); //生成魂火碎片飘逸到魂火栏
            gb.transform.SetParent(hunhuoshoujimemu.transform);
            gb.GetComponent<RectTransform>().localPosition = new Vector3(-24f, -38f, 0);
            gb.GetComponent<RectTransform>().DOLocalMove(new Vector3(-204.4f, 383.1f, 0), 0.5f);

            //如果不是教程模式时候才会添加魂火碎片数目
            if (!GameSetting.isJiaoCheng)
            {
                GameSetting.currenthunhuoshoujinum += 3;
                GameManger._instance.shoujihunhuonum += 3;
            }
            else
            {
                GameSetting.currenthunhuoshoujinum += 1;
                GameManger._instance.shoujihunhuonum += 1;
            }
            GameManger._instance.shoujihunhuotext.text = GameManger._instance.shoujihunhuonum + "";


            GameManger._instance.hunhuoshouji.Play("hunhuoshouji", 0, 0);//魂火碎片动画
            // If the pickup sound is already playing it is stopped and restarted, so quick pickups
            // each sound from the start.
            if (GameManger._instance.au_shoujihunhuo.isPlaying)
            {
                GameManger._instance.au_shoujihunhuo.Stop();
                GameManger._instance.au_shoujihunhuo.Play();
            }
            else
            {
                GameManger._instance.au_shoujihunhuo.Play();
            }

            Destroy(gb, 0.5f);

        }
    }

    /// <summary>
    /// 飞行时候看奖励物品的效果
    /// </summary>
    /// <param name="gb"></param>
    void Cheakenmy(GameObject gb)
    {
        if (gb.CompareTag("juanzhou"))
        {
            fangchuban.SetActive(true);
            // The first scroll ever (frist_juanzhou 0) pauses with timeScale 0 and opens its help
            // panel. PlayerIsCross restores timeScale only once frist_juanzhou is 1, so that pause
            // holds.
            if (GameSetting.frist_juanzhou == 0)
            {
                Time.timeScale = 0;
                GameManger._instance.frist_juanzhouMemu.SetActive(true);
                fangchuban.SetActive(true);
            }
            // A scroll extends the scroll run and breaks the bottle and invincibility runs; the
            // other branches do the same for their own type.
            lianxuhuodeJZ++;
            lianxuhuodeXP = 0;
            lianxuhuodeWD = 0;
            GameSetting.currentdaojunum++;
            lianjiUI.huibuhuiduan = false;
            crosstu.transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            crossshow.transform.DOScaleY(2, 0.01f);
            crosstu.SetBool("play", false);
            // The burst plays only when no pass-through is running. PlayerIsCross starts a new
            // Playercross only after this particle has stopped.
            if (crossnumber == 0)
            {
                texiao_juanzhou.GetComponent<ParticleSystem>().Play();
            }
            iscross = true;
            crossshow.SetActive(true);
            crosstu.transform.gameObject.SetActive(true);
            // With no pass-through running, the bar time is num_cross × 0.1 s; for example, 5
            // steps give 0.5 s. The bar snaps to scale 2 and then shrinks to 0. PlayerIsCross acts
            // on iscross the next time it runs.
            if (crossnumber < 1)
            {
                cross_time = num_cross * 0.1f;
            }
            crossshow.transform.DOScaleY(0, cross_time);
            cross_time = 0;
        }
        else if (gb.CompareTag("blood"))
        {
            if (GameSetting.frist_xueping == 0)
            {
                Time.timeScale = 0;
                GameManger._instance.frist_xuepingMemu.SetActive(true);
                fangchuban.SetActive(true);
            }
            lianxuhuodeJZ = 0;
            lianxuhuodeXP++;
            lianxuhuodeWD = 0;
            GameSetting.currentdaojunum++;
            texiao_xueping.GetComponent<ParticleSystem>().Play();
            // A life bottle adds a flat 10 to num_lifetime.
            GameManger.num_lifetime += 10;
            GameManger._instance.au_chixueping.Play();
        }
        else if (gb.CompareTag("wudi"))
        {
            if (GameSetting.frist_wudi == 0)
            {
                Time.timeScale = 0;
                GameManger._instance.frist_wudiMemu.SetActive(true);
                fangchuban.SetActive(true);
            }
            lianxuhuodeJZ = 0;
            lianxuhuodeXP = 0;
            lianxuhuodeWD++;
            GameSetting.currentdaojunum++;
            wuditu.transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            texiao_wudi.SetActive(true);
            // Time stacks. A pickup while 3 s remain, with time_invincible 5, gives 8 s, and the
            // bar shrink restarts over the full 8 s.
            wuditime += time_invincible;
            wudishow.transform.DOScaleY(2, 0.001f);
            iswudi = true;
            wudiTw = wudishow.transform.DOScaleY(0, wuditime);
        }
        else if (gb.CompareTag("enmy"))
        {
            // Hitting an enemy plays a character-specific attack sound and hides the enemy's first
            // child.
            PlayerAttackMusic();
            floorcreat.enmylist[0].transform.GetChild(0).gameObject.SetActive(false);
        }
        //小怪出行表的更改
        if (GameManger.Gameiskanguai)
        {
            // The front entry is removed whatever its tag, keeping the enemy list in step with
            // floorlist and targetfloors. In the Gameispanpa mode the front of
            // creatfloor2.enmylist is removed instead.
            floorcreat.enmylist.RemoveAt(0);
        }
        else if (GameManger.Gameispanpa)
        {
            creatfloor2.enmylist.RemoveAt(0);
        }

        if (!gb.CompareTag("enmy"))//销毁奖励道具
        {
            Destroy(gb.gameObject, 0.15f);
        }
        else
        {
            Destroy(gb.gameObject, 1.5f);
        }

    }

    /// <summary>
    /// 穿梭道具逻辑
    /// </summary>
    /// <param name="cross_num">穿梭个数</param>
    /// <param name="time">穿梭时候后面方格回退消失时间</param>
    /// <returns></returns>
    public IEnumerator Playercross(int cross_num, float time)
    {
        // Steps go into the shared counter, so a pass-through that is already running also sees
        // them. The bar time is the new total × 0.1 s.
        crossnumber += cross_num;
        cross_time = crossnumber * 0.1f;
        // The model is hidden and input is blocked only when the scroll burst has finished. The
        // first wait then comes before the first step.
        if (texiao_juanzhou.GetComponent<ParticleSystem>().isStopped)
        {
            if (isqiehuan && !myplayer[2].activeSelf)
                texiao_speedline.SetActive(true);
            myplayer[GameManger.player_num].SetActive(false);
            fangchuban.SetActive(true);
            yield return new WaitForSeconds(time);
        }
        while (crossnumber > 0)
        {
            #region 2月份的修改
            // crossnumber equals cross_num only on the first loop of a fresh pass, so the camera
            // effect starts there.
            if (crossnumber == cross_num)
            {
                GameManger._instance.cameraraodong.SetActive(true);
            }
            if (GameManger._instance.isBossScence)
            {
                // Near the boss target (squared distance under 20, about 4.5 units, and within 5
                // units vertically) the pass-through stops. Time returns to normal, the model is
                // shown and input is released.
                if ((BossManager._instance.targetPos.transform.position - gameObject.transform.position).sqrMagnitude < 20)
                {
                    if (Mathf.Abs(BossManager._instance.targetPos.transform.position.y - gameObject.transform.position.y) < 5)
                    {
                        crosstweener.Kill();
                        Time.timeScale = 1;
                        myplayer[GameManger.player_num].SetActive(true);
                        texiao_speedline.SetActive(false);
                        crossshow.SetActive(false);
                        crosstu.transform.gameObject.SetActive(false);
                        GameManger._instance.cameraraodong.SetActive(false);
                        fangchuban.SetActive(false);
                        break;
                    }
                }
            }
            #endregion
            // If a flight has begun, the pass-through stops and the model is shown in its fly
            // pose.
            if (isfly)
            {
                Time.timeScale = 1;
                myplayer[GameManger.player_num].SetActive(true);

                StartCoroutine(PlayerAnimation(gameObject, "fly", true));
                texiao_speedline.SetActive(false);
                crossshow.SetActive(false);
                crosstu.transform.gameObject.SetActive(false);
                GameManger._instance.cameraraodong.SetActive(false);
                fangchuban.SetActive(false);
                break;
            }
            if (!transform.GetComponent<AudioSource>().isPlaying)
            {
                PlayerJumpMusic();
            }

            // With 4 steps left, time starts easing to 0.1 over one second. WaitForSeconds uses
            // scaled time, so later waits stretch; at scale 0.1, a 0.1 s wait lasts up to 1 s of
            // real time. Any attack or jump press kills this tween and restores full speed.
            if (crossnumber == 4)
            {
                GameManger._instance.au_zidantimer.Play();
                iszidantimer = true;
                GameManger._instance.cameraraodong.SetActive(false);

                crosstweener = DOTween.To(() => Time.timeScale, x => Time.timeScale = x, 0.1f, 1);
            }
            // On the last step (crossnumber 1) the model returns, input unblocks and half a second
            // of invincibility covers the landing.
            if (crossnumber < 2)
            {
                myplayer[GameManger.player_num].SetActive(true);
                fangchuban.SetActive(false);
                texiao_speedline.SetActive(false);
                isinvincible = true;
                StartCoroutine(setwuditime(0.5f));
            }
            StartCoroutine(PlayerAnimation(gameObject, "playerattack", true));
            gb_lianji.GetComponent<Animator>().speed = 1f;

            yield return new WaitForSeconds(time);
            // Death ends the pass-through where it is: no more tiles and no more score.
            if (GameManger.GameOver)
            {
                myplayer[GameManger.player_num].SetActive(true);
                break;
            }
            // A tap on the last tile may have started a flight during the wait: the pass-through
            // then ends at the top of the loop without a step of its own.
            if (isfly)
                continue;
            // Each loop makes one step through PlayerMove, so a pass-through scores, heals and
            // builds combo as normal hits do.
            PlayerMove();


            crossnumber--;
        }
        // A pass-through that ends early (boss, flight, death) leaves no count behind, so the next
        // scroll starts a new one.
        crossnumber = 0;

    }

    /// <summary>
    /// 无敌状态图示和逻辑
    /// </summary>
    public void invincible()
    {

        // The copy is taken before subtracting. The frame that drives wuditime below zero still
        // counts as active, and the off branch runs one frame later.
        wuditshijian = wuditime;
        texiao_wudi.SetActive(true);
        isinvincible = true;
        wuditime -= Time.deltaTime;
        if (wuditshijian > 0)
        {
            wudishow.SetActive(true);
            wuditu.transform.gameObject.SetActive(true);
            wuditu.enabled = true;
        }
        else
        {
            // The time has run out: invincibility ends and misses count again.
            iswudi = false;
            isinvincible = false;
            wuditime = 0;
            wudishow.SetActive(false);
            wuditu.transform.gameObject.SetActive(false);
            texiao_wudi.SetActive(false);
        }
        // Once the bar's y scale, which starts at 2, drops below 0.25, the effect hides and the
        // bar animator blinks. Above that the animator is disabled.
        if (wudishow.transform.localScale.y < 0.25f)
        {
            texiao_wudi.SetActive(false);
            wuditu.SetBool("play", true);
        }
        else
        {
            wuditu.enabled = false;
            wuditu.SetBool("play", false);
        }
    }

    /// <summary>
    /// One step forward. It adds score by combo tier, raises the combo and adjusts life. In the
    /// Gameiskanguai mode it also queues the next tile and moves there through test.
    /// </summary>
    public void PlayerMove()
    {
        // Score per step starts from scoreMultiple cast to int. It doubles for the second
        // character while its skill is up, outside time mode.
        int scoreAdd = (int)GameSetting.scoreMultiple;
        if (myplayer[1].activeSelf && !isqiehuan &&!GameManger._instance.isTimeMode)  //如果是刀狂 再把分数乘以2
        {
            scoreAdd = 2 * (int)GameSetting.scoreMultiple;
        }
        kouxuetime -= 0.0033333334f * GameSetting.jiaXueNum;
        move_num++;
        if (kouxuetime <= 0.7 * GameSetting.jiaXueNum)   //实现移动次数越多扣血越少直至到0.7为止
        {
            kouxuetime = 0.7f * GameSetting.jiaXueNum;
        }

        //实现分数以连击最为倍数提高
        if (num_lianji >= 15 && num_lianji < 30)
        {
            // Tiers use the combo before this step's hit is added: 15–29 doubles, 30–59 gives ×4,
            // 60–99 gives ×8, and 100 and up gives ×14. Example: combo 40, second character with
            // skill up, scoreMultiple 1 gives scoreAdd 2 and adds 8.
            score += 2 * scoreAdd;
        }
        else if (num_lianji >= 30 && num_lianji < 60)
        {
            score += 4 * scoreAdd;
        }
        else if (num_lianji >= 60 && num_lianji < 100)
        {
            score += 8 * scoreAdd;
        }
        else if (num_lianji >= 100)
        {
            score += 14 * scoreAdd;
        }
        else
        {
            score += scoreAdd;
        }

        // The combo grows by the same doubled or plain amount used for scoreAdd, but without the
        // tier multiplier.
        if (myplayer[1].activeSelf && !isqiehuan && !GameManger._instance.isTimeMode)
        {
            mSetLianjinum(2 * (int)GameSetting.scoreMultiple);
        }
        else
        {
            mSetLianjinum((int)GameSetting.scoreMultiple);
        }

        //当血满时候移动给他扣血慢点
        if (GameManger.num_lifetime >= GameManger.num_blood)
        {
            // At or above num_blood, a step adds kouxuetime − 0.5; with jiaXueNum 1 the first step
            // adds about 0.497. Below num_blood, the second character with skill up gets
            // kouxuetime × 1.2 and everyone else gets kouxuetime.
            GameManger.num_lifetime += kouxuetime - 0.5f;
        }
        else if (myplayer[1].activeSelf && !isqiehuan &&!GameManger._instance.isTimeMode)
        {
            GameManger.num_lifetime += kouxuetime * 1.2f;
        }
        else
        {
            GameManger.num_lifetime += kouxuetime;
        }


        // Everything below runs only when Gameiskanguai is set. In other modes a step changes
        // score, combo and life but does not move the player.
        if (GameManger.Gameiskanguai)
        {
            GameManger._instance.ChangeWeatherPos();
            //地面不会第一创建完毕执行下面两个方法
            if (!ismove)
            {
                ismove = true;
            }

            if (num_xuejiskill == 8)
            {
                // The third character's counter hitting exactly 8 starts an 8-step pass-through
                // with 0.1 s between steps.
                StartCoroutine(Playercross(8, 0.1f));
                num_xuejiskill = 0;
            }

            // With istrue false, these calls only schedule the attack and jump animator flags to
            // clear 0.3 s later.
            StartCoroutine(PlayerAnimation(gameObject, "playerattack", false));
            StartCoroutine(PlayerAnimation(gameObject, "playerjump", false));
            // Resets the idle timer, so the enemy now in front gets a fresh 0.7 s.
            time = 0;
            //移动表不为空（第一次进去为空）再执行移动
            if (floorcreat.movelist.Count > 0)
            {
                // The front of movelist is moved into targetfloors before test runs, and test always
                // reads targetfloors[0]. An empty movelist clears ismove, so no step is taken.
                targetfloors.Add(floorcreat.movelist[0]);
                floorcreat.movelist.RemoveAt(0);
                // The front of movelist is moved into targetfloors, and test reads
                // targetfloors[0]. An empty movelist clears ismove instead, so no step is taken.
                test();



            }
            else
            {
                ismove = false;
            }

        }
    }

    /// <summary>
    /// Sets animator bools on the active character's model, found as the child at index player_num.
    /// With istrue the pose is set at once. With false the coroutine waits (0.3 s for attack and
    /// jump, 0.2 s for side jumps, 0.1 s for hits) and then clears the flags, so callers start both
    /// to get a short pulse.
    /// </summary>
    public IEnumerator PlayerAnimation(GameObject gb, string name, bool istrue)
    {
        gb = gb.transform.GetChild(GameManger.player_num).gameObject;

        if (name == "playerattack")
        {
            if (istrue)
            {
                // The pose depends only on lastattack: after 0 it is 1 or 2, after 2 it is 0 or 1,
                // and after 1 it is always 0. The integer Random.Range excludes its upper bound.
                int i = UnityEngine.Random.Range(0, 3);
                if (lastattack == 0)
                {
                    i = UnityEngine.Random.Range(1, 3);
                }
                else if (lastattack == 2)
                {
                    i = UnityEngine.Random.Range(0, 2);
                }
                else
                {
                    i = 0;
                }


                if (i == 0)
                {
                    GameManger._instance.jisui[0].Play();
                    if (gb.activeSelf)
                    {
                        gb.transform.GetComponent<Animator>().SetBool("attack1", true);
                        gb.transform.GetComponent<Animator>().SetBool("attack2", false);
                        gb.transform.GetComponent<Animator>().SetBool("attack3", false);
                    }

                    // Each character has its own slash effect for each pose. A non-boss enemy in
                    // front also shows its child 1 playing the matching hit clip.
                    if (GameManger.player_num == 0)
                    {
                        GameManger._instance.bairenattacktexiao[0].Play();
                        if (floorcreat.enmylist.Count > 0 && floorcreat.enmylist[0].CompareTag("enmy") && !isboss)
                        {
                            floorcreat.enmylist[0].transform.GetChild(1).gameObject.SetActive(true);
                            floorcreat.enmylist[0].transform.GetChild(1).GetComponent<Animator>().Play("被刀狂攻击1", 0, 0);
                        }

                    }
                    else if (GameManger.player_num == 1)
                    {
                        GameManger._instance.daokuangattacktexiao[0].Play();
                        if (floorcreat.enmylist.Count > 0 && floorcreat.enmylist[0].CompareTag("enmy") && !isboss)
                        {
                            floorcreat.enmylist[0].transform.GetChild(1).gameObject.SetActive(true);
                            floorcreat.enmylist[0].transform.GetChild(1).GetComponent<Animator>().Play("被刀狂攻击1", 0, 0);
                        }
                    }
                    else if (GameManger.player_num == 2)
                    {
                        GameManger._instance.xuejiattacktexiao[0].Play();
                        if (floorcreat.enmylist.Count > 0 && floorcreat.enmylist[0].CompareTag("enmy") && !isboss)
                        {
                            floorcreat.enmylist[0].transform.GetChild(1).gameObject.SetActive(true);
                            floorcreat.enmylist[0].transform.GetChild(1).GetComponent<Animator>().Play("被刀狂攻击1", 0, 0);
                        }
                    }


                }
                else if (i == 1)
                {
                    GameManger._instance.jisui[1].Play();
                    if (gb.activeSelf)
                    {
                        gb.transform.GetComponent<Animator>().SetBool("attack2", true);
                        gb.transform.GetComponent<Animator>().SetBool("attack1", false);
                        gb.transform.GetComponent<Animator>().SetBool("attack3", false);
                    }
                    if (GameManger.player_num == 0)
                    {
                        GameManger._instance.bairenattacktexiao[1].Play();
                        if (floorcreat.enmylist.Count > 0 && floorcreat.enmylist[0].CompareTag("enmy") && !isboss)
                        {
                            floorcreat.enmylist[0].transform.GetChild(1).gameObject.SetActive(true);
                            floorcreat.enmylist[0].transform.GetChild(1).GetComponent<Animator>().Play("被刀狂攻击2", 0, 0);
                        }
                    }
                    else if (GameManger.player_num == 1)
                    {
                        GameManger._instance.daokuangattacktexiao[1].Play();
                        GameManger._instance.daokuangattacktexiao[2].Play();
                        if (floorcreat.enmylist.Count > 0 && floorcreat.enmylist[0].CompareTag("enmy") && !isboss)
                        {
                            floorcreat.enmylist[0].transform.GetChild(1).gameObject.SetActive(true);
                            floorcreat.enmylist[0].transform.GetChild(1).GetComponent<Animator>().Play("被刀狂攻击2", 0, 0);
                        }
                    }
                    else if (GameManger.player_num == 2)
                    {
                        GameManger._instance.xuejiattacktexiao[1].Play();
                        if (floorcreat.enmylist.Count > 0 && floorcreat.enmylist[0].CompareTag("enmy") && !isboss)
                        {
                            floorcreat.enmylist[0].transform.GetChild(1).gameObject.SetActive(true);
                            floorcreat.enmylist[0].transform.GetChild(1).GetComponent<Animator>().Play("被刀狂攻击1", 0, 0);
                        }
                    }

                }
                else if (i == 2)
                {
                    if (gb.activeSelf)
                    {
                        gb.transform.GetComponent<Animator>().SetBool("attack3", true);
                        gb.transform.GetComponent<Animator>().SetBool("attack1", false);
                        gb.transform.GetComponent<Animator>().SetBool("attack2", false);
                    }
                    GameManger._instance.jisui[2].Play();

                    if (GameManger.player_num == 0)
                    {
                        GameManger._instance.bairenattacktexiao[2].Play();
                        if (floorcreat.enmylist.Count > 0 && floorcreat.enmylist[0].CompareTag("enmy") && !isboss)

                        {
                            floorcreat.enmylist[0].transform.GetChild(1).gameObject.SetActive(true);
                            floorcreat.enmylist[0].transform.GetChild(1).GetComponent<Animator>().Play("被刀狂攻击3", 0, 0);
                        }
                    }
                    if (GameManger.player_num == 1)
                    {
                        GameManger._instance.daokuangattacktexiao[3].Play();
                        if (floorcreat.enmylist.Count > 0 && floorcreat.enmylist[0].CompareTag("enmy") && !isboss)
                        {
                            floorcreat.enmylist[0].transform.GetChild(1).gameObject.SetActive(true);
                            floorcreat.enmylist[0].transform.GetChild(1).GetComponent<Animator>().Play("被刀狂攻击3", 0, 0);
                        }
                    }
                    else if (GameManger.player_num == 2)
                    {
                        GameManger._instance.xuejiattacktexiao[2].Play();
                        if (floorcreat.enmylist.Count > 0 && floorcreat.enmylist[0].CompareTag("enmy") && !isboss)
                        {
                            floorcreat.enmylist[0].transform.GetChild(1).gameObject.SetActive(true);
                            floorcreat.enmylist[0].transform.GetChild(1).GetComponent<Animator>().Play("被刀狂攻击1", 0, 0);
                        }
                    }
                }

                lastattack = i;
            }
            else
            {
                yield return new WaitForSeconds(0.3f);
                if (gb.activeSelf)
                {
                    gb.transform.GetComponent<Animator>().SetBool("attack1", false);
                    gb.transform.GetComponent<Animator>().SetBool("attack2", false);
                    gb.transform.GetComponent<Animator>().SetBool("attack3", false);
                }

            }
        }
        else if (name == "playerjump")
        {
            if (istrue)
            {
                // Jump poses share lastattack with attacks, so neither kind repeats the previous
                // pose index.
                int i = UnityEngine.Random.Range(0, 3);
                if (lastattack == 0)
                {
                    i = UnityEngine.Random.Range(1, 3);
                }
                else if (lastattack == 2)
                {
                    i = UnityEngine.Random.Range(0, 2);
                }
                else
                {
                    i = 0;
                }
                if (i == 0)
                {
                    gb.transform.GetComponent<Animator>().SetBool("jump", true);
                    GameManger._instance.jumptexiao.Play();

                }
                else if (i == 1)
                {
                    gb.transform.GetComponent<Animator>().SetBool("jump1", true);
                    GameManger._instance.jumptexiao.Play();

                }
                else if (i == 2)
                {
                    gb.transform.GetComponent<Animator>().SetBool("jump2", true);
                    GameManger._instance.jumptexiao.Play();

                }
                lastattack = i;
            }
            else
            {
                yield return new WaitForSeconds(0.3f);
                if (gb.activeSelf)
                {
                    gb.transform.GetComponent<Animator>().SetBool("jump", false);
                    gb.transform.GetComponent<Animator>().SetBool("jump1", false);
                    gb.transform.GetComponent<Animator>().SetBool("jump2", false);
                }
            }
        }
        else if (name == "playerbeaten")
        {
            if (istrue)
            {
                gb.transform.GetComponent<Animator>().SetBool("beaten", true);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);


                gb.transform.GetComponent<Animator>().SetBool("beaten", false);

            }
        }
        else if (name == "playerjumpright")
        {
            if (istrue)
            {
                gb.transform.GetComponent<Animator>().SetBool("jump_right", true);
            }
            else
            {
                yield return new WaitForSeconds(0.2f);


                gb.transform.GetComponent<Animator>().SetBool("jump_right", false);

            }
        }
        else if (name == "playerjumpleft")
        {
            if (istrue)
            {
                gb.transform.GetComponent<Animator>().SetBool("jump_left", true);
            }
            else
            {
                yield return new WaitForSeconds(0.2f);


                gb.transform.GetComponent<Animator>().SetBool("jump_left", false);

            }
        }
        else if (name == "playerpanpabeaten")
        {
            if (istrue)
            {
                gb.transform.GetComponent<Animator>().SetBool("panpa_beaten", true);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);


                gb.transform.GetComponent<Animator>().SetBool("panpa_beaten", false);

            }
        }
        else if (name == "playerrightbeaten")
        {
            if (istrue)
            {
                gb.transform.GetComponent<Animator>().SetBool("right_beaten", true);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);


                gb.transform.GetComponent<Animator>().SetBool("right_beaten", false);

            }
        }
        else if (name == "die")
        {
            if (istrue)
            {
                // Death clears every attack, jump, hit and fly flag, so no other pose can override
                // it.
                gb.transform.GetComponent<Animator>().SetBool("die", true);
                gb.transform.GetComponent<Animator>().SetBool("attack1", false);
                gb.transform.GetComponent<Animator>().SetBool("attack2", false);
                gb.transform.GetComponent<Animator>().SetBool("attack3", false);
                gb.transform.GetComponent<Animator>().SetBool("jump", false);
                gb.transform.GetComponent<Animator>().SetBool("jump1", false);
                gb.transform.GetComponent<Animator>().SetBool("jump2", false);
                gb.transform.GetComponent<Animator>().SetBool("beaten", false);
                gb.transform.GetComponent<Animator>().SetBool("fly", false);
            }
            else
            {
                gb.transform.GetComponent<Animator>().SetBool("die", false);
            }
        }
        else if (name == "fly")
        {
            if (istrue)
            {
                gb.transform.GetComponent<Animator>().SetBool("fly", true);
            }
            else
            {
                gb.transform.GetComponent<Animator>().SetBool("fly", false);
            }
        }
        else if (name == "bossbeaten")
        {
            // A random hit pose from three is set with istrue. With istrue false, all three are
            // cleared after 0.1 s, provided the model still exists.
            int i = UnityEngine.Random.Range(0, 3);
            string tremname = "beaten01";
            if (i == 0)
            {
                tremname = "beaten01";
            }
            else if (i == 1)
            {
                tremname = "beaten02";
            }
            else if (i == 2)
            {
                tremname = "beaten03";
            }
            if (istrue)
            {
                gb.transform.GetComponent<Animator>().SetBool(tremname, true);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                if (gb != null)
                {
                    gb.transform.GetComponent<Animator>().SetBool("beaten01", false);
                    gb.transform.GetComponent<Animator>().SetBool("beaten02", false);
                    gb.transform.GetComponent<Animator>().SetBool("beaten03", false);
                }
            }
        }
    }

    public void Shake(GameObject shakegb)
    {
        // DOTween shakes the object's position for 0.2 s with strength 40, 10 vibrations and
        // randomness 90.
        shakegb.transform.DOShakePosition(0.2f, 40, 10, 90);
    }

    /// <summary>
    /// 当随机为第一个角色时（位置0，1），当随机为第二个角色时（位置2，3），当随机为第三个角色时（位置4，5）
    /// </summary>
    public void PlayerAttackMusic()
    {
        // music_attack holds two clips per character: 0–1, 2–3 and 4–5. If more than one root is
        // active the last check wins, and with none active clip 0 is used. The clip is assigned
        // even when Uimanager.soundeffect is off, but only played when it is on.
        int i = 0;
        if (myplayer[0].activeSelf)
        {
            i = UnityEngine.Random.Range(0, 2);
        }
        if (myplayer[1].activeSelf)
        {
            i = UnityEngine.Random.Range(2, 4);
        }
        if (myplayer[2].activeSelf)
        {
            i = UnityEngine.Random.Range(4, 6);
        }


        transform.GetComponent<AudioSource>().clip = music_attack[i];
        if (Uimanager.soundeffect)
        {
            transform.GetComponent<AudioSource>().Play();
        }
    }

    public void PlayerJumpMusic()
    {
        // Any jump clip can come up; the pick does not depend on the character.
        int i = UnityEngine.Random.Range(0, music_jump.Length);

        transform.GetComponent<AudioSource>().clip = music_jump[i];
        if (Uimanager.soundeffect)
        {
            transform.GetComponent<AudioSource>().Play();
        }

    }
    /// <summary>
    /// 玩家死亡逻辑
    /// </summary>
    public void Playerdie()
    {
        // The final score text is written before the game-over flag is raised. The revive window
        // and settlement wait for the task pop-ups, which set tongjifenshu when they end. Slow
        // motion is cancelled, so the end screen runs at normal speed.
        textshowscore.text = score + "";
        GameManger.GameOver = true;
        GameManger.tongjifenshu = false;
        crosstweener.Kill();
        Time.timeScale = 1;
        // Clears the idle timer. JudgePlayerMove also stops its checks once GameOver is set.
        time = 0;
    }

    public void OnAttackButtonDown()
    {
        // In a boss scene the button steps only while the boss is moving. Otherwise it lands a hit
        // on the boss through OnBossButtonDown. OnJumpButtonDown does the same for jumps.
        if (GameManger._instance.isBossScence)
        {
            if (BossManager._instance.isBossMove)
            {
                AttackButton();//攻击
            }
            else
            {
                OnBossButtonDown();
            }
        }
        else
        {
            AttackButton();//攻击
        }
    }

    /// <summary>
    /// On the ground the press queues an attack for JudgePlayerMove and cancels pass-through slow
    /// motion and the camera effect. In flight the same button steers instead.
    /// </summary>
    public void AttackButton()
    {
        if (!isfly)
        {
            crosstweener.Kill();
            // The end sound plays only if time was actually slowed.
            if (Time.timeScale < 1)
            {
                Time.timeScale = 1;
                GameManger._instance.au_chuansuoend.Play();
            }
            GameManger._instance.cameraraodong.SetActive(false);
            if (!isjump && !ismove)
            {
                isattack = true;
            }


            // lianjiUI.huibuhuiduan is raised by a press unless the player is invincible.
            // Cheakenmy's scroll branch, a spent shield and takeoff lower it.
            if (!isinvincible)
            {
                lianjiUI.huibuhuiduan = true;
            }

            // A press during the landing drop cuts it short and releases the input blocker.
            if (flytweener != null && flytweener.IsPlaying())
            {
                flytweener.Kill();
                fangchuban.SetActive(false);
            }
        }
        else {
            // Steering depends on handedness. myhandedness 0 maps attack to right and jump to
            // left, and any other value swaps them.
            if (Uimanager.myhandedness == 0)
            {
                SetRight(true);
            }
            else
            {
                SetLeft(true);
            }

        }
    }

    public void OnJumpButtonDown()
    {
        if (GameManger._instance.isBossScence)
        {
            if (BossManager._instance.isBossMove)
            {
                JumpButton();//跳跃

            }
            else
            {
                OnBossButtonDown();
            }
        }
        else
        {
            JumpButton();//跳跃
        }
    }
    public void JumpButton()
    {
        if (!isfly)
        {
            crosstweener.Kill();
            if (Time.timeScale < 1)
            {
                Time.timeScale = 1;
                GameManger._instance.au_chuansuoend.Play();
            }
            GameManger._instance.cameraraodong.SetActive(false);
            if (!isattack && !ismove)
            {
                isjump = true;
            }


            if (!isinvincible)
            {
                lianjiUI.huibuhuiduan = true;
            }
        }
        else
        {
            if (Uimanager.myhandedness == 0)
            {
                SetLeft(true);
            }
            else {
                SetRight(true);
            }
        }
    }

    public void MobileControl()
    {
        // Tilt steering in flight moves sideways at 20 × acceleration.x units per second and then
        // clamps x to [-3, 3]. Example: a tilt of 0.5 moves 10 units per second.
        if (isfly)
        {
            transform.Translate(new Vector3(20f * Input.acceleration.x, 0, 0) * Time.deltaTime);
            if (transform.position.x > 3f) {
                transform.Translate(new Vector3(5f * Input.acceleration.x, 0, 0) * Time.deltaTime);
                transform.position = new Vector3(3f, transform.position.y, transform.position.z);
            }
            else if (transform.position.x < -3f)
            {
                transform.Translate(new Vector3(5f * Input.acceleration.x, 0, 0) * Time.deltaTime);
                transform.position = new Vector3(-3f, transform.position.y, transform.position.z);
            }
        }
    }

    public void ComperterControl()  //留给电脑用的
    {
        if (!isfly)
        {

            if (Input.GetKeyDown(KeyCode.Z) && !fangchuban.gameObject.activeSelf)
            {
                OnAttackButtonDown();
                crosstweener.Kill();
                // Forces full speed and stops the camera effect as well, the same things
                // AttackButton and JumpButton already do.
                Time.timeScale = 1;

                GameManger._instance.cameraraodong.SetActive(false);
            }
            else if (Input.GetKeyDown(KeyCode.X) && !fangchuban.gameObject.activeSelf)
            {
                OnJumpButtonDown();
                crosstweener.Kill();
                Time.timeScale = 1;

                GameManger._instance.cameraraodong.SetActive(false);
            }

        }
        else {
            if (Input.GetKey(KeyCode.Z))
            {
                transform.Translate(new Vector3(-10, 0, 0) * Time.deltaTime);
            }
            else if (Input.GetKey(KeyCode.X))
            {
                transform.Translate(new Vector3(10, 0, 0) * Time.deltaTime);
            }

            if (transform.position.x > 3)
            {
                transform.position = new Vector3(3, transform.position.y, transform.position.z);
            }
            else if (transform.position.x < -3)
            {
                transform.position = new Vector3(-3, transform.position.y, transform.position.z);
            }
        }
    }

    /// <summary>
    /// Carries out the move that PlayerMove queued toward targetfloors[0]. A tile tagged yufloor
    /// starts a flight and stays at the front of targetfloors until landing. Any other tile, when
    /// not flying, is reached by a 0.15 s tween and consumed together with the fronts of enmylist
    /// and floorlist.
    /// </summary>
    public void test()
    {
        if (GameManger.Gameiskanguai)
        {
            testmovernum++;
            if (targetfloors[0].CompareTag("yufloor"))
            {
                if (GameManger._instance.isTimeMode)
                {
                    // In time mode each flight adds 20 s to the clock and refreshes its text with
                    // one decimal.
                    GameManger._instance.timeModeTimer += 20;
                    GameManger._instance.timeModeTimer_Ui.text = GameManger._instance.timeModeTimer.ToString("f1") + "s";
                }
                GameManger._instance.level_num++;
                // The best level is written to PlayerPrefs under bestlevel only when this run
                // beats it.
                if (PlayerPrefs.GetInt("bestlevel", 0) < GameManger._instance.level_num)
                {
                    PlayerPrefs.SetInt("bestlevel", GameManger._instance.level_num);
                }
                Time.timeScale = 1f;
                cameracontrol._instance.PlayerFlyCamera();
                cameracontrol._instance.saveMyCameraParameter();

                if (GameSetting.frist_fly == 0)
                {
                    GameManger._instance.frist_flyMemu.SetActive(true);

                }


                stopfly = false;
                isfly = true;
                GameSetting.currentlevelnum++;
                oncelevel++;
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
                playercurrentposition = transform.position;
                // The sky fade lasts about as long as the flight: the distance to floorlist[0]
                // divided by flyspeed, so 60 units at 15 gives 4 s.
                GameManger._instance.GetComponent<Camera>().DOColor(GameManger._instance.targetSkycolor, (floorcreat.floorlist[0].transform.position.z - transform.position.z) / flyspeed);
                GameManger._instance.mycloud.DOColor(GameManger._instance.targetSkycolor, (floorcreat.floorlist[0].transform.position.z - transform.position.z) / flyspeed);

                RenderSettings.fogColor = GameManger._instance.targetSkycolor;
                StartCoroutine(PlayerAnimation(transform.gameObject, "fly", true));
                lianjiUI.huibuhuiduan = false;
                GameManger._instance.lifetime = false;
                movetime = 10f;

                // Ambient light and texture offset follow chooeslevel_num, with -1 using
                // lightAmbient[7]. PlayerIsFly applies the same pairs again at landing.
                if (GameSetting.chooeslevel_num == 1)
                {
                    RenderSettings.ambientLight = GameManger._instance.lightAmbient[1];
                    GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                }
                if (GameSetting.chooeslevel_num == 0)
                {
                    RenderSettings.ambientLight = GameManger._instance.lightAmbient[0];
                    GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0));
                }
                if (GameSetting.chooeslevel_num == 2)
                {
                    RenderSettings.ambientLight = GameManger._instance.lightAmbient[2];
                    GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0));
                }
                if (GameSetting.chooeslevel_num == 3)
                {
                    GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0));
                    RenderSettings.ambientLight = GameManger._instance.lightAmbient[3];
                }
                if (GameSetting.chooeslevel_num == 4)
                {
                    GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                    RenderSettings.ambientLight = GameManger._instance.lightAmbient[4];
                }
                if (GameSetting.chooeslevel_num == 5)
                {
                    GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0));
                    RenderSettings.ambientLight = GameManger._instance.lightAmbient[5];
                }
                if (GameSetting.chooeslevel_num == 6)
                {
                    GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                    RenderSettings.ambientLight = GameManger._instance.lightAmbient[6];
                }
                if (GameSetting.chooeslevel_num == -1)
                {
                    GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                    RenderSettings.ambientLight = GameManger._instance.lightAmbient[7];
                }
            }
            else if (!isfly)
            {
                movetime = 0.15f;
                tweener = transform.DOMove(targetfloors[0].transform.position, movetime);
                if (!GameManger._instance.isBossScence)
                {
                    // A tile whose parent is tagged guzhen and turned 180° on y gets its own
                    // angles with z negated. Every other tile copies floorlist[0]'s local angles.
                    if (targetfloors[0].transform.parent.transform.eulerAngles.y == 180 && targetfloors[0].transform.parent.CompareTag("guzhen"))
                    {
                        transform.eulerAngles = new Vector3(targetfloors[0].transform.localEulerAngles.x, targetfloors[0].transform.localEulerAngles.y, -targetfloors[0].transform.localEulerAngles.z);
                    }
                    else
                    {

                        transform.eulerAngles = floorcreat.floorlist[0].transform.localEulerAngles;
                    }
                }
                else
                {

                    transform.eulerAngles = floorcreat.floorlist[0].transform.localEulerAngles;
                }
                // The front entries of targetfloors, enmylist and floorlist are consumed together for
                // each step.
                targetfloors.RemoveAt(0);
                // With an empty enmylist, Cheakenmy is skipped but floorlist still advances.
                if (floorcreat.enmylist.Count > 0)
                {
                    Cheakenmy(floorcreat.enmylist[0]);
                }
                floorcreat.floorlist.RemoveAt(0);
            }
            // ismove is cleared whichever branch ran, which lets the next press be accepted.
            ismove = false;
        }


    }
    /// <summary>
    /// 玩家是否穿越方格的逻辑
    /// </summary>
    public void PlayerIsCross()
    {
        if (iscross)
        {
            crosstweener.Kill();
            // Time is restored only once the scroll help has been seen, so the first-time help
            // pause holds.
            if (GameSetting.frist_juanzhou == 1)
            {
                Time.timeScale = 1;
            }
            iszidantimer = false;
            GameManger._instance.au_chuansuostar.Play();
            fangchuban.SetActive(true);
            // If the burst is still playing and nothing is running, iscross stays set and the
            // start is retried next frame. A pickup during a running pass adds num_cross steps;
            // for example, 3 left plus 5 gives 8 and a bar time of 0.8 s.
            if (texiao_juanzhou.GetComponent<ParticleSystem>().isStopped && crossnumber == 0)
            {
                StartCoroutine(Playercross(num_cross, 0.1f));
                iscross = false;
            }
            else if (crossnumber != 0)
            {
                crossnumber += num_cross;
                iscross = false;
                cross_time = crossnumber * 0.1f;
            }
        }

        // The bar blinks once its y scale is under 0.1; otherwise its animator is off.
        if (crossshow.transform.localScale.y < 0.1f)
        {
            crosstu.enabled = true;
            crosstu.SetBool("play", true);
        }
        else
        {
            if (crosstu.transform.gameObject.activeSelf)
                crosstu.SetBool("play", false);
            crosstu.enabled = false;
        }
    }

    /// <summary>
    /// Pickup invincibility only advances while iswudi is set.
    /// </summary>
    public void PlayerIsWuDi()
    {
        if (iswudi)
        {
            invincible();
        }
    }

    /// <summary>
    /// Moves the player along z while flying, follows the arc, heals, and lands when within 8 units
    /// of floorlist[0]. It runs every frame and does nothing on the ground.
    /// </summary>
    public void PlayerIsFly()
    {
        float z = transform.position.z;
        if (isfly)
        {
            // Slow motion is cancelled whenever it is found playing during a flight.
            if (crosstweener != null && crosstweener.IsPlaying())
            {
                crosstweener.Kill();
                Time.timeScale = 1f;
            }
            z += Time.deltaTime * flyspeed;
            // Life rises 0.2 per frame, not per second, while at or below num_blood. At the 60 fps
            // cap that is 12 per second.
            if (GameManger.num_lifetime <= GameManger.num_blood)
            {
                GameManger.num_lifetime += 0.2f;
            }

            // Until 8 units before the tile, y = floorcreat.a × d² + 16.9, where d is the midpoint
            // of the takeoff z and tile z minus the new z. Example: takeoff 0 and tile 100 give a
            // midpoint of 50, so at z 30 d is 20. This is skipped while timeScale is 0.
            if (floorcreat.floorlist[0].transform.position.z - transform.position.z >= 8 && Time.timeScale > 0)
            {
                float mydis =((playercurrentposition.z + floorcreat.floorlist[0].transform.position.z) / 2) - z;
                transform.position = new Vector3(transform.position.x, floorcreat.a * (mydis * mydis) + 18.3f - 1.4f, z);  //玩家抛物线
                
            }
            // Within 8 units the flight ends. The player gets 1.5 s of invincibility, floorcreat.a
            // is set to 0, the life clock resumes and the camera tweens are cleaned up.
            if (floorcreat.floorlist[0].transform.position.z - transform.position.z < 8)
            {
                tweener.Kill();
                isfly = false;
                isinvincible = true;
                StartCoroutine(setwuditime(1.5f));
                floorcreat.a = 0;
                lianjiUI.huibuhuiduan = true;
                fangchuban.SetActive(false);
                GameManger._instance.lifetime = true;
                cameracontrol._instance.cameramovedoKill2();
                cameracontrol._instance.mycameratweenerview2 = null;
            }
            // This runs in the same frame as the block above, since isfly was tested once at the
            // top. stopfly then marks the landing as handled.
            if (floorcreat.floorlist[0].transform.position.z - transform.position.z < 8 && !stopfly)
            {
                Debug.Log(cameracontrol._instance.y);
                if (GameSetting.frist_fly == 0)
                {

                    GameManger._instance.frist_flyMemu.SetActive(false);
                    // The first landing marks the flight help as seen and saves it.
                    GameSetting.frist_fly = 1;
                    PlayerPrefs.SetInt("frist_fly", GameSetting.frist_fly);
                }
                if (targetfloors.Count > 0)
                {
                    tweener.Kill();
                    StartCoroutine(PlayerAnimation(transform.gameObject, "fly", false));
                    // Drops to the tile's x and z at height 0 over 0.2 s.
                    flytweener = transform.DOMove(new Vector3(targetfloors[0].transform.position.x, 0, targetfloors[0].transform.position.z), 0.2f);
                    // The landing tile is removed from targetfloors and from floorlist together, and
                    // its enemy entry is handled by Cheakenmy. These three lists must stay aligned
                    // at index 0.
                    targetfloors.RemoveAt(0);
                    floorcreat.floorlist.RemoveAt(0);
                    if (floorcreat.enmylist.Count > 0)
                    {
                        Cheakenmy(floorcreat.enmylist[0]);
                    }
                    #region 获得不同的Level模式特效
                    // Each chooeslevel_num sets ambient light, texture offset, weather objects and
                    // cruentlevel, and moves the weather 10 units ahead of the player. isguzhen is
                    // set true for 3, 4 and 6, false for 0, 2, 5 and -1, and left unchanged by 1.
                    if (GameSetting.chooeslevel_num == 1)
                    {
                        RenderSettings.ambientLight = GameManger._instance.lightAmbient[1];
                        GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                        cruentlevel = 1;
                        GameManger._instance.myweather.SetActive(true);
                        GameManger._instance.level2fog.SetActive(false);
                        GameManger._instance.mysnow.SetActive(false);
                        GameManger._instance.level3fog.SetActive(false);
                        GameManger._instance.level1fog.SetActive(false);
                        GameManger._instance.myshuye.SetActive(false);
                        GameManger._instance.au_yuye.Play();

                        GameManger._instance.myweather.transform.position = new Vector3(GameManger._instance.myweather.transform.position.x, GameManger._instance.myweather.transform.position.y, transform.position.z + 10);
                        GameManger._instance.mysnow.transform.position = new Vector3(GameManger._instance.mysnow.transform.position.x, GameManger._instance.mysnow.transform.position.y, transform.position.z + 10);
                        GameManger._instance.myfog.transform.position = new Vector3(GameManger._instance.myfog.transform.position.x, GameManger._instance.myfog.transform.position.y, transform.position.z + 10);
                        // Levels 1 and 2 raise jiesuo_num to their number only when it is lower
                        // and not -1. Levels 3–6 and -1 set it to -1. Each change is passed to
                        // CheakCurrentIntTaskValue2 with 18.
                        if (GameSetting.jiesuo_num < 1 && GameSetting.jiesuo_num != -1)
                        {
                            GameSetting.jiesuo_num = 1;
                            GameManger._instance.CheakCurrentIntTaskValue2(18, GameSetting.jiesuo_num);

                        }
                    }

                    if (GameSetting.chooeslevel_num == 0)
                    {
                        RenderSettings.ambientLight = GameManger._instance.lightAmbient[0];
                        GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0));
                        GameManger._instance.level1fog.SetActive(true);
                        cruentlevel = 0;
                        cameracontrol._instance.isguzhen = false;
                        GameManger._instance.myweather.SetActive(false);
                        GameManger._instance.level2fog.SetActive(false);
                        GameManger._instance.mysnow.SetActive(false);
                        GameManger._instance.level3fog.SetActive(false);
                        GameManger._instance.myshuye.SetActive(false);

                        GameManger._instance.myweather.transform.position = new Vector3(GameManger._instance.myweather.transform.position.x, GameManger._instance.myweather.transform.position.y, transform.position.z + 10);
                        GameManger._instance.mysnow.transform.position = new Vector3(GameManger._instance.mysnow.transform.position.x, GameManger._instance.mysnow.transform.position.y, transform.position.z + 10);
                        GameManger._instance.myfog.transform.position = new Vector3(GameManger._instance.myfog.transform.position.x, GameManger._instance.myfog.transform.position.y, transform.position.z + 10);
                    }

                    if (GameSetting.chooeslevel_num == 2)
                    {
                        RenderSettings.ambientLight = GameManger._instance.lightAmbient[2];
                        cruentlevel = 2;
                        GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0));
                        cameracontrol._instance.isguzhen = false;
                        GameManger._instance.myweather.SetActive(false);
                        GameManger._instance.level2fog.SetActive(true);
                        GameManger._instance.mysnow.SetActive(true);
                        GameManger._instance.level3fog.SetActive(false);
                        GameManger._instance.level1fog.SetActive(false);
                        GameManger._instance.myshuye.SetActive(false);
                        GameManger._instance.au_xuefeng.Play();

                        GameManger._instance.myweather.transform.position = new Vector3(GameManger._instance.myweather.transform.position.x, GameManger._instance.myweather.transform.position.y, transform.position.z + 10);
                        GameManger._instance.mysnow.transform.position = new Vector3(GameManger._instance.mysnow.transform.position.x, GameManger._instance.mysnow.transform.position.y, transform.position.z + 10);
                        GameManger._instance.myfog.transform.position = new Vector3(GameManger._instance.myfog.transform.position.x, GameManger._instance.myfog.transform.position.y, transform.position.z + 10);
                        if (GameSetting.jiesuo_num < 2 && GameSetting.jiesuo_num != -1)
                        {
                            GameSetting.jiesuo_num = 2;
                            GameManger._instance.CheakCurrentIntTaskValue2(18, GameSetting.jiesuo_num);
                        }

                    }
                    if (GameSetting.chooeslevel_num == 3)
                    {
                        cruentlevel = 3;
                        GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0));
                        RenderSettings.ambientLight = GameManger._instance.lightAmbient[3];
                        GameManger._instance.myweather.SetActive(false);
                        GameManger._instance.level2fog.SetActive(false);
                        GameManger._instance.mysnow.SetActive(false);
                        GameManger._instance.level3fog.SetActive(false);
                        GameManger._instance.level1fog.SetActive(false);
                        GameManger._instance.myshuye.SetActive(false);

                        cameracontrol._instance.ChangerCamera();
                        cameracontrol._instance.isguzhen = true;

                        GameManger._instance.myweather.transform.position = new Vector3(GameManger._instance.myweather.transform.position.x, GameManger._instance.myweather.transform.position.y, transform.position.z + 10);
                        GameManger._instance.mysnow.transform.position = new Vector3(GameManger._instance.mysnow.transform.position.x, GameManger._instance.mysnow.transform.position.y, transform.position.z + 10);
                        GameManger._instance.myfog.transform.position = new Vector3(GameManger._instance.myfog.transform.position.x, GameManger._instance.myfog.transform.position.y, transform.position.z + 10);

                        GameSetting.jiesuo_num = -1;
                        GameManger._instance.CheakCurrentIntTaskValue2(18, GameSetting.jiesuo_num);
                    }
                    if (GameSetting.chooeslevel_num == 4)
                    {
                        cruentlevel = 4;
                        GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                        RenderSettings.ambientLight = GameManger._instance.lightAmbient[4];
                        GameManger._instance.myweather.SetActive(false);
                        GameManger._instance.level2fog.SetActive(false);
                        GameManger._instance.mysnow.SetActive(false);
                        GameManger._instance.level3fog.SetActive(false);
                        GameManger._instance.level1fog.SetActive(false);
                        GameManger._instance.myshuye.SetActive(false);

                        cameracontrol._instance.ChangerCamera();
                        cameracontrol._instance.isguzhen = true;

                        GameManger._instance.myweather.transform.position = new Vector3(GameManger._instance.myweather.transform.position.x, GameManger._instance.myweather.transform.position.y, transform.position.z + 10);
                        GameManger._instance.mysnow.transform.position = new Vector3(GameManger._instance.mysnow.transform.position.x, GameManger._instance.mysnow.transform.position.y, transform.position.z + 10);
                        GameManger._instance.myfog.transform.position = new Vector3(GameManger._instance.myfog.transform.position.x, GameManger._instance.myfog.transform.position.y, transform.position.z + 10);

                        GameSetting.jiesuo_num = -1;
                        GameManger._instance.CheakCurrentIntTaskValue2(18, GameSetting.jiesuo_num);
                    }
                    if (GameSetting.chooeslevel_num == 5)
                    {
                        cruentlevel = 5;
                        GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0));
                        RenderSettings.ambientLight = GameManger._instance.lightAmbient[5];
                        GameManger._instance.myweather.SetActive(false);
                        GameManger._instance.level2fog.SetActive(false);
                        GameManger._instance.mysnow.SetActive(false);
                        GameManger._instance.level3fog.SetActive(false);
                        GameManger._instance.level1fog.SetActive(false);
                        GameManger._instance.myshuye.SetActive(true);

                        cameracontrol._instance.ChangerCamera();
                        cameracontrol._instance.isguzhen = false;

                        GameManger._instance.myweather.transform.position = new Vector3(GameManger._instance.myweather.transform.position.x, GameManger._instance.myweather.transform.position.y, transform.position.z + 10);
                        GameManger._instance.mysnow.transform.position = new Vector3(GameManger._instance.mysnow.transform.position.x, GameManger._instance.mysnow.transform.position.y, transform.position.z + 10);
                        GameManger._instance.myfog.transform.position = new Vector3(GameManger._instance.myfog.transform.position.x, GameManger._instance.myfog.transform.position.y, transform.position.z + 10);

                        GameSetting.jiesuo_num = -1;
                        GameManger._instance.CheakCurrentIntTaskValue2(18, GameSetting.jiesuo_num);
                    }
                    if (GameSetting.chooeslevel_num == 6)
                    {
                        cruentlevel = 6;
                        GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                        RenderSettings.ambientLight = GameManger._instance.lightAmbient[6];
                        GameManger._instance.myweather.SetActive(false);
                        GameManger._instance.level2fog.SetActive(false);
                        GameManger._instance.mysnow.SetActive(false);
                        GameManger._instance.level3fog.SetActive(false);
                        GameManger._instance.level1fog.SetActive(false);
                        GameManger._instance.myshuye.SetActive(false);

                        cameracontrol._instance.ChangerCamera();
                        cameracontrol._instance.isguzhen = true;

                        GameManger._instance.myweather.transform.position = new Vector3(GameManger._instance.myweather.transform.position.x, GameManger._instance.myweather.transform.position.y, transform.position.z + 10);
                        GameManger._instance.mysnow.transform.position = new Vector3(GameManger._instance.mysnow.transform.position.x, GameManger._instance.mysnow.transform.position.y, transform.position.z + 10);
                        GameManger._instance.myfog.transform.position = new Vector3(GameManger._instance.myfog.transform.position.x, GameManger._instance.myfog.transform.position.y, transform.position.z + 10);

                        GameSetting.jiesuo_num = -1;
                        GameManger._instance.CheakCurrentIntTaskValue2(18, GameSetting.jiesuo_num);
                    }
                    if (GameSetting.chooeslevel_num == -1)
                    {
                        cruentlevel = 7;
                        GameManger._instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                        RenderSettings.ambientLight = GameManger._instance.lightAmbient[7];
                        GameManger._instance.myweather.SetActive(false);
                        GameManger._instance.level2fog.SetActive(false);
                        GameManger._instance.mysnow.SetActive(false);
                        GameManger._instance.level3fog.SetActive(false);
                        GameManger._instance.level1fog.SetActive(false);
                        GameManger._instance.myshuye.SetActive(false);

                        cameracontrol._instance.ChangerCamera();
                        cameracontrol._instance.isguzhen = false;

                        GameManger._instance.myweather.transform.position = new Vector3(GameManger._instance.myweather.transform.position.x, GameManger._instance.myweather.transform.position.y, transform.position.z + 10);
                        GameManger._instance.mysnow.transform.position = new Vector3(GameManger._instance.mysnow.transform.position.x, GameManger._instance.mysnow.transform.position.y, transform.position.z + 10);
                        GameManger._instance.myfog.transform.position = new Vector3(GameManger._instance.myfog.transform.position.x, GameManger._instance.myfog.transform.position.y, transform.position.z + 10);

                        GameSetting.jiesuo_num = -1;
                        GameManger._instance.CheakCurrentIntTaskValue2(18, GameSetting.jiesuo_num);
                    }
                    #endregion
                    // Marks this flight's landing as done; test clears it at the next takeoff.
                    stopfly = true;
                    Debug.Log(GameSetting.jiesuo_num + "GameSetting.jiesuo_num");
                    Debug.Log(cameracontrol._instance.y);
                    cameracontrol._instance.cameramovedoKill();
                    cameracontrol._instance.loadMyCameraParameter();
                }


            }
        }
    }

    /// <summary>
    /// 插进仇视项目摄像机移动逻辑（301）
    /// </summary>
    public void CheakLianjinum()
    {
        // Runs on every combo change. It moves the camera unless the previous camera tween is
        // still playing or a boss scene is on, and it always lets GameManger update the combo
        // effects.
        if (cameracontrol._instance.mycameratweenerview2 != null)
        {
            if (cameracontrol._instance.mycameratweenerview2.IsPlaying())
            {
                Debug.Log("454654654654654");
            }
            else
            {
                if (!GameManger._instance.isBossScence)
                {
                    cameracontrol._instance.MyCameraMove();
                }
            }
            GameManger._instance.JudgeLianjiOfTexiao();
        }
        else
        {
            if (!GameManger._instance.isBossScence)
            {
                cameracontrol._instance.MyCameraMove();
            }

            GameManger._instance.JudgeLianjiOfTexiao();

        }
    }

    /// <summary>
    /// 0 resets the combo, the window timer, the third character's counter and lianji_hanjiao. Any
    /// other value adds to both the combo and the window count, and pulses the combo animator if it
    /// is visible.
    /// </summary>
    public void mSetLianjinum(int i)
    {
        if (i == 0)
        {
            num_lianji = 0;
            num_xuejiskill = 0;
            timeforlianji = 10;
            CheakLianjinum();
            lianji_hanjiao = 0;  //一轮结束则置为0
        }
        else
        {
            num_lianji += i;
            numlianjifor10s += i;

            if (gb_lianji.GetComponent<Animator>().gameObject.activeInHierarchy)
            {
                gb_lianji.GetComponent<Animator>().SetTrigger("lianji");
            }

            CheakLianjinum();

            if (myplayer[1].activeSelf && !isqiehuan)
            {
                lianji_hanjiao += 2;
            }
            else
            {
                lianji_hanjiao++;
            }
        }
    }

    /// <summary>
    /// 无敌时间判断
    /// </summary>
    /// <returns></returns>
    public IEnumerator setwuditime(float time)
    {
        yield return new WaitForSeconds(time);
        if (!iswudi)
        {
            isinvincible = false;
        }
    }

    /// <summary>
    /// Turns queued presses into steps or misses each frame. In checked play it also lets an enemy
    /// strike after 0.7 s without a step. While invincible, or before the life clock runs, presses
    /// step freely.
    /// </summary>
    public void JudgePlayerMove()
    {
        if (isattack || isjump)
        {
            // The first press starts the life clock and enables the checks below.
            onecattack = true;
            GameManger._instance.lifetime = true;
        }
        if (!isinvincible && GameManger._instance.lifetime)
        {
            if (!GameManger.GameOver && onecattack)
            {
                // Only a non-boss entry tagged enmy accumulates idle time.
                if (floorcreat.enmylist.Count != 0 && (floorcreat.enmylist[0].CompareTag("enmy")) && !isboss)
                {
                    time += Time.deltaTime;
                    if (time >= 0.7)
                    {
                        // Player1Skill can absorb the strike with a shield charge, and the enemy
                        // still animates its attack. Otherwise the combo resets and life drops by
                        // 4 × jiaXueNum, or 6 × in time mode; at jiaXueNum 1 that is 4.
                        if (!Player1Skill())
                        {
                            time = 0;
                            mSetLianjinum(0);
                            if (!GameManger._instance.isTimeMode)
                            {
                                GameManger.num_lifetime -= 4 * GameSetting.jiaXueNum;
                            }
                            else {
                                GameManger.num_lifetime -= 6 * GameSetting.jiaXueNum;
                            }
                            if (!GameManger._instance.isBossScence)
                            {
                                floorcreat.enmylist[0].GetComponent<Animator>().SetTrigger("attack");
                                floorcreat.enmylist[0].transform.GetChild(2).GetComponent<ParticleSystem>().Play();
                            }
                            StartCoroutine(PlayerAnimation(gameObject, "playerbeaten", true));  //动画

                            StartCoroutine(PlayerAnimation(gameObject, "playerbeaten", false));
                            // The hurt voice matches whichever character roots are active.
                            if (myplayer[0].activeSelf)
                            {
                                GameManger._instance.au_Shiwu[0].Play();
                            }
                            if (myplayer[1].activeSelf)
                            {
                                GameManger._instance.au_Shiwu[1].Play();
                            }
                            if (myplayer[2].activeSelf)
                            {
                                GameManger._instance.au_Shiwu[2].Play();
                            }
                        }
                        else
                        {
                            time = 0;
                            if (!GameManger._instance.isBossScence)
                            {
                                floorcreat.enmylist[0].GetComponent<Animator>().SetTrigger("attack");
                                floorcreat.enmylist[0].transform.GetChild(2).GetComponent<ParticleSystem>().Play();
                            }
                        }
                    }

                }

                if (isattack && !isjump)
                {
                    if (floorcreat.enmylist.Count > 0)
                    {
                        // An attack is right when the front entry is tagged enmy or is on layer 8,
                        // or when the next floor is tagged yufloor.
                        if (floorcreat.enmylist[0].CompareTag("enmy") || (floorcreat.enmylist[0]).layer == 8 || floorcreat.floorlist[0].CompareTag("yufloor"))
                        {
                            if (!isqiehuan && myplayer[2].activeSelf && !GameManger._instance.isTimeMode)  //如果是穿梭技能则记录攻击数从而穿越几个方格
                            {
                                num_xuejiskill++;
                            }
                            StartCoroutine(PlayerAnimation(gameObject, "playerattack", true));
                            PlayerMove();
                            isattack = false;
                            
                        }
                        else
                        {
                            // A wrong attack counts a miss, resets the combo and costs life,
                            // unless a shield charge absorbs it. Either way the request is
                            // consumed.
                            if (!Player1Skill())
                            {
                                GameSetting.missNum++;
                                miss.GetComponent<Animator>().SetTrigger("shiwu");
                                if (floorcreat.enmylist.Count > 0)
                                    if (floorcreat.enmylist[0].CompareTag("enmy")) floorcreat.enmylist[0].GetComponent<Animator>().SetTrigger("attack");
                                mSetLianjinum(0);             //实现连击数归零

                                if (!GameManger._instance.isTimeMode)
                                {
                                    GameManger.num_lifetime -= 4 * GameSetting.jiaXueNum;
                                }
                                else
                                {
                                    GameManger.num_lifetime -= 6 * GameSetting.jiaXueNum;
                                }
                                StartCoroutine(PlayerAnimation(gameObject, "playerbeaten", true));
                                StartCoroutine(PlayerAnimation(gameObject, "playerbeaten", false));
                                isattack = false;
                            }
                            else
                            {
                                isattack = false;
                            }
                        }
                    }
                    else
                    {
                        {
                            // With no entry in front, an attack is always a miss unless a shield
                            // charge absorbs it.
                            if (!Player1Skill())
                            {
                                GameSetting.missNum++;
                                miss.GetComponent<Animator>().SetTrigger("shiwu");     //无击中
                                mSetLianjinum(0);             //实现连击数归零

                                if (!GameManger._instance.isTimeMode)
                                {
                                    GameManger.num_lifetime -= 4 * GameSetting.jiaXueNum;
                                }
                                else
                                {
                                    GameManger.num_lifetime -= 6 * GameSetting.jiaXueNum;
                                }
                                StartCoroutine(PlayerAnimation(gameObject, "playerbeaten", true));
                                StartCoroutine(PlayerAnimation(gameObject, "playerbeaten", false));
                                isattack = false;
                            }
                            else
                            {
                                isattack = false;
                            }
                        }
                        
                    }



                }
                if (isjump && !isattack)
                {
                    PlayerJumpMusic();
                    if (floorcreat.enmylist.Count > 0)
                    {
                        // A jump is right when the front entry is tagged kongdi or is on layer 8.
                        // Anything else, including an enemy, is a miss.
                        if (floorcreat.enmylist[0].CompareTag("kongdi") || floorcreat.enmylist[0].layer == 8)
                        {

                            if (!isqiehuan && myplayer[2].activeSelf && !GameManger._instance.isTimeMode)  //如果是穿梭技能则记录攻击数从而穿越几个方格
                            {
                                num_xuejiskill++;
                            }
                            PlayerMove();
                            StartCoroutine(PlayerAnimation(gameObject, "playerjump", true));
                            StartCoroutine(PlayerAnimation(gameObject, "playerjump", false));
                            isjump = false;
                        }
                        else
                        {
                            if (!Player1Skill())
                            {
                                GameSetting.missNum++;
                                miss.GetComponent<Animator>().SetTrigger("shiwu");     //无击中
                                mSetLianjinum(0);             //实现连击数归零
                                
                                if (!GameManger._instance.isTimeMode)
                                {
                                    GameManger.num_lifetime -= 4 * GameSetting.jiaXueNum;
                                }
                                else
                                {
                                    GameManger.num_lifetime -= 6 * GameSetting.jiaXueNum;
                                }
                                if (floorcreat.enmylist.Count > 0)
                                    if (floorcreat.enmylist[0].CompareTag("enmy") && !GameManger._instance.isBossScence)
                                        floorcreat.enmylist[0].GetComponent<Animator>().SetTrigger("attack");
                                StartCoroutine(PlayerAnimation(gameObject, "playerbeaten", true));
                                StartCoroutine(PlayerAnimation(gameObject, "playerbeaten", false));
                                isjump = false;
                            }
                            else
                            {
                                isjump = false;
                            }

                        }
                    }
                    else
                    {
                        {
                            if (!Player1Skill())
                            {
                                GameSetting.missNum++;
                                miss.GetComponent<Animator>().SetTrigger("shiwu");     //无击中
                                mSetLianjinum(0);             //实现连击数归零
                                if (!GameManger._instance.isTimeMode)
                                {
                                    GameManger.num_lifetime -= 4 * GameSetting.jiaXueNum;
                                }
                                else
                                {
                                    GameManger.num_lifetime -= 6 * GameSetting.jiaXueNum;
                                }
                                StartCoroutine(PlayerAnimation(gameObject, "playerbeaten", true));
                                StartCoroutine(PlayerAnimation(gameObject, "playerbeaten", false));
                                isjump = false;
                            }
                            else
                            {
                                isjump = false;
                            }
                        }
                    }


                }



            }
        }
        else
        {
            // Unchecked play: any single press steps. Both flags are cleared at the end, so a
            // frame with both set takes no step.
            if (isattack && !isjump)
            {
                if (!isqiehuan && myplayer[2].activeSelf && !GameManger._instance.isTimeMode)  //如果是穿梭技能则记录攻击数从而穿越几个方格
                {
                    num_xuejiskill++;
                }

                StartCoroutine(PlayerAnimation(gameObject, "playerattack", true));
                StartCoroutine(PlayerAnimation(gameObject, "playerattack", false));
                PlayerMove();
            }
            else if (isjump && !isattack)
            {
                if (!isqiehuan && myplayer[2].activeSelf && !GameManger._instance.isTimeMode)  //如果是穿梭技能则记录攻击数从而穿越几个方格
                {
                    num_xuejiskill++;
                }
                PlayerMove();
                PlayerJumpMusic();
                StartCoroutine(PlayerAnimation(gameObject, "playerjump", true));
                StartCoroutine(PlayerAnimation(gameObject, "playerjump", false));
            }
            isattack = false;
            isjump = false;
        }

    }

    /// <summary>
    /// Call this only after the chosen character root is active, since both parts read
    /// myplayer[..].activeSelf.
    /// </summary>
    public void InitPlayer()
    {
        InitPlayerSkill();
        InitPlayerTuoWei();
    }

    /// <summary>
    /// 用于砖块造型的改变
    /// </summary>
    public void InitPlayerTuoWei()
    {
        if (myplayer[0].activeSelf)
        {
            GameManger.player_num = 0;
            if (GameManger._instance.skinRole[(int)GameSetting.RoleSkin.baiRen_Normal0].activeSelf)
            {
                for (int i = 0; i < currenttuowei.Length; i++)
                {
                    currenttuowei[i].SetTexture("_MainTex", tuoweis[i]);
                }
                for (int i = 0; i < tuoweisgb.Length; i++)
                {
                    if (i == 0)
                    {
                        tuoweisgb[0].SetActive((true));
                    }
                    else
                    {
                        tuoweisgb[i].SetActive((false));
                    }
                }
                // Only the first character's skins choose bairendun; for the others it keeps its
                // previous value.
                bairendun = bairenduns[0];
            }
            if (GameManger._instance.skinRole[(int)GameSetting.RoleSkin.baiRen_WuMian1].activeSelf)
            {
                for (int i = 0; i < currenttuowei.Length; i++)
                {
                    currenttuowei[i].SetTexture("_MainTex", tuoweis[i + 12]);
                }
                for (int i = 0; i < tuoweisgb.Length; i++)
                {
                    if (i == 1)
                    {
                        tuoweisgb[1].SetActive((true));
                    }
                    else
                    {
                        tuoweisgb[i].SetActive((false));
                    }
                }
                bairendun = bairenduns[1];
            }
            if (GameManger._instance.skinRole[(int)GameSetting.RoleSkin.baiRen_BaiQi2].activeSelf)
            {
                for (int i = 0; i < currenttuowei.Length; i++)
                {
                    currenttuowei[i].SetTexture("_MainTex", tuoweis[i + 16]);
                }
                for (int i = 0; i < tuoweisgb.Length; i++)
                {
                    if (i == 2)
                    {
                        tuoweisgb[2].SetActive((true));
                    }
                    else
                    {
                        tuoweisgb[i].SetActive((false));
                    }
                }
                bairendun = bairenduns[2];
            }
        }
        else if (myplayer[1].activeSelf)
        {
            GameManger.player_num = 1;
            if (GameManger._instance.skinRole[(int)GameSetting.RoleSkin.daoKuang_Normal0].activeSelf)
            {
                for (int i = 0; i < currenttuowei.Length; i++)
                {
                    currenttuowei[i].SetTexture("_MainTex", tuoweis[i + 4]);
                }
                for (int i = 0; i < tuoweisgb.Length; i++)
                {
                    if (i == 3)
                    {
                        tuoweisgb[3].SetActive((true));
                    }
                    else
                    {
                        tuoweisgb[i].SetActive((false));

                    }
                }
            }
            if (GameManger._instance.skinRole[(int)GameSetting.RoleSkin.daoKuang_TuFu1].activeSelf)
            {
                for (int i = 0; i < currenttuowei.Length; i++)
                {
                    currenttuowei[i].SetTexture("_MainTex", tuoweis[i + 20]);
                }
                for (int i = 0; i < tuoweisgb.Length; i++)
                {
                    if (i == 4)
                    {
                        tuoweisgb[4].SetActive((true));
                    }
                    else
                    {
                        tuoweisgb[i].SetActive((false));

                    }
                }
            }
            if (GameManger._instance.skinRole[(int)GameSetting.RoleSkin.daoKuang_SiShen2].activeSelf)
            {
                for (int i = 0; i < currenttuowei.Length; i++)
                {
                    currenttuowei[i].SetTexture("_MainTex", tuoweis[i + 16]);
                }
                for (int i = 0; i < tuoweisgb.Length; i++)
                {
                    if (i == 5)
                    {
                        tuoweisgb[5].SetActive((true));
                    }
                    else
                    {
                        tuoweisgb[i].SetActive((false));

                    }
                }
            }
        }
        else if (myplayer[2].activeSelf)
        {
            GameManger.player_num = 2;
            if (GameManger._instance.skinRole[(int)GameSetting.RoleSkin.xueJi_Noraml0].activeSelf)
            {
                for (int i = 0; i < currenttuowei.Length; i++)
                {
                    currenttuowei[i].SetTexture("_MainTex", tuoweis[i + 8]);
                }
                for (int i = 0; i < tuoweisgb.Length; i++)
                {
                    if (i == 6)
                    {
                        tuoweisgb[6].SetActive(true);
                    }
                    else
                    {
                        tuoweisgb[i].SetActive((false));

                    }
                }
            }
            if (GameManger._instance.skinRole[(int)GameSetting.RoleSkin.xueJi_BaiLing1].activeSelf)
            {
                for (int i = 0; i < currenttuowei.Length; i++)
                {
                    currenttuowei[i].SetTexture("_MainTex", tuoweis[i + 8]);
                }
                for (int i = 0; i < tuoweisgb.Length; i++)
                {
                    if (i == 7)
                    {
                        tuoweisgb[7].SetActive((true));
                    }
                    else
                    {
                        tuoweisgb[i].SetActive((false));

                    }
                }
            }
            if (GameManger._instance.skinRole[(int)GameSetting.RoleSkin.xueJi_HeiGuaFu2].activeSelf)
            {
                for (int i = 0; i < currenttuowei.Length; i++)
                {
                    currenttuowei[i].SetTexture("_MainTex", tuoweis[i + 12]);
                }
                for (int i = 0; i < tuoweisgb.Length; i++)
                {
                    if (i == 8)
                    {
                        tuoweisgb[8].SetActive((true));
                    }
                    else
                    {
                        tuoweisgb[i].SetActive((false));

                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills both bars to the character's full skill amount and sets the bar colour (slider_color
    /// 1, 2 or 3), the icon (0, 2 or 4) and the entry voice. isqiehuan is not touched here.
    /// </summary>
    public void InitPlayerSkill()
    {
        if (myplayer[0].activeSelf)
        {
            slider_skilltime_left.maxValue = GameSetting.numPlayer1_bairenskill;
            slider_skilltime_right.maxValue = GameSetting.numPlayer1_bairenskill;
            slider_skilltime_left.value = GameSetting.numPlayer1_bairenskill;
            slider_skilltime_right.value = GameSetting.numPlayer1_bairenskill;
            slider_skilltime_left.transform.GetChild(0).GetComponent<Image>().color = slider_color[1];
            slider_skilltime_right.transform.GetChild(0).GetComponent<Image>().color = slider_color[1];
            playerskillimage.sprite = playerskillimages[0];
            GameManger._instance.au_playerchuchang[0].Play();
        }
        if (myplayer[1].activeSelf)
        {
            slider_skilltime_left.maxValue = GameSetting.numPlayer2_daokuangskill;
            slider_skilltime_right.maxValue = GameSetting.numPlayer2_daokuangskill;
            slider_skilltime_left.value = GameSetting.numPlayer2_daokuangskill;
            slider_skilltime_right.value = GameSetting.numPlayer2_daokuangskill;
            slider_skilltime_left.transform.GetChild(0).GetComponent<Image>().color = slider_color[2];
            slider_skilltime_right.transform.GetChild(0).GetComponent<Image>().color = slider_color[2];
            playerskillimage.sprite = playerskillimages[2];
            GameManger._instance.au_playerchuchang[1].Play();
        }
        if (myplayer[2].activeSelf)
        {
            slider_skilltime_left.maxValue = GameSetting.numPlayer3_xuejiskill;
            slider_skilltime_right.maxValue = GameSetting.numPlayer3_xuejiskill;
            slider_skilltime_left.value = GameSetting.numPlayer3_xuejiskill;
            slider_skilltime_right.value = GameSetting.numPlayer3_xuejiskill;
            slider_skilltime_left.transform.GetChild(0).GetComponent<Image>().color = slider_color[3];
            slider_skilltime_right.transform.GetChild(0).GetComponent<Image>().color = slider_color[3];
            playerskillimage.sprite = playerskillimages[4];
            GameManger._instance.au_playerchuchang[2].Play();
        }



    }

    /// <summary>
    /// Spends 100 from both bars per absorbed mistake for the first character and returns true. It
    /// returns false in time mode, for other characters, or when under 100. Example: a bar at 350
    /// absorbs three mistakes, leaving 50, which refills at numPlayer1_skillRecoverSpeed × 12 per
    /// second.
    /// </summary>
    public bool Player1Skill()
    {
        if (GameManger._instance.isTimeMode)
        {
            return false;
        }

        if (myplayer[0].activeSelf)
        {
            //技能读条完才会计算分数
            if (slider_skilltime_left.value <= 0)
            {
                // An empty bar is pinned at 0 and raises huibuhuiduan.
                slider_skilltime_left.value = 0;
                slider_skilltime_right.value = 0;
                lianjiUI.huibuhuiduan = true;
                return false;
            }
            else
            {
                if ((slider_skilltime_left.value - 100) >= 0)
                {
                    //砖块减1
                    slider_skilltime_left.value -= 100;
                    slider_skilltime_right.value -= 100;
                    f_bairenskill -= 100;
                    lianjiUI.huibuhuiduan = false;

                    //防止连击系统打断
                    GameSetting.currentBRskillnum++;
                    GameManger._instance.au_bairenskill.Play();
                    bairendun.Play();
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }
        return true;

    }
    /// <summary>
    /// For the second character the bar is a timer that falls by one per second of scaled time
    /// while the blade objects show. At 0 the objects hide, isqiehuan turns on and the bar maximum
    /// becomes num_skillrecover for PlayerSkillRecover to refill.
    /// </summary>
    public void Player2Skill()
    {   //当是第二种角色的时候不允许游戏中切换角色
        if (myplayer[1].activeSelf)
        {
            daokuangskill_left.SetActive(true);
            daokuangskill_left2.SetActive(true);
            daokuangskill_left3.SetActive(true);
            daokuangskill_right.SetActive(true);
            daokuangskill_right2.SetActive(true);
            daokuangskill_right3.SetActive(true);
            slider_skilltime_left.value -= Time.deltaTime;
            slider_skilltime_right.value -= Time.deltaTime;
            if (slider_skilltime_left.value <= 0)
            {
                playerskillgb.GetComponent<Animator>().Play("playerskillanima", 0, 0);
                playerskillimage.sprite = playerskillimages[3];
                slider_skilltime_left.transform.GetChild(0).GetComponent<Image>().color = slider_color[0];
                slider_skilltime_right.transform.GetChild(0).GetComponent<Image>().color = slider_color[0];
                daokuangskill_left.SetActive(false);
                daokuangskill_left2.SetActive(false);
                daokuangskill_left3.SetActive(false);
                daokuangskill_right.SetActive(false);
                daokuangskill_right2.SetActive(false);
                daokuangskill_right3.SetActive(false);
                isqiehuan = true;
                slider_skilltime_left.maxValue = num_skillrecover;
                slider_skilltime_right.maxValue = num_skillrecover;
            }
        }
    }
    /// <summary>
    /// The third character's bar drains the same way but has no objects to show. While up, this
    /// skill lets JudgePlayerMove count hits toward an 8-step pass-through.
    /// </summary>
    public void Player3Skill()
    {  //当是第三种角色的时候不允许游戏中切换角色
        if (myplayer[2].activeSelf)
        {
            slider_skilltime_left.value -= Time.deltaTime;
            slider_skilltime_right.value -= Time.deltaTime;
            if (slider_skilltime_left.value <= 0)
            {
                playerskillgb.GetComponent<Animator>().Play("playerskillanima", 0, 0);
                playerskillimage.sprite = playerskillimages[5];
                slider_skilltime_left.transform.GetChild(0).GetComponent<Image>().color = slider_color[0];
                slider_skilltime_right.transform.GetChild(0).GetComponent<Image>().color = slider_color[0];
                isqiehuan = true;
                slider_skilltime_left.maxValue = num_skillrecover;
                slider_skilltime_right.maxValue = num_skillrecover;
            }
        }
    }

    /// <summary>
    /// The first character refills every frame at numPlayer1_skillRecoverSpeed × 12 per second. The
    /// second and third refill only while recovering, at their speed × 3 per second up to
    /// num_skillrecover, and then snap back to full. Example: speed 1 and num_skillrecover 13 take
    /// about 4.3 s from empty.
    /// </summary>
    public void PlayerSkillRecover()
    {
        if (myplayer[0].activeSelf)//百忍技能回复
        {
            slider_skilltime_left.value += GameSetting.numPlayer1_skillRecoverSpeed * 12 * Time.deltaTime;
            slider_skilltime_right.value += GameSetting.numPlayer1_skillRecoverSpeed * 12 * Time.deltaTime;
            if (slider_skilltime_left.value >= GameSetting.numPlayer1_bairenskill)
            {
                slider_skilltime_left.value = GameSetting.numPlayer1_bairenskill;
            }

            // Crossing 100 in either direction flips isqiehuan and swaps icon 1/0 and colour 0/1.
            // The first character's bonus state therefore follows whether one shield charge is
            // available.
            if (slider_skilltime_left.value < 100 && isqiehuan == false)
            {


                playerskillgb.GetComponent<Animator>().Play("playerskillanima", 0, 0);
                playerskillimage.sprite = playerskillimages[1];
                isqiehuan = true;
                slider_skilltime_left.transform.GetChild(0).GetComponent<Image>().color = slider_color[0];
                slider_skilltime_right.transform.GetChild(0).GetComponent<Image>().color = slider_color[0];
            }
            if (slider_skilltime_left.value >= 100 && isqiehuan == true)
            {


                playerskillgb.GetComponent<Animator>().Play("playerskillanima", 0, 0);
                playerskillimage.sprite = playerskillimages[0];
                isqiehuan = false;
                slider_skilltime_left.transform.GetChild(0).GetComponent<Image>().color = slider_color[1];
                slider_skilltime_right.transform.GetChild(0).GetComponent<Image>().color = slider_color[1];

            }
        }
        if (myplayer[1].activeSelf && isqiehuan == true)//道狂技能回复
        {
            slider_skilltime_left.value += GameSetting.numPlayer2_skillRecoverSpeed * 3 * Time.deltaTime;
            slider_skilltime_right.value += GameSetting.numPlayer2_skillRecoverSpeed * 3 * Time.deltaTime;
            // When recovery completes the skill count rises, the bar is restored to
            // numPlayer2_daokuangskill and isqiehuan clears, which restarts the drain in Update.
            if (slider_skilltime_left.value >= num_skillrecover)
            {
                GameSetting.currentDKskillnum++;
                GameManger._instance.au_daokuangskill.Play();
                slider_skilltime_left.maxValue = GameSetting.numPlayer2_daokuangskill;
                slider_skilltime_right.maxValue = GameSetting.numPlayer2_daokuangskill;
                slider_skilltime_left.value = GameSetting.numPlayer2_daokuangskill;
                slider_skilltime_right.value = GameSetting.numPlayer2_daokuangskill;
                playerskillgb.GetComponent<Animator>().Play("playerskillanima", 0, 0);
                playerskillimage.sprite = playerskillimages[2];
                slider_skilltime_left.transform.GetChild(0).GetComponent<Image>().color = slider_color[2];
                slider_skilltime_right.transform.GetChild(0).GetComponent<Image>().color = slider_color[2];

                isqiehuan = false;
            }
        }
        if (myplayer[2].activeSelf && isqiehuan == true)//雪姬技能回复
        {
            slider_skilltime_left.value += GameSetting.numPlayer3_skillRecoverSpeed * 3 * Time.deltaTime;
            slider_skilltime_right.value += GameSetting.numPlayer3_skillRecoverSpeed * 3 * Time.deltaTime;
            if (slider_skilltime_left.value >= num_skillrecover)
            {
                GameSetting.currentXJskillnum++;
                GameManger._instance.au_xuejiskill.Play();
                slider_skilltime_left.maxValue = GameSetting.numPlayer3_xuejiskill;
                slider_skilltime_right.maxValue = GameSetting.numPlayer3_xuejiskill;
                slider_skilltime_left.value = GameSetting.numPlayer3_xuejiskill;
                slider_skilltime_right.value = GameSetting.numPlayer3_xuejiskill;
                playerskillgb.GetComponent<Animator>().Play("playerskillanima", 0, 0);
                playerskillimage.sprite = playerskillimages[4];
                slider_skilltime_left.transform.GetChild(0).GetComponent<Image>().color = slider_color[3];
                slider_skilltime_right.transform.GetChild(0).GetComponent<Image>().color = slider_color[3];

                isqiehuan = false;
            }
        }

    }

    public void UpdateUI()
    {
        // Refreshes the score and combo text each frame and tracks the best combo. The combo
        // widget hides while the combo is 0.
        scoretext.text = score + "";
        text_lianji.text = num_lianji + "";
        if (num_lianji > num_maxlianji)
        {
            num_maxlianji = num_lianji;
        }
        if (num_lianji >= 1)
        {
            gb_lianji.SetActive(true);
        }
        else
        {
            gb_lianji.SetActive(false);
        }
    }

    /// <summary>
    /// Adds scaled play time per active character to GameSetting totals.
    /// </summary>
    public void TatleTime()   //当前砖块等级每局存在多少秒
    {
        if (myplayer[0].activeSelf)
        {
            GameSetting.currentBairenTime += Time.deltaTime;
        }
        if (myplayer[1].activeSelf)
        {
            GameSetting.currentDaokuangTime += Time.deltaTime;
        }
        if (myplayer[2].activeSelf)
        {
            GameSetting.currentXuejiTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// A press that hits a stationary boss. It plays a random hurt trigger, raises the combo,
    /// adjusts life as PlayerMove does without adding score or stepping, and takes playerDamage
    /// from the boss.
    /// </summary>
    public void OnBossButtonDown()
    {
        crosstweener.Kill();
        Time.timeScale = 1;

        if (!BossManager._instance.isWangNianBoss)
        {
            int i = UnityEngine.Random.Range(0, 4);
            if (i == 0)
            {
                BossManager._instance.transform.GetComponent<Animator>().SetTrigger("beaten");
            }
            if (i == 1)
            {
                BossManager._instance.transform.GetComponent<Animator>().SetTrigger("beaten1");
            }
            if (i == 2)
            {
                BossManager._instance.transform.GetComponent<Animator>().SetTrigger("beaten2");
            }
            if (i == 3)
            {
                BossManager._instance.transform.GetComponent<Animator>().SetTrigger("beaten3");
            }
        }
        if (BossManager._instance.isWangNianBoss)
        {
            // The boss flagged isWangNianBoss gets a pair of triggers chosen by one random value,
            // with the first pair set only when isBossWangNianSkill is off.
            int i = UnityEngine.Random.Range(0, 2);
            if (!BossManager._instance.isBossWangNianSkill)
            {
                if (i == 0)
                {
                    BossManager._instance.transform.GetComponent<Animator>().SetTrigger("wangnian_beaten2");
                }
                else
                {
                    BossManager._instance.transform.GetComponent<Animator>().SetTrigger("wangnian_beaten22");
                }
                if (i == 0)
                {
                    BossManager._instance.transform.GetComponent<Animator>().SetTrigger("wangnian_beaten1");
                }
                else
                {
                    BossManager._instance.transform.GetComponent<Animator>().SetTrigger("wangnian_beaten12");
                }
            }
            else
            {
                if (i == 0)
                {
                    BossManager._instance.transform.GetComponent<Animator>().SetTrigger("wangnian_beaten1");
                }
                else
                {
                    BossManager._instance.transform.GetComponent<Animator>().SetTrigger("wangnian_beaten12");
                }
            }
        }

        if (myplayer[1].activeSelf && !isqiehuan)
        {
            mSetLianjinum(2 * (int)GameSetting.scoreMultiple);
        }
        else
        {
            mSetLianjinum((int)GameSetting.scoreMultiple);
        }

        //当血满时候移动给他扣血慢点
        if (GameManger.num_lifetime >= GameManger.num_blood)
        {
            GameManger.num_lifetime += kouxuetime - 0.5f;
        }
        else if (myplayer[1].activeSelf && !isqiehuan)
        {
            GameManger.num_lifetime += kouxuetime * 1.2f;
        }
        else
        {
            GameManger.num_lifetime += kouxuetime;
        }




        StartCoroutine(PlayerAnimation(gameObject, "playerattack", true));
        StartCoroutine(PlayerAnimation(gameObject, "playerattack", false));



        //BOSS减血逻辑
        

            BossManager._instance.bossLifeValue -= playerDamage;
            // The bar that shrinks follows the life after the hit, measured against
            // lastBossLifeValue. With 90 total, life from 60 up shrinks yellow, 30 to under 60
            // shrinks violet, and under 30 shrinks red.
            if (BossManager._instance.bossLifeValue >= BossManager._instance.lastBossLifeValue * 2 / 3)
            {
                BossManager._instance.bossLifeSliderYellow.value -= playerDamage;
            }
            if (BossManager._instance.bossLifeValue < 2 / 3f * BossManager._instance.lastBossLifeValue && BossManager._instance.bossLifeValue >= (1 / 3f) * BossManager._instance.lastBossLifeValue)
            {
                BossManager._instance.bossLifeSliderViolet.value -= playerDamage;
            }
            if (BossManager._instance.bossLifeValue < 1 / 3f * BossManager._instance.lastBossLifeValue)
            {
                BossManager._instance.bossLifeSliderRed.value -= playerDamage;
            }

            if (BossManager._instance.bossLifeValue <= 0)
            {

                // At 0 or below, the game menu hides, life is set to 100 and the boss death
                // animation plays. For the boss flagged isZhiNianBoss, the field of view also
                // widens to 110 over 1.5 s.
                GameManger._instance.gamememu.SetActive(false);
                GameManger.num_lifetime = 100;
                if (BossManager._instance.isZhiNianBoss)
                {
                    DOTween.To(() => CamFollow._instance.GetComponent<Camera>().fieldOfView, x => CamFollow._instance.GetComponent<Camera>().fieldOfView = x, 110, 1.5f);
                }
                if (BossManager._instance.isWangNianBoss)
                {
                    BossManager._instance.GetComponent<Animator>().SetBool("wangnian_die", true);
                }
                else {
                    BossManager._instance.GetComponent<Animator>().SetBool("die", true);

                }

            }

        // The neon filter toggles on every hit, so rapid hits make it flicker.
        if (!cameracontrol._instance.GetComponent<CameraFilterPack_Edge_Neon>().enabled)
        {
            cameracontrol._instance.GetComponent<CameraFilterPack_Edge_Neon>().enabled = true;
        }
        else
        {
            cameracontrol._instance.GetComponent<CameraFilterPack_Edge_Neon>().enabled = false;
        }
    }

    /// <summary>
    /// Boss面向逻辑2月份修改
    /// </summary>
    public void CheakBoss()
    {
        if (GameManger._instance.isBossScence)
        {
            if ((BossManager._instance.targetPos.transform.position - transform.position).sqrMagnitude < 40)

            {
                if (Mathf.Abs(BossManager._instance.targetPos.transform.position.y - transform.position.y) < 6)
                {
                    // isboss guards the setup, so it runs once per engagement and Update then
                    // counts bossTime down.
                    if (!isboss)
                    {
                        BossManager._instance.BossMovePause();
                        DOTween.To(() => CamFollow._instance.distance, x => CamFollow._instance.distance = x, 40, 2);
                        isinvincible = true;
                        isboss = true;


                        BossManager._instance.bossTimeSliderTu.transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                        BossManager._instance.bossTimeSlider.transform.DOScaleY(2, 0.01f);
                        BossManager._instance.bossTimeSlider.SetActive(true);

                        BossManager._instance.bossTimeSliderTu.SetActive(true);

                    }

                    // With under half a second left, the timer bar is reset to scale 1 and hidden.
                    if (BossManager._instance.bossTime < 0.5f)
                    {
                        BossManager._instance.bossTimeSlider.transform.localScale = new Vector3(1, 1, 1);
                        BossManager._instance.bossTimeSlider.SetActive(false);

                        BossManager._instance.bossTimeSliderTu.SetActive(false);
                    }
                    if (BossManager._instance.isZhiNianBoss)
                    {
                        Debug.Log("ceshi1");
                        if (BossManager._instance.bossTime < 0)
                        {
                            Debug.Log("ceshi2");
                            BossManager._instance.BossMovePlay();
                            isboss = false;
                            isinvincible = false;
                            BossManager._instance.speed = 150;

                            // Only the boss flagged isZhiNianBoss also returns the camera distance
                            // to 17 when it is released.
                            DOTween.To(() => CamFollow._instance.distance, x => CamFollow._instance.distance = x, 17, 2);
                            BossManager._instance.transform.GetComponent<Animator>().SetTrigger("idle");
                            isinvincible = true;
                            StartCoroutine(setwuditime(1));
                        }
                    }
                    if (BossManager._instance.isWangNianBoss)
                    {
                        if (BossManager._instance.bossTime < 0)
                        {

                            BossManager._instance.BossMovePlay();
                            isboss = false;
                            isinvincible = false;
                            BossManager._instance.speed = 80;
                            BossManager._instance.BossWangNianSkill();
                            isinvincible = true;
                            StartCoroutine(setwuditime(1));
                        }
                    }

                    if (BossManager._instance.isTanNianBoss)
                    {
                        if (BossManager._instance.bossTime < 0)
                        {

                            BossManager._instance.BossMovePlay();
                            isboss = false;
                            isinvincible = false;
                            BossManager._instance.speed = 80;

                            isinvincible = true;
                            StartCoroutine(setwuditime(1));
                        }
                    }
                }

            }
        }
    }
    /// <summary>
    /// Button steering in flight moves 10 units per second per set flag and keeps x within ±3. If
    /// both flags are set, the moves cancel.
    /// </summary>
    public void MobileFly()
    {
        if (isfly)
        {
            if (right)
            {
                transform.Translate(new Vector3(10, 0, 0) * Time.deltaTime);
            }
            if (left)
            {
                transform.Translate(new Vector3(-10, 0, 0) * Time.deltaTime);
            }

            if (transform.position.x > 3)
            {
                transform.position = new Vector3(3, transform.position.y, transform.position.z);
            }
            else if (transform.position.x < -3)
            {
                transform.position = new Vector3(-3, transform.position.y, transform.position.z);
            }
        }
    }

    public void SetLeft(bool mybool)  //供按钮上的事件触发器调用  用于飞行时的角色控制
    {
        left = mybool;
    }
    public void SetRight(bool mybool)
    {
        right = mybool;
    }
    /// <summary>
    /// Clears both flags, which stops any steering from the buttons.
    /// </summary>
    public void SetLeftAndRight()
    {
        left = false;
        right = false;
    }
}
