/*
 * Holds the game's shared static state and drives the role and skin selection screen. That state
 * covers tili energy, scores, task counters, skin unlocks, skin attribute strings, boss and gift
 * timers, and per-role base stats. Awake restores the saved role choice, skin attribute lists and
 * unlock flags from PlayerPrefs. Start snapshots base stats, applies tili recovered while the game
 * was closed, and loads scores and boss data. FixedUpdate then ticks a second counter and tili
 * recovery. Skin buttons move through each role's three-skin block, persist CurrentSkin, and call
 * SkinEffect, which resets the numPlayer stats from their init_ copies and multiplies them by the
 * selected skin's "namexfactor" strings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using LitJson;

/// <summary>
/// One component carries both the static state and the UI handlers. Most members are static, so
/// every instance reads and writes the same values. Every UI call goes through Uimanager._instance,
/// so that object must exist before any handler or skin method runs.
/// </summary>
public class GameSetting : MonoBehaviour
{

    #region Data Struct
    /// <summary>
    /// The numeric values 0, 1 and 2 are used directly as indices into Uimanager arrays such as
    /// animatorRole, text_SkinSkill and playerjianjie, and as the player argument of SetSkinValue
    /// and SetWeaponValue.
    /// </summary>
    [HideInInspector]
    public enum Role
    {
        bairen = 0,
        daokuang = 1,
        xueji = 2,
    }
    /// <summary>
    /// The nine values are 0 to 8 in declaration order. Each role owns three consecutive values:
    /// bairen 0..2, daokuang 3..5 and xueji 6..8. In each block the first value is the default
    /// skin. The skin stepping code relies on these contiguous ranges, so inserting or reordering
    /// members would break every min..max loop.
    /// </summary>
    [HideInInspector]
    public enum RoleSkin
    {
        baiRen_Normal0, baiRen_WuMian1,baiRen_BaiQi2,
        daoKuang_Normal0,daoKuang_TuFu1,daoKuang_SiShen2,
        xueJi_Noraml0, xueJi_BaiLing1,xueJi_HeiGuaFu2
    }

    public enum nanDu
    {
        下忍,
        中忍,
        上忍,
        教程,
        S100,
    };
    #endregion

    #region 玩家体力数值
    /// <summary>
    /// Energy starts at 20, and 20 is also the cap that both Start's offline recovery and
    /// JudgeRecoverTiliTime respect. SaveTiliNum persists it under the plain PlayerPrefs key
    /// "tili". Because it is an ObscuredInt, the code casts it to int wherever it takes part in
    /// arithmetic.
    /// </summary>
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt tili = 20;
    /// <summary>
    /// Start reads this from ObscuredPrefs. Nothing in this class writes it back.
    /// </summary>
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool iswuxiantili;
    #endregion
    

    #region 难度数值
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat kouXueNum = 3;
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt scoreMultiple = 1;
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat jiaXueNum = 1;


    #region 购物
    /// <summary>
    /// Start loads this from ObscuredPrefs under "isremoveAd". No member shown here sets it.
    /// </summary>
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isremoveAd;
    [HideInInspector]
    public static List<string> dingdan = new List<string>();
    #endregion

    #endregion
    #region 武器信息
    /// <summary>
    /// No member here creates this list. SetWeapon indexes it by role and saves the whole list as
    /// JSON, so it must be assigned elsewhere before SetWeapon runs.
    /// </summary>
    [HideInInspector]
    public static List<MyWeapon> weapon;
    #endregion

    /// <summary>
    /// One flag per RoleSkin value marks the skin equipped for that role. The stepping methods and
    /// OnUpgradeSkinButtonDown clear a role's whole block before setting one entry, so each block
    /// holds a single true flag after any of them runs. The array is saved as JSON under
    /// "currentSkin".
    /// </summary>
    [HideInInspector]
    public static bool[] CurrentSkin = new bool[9];
    /// <summary>
    /// Unlock flags are indexed by RoleSkin. Awake loads them from JSON or, on a first run, unlocks
    /// the three default skins. OnUpgradeSkinButtonDown sets entries and saves the array back.
    /// </summary>
    [HideInInspector]
    public static bool[] jiesuoSkin = new bool[9];
    /// <summary>
    /// Each of the six arrays belongs to one non-default skin and holds four "label" + "x" + factor
    /// strings. Slots 0 and 1 are filled and rerolled by skinHuanHuaJudge. Slots 2 and 3 are
    /// written by LoadHuaHuaZhuShuXIng. SetSkinValue applies all four only when both slot 0 and
    /// slot 1 are non-empty.
    /// </summary>
    [HideInInspector]
    public static String[] list_baiRen_WuMian1 = new string[4];
    [HideInInspector]
    public static string[] list_baiRen_BaiQi2 = new string[4];
    [HideInInspector]
    public static string[] list_daoKuang_TuFu1 = new string[4];
    [HideInInspector]
    public static string[] list_daoKuang_SiShen2 = new string[4];
    [HideInInspector]
    public static string[] list_xueJi_BaiLing1 = new string[4];
    [HideInInspector]
    public static string[] list_xueJi_HeiGuaFu2 = new string[4];
 
    [HideInInspector]
    public static bool istilibuzu = false;
    #region 体力恢复时间计算
    /// <summary>
    /// isSetRecoverTiliTime stops JudgeRecoverTiliTime from rescheduling while a wait is running.
    /// isRecoverTiliTime is the seconds value at which the next point is due. lastRecoverTiliTime
    /// has two meanings. In PlayerPrefs it is the start of a wait. After Start's offline step it
    /// holds seconds already elapsed, which SetRecoverTiliTime consumes and then zeroes.
    /// </summary>
    [HideInInspector]   
    //限制只能计入一次体力恢复时间=ture
    public static bool isSetRecoverTiliTime = false;
    //获取体力恢复完整时间
    public static long isRecoverTiliTime;
    //恢复体力时间
    public static long lastRecoverTiliTime;
    /// <summary>
    /// Update adds frame time here and fires a lightning effect once it reaches 1.5 seconds, then
    /// resets it to 0.
    /// </summary>
    public float time;

    /// <summary>
    /// Remembers which shandian index played last, so Update can avoid playing the same one twice
    /// in a row.
    /// </summary>
    int rand;

    //体力恢复时间每秒计时器
    public static float isRecoverTiliTimer;//每多少秒恢复
    #endregion

    #region game mode
    //判断是否为强制模式=true
    [HideInInspector]
    public static bool isXueLianMode = false;
    //判断是否为时间模式=true
    [HideInInspector]
    public static bool isTimeMode = false;
    //关闭级屏幕特效
    [HideInInspector]
    public static bool closeEffect = false;


    //判断是否重置基础数值
    [HideInInspector]
    public static bool isCheckReset = false;
    #endregion
    #region 玩家存档
    //魂魄数量
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt hunhuonum = 0;
    //碎片数量
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt suiPianNum = 0;
    //游戏存档记录时间s
    [HideInInspector]
    public static float gametime = 0;
    /// <summary>
    /// addtime raises this by one each second. FixedUpdate copies it into gametime, and GetGameTime
    /// formats gametime. Start seeds both from the saved "gametime" float.
    /// </summary>
    [HideInInspector]
    public static float curentgametime = 0;

    #endregion





    #region 事件成就记录


    #region 历史
    /// <summary>
    /// InitTaskValue refills this and the other history fields below from task slot values. They
    /// are floats because InitCurrentIntTaskValue parses the stored strings as float.
    /// </summary>
    [HideInInspector]
    public static float maxscore = 0;
    /// <summary>
    /// This and the xueLian scores are loaded from ObscuredPrefs in Start. A missing key yields 0.
    /// </summary>
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt timeModMaxScore = 0;

    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt xueLianBaiRenScore = 0;
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt xueLianDaoKuangScore = 0;
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt xueLianXueJiScore = 0;



    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt xueLianWuMianScore = 0;
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt xueLianBaiQiScore = 0;
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt xueLianTuFuScore = 0;
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt xueLianSiShenScore = 0;
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt xueLianBailingScore = 0;
    [HideInInspector]
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt xueLianHeiGuaFuScore = 0;


    /// <summary>
    /// Filled by InitTaskValue from task slots 1, 16, 9, 10, 11 and 21. See the mapping there.
    /// </summary>
    [HideInInspector]
    public static float maxlianji = 0;
    [HideInInspector]
    public static float maxhavejznum = 0;
    [HideInInspector]
    public static float maxhavewdnum = 0;
    [HideInInspector]
    public static float maxhavexpnum = 0;
    [HideInInspector]
    public static float maxlianjifor10s = 0;
    [HideInInspector]
    public static float maxoncelevelnum = 0;
    #endregion
    #region new奖励
    /// <summary>
    /// Each counter mirrors the currentvalue string of one task slot, as mapped in InitTaskValue.
    /// </summary>
    [HideInInspector]
    public static float currentlevelnum = 0;
    [HideInInspector]
    public static float currentdaojunum = 0;
    [HideInInspector]
    public static float currenthunhuoshoujinum = 0;
    [HideInInspector]
    public static float currentdienum = 0;
    [HideInInspector]
    public static float currentBRskillnum = 0;
    [HideInInspector]
    public static float currentDKskillnum = 0;
    [HideInInspector]
    public static float currentXJskillnum = 0;
    [HideInInspector]
    public static float currentrelifenum = 0;
    [HideInInspector]
    public static float currentFWdestorynum = 0;
    [HideInInspector]
    public static float currentFWnum = 0;
    [HideInInspector]
    public static float currentBairenTime = 0;
    [HideInInspector]
    public static float currentDaokuangTime = 0;
    [HideInInspector]
    public static float currentXuejiTime = 0;



    #endregion
    #endregion
    #region 新内容（b
    [HideInInspector]
    public static bool isXiaRen = false;
    [HideInInspector]
    public static bool isZhongRen = false;
    [HideInInspector]
    public static bool isShangRen = false;
    [HideInInspector]
    public static bool isJiaoCheng = false;
    [HideInInspector]
    public static bool is100S = false;

    #endregion


    #region 解锁关卡

    [HideInInspector]
    public static int chooeslevel_num = 0;
    [HideInInspector]
    public static int bestlevel;


    #endregion

    /// <summary>
    /// Holds seconds since 1970 computed the same way as getCurrentTime. OnWinBoss and
    /// SetIsBossTime set it to now plus 14400 seconds (4 hours). It is saved with
    /// PlayerPrefs.SetFloat and read back in InitBossData.
    /// </summary>
    [HideInInspector]
    public static long isBosstime;
    /// <summary>
    /// SetLiWuTime sets this to now plus 21600 seconds and saves it as a float. Start reads it
    /// back.
    /// </summary>
    [HideInInspector]
    public static long isLiWuTime;//礼物领取时间

    /// <summary>
    /// InitBossData restores both boss flags from ints stored as 1 for true. Any other stored value
    /// means false.
    /// </summary>
    [HideInInspector]
    public static bool isBossShoulie = false;
    [HideInInspector]
    public static bool isBossStart = false;
    /// <summary>
    /// Loaded from PlayerPrefs "bossModeIndex" in InitBossData. Nothing here writes it.
    /// </summary>
    [HideInInspector]
    public static int bossModeIndex;

    #region 玩家解锁判定

    /// <summary>
    /// Unlock progress comes from task slot 18. The role buttons read it as follows: 0 leaves only
    /// bairen selectable, 1 adds daokuang, and 2 or more also allows xueji.
    /// </summary>
    [HideInInspector]
    public static float jiesuo_num = 0;
    [HideInInspector]
    public static bool islastleijifenshu = false;
    [HideInInspector]
    public static int lastleijifenshu;
    /// <summary>
    /// These first-time flags are read from PlayerPrefs in Start and default to 0 when absent.
    /// </summary>
    [HideInInspector]
    public static int frist_wudi = 0;
    [HideInInspector]
    public static int frist_juanzhou = 0;
    [HideInInspector]
    public static int frist_xueping = 0;
    [HideInInspector]
    public static int frist_fly = 0;

    /// <summary>
    /// Because this flag is static, only the first Start ever schedules the repeating addtime call,
    /// even if later instances of this component run Start.
    /// </summary>
    [HideInInspector]
    public static bool IsGameTimer = false;
    [HideInInspector]
    public static bool ispingjia = false;

    #region 功能用按钮

    //开游戏次数
    public static int kaiyouxi_num = 0;
    #endregion
    #endregion
    #region 选择角色
    #region 开始按钮判断
    /// <summary>
    /// Marks the selected role. The role buttons set exactly one of the three to true when they
    /// accept a choice. LoadPlayerSelect defaults bairen to true on a first run. SkinEffect,
    /// RandHuanHua, OnHuanHuaButtonDown and skinHuanHuaQieHuan all branch on these flags.
    /// </summary>
    [HideInInspector]
    public static bool bairenistrue;
    [HideInInspector]
    public static bool daokuangistrue;
    [HideInInspector]
    public static bool xuejiistrue;

    #region SkinNum
    [HideInInspector]
    public static int[] huaHuaNum = new int[9];
    /// <summary>
    /// Index of the skin currently shown in the carousel, written by the skin stepping methods.
    /// OnUpgradeSkinButtonDown unlocks or rerolls the skin at this index, so it is only meaningful
    /// after a stepping call has run.
    /// </summary>
    [HideInInspector]
    public static int jiesuoSkinNum = 0;
    /// <summary>
    /// Fragment cost charged by OnUpgradeSkinButtonDown for both unlocking and rerolling.
    /// </summary>
    [HideInInspector]
    public static int currentSkinDebris = 30;
    #endregion
    #endregion

    #endregion

    #region Init

    /// <summary>
    /// Snapshots of the base stats, taken from myfuwen by StartPlayerValue. InitPlyaerValue copies
    /// them back into the live numPlayer fields before skin factors are applied. Without that
    /// reset, each SkinEffect call would multiply already multiplied values. They stay 0 until
    /// StartPlayerValue runs.
    /// </summary>
    [HideInInspector]
    public static float init_numPlayer1_MaxlifeValue;
    [HideInInspector]
    public static float init_numPlayer1_lifeRecoverSpeed;
    [HideInInspector]
    public static float init_numPlayer1_crossnumber;
    [HideInInspector]
    public static float init_numPlayer1_wuditime;
    [HideInInspector]
    public static float init_numPlayer1_bairenskill;
    [HideInInspector]
    public static float init_numPlayer1_skillRecoverSpeed;
    [HideInInspector]
    public static float init_numPlayer2_MaxlifeValue;
    [HideInInspector]
    public static float init_numPlayer2_lifeRecoverSpeed;
    [HideInInspector]
    public static float init_numPlayer2_crossnumber;
    [HideInInspector]
    public static float init_numPlayer2_wuditime;
    [HideInInspector]
    public static float init_numPlayer2_daokuangskill;
    [HideInInspector]
    public static float init_numPlayer2_skillRecoverSpeed;
    [HideInInspector]
    public static float init_numPlayer3_MaxlifeValue;
    [HideInInspector]

    public static float init_numPlayer3_lifeRecoverSpeed;
    [HideInInspector]
    public static float init_numPlayer3_crossnumber;
    [HideInInspector]
    public static float init_numPlayer3_wuditime;
    [HideInInspector]
    public static float init_numPlayer3_xuejiskill;
    [HideInInspector]
    public static float init_numPlayer3_skillRecoverSpeed;
    #endregion
    #region Value
    /// <summary>
    /// These live stats are what the skin and weapon methods multiply or add to. The initializers
    /// here only hold until the first InitPlyaerValue call overwrites them with the init_
    /// snapshots.
    /// </summary>
    [HideInInspector]
    public static float numPlayer1_MaxlifeValue = 20;//玩家生命上限(1) {白刃}
    [HideInInspector]
    public static float numPlayer1_lifeRecoverSpeed = 1.5f;//玩家生命回复速度(2)
    [HideInInspector]
    public static float numPlayer1_crossnumber = 10;//穿越基础费用(3)
    [HideInInspector]
    public static float numPlayer1_wuditime = 4;//无敌持续时间s(4)
    [HideInInspector]
    public static float numPlayer1_bairenskill = 200;//白忍技能距离(5)
    [HideInInspector]
    public static float numPlayer1_skillRecoverSpeed = 0.5f;//技能恢复速度(6)

    [HideInInspector]
    public static float numPlayer2_MaxlifeValue = 20;
    [HideInInspector]
    public static float numPlayer2_lifeRecoverSpeed = 1.5f;
    [HideInInspector]
    public static float numPlayer2_crossnumber = 10;
    [HideInInspector]
    public static float numPlayer2_wuditime = 4;
    [HideInInspector]
    public static float numPlayer2_daokuangskill = 10;
    [HideInInspector]
    public static float numPlayer2_skillRecoverSpeed = 0.5f;

    [HideInInspector]
    public static float numPlayer3_MaxlifeValue = 20;
    [HideInInspector]
    public static float numPlayer3_lifeRecoverSpeed = 1.5f;
    [HideInInspector]
    public static float numPlayer3_crossnumber = 10;
    [HideInInspector]
    public static float numPlayer3_wuditime = 4;
    [HideInInspector]
    public static float numPlayer3_xuejiskill = 15;
    [HideInInspector]
    public static float numPlayer3_skillRecoverSpeed = 0.5f;
    #endregion

    #region 初始基础值时间 
    [HideInInspector]
    public static int dieNum;
    [HideInInspector]
    public static int missNum;

    #endregion

    #region Function
    /// <summary>
    /// Set by every Awake, so it refers to the most recently awakened instance. IosCheakPay passes
    /// it to the network request as the MonoBehaviour argument.
    /// </summary>
    static MonoBehaviour self;

    static UnityAction confirmAction1;
    static UnityAction cancelAction1;
    static UnityAction confirmAction2;
    static UnityAction cancelAction2;
    static UnityAction confirmAction3;
    static UnityAction cancelAction3;
    static CallBackDelegate callBackDelegate;
    #endregion

    #region 换魂功能
    /// <summary>
    /// Because statics survive scene reloads, this flag lets Start apply offline tili recovery only
    /// once per run of the game.
    /// </summary>
    [HideInInspector]
    public static bool isLoadTili = false;
    /// <summary>
    /// Only the first instance to wake is passed to DontDestroyOnLoad. Later instances still run
    /// the rest of Awake, replace self, and increment the launch counter again.
    /// </summary>
    [HideInInspector]
    public static bool IsHaveUsed = false;
    /// <summary>
    /// Awake runs in a fixed order: launch counter, saved role choice and CurrentSkin, skin
    /// attribute lists, then unlock flags. LoadHuanHuaValue may call LoadHuaHuaZhuShuXIng, which
    /// reads label texts from Uimanager._instance, so that instance must already be set when this
    /// runs.
    /// </summary>
    void Awake()
    {
        self = this;
        if (!IsHaveUsed)
        {
            // Passing the component keeps its whole GameObject alive across scene loads.
            DontDestroyOnLoad(this);
            IsHaveUsed = true;
        }
        // Reads, increments and saves the counter on each Awake. A missing key reads as 0, so the
        // first launch stores 1.
        kaiyouxi_num = PlayerPrefs.GetInt("kaiyouxicishu");
        kaiyouxi_num++;
        PlayerPrefs.SetInt("kaiyouxicishu", kaiyouxi_num);

        LoadPlayerSelect();
        LoadHuanHuaValue();

        //Json加载皮肤解锁判定
        if (PlayerPrefs.GetString("jiesuoSkin") != string.Empty)
        {
            // The saved JSON replaces the default nine-element array. Its length therefore comes
            // from the saved data.
            jiesuoSkin = JsonMapper.ToObject<bool[]>(PlayerPrefs.GetString("jiesuoSkin"));
        }
        else
        {
            // Only reached when nothing is saved. It unlocks the three default skins in the
            // existing nine-element array and writes nothing to PlayerPrefs.
            jiesuoSkin[(int)RoleSkin.baiRen_Normal0] = true;
            jiesuoSkin[(int)RoleSkin.daoKuang_Normal0] = true;
            jiesuoSkin[(int)RoleSkin.xueJi_Noraml0] = true;
        }
        Debug.Log(PlayerPrefs.GetString("jiesuoSkin") + " jiesuoSkin!!!!!!!!!!!!@@@@@@@@@@@@@@@@@@@@" + jiesuoSkin[(int)RoleSkin.baiRen_Normal0]);

    }

    // Use this for initialization
    void Start()
    {

        // Reset on every Start, so the effect setting does not carry over from an earlier scene.
        closeEffect = false;
        // Defaults to a full 20 when no value has been saved yet.
        tili = PlayerPrefs.GetInt("tili", 20);
        // Trace: getAscendingIndex turns {1, 2, 500, 300, 200, 600} into ranks {1, 2, 5, 4, 3, 6}.
        // Rank 1 sits at position 0, and CreatWeaponContent(0) returns an empty string, so the log
        // shows only the suffix text.
        int[] testArrary = { 1, 2, 500, 300, 200, 600 };
        Debug.Log(CreatWeapon(1, testArrary) + "CreatWeapon(1,testArrary)");
        // Must come before any SkinEffect call. InitPlyaerValue copies from the init_ snapshots
        // this fills, and they are zero until then.
        StartPlayerValue();
        iswuxiantili = ObscuredPrefs.GetBool("iswuxiantili");

        isremoveAd = ObscuredPrefs.GetBool("isremoveAd");
        //礼物领取时间
        isLiWuTime = (long)PlayerPrefs.GetFloat("isLiWuTime");

        // The stored value is the start time of the last recovery wait. 0 means no wait was
        // pending.
        lastRecoverTiliTime = (long)PlayerPrefs.GetFloat("lastRecoverTiliTime");
        if (lastRecoverTiliTime != 0)
        {
            if (!isLoadTili)
            {
                // Runs only when the clock has moved forward since the saved start.
                if (getCurrentTime() - lastRecoverTiliTime > 0f)
                {
                    // Each full 120 seconds away grants one point. Example: tili 10 with 250
                    // seconds elapsed adds 250/120 = 2, giving 12. Example: tili 15 with 700
                    // seconds elapsed would reach 20 or more, so tili is capped at 20 and the
                    // saved start is cleared.
                    if ((int)tili + (int)((getCurrentTime() - lastRecoverTiliTime) / 120) >= 20)
                    {
                        tili = 20;
                        lastRecoverTiliTime = 0;
                    }
                    else
                    {
                        tili += (int)((getCurrentTime() - lastRecoverTiliTime) / 120);
                    }
                    // After the uncapped branch this holds the elapsed seconds rather than a
                    // timestamp. SetRecoverTiliTime uses the remainder modulo 120. With 250
                    // elapsed, 10 seconds count toward the next point, which becomes due in 110
                    // seconds.
                    lastRecoverTiliTime = getCurrentTime() - lastRecoverTiliTime;
                }
                else
                {
                    // When the current time is not later than the saved start, this leaves the
                    // non-negative difference (saved start minus now).
                    lastRecoverTiliTime -= getCurrentTime();
                }
                isLoadTili = true;
            }

        }
        Debug.Log("之前的时间=" + lastRecoverTiliTime);


        // Both fields start from the same saved total, and addtime then advances curentgametime
        // from there.
        gametime = PlayerPrefs.GetFloat("gametime");
        curentgametime = PlayerPrefs.GetFloat("gametime");
        //首次无敌恢复
        frist_wudi = PlayerPrefs.GetInt("frist_wudi", 0);
        //首次卷轴恢复
        frist_juanzhou = PlayerPrefs.GetInt("frist_juanzhou", 0);
        //首次血瓶恢复
        frist_xueping = PlayerPrefs.GetInt("frist_xueping", 0);
        frist_fly = PlayerPrefs.GetInt("frist_fly", 0);

        // Copied from the loaded user record on loadscence, which must already be populated when
        // this Start runs.
        hunhuonum = loadscence.myuser.userhunhuonum;
        // Fragments use plain PlayerPrefs under "suipiannum". SaveSuiPianNum writes the same key.
        suiPianNum = PlayerPrefs.GetInt("suipiannum");

        #region 历史
        // Each score reads 0 when its ObscuredPrefs key is missing.
        timeModMaxScore = ObscuredPrefs.GetInt("timeModMaxScore");

        xueLianBaiRenScore = ObscuredPrefs.GetInt("xueLianBaiRenScore");
        xueLianDaoKuangScore = ObscuredPrefs.GetInt("xueLianDaoKuangScore");
        xueLianXueJiScore = ObscuredPrefs.GetInt("xueLianXueJiScore");

        xueLianBaiQiScore = ObscuredPrefs.GetInt("xueLianBaiQiScore");
        xueLianWuMianScore = ObscuredPrefs.GetInt("xueLianWuMianScore");
        xueLianTuFuScore = ObscuredPrefs.GetInt("xueLianTuFuScore");
        xueLianSiShenScore = ObscuredPrefs.GetInt("xueLianSiShenScore");
        xueLianBailingScore = ObscuredPrefs.GetInt("xueLianBailingScore");
        xueLianHeiGuaFuScore = ObscuredPrefs.GetInt("xueLianHeiGuaFuScore");

        Debug.Log(timeModMaxScore + "!!!!!!!!!!!!!!timeModMaxScore!!!!!!!!!!!!!!");
        Debug.Log(xueLianDaoKuangScore + "GameSetting.xueLianDaoKuangScore");

        #endregion


        #region 测试BUG
        if (!IsGameTimer)
        {
            // Schedules addtime by method name: the first call after one second, then one call per
            // second.
            InvokeRepeating("addtime", 1, 1);
            IsGameTimer = true;
        }
        #endregion
        // Restores the boss timer, mode index and flags saved by OnWinBoss and BossShouLieComplte.
        InitBossData();



    }

    /// <summary>
    /// The ObscuredInt is stored as a plain int, so the saved value is not obscured.
    /// </summary>
    public static void SaveTiliNum()
    {
        PlayerPrefs.SetInt("tili", tili);
    }

    public static void SaveSuiPianNum()
    {
        PlayerPrefs.SetInt("suipiannum", suiPianNum);
    }

    /// <summary>
    /// Runs at the fixed physics rate rather than per frame. Each step copies the second counter
    /// and checks whether a tili point is due.
    /// </summary>
    void FixedUpdate()
    {
        gametime = curentgametime;
        #region 体力恢复推送
        JudgeRecoverTiliTime();
        #endregion
    }

    #region 游戏时间计时
    /// <summary>
    /// Called once per second by the InvokeRepeating in Start. The counter is a float, so it keeps
    /// whole-second steps.
    /// </summary>
    public void addtime()
    {
        curentgametime += 1;
    }
    #endregion
    /// <summary>
    /// Only while daokuang is the selected role and scene build index 1 is active, this plays one
    /// of three lightning effects every 1.5 seconds. It re-picks an index that matches the previous
    /// one.
    /// </summary>
    void Update()
    {
        if (daokuangistrue)
        {
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                time += Time.deltaTime;
                if (time >= 1.5f)
                {
                    // Integer Random.Range excludes the upper bound, so this picks 0, 1 or 2.
                    int rd = UnityEngine.Random.Range(0, 3);
                    if (rd == rand)
                    {
                        if (rand == 0)
                        {
                            // With integer arguments, Random.Range(1, 2) always returns 1. A
                            // repeated 0 therefore becomes 1, a repeated 1 becomes 2, and a
                            // repeated 2 becomes 1.
                            rd = UnityEngine.Random.Range(1, 2);
                        }
                        else if (rand == 1)
                        {
                            rd = 2;
                        }
                        else if (rand == 2)
                        {
                            rd = 1;
                        }
                    }
                    // Requires shandian to have at least three entries.
                    Uimanager._instance.shandian[rd].Play();
                    time = 0;
                    rand = rd;
                }
            }
        }


    }
    #region 选择角色


    #region 选择角色按钮
    /// <summary>
    /// Bairen needs no unlock check and is selectable at all times. The handler rewires the skin
    /// arrows, toggles the highlight objects, sets bairen as the selected role, persists that
    /// choice, fills the info panel, and finally shows the equipped bairen skin through
    /// OnCheakSkin.
    /// </summary>
    public void OnBaiRenButtonDown()
    {
        Debug.Log("bairren");
        Uimanager._instance.skinJieSuoDangBan.gameObject.SetActive(false);
        // Clearing first stops a previous role's arrow handlers from firing alongside the new
        // ones. RemoveAllListeners only removes listeners added from script, not ones assigned in
        // the Inspector.
        Uimanager._instance.button_nextSkin.onClick.RemoveAllListeners();
        Uimanager._instance.button_lastSkin.onClick.RemoveAllListeners();
        Uimanager._instance.button_nextSkin.onClick.AddListener(OnBaiRenChangeNextSkin);
        Uimanager._instance.button_lastSkin.onClick.AddListener(OnBaiRenChangeLastSkin);


        Uimanager._instance.weijisuodangmemu.SetActive(false);
        Uimanager._instance.xuejijiesuo.SetActive(false);
        Uimanager._instance.daokuangjiesuo.SetActive(false);
        // The six paizitexiao objects follow a fixed on/off pattern for each role. The daokuang
        // and xueji handlers set their own patterns.
        Uimanager._instance.paizitexiao[0].SetActive(true);
        Uimanager._instance.paizitexiao[1].SetActive(false);
        Uimanager._instance.paizitexiao[2].SetActive(false);
        Uimanager._instance.paizitexiao[3].SetActive(false);
        Uimanager._instance.paizitexiao[4].SetActive(true);
        Uimanager._instance.paizitexiao[5].SetActive(true);
        Uimanager._instance.au_anniu.Play();

        Uimanager._instance.playermemuanimator.Play("playerMemuAnim", 0, -1);
        bairenistrue = true;
        daokuangistrue = false;
        xuejiistrue = false;
        // Persisted as three 0/1 ints that LoadPlayerSelect reads on the next Awake.
        SavePlayerSelect(1, 0, 0);
        string jianjieStr = Uimanager._instance.playerjianjie[0].text;
        Uimanager._instance.setPlayerjianjie(Uimanager._instance.playertitleshuzu[0].text, jianjieStr, Uimanager._instance.playertianfu[0].text);
        Uimanager._instance.bairenmemu.SetActive(true);
        Uimanager._instance.daokuangmemu.SetActive(false);
        Uimanager._instance.xuejimemu.SetActive(false);

        Uimanager._instance.GetComponent<Camera>().backgroundColor = Uimanager._instance.backgroundcolor[0];
        Uimanager._instance.bairenfuwen.SetActive(true);
        Uimanager._instance.daokuangfuwen.SetActive(false);
        Uimanager._instance.xuejifuwen.SetActive(false);


        Uimanager._instance.player1choseAnim.SetBool("bairenbtn", true);
        Uimanager._instance.player2choseAnim.SetBool("daokuangbtn", false);
        Uimanager._instance.player3choseAnim.SetBool("xuejibtn", false);
        // Arguments are the role index followed by the block's maximum and minimum RoleSkin
        // values. Here that is 0, then bairen's 2 and 0.
        OnCheakSkin(0, (int)RoleSkin.baiRen_BaiQi2, (int)RoleSkin.baiRen_Normal0);
    }
    /// <summary>
    /// With jiesuo_num 0 the lock panels are shown and the selection flags and saved choice stay
    /// unchanged. The arrow listeners, info text, role menus, background and OnCheakSkin still
    /// switch to daokuang in both cases. OnCheakSkin calls SkinEffect, which recomputes stats for
    /// whichever role flag is still set.
    /// </summary>
    public void OnDaoKuangButtonDown()
    {
        Uimanager._instance.skinJieSuoDangBan.gameObject.SetActive(false);
        // Daokuang counts as unlocked for any jiesuo_num other than 0.
        if (jiesuo_num == 0)
        {
            Uimanager._instance.daokuangjiesuo.SetActive(true);
            Uimanager._instance.xuejijiesuo.SetActive(false);
            Uimanager._instance.weijisuodangmemu.SetActive(true);
        }
        else
        {
            Uimanager._instance.xuejijiesuo.SetActive(false);
            Uimanager._instance.weijisuodangmemu.SetActive(false);
            Uimanager._instance.paizitexiao[0].SetActive(false);
            Uimanager._instance.paizitexiao[1].SetActive(true);
            Uimanager._instance.paizitexiao[2].SetActive(false);
            Uimanager._instance.paizitexiao[3].SetActive(true);
            Uimanager._instance.paizitexiao[4].SetActive(false);
            Uimanager._instance.paizitexiao[5].SetActive(true);
            Uimanager._instance.au_anniu.Play();
            daokuangistrue = true;
            bairenistrue = false;
            xuejiistrue = false;
            SavePlayerSelect(0, 1, 0);
            Uimanager._instance.player1choseAnim.SetBool("bairenbtn", false);
            Uimanager._instance.player2choseAnim.SetBool("daokuangbtn", true);
            Uimanager._instance.player3choseAnim.SetBool("xuejibtn", false);
        }
        Uimanager._instance.button_nextSkin.onClick.RemoveAllListeners();
        Uimanager._instance.button_lastSkin.onClick.RemoveAllListeners();
        Uimanager._instance.button_nextSkin.onClick.AddListener(OnDaoKuangChangeNextSkin);
        Uimanager._instance.button_lastSkin.onClick.AddListener(OnDaoKuangChangeLastSkin);
        Uimanager._instance.playermemuanimator.Play("playerMemuAnim", 0, -1);

        string jianjieStr = Uimanager._instance.playerjianjie[1].text;
        Uimanager._instance.setPlayerjianjie(Uimanager._instance.playertitleshuzu[1].text, jianjieStr, Uimanager._instance.playertianfu[1].text);
        Uimanager._instance.bairenmemu.SetActive(false);
        Uimanager._instance.daokuangmemu.SetActive(true);
        Uimanager._instance.xuejimemu.SetActive(false);

        Uimanager._instance.GetComponent<Camera>().backgroundColor = Uimanager._instance.backgroundcolor[1];
        Uimanager._instance.bairenfuwen.SetActive(false);
        Uimanager._instance.daokuangfuwen.SetActive(true);
        Uimanager._instance.xuejifuwen.SetActive(false);
        OnCheakSkin(1, (int)RoleSkin.daoKuang_SiShen2, (int)RoleSkin.daoKuang_Normal0);
    }
    /// <summary>
    /// Xueji needs jiesuo_num of 2 or more. Unlike the daokuang handler, the arrow listeners are
    /// rewired only inside the unlocked branch. While xueji is locked, the arrows keep the previous
    /// role's handlers.
    /// </summary>
    public void OnXueJiButtonDown()
    {
        Uimanager._instance.skinJieSuoDangBan.gameObject.SetActive(false);
        if (jiesuo_num == 0 || jiesuo_num == 1)
        {
            Uimanager._instance.xuejijiesuo.SetActive(true);
            Uimanager._instance.daokuangjiesuo.SetActive(false);
            Uimanager._instance.weijisuodangmemu.SetActive(true);
        }
        else
        {
            Uimanager._instance.paizitexiao[0].SetActive(false);
            Uimanager._instance.paizitexiao[1].SetActive(false);
            Uimanager._instance.paizitexiao[2].SetActive(true);
            Uimanager._instance.paizitexiao[3].SetActive(true);
            Uimanager._instance.paizitexiao[4].SetActive(true);
            Uimanager._instance.paizitexiao[5].SetActive(false);
            Uimanager._instance.au_anniu.Play();
            xuejiistrue = true;
            bairenistrue = false;
            daokuangistrue = false;
            SavePlayerSelect(0, 0, 1);

            Uimanager._instance.button_nextSkin.onClick.RemoveAllListeners();
            Uimanager._instance.button_lastSkin.onClick.RemoveAllListeners();
            Uimanager._instance.button_nextSkin.onClick.AddListener(OnXueJiChangeNextSkin);
            Uimanager._instance.button_lastSkin.onClick.AddListener(OnXueJiChangeLastSkin);

            Uimanager._instance.player1choseAnim.SetBool("bairenbtn", false);
            Uimanager._instance.player2choseAnim.SetBool("daokuangbtn", false);
            Uimanager._instance.player3choseAnim.SetBool("xuejibtn", true);
        }
        Uimanager._instance.playermemuanimator.Play("playerMemuAnim", 0, -1);
        string jianjieStr = Uimanager._instance.playerjianjie[2].text;
        Uimanager._instance.setPlayerjianjie(Uimanager._instance.playertitleshuzu[2].text, jianjieStr, Uimanager._instance.playertianfu[2].text);
        Uimanager._instance.bairenmemu.SetActive(false);
        Uimanager._instance.daokuangmemu.SetActive(false);
        Uimanager._instance.xuejimemu.SetActive(true);

        Uimanager._instance.GetComponent<Camera>().backgroundColor = Uimanager._instance.backgroundcolor[2];
        Uimanager._instance.bairenfuwen.SetActive(false);
        Uimanager._instance.daokuangfuwen.SetActive(false);
        Uimanager._instance.xuejifuwen.SetActive(true);


        OnCheakSkin(2, (int)RoleSkin.xueJi_HeiGuaFu2, (int)RoleSkin.xueJi_Noraml0);
    }
    #endregion


    #region 皮肤切换和皮肤检测功能
    /// <summary>
    /// Each of these six wrappers forwards its role's animatorRole index together with its RoleSkin
    /// block bounds (bairen 0..2, daokuang 3..5, xueji 6..8) to the shared next or previous
    /// routine.
    /// </summary>
    public static void OnBaiRenChangeNextSkin()
    {
        OnChangeNextSkin(0, (int)RoleSkin.baiRen_BaiQi2, (int)RoleSkin.baiRen_Normal0);

    }
    public static void OnBaiRenChangeLastSkin()
    {
        OnChangeLastSkin(0, (int)RoleSkin.baiRen_BaiQi2, (int)RoleSkin.baiRen_Normal0);

    }
    public static void OnDaoKuangChangeNextSkin()
    {
        OnChangeNextSkin(1, (int)RoleSkin.daoKuang_SiShen2, (int)RoleSkin.daoKuang_Normal0);
    }
    public static void OnDaoKuangChangeLastSkin()
    {
        OnChangeLastSkin(1, (int)RoleSkin.daoKuang_SiShen2, (int)RoleSkin.daoKuang_Normal0);

    }

    public static void OnXueJiChangeNextSkin()
    {
        OnChangeNextSkin(2, (int)RoleSkin.xueJi_HeiGuaFu2, (int)RoleSkin.xueJi_Noraml0);

    }

    public static void OnXueJiChangeLastSkin()
    {
        OnChangeLastSkin(2, (int)RoleSkin.xueJi_HeiGuaFu2, (int)RoleSkin.xueJi_Noraml0);

    }

    /// <summary>
    /// Finds the first visible skin model in the role's block, hides it and shows the next one,
    /// wrapping from the last back to the default. The lock overlay is shown first and hidden again
    /// only if the newly shown skin is unlocked. An unlocked skin also becomes the equipped one and
    /// is saved. If no model in the block is active, the loop changes nothing beyond the sound and
    /// the overlay.
    /// </summary>
    public static void OnChangeNextSkin(int roleName, int roleSkinMaxNum, int roleSkinMinNum)
    {
        Uimanager._instance.au_anniu.Play();
        Uimanager._instance.skinJieSuoDangBan.SetActive(true);
        // The loop breaks after handling the first active model, so at most one step happens per
        // click.
        for (int i = roleSkinMinNum; i <= roleSkinMaxNum; i++)
        {
            Debug.Log(roleSkinMinNum + "roleSkinMinNum");
            if (Uimanager._instance.skinRole[i].activeInHierarchy)
            {
                Debug.Log(i + "Next");
                if (i == roleSkinMaxNum)
                {
                    Uimanager._instance.button_UpgradeSkin.transform.GetChild(0).GetComponent<Text>().text = Uimanager._instance.jiefeng.text;
                    // Wrap case. Subtracting the block width moves from the last index back to the
                    // first. For daokuang: 5 - (5 - 3) = 3.
                    Uimanager._instance.animatorRole[roleName].avatar = Uimanager._instance.avatarRole[i - (roleSkinMaxNum - roleSkinMinNum)];
                    Uimanager._instance.skinRole[i].SetActive(false);
                    Uimanager._instance.skinRole[i - (roleSkinMaxNum - roleSkinMinNum)].SetActive(true);
                    jiesuoSkinNum = i - (roleSkinMaxNum - roleSkinMinNum);
                    Debug.Log(jiesuoSkin[jiesuoSkinNum] + "  jiesuoSkin[jiesuoSkinNum]  " + jiesuoSkinNum);
                    // Only an unlocked skin is equipped. A locked one is merely displayed with the
                    // overlay and the unlock label on the button.
                    if (jiesuoSkin[jiesuoSkinNum])
                    {
                        // Clearing the whole block before setting one entry keeps exactly one
                        // equipped skin per role.
                        for (int j = roleSkinMinNum; j <= roleSkinMaxNum; j++)
                        {
                            CurrentSkin[j] = false;
                        }
                        Uimanager._instance.skinJieSuoDangBan.SetActive(false);
                        CurrentSkin[jiesuoSkinNum] = true;
                        PlayerPrefs.SetString("currentSkin", JsonMapper.ToJson(CurrentSkin));
                        // Recomputes the live stats from the new CurrentSkin before the attribute
                        // texts are refreshed.
                        SkinEffect();
                        Uimanager._instance.button_UpgradeSkin.transform.GetChild(0).GetComponent<Text>().text = Uimanager._instance.huanHua.text;
                    }
                    // The wrap always lands on a default skin. Default skins show the role's intro
                    // and talent text and hide the upgrade button and attribute panel, because
                    // they carry no attribute strings.
                    if (jiesuoSkinNum == (int)RoleSkin.baiRen_Normal0)
                    {
                        Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[jiesuoSkinNum].text, Uimanager._instance.playerjianjie[0].text, Uimanager._instance.playerSkinTalent[jiesuoSkinNum].text);

                        Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(false);
                        Uimanager._instance.skinValue.SetActive(false);
                    }
                    if (jiesuoSkinNum == (int)RoleSkin.daoKuang_Normal0)
                    {
                        Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[jiesuoSkinNum].text, Uimanager._instance.playerjianjie[1].text, Uimanager._instance.playerSkinTalent[jiesuoSkinNum].text);


                        Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(false);
                        Uimanager._instance.skinValue.SetActive(false);
                    }
                    if (jiesuoSkinNum == (int)RoleSkin.xueJi_Noraml0)
                    {
                        Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[jiesuoSkinNum].text, Uimanager._instance.playerjianjie[2].text, Uimanager._instance.playerSkinTalent[jiesuoSkinNum].text);


                        Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(false);
                        Uimanager._instance.skinValue.SetActive(false);

                    }
                    skinHuanHuaQieHuan();
                    break;
                }
                else
                {
                    Uimanager._instance.button_UpgradeSkin.transform.GetChild(0).GetComponent<Text>().text = Uimanager._instance.jiefeng.text;
                    // Forward step: the next index in the block, which in this branch is never the
                    // default skin.
                    Uimanager._instance.animatorRole[roleName].avatar = Uimanager._instance.avatarRole[i + 1];
                    Uimanager._instance.skinRole[i].SetActive(false);
                    Uimanager._instance.skinRole[i + 1].SetActive(true);
                    jiesuoSkinNum = i + 1;
                    Debug.Log(jiesuoSkin[jiesuoSkinNum] + "  jiesuoSkin[jiesuoSkinNum]  " + jiesuoSkinNum);
                    //检测是否解锁

                    if (jiesuoSkin[jiesuoSkinNum] == true)
                    {
                        for (int j = roleSkinMinNum; j <= roleSkinMaxNum; j++)
                        {
                            CurrentSkin[j] = false;
                        }
                        Uimanager._instance.skinJieSuoDangBan.SetActive(false);
                        CurrentSkin[jiesuoSkinNum] = true;
                        Debug.Log(i + " CurrentSkin CurrentSkin[i]");
                        PlayerPrefs.SetString("currentSkin", JsonMapper.ToJson(CurrentSkin));
                        SkinEffect();
                        Uimanager._instance.button_UpgradeSkin.transform.GetChild(0).GetComponent<Text>().text = Uimanager._instance.huanHua.text;
                    }
                    // Non-default skins show only their title. The intro and talent fields are
                    // cleared.
                    Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[jiesuoSkinNum].text, string.Empty, string.Empty);

                    Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(true);
                    Uimanager._instance.skinValue.SetActive(true);
                    skinHuanHuaQieHuan();
                    break;
                }

            }

        }
    }
    /// <summary>
    /// Shows the equipped skin of a role and hides the other models in its block. For the equipped
    /// index it sets the avatar, panel texts and button label, then recomputes stats and refreshes
    /// attribute texts. If no flag in the block is true, every model is hidden and nothing else
    /// changes. If several flags are true, each of them is shown and processed in index order.
    /// </summary>
    public static void OnCheakSkin(int roleName, int roleSkinMaxNum, int roleSkinMinNum)
    {
        for (int i = roleSkinMinNum; i <= roleSkinMaxNum; i++)
        {
            Debug.Log(CurrentSkin[i] + " CurrentSkin[i] " + i);
            if (CurrentSkin[i])
            {
                Uimanager._instance.animatorRole[roleName].avatar = Uimanager._instance.avatarRole[i];
                Uimanager._instance.skinRole[i].SetActive(true);

                // Set first for a non-default skin. The checks below overwrite this with the full
                // intro and talent when the index is a default skin.
                Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[i].text, string.Empty, string.Empty);

                Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(true);
                Uimanager._instance.skinValue.SetActive(true);
                if (i == (int)RoleSkin.baiRen_Normal0)
                {
                    Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[i].text, Uimanager._instance.playerjianjie[0].text, Uimanager._instance.playerSkinTalent[i].text);

                    Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(false);
                    Uimanager._instance.skinValue.SetActive(false);
                }
                if (i == (int)RoleSkin.daoKuang_Normal0)
                {
                    Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[i].text, Uimanager._instance.playerjianjie[1].text, Uimanager._instance.playerSkinTalent[i].text);

                    Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(false);
                    Uimanager._instance.skinValue.SetActive(false);
                }
                if (i == (int)RoleSkin.xueJi_Noraml0)
                {
                    Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[i].text, Uimanager._instance.playerjianjie[2].text, Uimanager._instance.playerSkinTalent[i].text);

                    Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(false);
                    Uimanager._instance.skinValue.SetActive(false);
                }
                Uimanager._instance.button_UpgradeSkin.transform.GetChild(0).GetComponent<Text>().text = Uimanager._instance.huanHua.text;
                SkinEffect();
                skinHuanHuaQieHuan();
            }
            else
            {
                Uimanager._instance.skinRole[i].SetActive(false);
            }

        }
    }

    /// <summary>
    /// Mirror of OnChangeNextSkin that steps backwards. From the block's first (default) index it
    /// wraps to the last index. Otherwise it moves to i - 1. Example for xueji: visible 6 goes to
    /// 8, and visible 7 goes to 6.
    /// </summary>
    public static void OnChangeLastSkin(int roleName, int roleSkinMaxNum, int roleSkinMinNum)
    {
        Debug.Log(roleName + " roleName" + roleSkinMaxNum + " roleSkinMaxNum" + roleSkinMinNum + " roleSkinMinNum");
        Uimanager._instance.au_anniu.Play();
        Uimanager._instance.skinJieSuoDangBan.SetActive(true);
        for (int i = roleSkinMinNum; i <= roleSkinMaxNum; i++)
        {
            if (Uimanager._instance.skinRole[i].gameObject.activeInHierarchy)
            {
                // The wrap target is the block maximum, which is never a default skin, so this
                // branch needs no default-skin checks.
                if (i == roleSkinMinNum)
                {
                    Debug.Log(i + "Last");
                    Uimanager._instance.button_UpgradeSkin.transform.GetChild(0).GetComponent<Text>().text = Uimanager._instance.jiefeng.text;
                    Uimanager._instance.animatorRole[roleName].avatar = Uimanager._instance.avatarRole[roleSkinMaxNum];
                    Uimanager._instance.skinRole[i].SetActive(false);
                    Uimanager._instance.skinRole[roleSkinMaxNum].SetActive(true);
                    jiesuoSkinNum = roleSkinMaxNum;
                    if (jiesuoSkin[jiesuoSkinNum])
                    {
                        for (int j = roleSkinMinNum; j <= roleSkinMaxNum; j++)
                        {
                            CurrentSkin[j] = false;
                        }
                        Uimanager._instance.skinJieSuoDangBan.SetActive(false);
                        CurrentSkin[jiesuoSkinNum] = true;
                        PlayerPrefs.SetString("currentSkin", JsonMapper.ToJson(CurrentSkin));
                        SkinEffect();
                        Uimanager._instance.button_UpgradeSkin.transform.GetChild(0).GetComponent<Text>().text = Uimanager._instance.huanHua.text;
                    }
                    Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[jiesuoSkinNum].text, string.Empty, string.Empty);

                    Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(true);
                    Uimanager._instance.skinValue.SetActive(true);
                    skinHuanHuaQieHuan();
                    break;
                }
                else
                {
                    Debug.Log(i + "Last2");
                    Uimanager._instance.button_UpgradeSkin.transform.GetChild(0).GetComponent<Text>().text = Uimanager._instance.jiefeng.text;
                    Uimanager._instance.animatorRole[roleName].avatar = Uimanager._instance.avatarRole[i - 1];
                    Uimanager._instance.skinRole[i].SetActive(false);
                    Uimanager._instance.skinRole[i - 1].SetActive(true);
                    jiesuoSkinNum = i - 1;
                    if (jiesuoSkin[jiesuoSkinNum] == true)
                    {
                        for (int j = roleSkinMinNum; j <= roleSkinMaxNum; j++)
                        {
                            CurrentSkin[j] = false;
                        }
                        Uimanager._instance.skinJieSuoDangBan.SetActive(false);
                        CurrentSkin[jiesuoSkinNum] = true;
                        PlayerPrefs.SetString("currentSkin", JsonMapper.ToJson(CurrentSkin));
                        SkinEffect();
                        Uimanager._instance.button_UpgradeSkin.transform.GetChild(0).GetComponent<Text>().text = Uimanager._instance.huanHua.text;
                    }
                    Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[jiesuoSkinNum].text, string.Empty, string.Empty);

                    Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(true);
                    Uimanager._instance.skinValue.SetActive(true);
                    // Stepping back from index min + 1 lands on the default skin, which needs the
                    // full intro and a hidden upgrade button.
                    if (jiesuoSkinNum == (int)RoleSkin.baiRen_Normal0)
                    {
                        Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[jiesuoSkinNum].text, Uimanager._instance.playerjianjie[0].text, Uimanager._instance.playerSkinTalent[jiesuoSkinNum].text);

                        Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(false);
                        Uimanager._instance.skinValue.SetActive(false);
                    }
                    if (jiesuoSkinNum == (int)RoleSkin.daoKuang_Normal0)
                    {
                        Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[jiesuoSkinNum].text, Uimanager._instance.playerjianjie[1].text, Uimanager._instance.playerSkinTalent[jiesuoSkinNum].text);


                        Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(false);
                        Uimanager._instance.skinValue.SetActive(false);
                    }
                    if (jiesuoSkinNum == (int)RoleSkin.xueJi_Noraml0)
                    {
                        Uimanager._instance.setPlayerjianjie(Uimanager._instance.playerSkinTitle[jiesuoSkinNum].text, Uimanager._instance.playerjianjie[2].text, Uimanager._instance.playerSkinTalent[jiesuoSkinNum].text);


                        Uimanager._instance.button_UpgradeSkin.gameObject.SetActive(false);
                        Uimanager._instance.skinValue.SetActive(false);

                    }
                    skinHuanHuaQieHuan();
                    break;
                }

            }

        }
    }
    #endregion

    #region 解锁升级皮肤
    /// <summary>
    /// Charges currentSkinDebris fragments, then acts on the skin shown in the carousel
    /// (jiesuoSkinNum). A locked skin is unlocked, equipped and saved. An already unlocked skin
    /// gets an attribute reroll through OnHuanHuaButtonDown. Example: 45 fragments with a cost of
    /// 30 leaves 15 in either case.
    /// </summary>
    public void OnUpgradeSkinButtonDown()
    {
        if (suiPianNum >= currentSkinDebris)
        {
            Uimanager._instance.huanHua_texiao.Play();
            Uimanager._instance.au_huodegaojifuwen.Play();
            // The cost is deducted before the locked/unlocked split, so both paths pay the same
            // price.
            suiPianNum -= currentSkinDebris;
            Uimanager._instance.suiPian_Num_Text.text = suiPianNum.ToString();
            if (!jiesuoSkin[jiesuoSkinNum])
            {

                jiesuoSkin[jiesuoSkinNum] = true;
                //切换已解锁的皮肤
                Uimanager._instance.skinJieSuoDangBan.SetActive(false);
                //通用皮肤
                SaveSuiPianNum();
                // The RoleSkin range tells which role block the unlocked skin belongs to, so only
                // that role's equipped flags are cleared.
                if (jiesuoSkinNum <= (int)RoleSkin.baiRen_BaiQi2 && jiesuoSkinNum >= (int)RoleSkin.baiRen_Normal0)
                {
                    for (int i = (int)RoleSkin.baiRen_Normal0; i <= (int)RoleSkin.baiRen_BaiQi2; i++)
                    {

                        CurrentSkin[i] = false;
                        Debug.Log(i + " CurrentSkin[i]");
                    }
                }
                if (jiesuoSkinNum <= (int)RoleSkin.daoKuang_SiShen2 && jiesuoSkinNum >= (int)RoleSkin.daoKuang_Normal0)
                {
                    for (int i = (int)RoleSkin.daoKuang_Normal0; i <= (int)RoleSkin.daoKuang_SiShen2; i++)
                    {
                        CurrentSkin[i] = false;
                    }
                }
                if (jiesuoSkinNum <= (int)RoleSkin.xueJi_HeiGuaFu2 && jiesuoSkinNum >= (int)RoleSkin.xueJi_Noraml0)
                {
                    for (int i = (int)RoleSkin.xueJi_Noraml0; i <= (int)RoleSkin.xueJi_HeiGuaFu2; i++)
                    {
                        CurrentSkin[i] = false;
                    }
                }
                CurrentSkin[jiesuoSkinNum] = true;
                // Both arrays are written as JSON, using the keys that Awake and LoadPlayerSelect
                // read.
                PlayerPrefs.SetString("currentSkin", JsonMapper.ToJson(CurrentSkin));
                PlayerPrefs.SetString("jiesuoSkin", JsonMapper.ToJson(jiesuoSkin));
                Debug.Log("已解锁！！jiesuoSkinNum " + jiesuoSkinNum);
                //以解锁判定换魂
                Uimanager._instance.button_UpgradeSkin.transform.GetChild(0).GetComponent<Text>().text = Uimanager._instance.huanHua.text;
            }
            else
            {
                OnHuanHuaButtonDown();
            }


        }
        else
        {
            // With too few fragments nothing is deducted, and the tip panel shows the shortage
            // message.
            Uimanager._instance.tipPanel.SetActive(true);
            Uimanager._instance.tipPanel.GetComponent<TipPanel>().tipText.text = Uimanager._instance.meiYouZuGouPiFuSuiPian_text.text;
            Uimanager._instance.tipPanel.GetComponent<TipPanel>().ShowPanel();
        }




    }
    #endregion
    #endregion


    #region 游戏时间计算
    /// <summary>
    /// Splits the whole seconds in gametime into days, hours, minutes and seconds. Example: 90061
    /// gives 1 day, 3661 left, then 1 hour, 61 left, then 1 minute and 1 second, formatted as
    /// "01d01h01m01s". D2 pads to at least two digits, so counts above 99 simply print wider.
    /// </summary>
    public static string GetGameTime()
    {
        int day = (int)gametime / 86400;//秒到天
        int hour = ((int)gametime - day * 86400) / 3600;//秒到时
        int min = ((int)gametime - day * 86400 - hour * 3600) / 60;//秒到分
        int miao = ((int)gametime - day * 86400 - hour * 3600 - min * 60);//秒
        return string.Format("{0:D2}d{1:D2}h{2:D2}m{3:D2}s", day, hour, min, miao);
    }
    /// <summary>
    /// 根据多少秒把对应的结果写出来(汉字)
    /// </summary>
    /// <param name="gametime"></param>

    #region 获取具体时间
    public static string GetGameTimeTool(float gametime)
    {
        // For inputs under 86400, day is 0 and only hours and minutes reach the returned text.
        // Example: 150 seconds gives hour 0 and min2 2.5, so min is 2 and the result is "0", the
        // hour label, "2", the minute label and a trailing space.
        int day = (int)gametime / 86400;//秒到天
        int hour = ((int)gametime - day * 24) / 3600;//秒到时
        float min2 = ((gametime - day * 24 - hour * 3600) / 60);//秒到分
        int min = ((int)min2);//秒到分
        // A fractional minute below one rounds up to 1, so 30 seconds shows 1 minute. Exactly 0
        // seconds still shows 0.
        if (min2 > 0 && min2 < 1)
        {
            min = 1;
        }
        // The unit labels come from Uimanager texts, so the output follows whatever those Text
        // objects contain.
        return hour + Uimanager._instance.hour.text + min + Uimanager._instance.min.text + " ";
    }
    #endregion

    #endregion

    #region BossTime
    /// <summary>
    /// Starts the four-hour boss cooldown only when none is running (isBossStart false). It saves
    /// the start flag and the due time. Later calls leave an existing deadline untouched.
    /// </summary>
    public static void OnWinBoss()
    {
        // DateTime.Now is local time. This count of seconds since 1970 therefore includes the
        // device's UTC offset. Every timer here uses the same formula, so comparisons between them
        // stay consistent.
        System.TimeSpan cha = System.DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        long t = Convert.ToInt64(cha.TotalSeconds);
        if (isBossStart == false)
        {
            isBosstime = t + 14400;
            isBossStart = true;
            PlayerPrefs.SetInt("isBossStart", 1);
            PlayerPrefs.SetFloat("isBosstime", isBosstime);
        }
    }
    #endregion

    #region 金币体力恢复

    /// <summary>
    /// Unlike OnWinBoss, this resets the deadline to now plus four hours unconditionally and does
    /// not touch isBossStart.
    /// </summary>
    public static void SetIsBossTime()
    {
        System.TimeSpan cha = System.DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        long t = Convert.ToInt64(cha.TotalSeconds);
        isBosstime = t + 14400;
        PlayerPrefs.SetFloat("isBosstime", isBosstime);
    }

    /// <summary>
    /// 设置体力恢复时间
    /// </summary>
    public static void SetRecoverTiliTime()
    {

        System.TimeSpan cha = System.DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        long t = Convert.ToInt64(cha.TotalSeconds);
        // A value of 0 means no carried-over interval. In that case a full 120-second wait starts
        // and its start is saved, and Start reads it back after a restart.
        if (lastRecoverTiliTime == 0)
        {
            isRecoverTiliTime = t + 2 * 60;
            PlayerPrefs.SetFloat("lastRecoverTiliTime", t);
        }
        else
        {
            // Carried-over case. The remainder of the elapsed seconds shortens this wait. Example:
            // 250 elapsed gives 250 % 120 = 10, so the point is due in 110 seconds. Zeroing
            // afterwards makes the next wait start fresh and save its start time.
            isRecoverTiliTime = t + 120 - lastRecoverTiliTime % 120;
            lastRecoverTiliTime = 0;
        }
    }
    /// <summary>
    /// Called from every FixedUpdate. While tili is below 20 it schedules one due time per point.
    /// When that time passes it adds a point, clears the flag so the next call schedules another
    /// wait, and saves tili. At 20 or above nothing happens, and no start time is saved.
    /// </summary>
    public static void JudgeRecoverTiliTime()
    {
        if (tili < 20)
        {
            if (!isSetRecoverTiliTime)
            {
                SetRecoverTiliTime();
                isSetRecoverTiliTime = true;
            }
            // Compares against the current time on each call, so a long pause still grants only
            // one point per check.
            if (isRecoverTiliTime - getCurrentTime() <= 0)
            {
                tili++;
                isSetRecoverTiliTime = false;
                SaveTiliNum();
            }
        }

    }
    #endregion

    #region 道具时间计算

    //补给计时器
    public static void SetLiWuTime()
    {

        System.TimeSpan cha = System.DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        long t = Convert.ToInt64(cha.TotalSeconds);
        //6小时=21600秒
        isLiWuTime = t + 21600;
        // Stored with SetFloat and read back in Start with a cast to long.
        PlayerPrefs.SetFloat("isLiWuTime", isLiWuTime);
    }

    #endregion
    #region 各项任务NEW进度初始值,
    /// <summary>
    /// Shared clock for the tili timers. It uses the same local-time offset from 1970 as the boss
    /// and gift timers.
    /// </summary>
    public static long getCurrentTime()
    {
        System.TimeSpan cha = System.DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        return Convert.ToInt64(cha.TotalSeconds);
    }

    #region 成就值初始化
    /// <summary>
    /// Reads a task's currentvalue string and parses it as float. A null value is replaced by "0"
    /// in the task list and 0 is returned. The index must exist in taskManager.mytaskList. A
    /// non-numeric string makes float.Parse throw.
    /// </summary>
    public static float InitCurrentIntTaskValue(int i)
    {
        if (taskManager.mytaskList[i].currentvalue != null)
        {
            return float.Parse(taskManager.mytaskList[i].currentvalue);
        }
        else
        {
            taskManager.mytaskList[i].currentvalue = "0";
            return 0;
        }
    }
    #endregion

    #region 成就检测
    //历史成绩成就检测
    public static void CheakCurrentIntTaskValue(int i, int currentvalue, int targetvalue)
    {
        // Only a strictly larger value is stored. Example: 120 against 100 writes "120" and
        // rechecks task completion. 100 against 100 changes nothing.
        if (currentvalue > targetvalue)
        {
            taskManager.mytaskList[i].currentvalue = currentvalue.ToString();
            Debug.Log(taskManager.mytaskList[i].currentvalue);
            taskManager._instacnce.CheakTasksComplete();
        }
    }
    //历史成绩成就检测
    public static void CheakCurrentIntTaskValue2(int i, float currentvalue)
    {
        // Unlike the method above, this stores the value and rechecks completion without comparing
        // it to anything.
        taskManager.mytaskList[i].currentvalue = currentvalue.ToString();
        taskManager._instacnce.CheakTasksComplete();
    }
    #endregion
    #endregion




    #region 函数
    /// <summary>
    /// 初始化成就值
    /// </summary>
    public static void InitTaskValue()
    {
        // Slot mapping: 0 to 16 fill the fields in the order written. After those, slot 19 feeds
        // currentrelifenum, slot 21 feeds maxoncelevelnum, slot 17 feeds currentFWdestorynum and
        // slot 18 feeds jiesuo_num. Slot 20 is not read here. Any slot whose value is null is set
        // to "0" as a side effect.
        maxscore = InitCurrentIntTaskValue(0);
        maxlianji = InitCurrentIntTaskValue(1);
        currentFWnum = InitCurrentIntTaskValue(2);
        currentlevelnum = InitCurrentIntTaskValue(3);
        currentdaojunum = InitCurrentIntTaskValue(4);
        currenthunhuoshoujinum = InitCurrentIntTaskValue(5);
        currentBairenTime = InitCurrentIntTaskValue(6);
        currentDaokuangTime = InitCurrentIntTaskValue(7);
        currentXuejiTime = InitCurrentIntTaskValue(8);
        maxhavejznum = InitCurrentIntTaskValue(9);
        maxhavewdnum = InitCurrentIntTaskValue(10);
        maxhavexpnum = InitCurrentIntTaskValue(11);
        currentdienum = InitCurrentIntTaskValue(12);
        currentBRskillnum = InitCurrentIntTaskValue(13);
        currentDKskillnum = InitCurrentIntTaskValue(14);
        currentXJskillnum = InitCurrentIntTaskValue(15);
        maxlianjifor10s = InitCurrentIntTaskValue(16);
        currentrelifenum = InitCurrentIntTaskValue(19);
        maxoncelevelnum = InitCurrentIntTaskValue(21);
        currentFWdestorynum = InitCurrentIntTaskValue(17);
        jiesuo_num = InitCurrentIntTaskValue(18);

    }
    #endregion

    /// <summary>
    /// Stores each role as a 0/1 int. The role handlers pass exactly one 1.
    /// </summary>
    public void SavePlayerSelect(int bairen, int daokuang, int xueji)
    {
        PlayerPrefs.SetInt("bairenistrue", bairen);
        PlayerPrefs.SetInt("daokuangistrue", daokuang);
        PlayerPrefs.SetInt("xuejiistrue", xueji);
    }



    /// <summary>
    /// Restores the role flags and CurrentSkin from PlayerPrefs. Bairen defaults to 1 and the other
    /// two to 0, so a first run selects bairen.
    /// </summary>
    public void LoadPlayerSelect()
    {
        if (PlayerPrefs.GetInt("bairenistrue", 1) == 1)
        {
            bairenistrue = true;
        }
        else
        {
            bairenistrue = false;
        }
        if (PlayerPrefs.GetInt("daokuangistrue") == 1)
        {
            daokuangistrue = true;
        }
        else
        {
            daokuangistrue = false;
        }
        if (PlayerPrefs.GetInt("xuejiistrue") == 1)
        {
            xuejiistrue = true;
        }
        else
        {
            xuejiistrue = false;
        }
        Debug.Log(bairenistrue + " " + daokuangistrue + " " + xuejiistrue);

        
        
        Debug.Log(PlayerPrefs.GetString("currentSkin", string.Empty) + " PlayerPrefs.GetString");
        
            
            // With no saved skins, the three default skins are marked equipped in the existing
            // nine-element array.
            if (PlayerPrefs.GetString("currentSkin", string.Empty) == string.Empty)
            {
                CurrentSkin[(int)RoleSkin.baiRen_Normal0] = true;
                CurrentSkin[(int)RoleSkin.daoKuang_Normal0] = true;
                CurrentSkin[(int)RoleSkin.xueJi_Noraml0] = true;
            }
            else
            {
                // Saved JSON replaces the array, including its length.
                CurrentSkin = JsonMapper.ToObject<bool[]>(PlayerPrefs.GetString("currentSkin", string.Empty));
                for (int i = 0; i < CurrentSkin.Length; i++)//默认初始解锁皮肤
                {
                    if (CurrentSkin[i])
                    {
                        CurrentSkin = JsonMapper.ToObject<bool[]>(PlayerPrefs.GetString("currentSkin"));
                        break;
                    }
                    else
                    {
                        CurrentSkin[(int)RoleSkin.baiRen_Normal0] = true;
                        CurrentSkin[(int)RoleSkin.daoKuang_Normal0] = true;
                        CurrentSkin[(int)RoleSkin.xueJi_Noraml0] = true;
                    }
                }
            }

        
       }

    #region 初始化角色变量
    /// <summary>
    /// Copies every base stat for the three roles from myfuwen into the init_ fields. Start calls
    /// it once, and its values are what InitPlyaerValue later restores.
    /// </summary>
    public static void StartPlayerValue()
    {
        Debug.Log("StartPlayerValue~~~~~");

        init_numPlayer1_bairenskill = myfuwen.numPlayer1_bairenskill;
        init_numPlayer1_crossnumber = myfuwen.numPlayer1_crossnumber;
        init_numPlayer1_lifeRecoverSpeed = myfuwen.numPlayer1_lifeRecoverSpeed;
        init_numPlayer1_MaxlifeValue = myfuwen.numPlayer1_MaxlifeValue;
        init_numPlayer1_skillRecoverSpeed = myfuwen.numPlayer1_skillRecoverSpeed;
        init_numPlayer1_wuditime = myfuwen.numPlayer1_wuditime;

        init_numPlayer2_crossnumber = myfuwen.numPlayer2_crossnumber;
        init_numPlayer2_daokuangskill = myfuwen.numPlayer2_daokuangskill;
        init_numPlayer2_lifeRecoverSpeed = myfuwen.numPlayer2_lifeRecoverSpeed;
        init_numPlayer2_MaxlifeValue = myfuwen.numPlayer2_MaxlifeValue;
        init_numPlayer2_skillRecoverSpeed = myfuwen.numPlayer2_skillRecoverSpeed;
        init_numPlayer2_wuditime = myfuwen.numPlayer2_wuditime;

        init_numPlayer3_crossnumber = myfuwen.numPlayer3_crossnumber;
        init_numPlayer3_lifeRecoverSpeed = myfuwen.numPlayer3_lifeRecoverSpeed;
        init_numPlayer3_MaxlifeValue = myfuwen.numPlayer3_MaxlifeValue;
        init_numPlayer3_skillRecoverSpeed = myfuwen.numPlayer3_skillRecoverSpeed;
        init_numPlayer3_wuditime = myfuwen.numPlayer3_wuditime;
        init_numPlayer3_xuejiskill = myfuwen.numPlayer3_xuejiskill;
        Debug.Log(init_numPlayer1_bairenskill + "init_numPlayer1_bairenskill!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");


    }
    #endregion
    #region 初始化玩家数值
    /// <summary>
    /// Restores all eighteen live stats for the three roles from the init_ snapshots, regardless of
    /// which role is selected. Any earlier skin or weapon bonus is discarded.
    /// </summary>
    public static void InitPlyaerValue()
    {
        numPlayer1_bairenskill = init_numPlayer1_bairenskill;
        numPlayer1_crossnumber = init_numPlayer1_crossnumber;
        numPlayer1_lifeRecoverSpeed = init_numPlayer1_lifeRecoverSpeed;
        numPlayer1_MaxlifeValue = init_numPlayer1_MaxlifeValue;
        numPlayer1_skillRecoverSpeed = init_numPlayer1_skillRecoverSpeed;
        numPlayer1_wuditime = init_numPlayer1_wuditime;

        numPlayer2_crossnumber = init_numPlayer2_crossnumber;
        numPlayer2_daokuangskill = init_numPlayer2_daokuangskill;
        numPlayer2_lifeRecoverSpeed = init_numPlayer2_lifeRecoverSpeed;
        numPlayer2_MaxlifeValue = init_numPlayer2_MaxlifeValue;
        numPlayer2_skillRecoverSpeed = init_numPlayer2_skillRecoverSpeed;
        numPlayer2_wuditime = init_numPlayer2_wuditime;

        numPlayer3_crossnumber = init_numPlayer3_crossnumber;
        numPlayer3_lifeRecoverSpeed = init_numPlayer3_lifeRecoverSpeed;
        numPlayer3_MaxlifeValue = init_numPlayer3_MaxlifeValue;
        numPlayer3_skillRecoverSpeed = init_numPlayer3_skillRecoverSpeed;
        numPlayer3_wuditime = init_numPlayer3_wuditime;
        numPlayer3_xuejiskill = init_numPlayer3_xuejiskill;




    }
    #endregion
    #region 皮肤功能以及检测
    /// <summary>
    /// For each selected role flag, this resets all stats and then applies the equipped non-default
    /// skin's four attribute strings through SetSkinValue. Example: with an init max life of 20 and
    /// a "label x1.2" string whose label is the 数值1 text, bairen's max life becomes 24. A default
    /// skin adds nothing, so stats stay at the snapshot. If more than one role flag were true, each
    /// later reset would wipe the earlier role's bonus.
    /// </summary>
    public static void SkinEffect()
    {

        if (bairenistrue)
        {
            InitPlyaerValue();
            if (CurrentSkin[(int)RoleSkin.baiRen_Normal0])
            {
            }
            if (CurrentSkin[(int)RoleSkin.baiRen_WuMian1])
            {
                SetSkinValue(list_baiRen_WuMian1, (int)Role.bairen);

            }
            if (CurrentSkin[(int)RoleSkin.baiRen_BaiQi2])
            {
                SetSkinValue(list_baiRen_BaiQi2, (int)Role.bairen);
            }
        }

        if (daokuangistrue)
        {
            InitPlyaerValue();
            if (CurrentSkin[(int)RoleSkin.daoKuang_Normal0])
            {
            }
            if (CurrentSkin[(int)RoleSkin.daoKuang_TuFu1])
            {

                SetSkinValue(list_daoKuang_TuFu1, (int)Role.daokuang);
            }
            if (CurrentSkin[(int)RoleSkin.daoKuang_SiShen2])
            {

                SetSkinValue(list_daoKuang_SiShen2, (int)Role.daokuang);
            }
        }
        if (xuejiistrue)
        {
            InitPlyaerValue();
            if (CurrentSkin[(int)RoleSkin.xueJi_Noraml0])
            {
            }
            if (CurrentSkin[(int)RoleSkin.xueJi_BaiLing1])
            {

                SetSkinValue(list_xueJi_BaiLing1, (int)Role.xueji);
            }
            if (CurrentSkin[(int)RoleSkin.xueJi_HeiGuaFu2])
            {

                SetSkinValue(list_xueJi_HeiGuaFu2, (int)Role.xueji);
            }
        }
        // Logs the resulting stats of all three roles.
        debugmyvalue();

    }
    #endregion
    #region 换魂换魂流程
    /// <summary>
    /// 换魂按钮，读碎片并
    /// </summary>
    public void OnHuanHuaButtonDown()
    {
        // Builds one random attribute string at factor 1.2 and passes it to skinHuanHuaJudge for
        // the selected role's equipped non-default skin. It then saves all six attribute lists and
        // the fragment count.
        string str = string.Empty;
        // Integer Random.Range yields 0 to Length inclusive. Example: with five normal labels,
        // 0..4 pick a normal label and 5 picks the selected role's skill label.
        int statIndex = UnityEngine.Random.Range(0, Uimanager._instance.text_SkinNrmal.Length + 1);
        float count = 1.2f;
        if (statIndex == Uimanager._instance.text_SkinNrmal.Length)
        {
            if (bairenistrue)
            {
                str = Uimanager._instance.text_SkinSkill[(int)Role.bairen].text;
            }
            else if (daokuangistrue)
            {
                str = Uimanager._instance.text_SkinSkill[(int)Role.daokuang].text;
            }
            else if (xuejiistrue)
            {
                str = Uimanager._instance.text_SkinSkill[(int)Role.xueji].text;
            }

        }
        else
        {
            str = Uimanager._instance.text_SkinNrmal[statIndex].text;
        }
        // The result is the label, the letter x, and the factor, e.g. "label" + "x1.2".
        // SetSkinValue splits on the same letter.
        string currentstr = str + "x" + count;

        // WuMian1 is checked before BaiQi2. If the equipped skin is the default one, no list
        // changes, but the lists and fragments are still saved below.
        if (bairenistrue)
        {
            if (CurrentSkin[(int)RoleSkin.baiRen_WuMian1])
            {
                skinHuanHuaJudge(list_baiRen_WuMian1, currentstr);
            }
            else if (CurrentSkin[(int)RoleSkin.baiRen_BaiQi2])
            {
                skinHuanHuaJudge(list_baiRen_BaiQi2, currentstr);
            }


        }
        if (daokuangistrue)
        {
            if (CurrentSkin[(int)RoleSkin.daoKuang_TuFu1])
            {
                skinHuanHuaJudge(list_daoKuang_TuFu1, currentstr);
            }
            else if (CurrentSkin[(int)RoleSkin.daoKuang_SiShen2])
            {
                skinHuanHuaJudge(list_daoKuang_SiShen2, currentstr);
            }



        }
        if (xuejiistrue)
        {
            if (CurrentSkin[(int)RoleSkin.xueJi_BaiLing1])
            {
                skinHuanHuaJudge(list_xueJi_BaiLing1, currentstr);
            }
            else if (CurrentSkin[(int)RoleSkin.xueJi_HeiGuaFu2])
            {
                skinHuanHuaJudge(list_xueJi_HeiGuaFu2, currentstr);
            }

        }
        Debug.Log(currentstr);

        // Saves every list, not only the edited one, plus the fragment count reduced by the
        // caller.
        SaveHuanHuaValue();
        SaveSuiPianNum();
    }
    /// <summary>
    /// 皮肤换魂判断
    /// </summary>
    /// <param name="skinStr"></param>
    public void skinHuanHuaJudge(string[] skinStr, string currentstr)
    {
        Debug.Log(skinStr[0] + "  skinStr[0]");
        // The first two rolls on a skin fill slots 0 and 1 in turn. A null entry or a single space
        // counts as empty for slot 0. Only null counts as empty for slot 1.
        if (skinStr[0] == null || skinStr[0] == " ") //如果第一个值为空，则保存目标值，否则将随机值与其比较
        {

            skinStr[0] = currentstr;
            Uimanager._instance.skinValue.transform.GetChild(0).GetComponent<Text>().text = currentstr;
        }
        else if (skinStr[0] != null && skinStr[1] == null)
        {
            // The on-screen Text under skinValue is updated together with the array, so the panel
            // and the saved list match.
            skinStr[1] = currentstr;
            Uimanager._instance.skinValue.transform.GetChild(1).GetComponent<Text>().text = currentstr;


        }
        else
        {
            // Picks one of slots 0 to 3, including the fixed slots 2 and 3. Only the branch with
            // neither toggle on uses this pick.
            int rand = UnityEngine.Random.Range(0, 4);
            // With neither toggle on, the roll is discarded. Instead the factor of the picked
            // slot's displayed value is raised in place, keeping its label.
            if ((Uimanager._instance.baoliu1Toggle.isOn == false && Uimanager._instance.baoliu2Toggle.isOn == false))//两个值都不保留
            {
                // Reads the value from the displayed Text, not the array. The label therefore must
                // not contain the letter x, or index 1 would not be the factor. skinValue needs at
                // least four children.
                string[] nameValue = Uimanager._instance.skinValue.transform.GetChild(rand).GetComponent<Text>().text.Split('x');
                float count = 0.2f;
                Debug.Log(nameValue[1]);
                // Steps by range: below 2 add 0.1, from 2.5 up to 3 add 0.02, from 3 up to 3.5 add
                // 0.005, and 3.5 or more add 0.001. From 2 up to 2.5 add 0.05. Example: 1.2
                // becomes 1.3, 2.0 becomes 2.05, and 2.6 first gets 2.65 from the second check,
                // which the third check then replaces with 2.62.
                if (float.Parse(nameValue[1]) < 2)
                {
                    count = float.Parse(nameValue[1]) + 0.1f;
                }
                if (float.Parse(nameValue[1]) >= 2 && float.Parse(nameValue[1]) < 3)
                {
                    count = float.Parse(nameValue[1]) + 0.05f;
                }
                if (float.Parse(nameValue[1]) >= 2.5 && float.Parse(nameValue[1]) < 3)
                {
                    count = float.Parse(nameValue[1]) + 0.02f;
                }
                else if (float.Parse(nameValue[1]) >= 3 && float.Parse(nameValue[1]) < 3.5f)
                {
                    count = float.Parse(nameValue[1]) + 0.005f;
                }
                else if (float.Parse(nameValue[1]) >= 3.5f)
                {
                    count = float.Parse(nameValue[1]) + 0.001f;
                }

                skinStr[rand] = nameValue[0] + "x" + count;
                Uimanager._instance.skinValue.transform.GetChild(rand).GetComponent<Text>().text = skinStr[rand];

                return;
            }
            else if (Uimanager._instance.baoliu1Toggle.isOn == false && Uimanager._instance.baoliu2Toggle.isOn == true)//保留第二个数值
            {
                // Keeping the second value means slot 0 is rerolled. A roll equal to its current text is
                // replaced once with a fresh random value, which may again be identical.
                if (Uimanager._instance.skinValue.transform.GetChild(0).GetComponent<Text>().text == currentstr)
                {
                    currentstr = RandHuanHua();
                    Uimanager._instance.skinValue.transform.GetChild(0).GetComponent<Text>().text = currentstr;
                    skinStr[0] = currentstr;
                }
                else
                {
                    Uimanager._instance.skinValue.transform.GetChild(0).GetComponent<Text>().text = currentstr;
                    skinStr[0] = currentstr;
                    return;
                }



            }
            else if (Uimanager._instance.baoliu2Toggle.isOn == false && Uimanager._instance.baoliu1Toggle.isOn == true)//保留第一个数值
            {
                // Keeping the first value means slot 1 takes the new roll. A roll equal to its
                // current text is replaced once with a fresh value from RandHuanHua.
                if (Uimanager._instance.skinValue.transform.GetChild(1).GetComponent<Text>().text == currentstr)
                {
                    currentstr = RandHuanHua();
                    Uimanager._instance.skinValue.transform.GetChild(1).GetComponent<Text>().text = currentstr;
                    skinStr[1] = currentstr;
                }
                else
                {
                    Uimanager._instance.skinValue.transform.GetChild(1).GetComponent<Text>().text = currentstr;
                    skinStr[1] = currentstr;
                    return;
                }



            }
            else if (Uimanager._instance.baoliu2Toggle.isOn == true && Uimanager._instance.baoliu1Toggle.isOn == true)//两个值都保留
            {
                // With both toggles on, a coin flip still picks slot 0 or 1 to receive the roll,
                // using the same equal-text retry.
                rand = UnityEngine.Random.Range(0, 2);
                Debug.Log(rand + "numrand");
                if (Uimanager._instance.skinValue.transform.GetChild(rand).GetComponent<Text>().text == currentstr)
                {
                    currentstr = RandHuanHua();
                    Uimanager._instance.skinValue.transform.GetChild(rand).GetComponent<Text>().text = currentstr;
                    skinStr[rand] = currentstr;
                }
                else
                {
                    Uimanager._instance.skinValue.transform.GetChild(rand).GetComponent<Text>().text = currentstr;
                    skinStr[rand] = currentstr;
                    Debug.Log("已保存");
                    return;
                }
            }
        }
    }
    /// <summary>
    /// 皮肤换魂切换按钮
    /// </summary>
    public static void skinHuanHuaQieHuan()
    {
        // Clears both keep toggles so a choice made for one skin does not carry over to the next.
        // It then shows the four attribute strings of the selected role's visible non-default
        // skin, using activeSelf. When the default skin is visible, the texts keep their previous
        // contents. A null entry displays as empty text.
        Uimanager._instance.baoliu1Toggle.isOn = false;
        Uimanager._instance.baoliu2Toggle.isOn = false;
        if (bairenistrue)
        {
            if (Uimanager._instance.skinRole[(int)RoleSkin.baiRen_WuMian1].activeSelf)
            {
                Uimanager._instance.skinValue.transform.GetChild(0).GetComponent<Text>().text = list_baiRen_WuMian1[0];
                Uimanager._instance.skinValue.transform.GetChild(1).GetComponent<Text>().text = list_baiRen_WuMian1[1];
                Uimanager._instance.skinZhuShuXing01.text = list_baiRen_WuMian1[2];
                Uimanager._instance.skinZhuShuXing02.text = list_baiRen_WuMian1[3];
            }
            else if (Uimanager._instance.skinRole[(int)RoleSkin.baiRen_BaiQi2].activeSelf)
            {
                Uimanager._instance.skinValue.transform.GetChild(0).GetComponent<Text>().text = list_baiRen_BaiQi2[0];
                Uimanager._instance.skinValue.transform.GetChild(1).GetComponent<Text>().text = list_baiRen_BaiQi2[1];
                Uimanager._instance.skinZhuShuXing01.text = list_baiRen_BaiQi2[2];
                Uimanager._instance.skinZhuShuXing02.text = list_baiRen_BaiQi2[3];
            }
        }
        if (daokuangistrue)
        {
            if (Uimanager._instance.skinRole[(int)RoleSkin.daoKuang_TuFu1].activeSelf)
            {
                Uimanager._instance.skinValue.transform.GetChild(0).GetComponent<Text>().text = list_daoKuang_TuFu1[0];
                Uimanager._instance.skinValue.transform.GetChild(1).GetComponent<Text>().text = list_daoKuang_TuFu1[1];
                Uimanager._instance.skinZhuShuXing01.text = list_daoKuang_TuFu1[2];
                Uimanager._instance.skinZhuShuXing02.text = list_daoKuang_TuFu1[3];
            }
            else if (Uimanager._instance.skinRole[(int)RoleSkin.daoKuang_SiShen2].activeSelf)
            {
                Uimanager._instance.skinValue.transform.GetChild(0).GetComponent<Text>().text = list_daoKuang_SiShen2[0];
                Uimanager._instance.skinValue.transform.GetChild(1).GetComponent<Text>().text = list_daoKuang_SiShen2[1];
                Uimanager._instance.skinZhuShuXing01.text = list_daoKuang_SiShen2[2];
                Uimanager._instance.skinZhuShuXing02.text = list_daoKuang_SiShen2[3];
            }
        }
        if (xuejiistrue)
        {
            if (Uimanager._instance.skinRole[(int)RoleSkin.xueJi_BaiLing1].activeSelf)
            {
                Uimanager._instance.skinValue.transform.GetChild(0).GetComponent<Text>().text = list_xueJi_BaiLing1[0];
                Uimanager._instance.skinValue.transform.GetChild(1).GetComponent<Text>().text = list_xueJi_BaiLing1[1];
                Uimanager._instance.skinZhuShuXing01.text = list_xueJi_BaiLing1[2];
                Uimanager._instance.skinZhuShuXing02.text = list_xueJi_BaiLing1[3];
            }
            else if (Uimanager._instance.skinRole[(int)RoleSkin.xueJi_HeiGuaFu2].activeSelf)
            {
                Uimanager._instance.skinValue.transform.GetChild(0).GetComponent<Text>().text = list_xueJi_HeiGuaFu2[0];
                Uimanager._instance.skinValue.transform.GetChild(1).GetComponent<Text>().text = list_xueJi_HeiGuaFu2[1];
                Uimanager._instance.skinZhuShuXing01.text = list_xueJi_HeiGuaFu2[2];
                Uimanager._instance.skinZhuShuXing02.text = list_xueJi_HeiGuaFu2[3];
            }
        }
    }

    /// <summary>
    /// 设置皮肤换魂各项数值
    /// </summary>
    /// <param name="playerSkin"></param>
    /// <param name="player"></param>
    public static void SetSkinValue(string[] playerSkin, int player)
    {

        // Applies nothing until both rerollable slots are filled. Once they are, all four slots,
        // including the fixed 2 and 3, multiply the matching stat. Each string is split on the
        // letter x, and an entry without that letter is skipped. Normal labels affect the given
        // role's stat. A skill label only affects the role that owns that skill. Example: "label"
        // + "x1.5" with skill recovery 0.5 gives 0.75.
        if (playerSkin[0] != null && playerSkin[0] != " " && playerSkin[1] != null && playerSkin[1] != " ")
        {

            for (int i = 0; i < playerSkin.Length; i++)
            {

                string[] nameValue = playerSkin[i].Split('x');
                if (nameValue.Length > 1)
                {
                    string counts = nameValue[1];
                    //数值1
                    if (nameValue[0] == Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值1].text)
                    {
                        if (player == (int)Role.bairen) { numPlayer1_MaxlifeValue = numPlayer1_MaxlifeValue * float.Parse(counts); }
                        if (player == (int)Role.daokuang) { numPlayer2_MaxlifeValue = numPlayer2_MaxlifeValue * float.Parse(counts); }
                        if (player == (int)Role.xueji) { numPlayer3_MaxlifeValue = numPlayer3_MaxlifeValue * float.Parse(counts); }
                    }

                    //数值2
                    else if (nameValue[0] == Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值2].text)
                    {
                        if (player == (int)Role.bairen) { numPlayer1_lifeRecoverSpeed = numPlayer1_lifeRecoverSpeed * float.Parse(counts); }
                        if (player == (int)Role.daokuang) { numPlayer2_lifeRecoverSpeed = numPlayer2_lifeRecoverSpeed * float.Parse(counts); }
                        if (player == (int)Role.xueji) { numPlayer3_lifeRecoverSpeed = numPlayer3_lifeRecoverSpeed * float.Parse(counts); }
                    }
                    //数值3
                    else if (nameValue[0] == Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值3].text)
                    {
                        if (player == (int)Role.bairen) { numPlayer1_crossnumber = numPlayer1_crossnumber * float.Parse(counts); }
                        if (player == (int)Role.daokuang) { numPlayer2_crossnumber = numPlayer2_crossnumber * float.Parse(counts); }
                        if (player == (int)Role.xueji) { numPlayer3_crossnumber = numPlayer3_crossnumber * float.Parse(counts); }
                    }
                    //数值4
                    else if (nameValue[0] == Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值4].text)
                    {
                        if (player == (int)Role.bairen) { numPlayer1_wuditime = numPlayer1_wuditime * float.Parse(counts); }
                        if (player == (int)Role.daokuang) { numPlayer2_wuditime = numPlayer2_wuditime * float.Parse(counts); }
                        if (player == (int)Role.xueji) { numPlayer3_wuditime = numPlayer3_wuditime * float.Parse(counts); }
                    }
                    //数值5
                    else if (nameValue[0] == Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值5].text)
                    {
                        if (player == (int)Role.bairen) { numPlayer1_skillRecoverSpeed = numPlayer1_skillRecoverSpeed * float.Parse(counts); }
                        if (player == (int)Role.daokuang) { numPlayer2_skillRecoverSpeed = numPlayer2_skillRecoverSpeed * float.Parse(counts); }
                        if (player == (int)Role.xueji) { numPlayer3_skillRecoverSpeed = numPlayer3_skillRecoverSpeed * float.Parse(counts); }
                    }
                    //数值1
                    else if (nameValue[0] == Uimanager._instance.text_SkinSkill[(int)Role.bairen].text)
                    {
                        if (player == (int)Role.bairen) { numPlayer1_bairenskill = numPlayer1_bairenskill * float.Parse(counts); }
                    }
                    //数值2
                    else if (nameValue[0] == Uimanager._instance.text_SkinSkill[(int)Role.daokuang].text)
                    {
                        if (player == (int)Role.daokuang) { numPlayer2_daokuangskill = numPlayer2_daokuangskill * float.Parse(counts); }

                    }
                    //数值3
                    else if (nameValue[0] == Uimanager._instance.text_SkinSkill[(int)Role.xueji].text)
                    {
                        if (player == (int)Role.xueji) { numPlayer3_xuejiskill = numPlayer3_xuejiskill * float.Parse(counts); }

                    }
                }
            }
        }

    }

    /// <summary>
    /// Works like SetSkinValue but splits on '+' and adds instead of multiplying, and only checks
    /// that the first entry is filled. Example: a "label+5" entry whose label is the 数值1 text
    /// raises max life from 20 to 25. The list must have at least one element, or Weapon[0] throws.
    /// </summary>
    public static void SetWeaponValue(List<string> Weapon, int player)
    {

        if (Weapon[0] != null && Weapon[0] != " ")
        {

            for (int i = 0; i < Weapon.Count; i++)
            {

                string[] nameValue = Weapon[i].Split('+');
                if (nameValue.Length > 1)
                {
                    string counts = nameValue[1];
                    //数值1
                    if (nameValue[0] == Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值1].text)
                    {
                        if (player == (int)Role.bairen) { numPlayer1_MaxlifeValue = numPlayer1_MaxlifeValue + float.Parse(counts); }
                        if (player == (int)Role.daokuang) { numPlayer2_MaxlifeValue = numPlayer2_MaxlifeValue + float.Parse(counts); }
                        if (player == (int)Role.xueji) { numPlayer3_MaxlifeValue = numPlayer3_MaxlifeValue + float.Parse(counts); }
                    }

                    //数值2
                    else if (nameValue[0] == Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值2].text)
                    {
                        if (player == (int)Role.bairen) { numPlayer1_lifeRecoverSpeed = numPlayer1_lifeRecoverSpeed + float.Parse(counts); }
                        if (player == (int)Role.daokuang) { numPlayer2_lifeRecoverSpeed = numPlayer2_lifeRecoverSpeed + float.Parse(counts); }
                        if (player == (int)Role.xueji) { numPlayer3_lifeRecoverSpeed = numPlayer3_lifeRecoverSpeed + float.Parse(counts); }
                    }
                    //数值3
                    else if (nameValue[0] == Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值3].text)
                    {
                        if (player == (int)Role.bairen) { numPlayer1_crossnumber = numPlayer1_crossnumber + float.Parse(counts); }
                        if (player == (int)Role.daokuang) { numPlayer2_crossnumber = numPlayer2_crossnumber + float.Parse(counts); }
                        if (player == (int)Role.xueji) { numPlayer3_crossnumber = numPlayer3_crossnumber + float.Parse(counts); }
                    }
                    //数值4
                    else if (nameValue[0] == Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值4].text)
                    {
                        if (player == (int)Role.bairen) { numPlayer1_wuditime = numPlayer1_wuditime + float.Parse(counts); }
                        if (player == (int)Role.daokuang) { numPlayer2_wuditime = numPlayer2_wuditime + float.Parse(counts); }
                        if (player == (int)Role.xueji) { numPlayer3_wuditime = numPlayer3_wuditime + float.Parse(counts); }
                    }
                    //数值5
                    else if (nameValue[0] == Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值5].text)
                    {
                        if (player == (int)Role.bairen) { numPlayer1_skillRecoverSpeed = numPlayer1_skillRecoverSpeed + float.Parse(counts); }
                        if (player == (int)Role.daokuang) { numPlayer2_skillRecoverSpeed = numPlayer2_skillRecoverSpeed + float.Parse(counts); }
                        if (player == (int)Role.xueji) { numPlayer3_skillRecoverSpeed = numPlayer3_skillRecoverSpeed + float.Parse(counts); }
                    }
                    //数值1
                    else if (nameValue[0] == Uimanager._instance.text_SkinSkill[(int)Role.bairen].text)
                    {
                        if (player == (int)Role.bairen) { numPlayer1_bairenskill = numPlayer1_bairenskill + float.Parse(counts); }
                    }
                    //数值2
                    else if (nameValue[0] == Uimanager._instance.text_SkinSkill[(int)Role.daokuang].text)
                    {
                        if (player == (int)Role.daokuang) { numPlayer2_daokuangskill = numPlayer2_daokuangskill + float.Parse(counts); }

                    }
                    //数值3
                    else if (nameValue[0] == Uimanager._instance.text_SkinSkill[(int)Role.xueji].text)
                    {
                        if (player == (int)Role.xueji) { numPlayer3_xuejiskill = numPlayer3_xuejiskill + float.Parse(counts); }

                    }
                }
            }
        }
    }
    /// <summary>
    /// Starts the boss cooldown if none is running, then marks the hunt complete and saves the
    /// flag. The deadline is saved again either way.
    /// </summary>
    public static void BossShouLieComplte()
    {

        OnWinBoss();

        isBossShoulie = true;
        PlayerPrefs.SetFloat("isBosstime", isBosstime);
        PlayerPrefs.SetInt("isBossShoulie", 1);
    }
    /// <summary>
    /// Reads the boss deadline, mode index and both flags. Missing keys give 0, which means false
    /// and no deadline.
    /// </summary>
    public static void InitBossData()
    {
        isBosstime = (long)PlayerPrefs.GetFloat("isBosstime");
        bossModeIndex = PlayerPrefs.GetInt("bossModeIndex");
        if (PlayerPrefs.GetInt("isBossShoulie") == 1)
        {
            isBossShoulie = true;
        }
        else
        {
            isBossShoulie = false;
        }
        if (PlayerPrefs.GetInt("isBossStart") == 1)
        {
            isBossStart = true;
        }
        else
        {
            isBossStart = false;
        }




    }
    #region 保存以及读取所有的皮肤数值内容
    /// <summary>
    /// Writes each list as JSON under its own field name. LoadHuanHuaValue reads the same keys.
    /// </summary>
    public void SaveHuanHuaValue()
    {
        PlayerPrefs.SetString("list_baiRen_WuMian1", JsonMapper.ToJson(list_baiRen_WuMian1));
        PlayerPrefs.SetString("list_baiRen_BaiQi2", JsonMapper.ToJson(list_baiRen_BaiQi2));

        PlayerPrefs.SetString("list_daoKuang_TuFu1", JsonMapper.ToJson(list_daoKuang_TuFu1));
        PlayerPrefs.SetString("list_daoKuang_SiShen2", JsonMapper.ToJson(list_daoKuang_SiShen2));

        PlayerPrefs.SetString("list_xueJi_BaiLing1", JsonMapper.ToJson(list_xueJi_BaiLing1));
        PlayerPrefs.SetString("list_xueJi_HeiGuaFu2", JsonMapper.ToJson(list_xueJi_HeiGuaFu2));
    }
    /// <summary>
    /// Each list is replaced only when its key holds saved data. Otherwise the four-slot default
    /// array stays.
    /// </summary>
    public void LoadHuanHuaValue()
    {
        if (PlayerPrefs.GetString("list_baiRen_WuMian1", string.Empty) != string.Empty)
        {
            list_baiRen_WuMian1 = JsonMapper.ToObject<string[]>(PlayerPrefs.GetString("list_baiRen_WuMian1"));
        }
        if (PlayerPrefs.GetString("list_baiRen_BaiQi2", string.Empty) != string.Empty)
        {
            list_baiRen_BaiQi2 = JsonMapper.ToObject<string[]>(PlayerPrefs.GetString("list_baiRen_BaiQi2"));
        }


        if (PlayerPrefs.GetString("list_daoKuang_TuFu1", string.Empty) != string.Empty)
        {
            list_daoKuang_TuFu1 = JsonMapper.ToObject<string[]>(PlayerPrefs.GetString("list_daoKuang_TuFu1"));
        }
        if (PlayerPrefs.GetString("list_daoKuang_SiShen2", string.Empty) != string.Empty)
        {
            list_daoKuang_SiShen2 = JsonMapper.ToObject<string[]>(PlayerPrefs.GetString("list_daoKuang_SiShen2"));
        }


        if (PlayerPrefs.GetString("list_xueJi_BaiLing1", string.Empty) != string.Empty)
        {
            list_xueJi_BaiLing1 = JsonMapper.ToObject<string[]>(PlayerPrefs.GetString("list_xueJi_BaiLing1"));
        }
        if (PlayerPrefs.GetString("list_xueJi_HeiGuaFu2", string.Empty) != string.Empty)
        {
            list_xueJi_HeiGuaFu2 = JsonMapper.ToObject<string[]>(PlayerPrefs.GetString("list_xueJi_HeiGuaFu2"));
        }
        // Only the first list's length is checked. If it is shorter than four, all six lists are
        // replaced with empty four-slot arrays.
        if (list_baiRen_WuMian1.Length < 4)
        {
            list_baiRen_WuMian1 = new string[4];
            list_baiRen_BaiQi2 = new string[4];
            list_daoKuang_TuFu1 = new string[4];
            list_daoKuang_SiShen2 = new string[4];
            list_xueJi_BaiLing1 = new string[4];
            list_xueJi_HeiGuaFu2 = new string[4];

        }
        // Rebuilds the fixed slots when the first list's slot 2 is empty, or while the
        // "CuoWuBanBen2" marker still reads "4.0". That is also the default when the key is
        // missing. Storing "4.1" afterwards stops the rebuild from repeating. The rebuild also
        // clears slots 0 and 1 of every list, discarding earlier rolls.
        if (list_baiRen_WuMian1[2] == null || list_baiRen_WuMian1[2] == string.Empty || PlayerPrefs.GetString("CuoWuBanBen2", "4.0") == "4.0")
        {
            LoadHuaHuaZhuShuXIng();
            PlayerPrefs.SetString("CuoWuBanBen2", "4.1");
            SaveHuanHuaValue();
        }

    }

    #region 换魂属性排错

    /// <summary>
    /// Resets every non-default skin's list. Slots 0 and 1 become null, so rolling starts over.
    /// Slots 2 and 3 get fixed labels at factor 1.2: each skin's own label in slot 2 and the 数值1
    /// label in slot 3. Labels are read from Uimanager texts, so that instance must exist when this
    /// runs.
    /// </summary>
    public void LoadHuaHuaZhuShuXIng()
    {
        //白人无眠
        list_baiRen_WuMian1[0] = null;
        list_baiRen_WuMian1[1] = null;
        list_baiRen_WuMian1[2] = Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值5].text + "x" + "1.2";
        list_baiRen_WuMian1[3] = Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值1].text + "x" + "1.2";
        //白人白旗
        list_baiRen_BaiQi2[0] = null;
        list_baiRen_BaiQi2[1] = null;
        list_baiRen_BaiQi2[2] = Uimanager._instance.text_SkinSkill[(int)Role.bairen].text + "x" + "1.2";
        list_baiRen_BaiQi2[3] = Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值1].text + "x" + "1.2";
        //刀狂土拂
        list_daoKuang_TuFu1[0] = null;
        list_daoKuang_TuFu1[1] = null;
        list_daoKuang_TuFu1[2] = Uimanager._instance.text_SkinSkill[(int)Role.daokuang].text + "x" + "1.2";
        list_daoKuang_TuFu1[3] = Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值1].text + "x" + "1.2";

        //刀狂死神
        list_daoKuang_SiShen2[0] = null;
        list_daoKuang_SiShen2[1] = null;
        list_daoKuang_SiShen2[2] = Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值4].text + "x" + "1.2";
        list_daoKuang_SiShen2[3] = Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值1].text + "x" + "1.2";
        //雪冀拜灵
        list_xueJi_BaiLing1[0] = null;
        list_xueJi_BaiLing1[1] = null;
        list_xueJi_BaiLing1[2] = Uimanager._instance.text_SkinSkill[(int)Role.xueji].text + "x" + "1.2";
        list_xueJi_BaiLing1[3] = Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值1].text + "x" + "1.2";

        //雪冀黑瓜
        list_xueJi_HeiGuaFu2[0] = null;
        list_xueJi_HeiGuaFu2[1] = null;
        list_xueJi_HeiGuaFu2[2] = Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值2].text + "x" + "1.2";
        list_xueJi_HeiGuaFu2[3] = Uimanager._instance.text_SkinNrmal[(int)scrolsliderMold.数值1].text + "x" + "1.2";
    }
    #endregion
    #region 换魂随机值
    /// <summary>
    /// 随机换魂值
    /// </summary>
    /// <returns></returns>
    public string RandHuanHua()
    {
        // Same pick as at the start of OnHuanHuaButtonDown: 0 to Length, where Length selects the
        // selected role's skill label. The factor is always 1.2. If no role flag is set, the
        // result is just "x1.2".
        string str = string.Empty;
        int statIndex = UnityEngine.Random.Range(0, Uimanager._instance.text_SkinNrmal.Length + 1);
        float count = 1.2f;
        if (statIndex == Uimanager._instance.text_SkinNrmal.Length)
        {
            if (bairenistrue)
            {
                str = Uimanager._instance.text_SkinSkill[(int)Role.bairen].text;
            }
            else if (daokuangistrue)
            {
                str = Uimanager._instance.text_SkinSkill[(int)Role.daokuang].text;
            }
            else if (xuejiistrue)
            {
                str = Uimanager._instance.text_SkinSkill[(int)Role.xueji].text;
            }
        }
        else
        {
            str = Uimanager._instance.text_SkinNrmal[statIndex].text;
        }
        return str + "x" + count;
    }
    #endregion

    #region 皮肤换魂清理
    /// <summary>
    /// 清理皮肤换魂的换魂数值
    /// </summary>
    public static void ClearCurrentSkin()
    {
        // Marks no skin as equipped for any role. OnCheakSkin would then hide every model until a
        // flag is set again.
        for (int i = 0; i < CurrentSkin.Length; i++)
        {
            CurrentSkin[i] = false;
        }
    }
    #endregion
    #endregion
    #endregion

    /// <summary>
    /// Writes a value into a role's weapon slot list and saves the whole list as JSON under
    /// ObscuredPrefs "testaaweapon". Only one empty slot is appended when num is past the end, so
    /// num may be at most Count. Example: with Count 2, num 2 appends and writes index 2. num 4
    /// appends once and then fails on index 4.
    /// </summary>
    public static void SetWeapon(int role, int num, String value)
    {
        //判断,没有装备槽的时候
        if (num > weapon[role].Content.Count - 1)
        {
            weapon[role].Content.Add("");
        }
        weapon[role].Content[num] = value;
        ObscuredPrefs.SetString("testaaweapon", JsonMapper.ToJson(weapon));
    }

    /// <summary>
    /// Ranks the input with getAscendingIndex and returns the label of the position whose rank is
    /// 1, meaning the unique smallest value. Example: {300, 100, 200} gives ranks {3, 1, 2}, so the
    /// label for 1 is returned. Position 0 maps to an empty label. Tied smallest values share a
    /// higher rank, so no rank is 1 and the result is empty.
    /// </summary>
    public static string CreatWeapon(int role, int[] hunhuo)
    {
        string tempStr = string.Empty;
        int[] list = getAscendingIndex(hunhuo);

        for (int i = 0; i < list.Length; i++)
        {

            for (int k = 0; k < list.Length; k++)
            {
                if (list[i] == 1)
                {
                    tempStr = CreatWeaponContent(i);

                }

            }

        }
        return tempStr;
    }

    /// <summary>
    /// Maps 1 to 6 to fixed labels. Any other number, including 0, returns an empty string.
    /// </summary>
    static string CreatWeaponContent(int num)
    {
        if (num == 1)
        {
            return "最大生命值";
        }
        if (num == 2)
        {
            return "生命回复速度";
        }
        if (num == 3)
        {

            return "穿梭数量";
        }
        if (num == 4)
        {

            return "无敌时间";
        }
        if (num == 5)
        {

            return "元精恢复速度";
        }
        if (num == 6)
        {

            return "白刃闪耀";
        }
        return "";
    }

    /// <summary>
    /// Each element's rank is the count of elements less than or equal to it, itself included, so
    /// ranks start at 1. Example: {1, 2, 500, 300, 200, 600} gives {1, 2, 5, 4, 3, 6}. Equal values
    /// share the higher rank, e.g. {5, 5, 9} gives {2, 2, 3}. The nested loops make it quadratic in
    /// the array length.
    /// </summary>
    static int[] getAscendingIndex(int[] array)
    {
        //创建一个索引值数组
        int[] ascendingIndex = new int[array.Length];
        for (int i = 0; i < array.Length; i++)
        {
            int count = 0;
            for (int j = 0; j < array.Length; j++)
            {
                if (array[j] <= array[i])
                {
                    count++;
                }
            }
            ascendingIndex[i] = count;
        }
        return ascendingIndex;

    }
    /// <summary>
    /// Logs the current live stats of all three roles. SkinEffect calls it after every
    /// recomputation.
    /// </summary>
    public static void debugmyvalue()
    {
        Debug.Log("Player1*************************************");
        Debug.Log(numPlayer1_MaxlifeValue + "Maxlifevalue");
        Debug.Log(numPlayer1_lifeRecoverSpeed + "liferecoverspeed");
        Debug.Log(numPlayer1_wuditime + "wuditime");
        Debug.Log(numPlayer1_crossnumber + "crossnumber");
        Debug.Log(numPlayer1_skillRecoverSpeed + "skillRecoverSpeed");
        Debug.Log(numPlayer1_bairenskill + "bairenskill");
        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");

        Debug.Log("Player2*************************************");
        Debug.Log(numPlayer2_MaxlifeValue + "Maxlifevalue");
        Debug.Log(numPlayer2_lifeRecoverSpeed + "liferecoverspeed");
        Debug.Log(numPlayer2_wuditime + "wuditime");
        Debug.Log(numPlayer2_crossnumber + "crossnumber");
        Debug.Log(numPlayer2_skillRecoverSpeed + "skillRecoverSpeed");
        Debug.Log(numPlayer2_daokuangskill + "daokuangskill");
        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");

        Debug.Log("Player3*************************************");
        Debug.Log(numPlayer3_MaxlifeValue + "Maxlifevalue");
        Debug.Log(numPlayer3_lifeRecoverSpeed + "liferecoverspeed");
        Debug.Log(numPlayer3_wuditime + "wuditime");
        Debug.Log(numPlayer3_crossnumber + "crossnumber");
        Debug.Log(numPlayer3_skillRecoverSpeed + "skillRecoverSpeed");
        Debug.Log(numPlayer3_xuejiskill + "xuejiskill");
        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");


    }

    #region 苹果商店购物
    //***向平台检测苹果支付成功*************************
    /// <summary>
    /// appstore购物成功后，后台请求判定
    /// </summary>
    /// <param name="Purchase"></param>
    public static void IosCheakPay(string Purchase)
    {
        // Gets a request helper from NetWorkManager, typed to this class.
        MyNetWork<GameSetting> instance = NetWorkManager.Instance.GetNetInstance<GameSetting>();
        //参数配置
        Dictionary<string, object> data = NetWorkManager.Instance.GetData("pay_c", "payResult2");
        // TryAdd leaves any value already stored under the same key in place.
        data.TryAdd("simDeviceKey", SystemInfo.deviceUniqueIdentifier);
        data.TryAdd("purseData", Purchase);
        // The static self from the latest Awake is passed as the MonoBehaviour, so an instance
        // must have woken first. The callback body is empty, so the server's answer is not used
        // here.
        instance.Request(self, data, delegate (bool e, object result)
        {
        });
    }
    #endregion

    #region 后台统计日活用户数据
    /// <summary>
    /// Coroutine that posts the device identifier and a status string as form fields to a fixed
    /// stats endpoint. It only runs when started with StartCoroutine, and it returns nothing to the
    /// caller.
    /// </summary>
    public static IEnumerator UserStatus(string des)
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("simDeviceKey", UnityEngine.SystemInfo.deviceUniqueIdentifier);
        data.Add("status", des);

        foreach (KeyValuePair<string, string> post_arg in data)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }
        WWW www = new WWW("http://stats.game-server.example:82/renxin/index.php/ajaxgateway/index/user_c/recordUserStatus", form);
        // Suspends the coroutine until the request finishes.
        yield return www;
        // On an error it yields once more and then ends. On success it ends without reading the
        // response.
        if (www.error != null)
        {
            yield return null;
        }
    }
    #endregion

    #endregion
}
