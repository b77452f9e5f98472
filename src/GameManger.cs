/*
 * Runs one gameplay scene, including boss scenes. It sets up the chosen character's stats, skin
 * and level, drains health and draws it on six sliders each frame, and handles death, the single
 * revive through a reward ad, score settlement and scene changes. Awake picks the stat source and
 * publishes the static _instance. Start then sizes the sliders from num_blood and builds the
 * level. Update checks timers, clamps and drains num_lifetime, maps it onto the sliders, detects
 * death and then runs the game-over path, which waits for tongjifenshu before its countdown and
 * settlement. Restart and menu exits load their scene asynchronously with activation held back,
 * and release it once the transition animation passes 80%.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// Static fields here are per process, so they keep their values across scene reloads. The restart
/// and menu paths below reset the level-generator and score statics by hand for that reason, while
/// instance fields start fresh with each new scene.
/// </summary>
public class GameManger : MonoBehaviour {
    /// <summary>
    /// Default stat values. In every scene they are overwritten in Awake, by InitPlayerData for the
    /// selected character or by InitTimeModePlayerDate in time mode.
    /// </summary>
    public static float time_invincible = 7;
    public static int num_cross = 16;
    /// <summary>
    /// Size of one health bar. num_lifetime can hold up to three of these, and Update clamps it to
    /// 3 × num_blood. With num_blood = 20 the cap is 60.
    /// </summary>
    public static float num_blood = 20; //血
    public static float time_bosskill = 1.5f;
    public static int ATK = 100;
    /// <summary>
    /// Set in Awake. Other code here and elsewhere reaches the scene's manager through this field,
    /// so anything that reads it must run after Awake.
    /// </summary>
    public static GameManger _instance;
    /// <summary>
    /// Revive countdown in seconds. Update lowers it only after game over, while it is above 1 and
    /// the revive is still unused, and shows the truncated value. Starting at 6, the display runs
    /// 5, 4, 3, 2, 1. SkipRevive sets it to 0 to end the countdown at once.
    /// </summary>
    private float fuHuoTime = 6;
    /// <summary>
    /// Revives left in this scene. AdRewardSuccess lowers it to 0, after which a later game over
    /// skips the countdown and goes straight to settlement.
    /// </summary>
    private int num_fuhuo = 1;
    public int PresentEffect = 4;
    public int attack_num = 10;
    public int jump_num = 10;
    public List<GameObject> cloudlist = new List<GameObject>();
    public ParticleSystem[] bairenattacktexiao = new ParticleSystem[3];
    public ParticleSystem[] daokuangattacktexiao = new ParticleSystem[4];
    public ParticleSystem[] xuejiattacktexiao = new ParticleSystem[3];
    public Text dieTip;
    public Text dieTipTR1;
    public Text dieTipTR2;
    public GameObject fangchuban2;
    /// <summary>
    /// Reload of the current scene, started by loadScene with activation held back. OnRestart
    /// releases it by setting allowSceneActivation.
    /// </summary>
    private AsyncOperation async;
    //----------------------------------体力相关开始
    public Slider recoverTiliSlider;//回复体力
    public Slider addRecoverTiliSlider;
    public GameObject freeAddhunhuo_btm;
    public Text addtiLi_Reduce_num;
    public Text addtiLi_Num_Ui;
    public Animator addTiLiAnima;
    public GameObject adshowTiLi_Ui;//用于展示广告获取的体力

    public Text tiLi_Reduce_num;
    public GameObject TiLiBZMenu;

    public Canvas uiCanvas;
    /// <summary>
    /// Guards the cost and reward animations so a second call does not start them again while one
    /// is running. OnRestart clears it when the Tili animation is nearly finished, and
    /// OnFreeReward10TiliCallBack clears it straight after starting a reward.
    /// </summary>
    public bool isReduceTiLi = false;

    public Text tiLi_Num_Ui;
    public Animator TiLiAnima;
    public GameObject moveTiLi_Ui;
    public GameObject showTiLi_Ui;

    //----------------------------------体力相关结束
    public Text fuHuoTimeDaoJiShi; //复活倒计时
    public GameObject fuHuoBtn;
    public Button[] myBtns;
    //-----------------------显示模式开始----------------------

    public GameObject xueLian_Text;
    public GameObject xiaRen_Text;
    public GameObject zhongRen_Text;
    public GameObject shangRen_Text;
    public GameObject jiaoCheng_Text;
    public GameObject jiSu_Text;
    //-----------------------显示模式结束----------------------
    public GameObject jiaoCheng;
    public GameObject jvLiText;
    public GameObject jiSuText;
    public GameObject playSkill_Ui;

    /// <summary>
    /// Time-mode clock, set to 100 in Awake and on restart. Update counts it down only while the
    /// player has attacked and is not flying, and ends the run once it drops below zero.
    /// </summary>
    public ObscuredFloat timeModeTimer;
    public Text timeModeTimer_Ui;
    public Material enmyMaterial;
    public bool isTimeMode = false;

    public Color[] enmyColor;
    public Color[] enmyColor1;

    /// <summary>
    /// One-shot flags. OnRestart and isqiehuanchangjin are polled every frame, and these make each
    /// of them start its async load just once.
    /// </summary>
    public bool isLoadMenu = false, isLoadCurrent = false;
    //光
    public Light mLight;

    public Color[] lightcolor;
    //tip
    public GameObject tipPanel;
    public Button jiuzi_tipButton;
    public int level_num = 0;
    public AudioSource au_jiuzimusic;

    public Color[] lightAmbient;

    public ParticleSystem[] baiRenNormalAttackTexiao;
    public ParticleSystem[] xueJiNormalAttackTexiao;
    public ParticleSystem[] daoKuangNormalAttackTexiao;

    public ParticleSystem[] baiRenWuMianAttackTexiao;
    public ParticleSystem[] baiRenBaiQiAttackTexiao;
    public ParticleSystem[] daoKuangTuFuAttackTexiao;
    public ParticleSystem[] daoKuangSiShenAttackTexiao;
    public ParticleSystem[] xueJiBaiLingAttackTexiao;
    public ParticleSystem[] xuejiHeiGuaFuAttackTexiao;
    public Text suiPianText;
    /// <summary>
    /// Scene-wide flags. While Gameispanpa is true, Update forces animator layer 1 to full weight,
    /// turns the player to 90° on Y and switches fog off on every frame. Both restart paths set it
    /// back to false.
    /// </summary>
    public static bool Gameiskanguai = false, Gameispanpa = false;
    public GameObject[] myplayer;
    public Avatar[] avatarRole;//头像
    public GameObject[] skinRole;//皮肤
    public Animator[] animatorRole;
    /// <summary>
    /// Counter and cost for JiuZiFlop. The cost is zero for the first flop and grows with each
    /// later one.
    /// </summary>
    public ObscuredInt jiuZiFlopNum;
    public ObscuredInt jiuZiCost;
    public Text BossCostNum;
    public Text hunhuo_text;
    public bool isBossScence = false;
    public GameObject adLoad;
    bool _cheated;
    public GameObject playButton;
    string adScence;
    public bool fristOpenGame = false;
    public static int coin = 0;
    public Text fanyi_attack, fanyi_jump;
    /// <summary>
    /// Set by InitPlayerData from the selected character's GameSetting values.
    /// InitTimeModePlayerDate sets only the two recover speeds and leaves the three kill times as
    /// they were.
    /// </summary>
    public static float num_lifeRecoverSpeed, num_skillRecoverSpeed, bairenkilltime, daokuangkilltime, xuejikilltime;
    public bool isFocus = true;
    /// <summary>
    /// tongjifenshu is set by showcompletetask once the achievement pop-ups have finished. Update's
    /// countdown and settlement run only while it is true, and settlement clears it, so scoring
    /// happens once per game over.
    /// </summary>
    public static bool GameStart = false, GameOver = false, tongjifenshu = false;
    public GameObject fuhuo, pingjiamemu, MemuGameover;
    public GameObject gamememu;
    public Text pauseDaoJiShi;
    public GameObject PauseText;
    public GameObject xinshouzhidaomemu;
    //blood
    public Slider slider_lifetime_01;
    public Slider slider_lifetime_02;
    public Slider slider_lifetime_03;
    public Slider slider_lifetime_04;
    public Slider slider_lifetime_05;
    public Slider slider_lifetime_06;
    public static float num_lifetime;
    public Image image_leftlifetime, image_rightlifetime;
    bool admobistrue;
    /// <summary>
    /// While true, Update drains num_lifetime by GameSetting.kouXueNum per second. The game-over
    /// block clears it, which stops the drain.
    /// </summary>
    public bool lifetime = false;
    public Text money;
    /// <summary>
    /// Frame-time accumulator, so the two fill images refresh about once a second instead of every
    /// frame.
    /// </summary>
    float flo_time;
    public float MyTime = 0, EffectTime = 0;
    int back_num = 0;
    public GameObject[] gamelevel;
    public Color[] Skycolor;
    public Color targetSkycolor;
    public Material mycloud;
    public Material blackrenzhe;
    public GameObject arrowsAttack, arrowsJump;
    public GameObject AttackButMask, JumpButMaks;
    public GameObject AttackBtn, JumpBtn, AttackBtn2, JumpBtn2;
    public GameObject myfog;
    public GameObject myweather;
    public GameObject mysnow;
    public GameObject myshuye;
    public Material myfogcolor;
    public GameObject level1fog, level2fog, level3fog;
    public string ADscence = null;
    public GameObject rewardCoin;
    public GameObject[] cloud;
    public static int player_num = 0;
    public ParticleSystem jumptexiao;
    public Animator qiehuanchangjin;
    /// <summary>
    /// Once set, Update calls isqiehuanchangjin (menu) or OnRestart (reload) on every frame until
    /// the new scene activates.
    /// </summary>
    bool ischangjinqiehuan = false;
    bool isRestart = false;

    public GameObject cameraraodong;
    public Text nextlevledes;
    public Text nextlevlenum;
    public Text shoujihunhuotext;
    public Animator hunhuoshouji;
    public AudioSource[] au_playerchuchang;
    public AudioSource[] BGM;
    public AudioSource[] jisui;
    public AudioSource[] au_Shiwu;
    public AudioSource[] au_die;
    public AudioSource[] au_lianji;
    public AudioSource au_neardie;
    public AudioSource au_chixueping;
    public AudioSource au_chuansuostar;
    public AudioSource au_chuansuoend;
    public AudioSource au_zidantimer;
    public AudioSource au_shoujihunhuo;
    public AudioSource au_yuye;
    public AudioSource au_xuefeng;
    public AudioSource au_bairenskill;
    public AudioSource au_daokuangskill;
    public AudioSource au_xuejiskill;
    public AudioSource au_chengjiu;
    public AudioSource au_score;
    public GameObject achievementpanel;
    public GameObject achievements;
    public bool completetaskistrue = false;
    public int meony;
    Tweener tw;
    public int lastlevel = 0;
    /// <summary>
    /// Volume fade-outs started when the combo drops to 0. JudgeLianjiOfTexiao kills the matching
    /// tweens when the combo climbs again, so a running fade cannot pull the restored 0.7 volume
    /// back down.
    /// </summary>
    Tweener music1, music2, music3, music4, music5, music6, music7;
    bool playershout1 = false, playershout2 = false, playershout3 = false;
    /// <summary>
    /// Amount collected during this run. SettleScore adds a bonus based on score before the total
    /// is added to GameSetting.hunhuonum at settlement.
    /// </summary>
    public ObscuredInt shoujihunhuonum = 0;
    public GameObject xinjilu, texiao;
    public Sprite[] ui_shiwuimage, ui_lianjiimage;
    public Image ui_shiwu, ui_lianji,ui_gameoverlianji;

    public GameObject frist_juanzhouMemu;
    public GameObject frist_wudiMemu;
    public GameObject frist_xuepingMemu;
    public GameObject frist_flyMemu;
    public GameObject mMusic, mMuEffect;
    public bool isPause = false;
    /// <summary>
    /// Time scale and overlay state saved by OnPauseButtonDown and put back by OnPlayButtonDown.
    /// </summary>
    public static float gmeTimeScale;
    bool gmeFangchuban;
	/// <summary>
	/// Decides whether this run uses the character's saved stats or the fixed time-mode stats,
	/// publishes _instance, activates the chosen character and sets up the reward-ad callback. All
	/// of this has to be done before Start sizes the sliders from num_blood.
	/// </summary>
	void Awake () {
        // Turns off Unity's logger for the session, so the Debug.Log calls in this class print
        // nothing.
        Debug.unityLogger.logEnabled = false;
        Debug.Log("GameMnagers......");
        // Each button in myBtns now reports to OnBtnClick, which disables the other buttons until
        // RecoverBtn turns them all back on.
        UITool.AddBtnsLisener(myBtns,OnBtnClick);
        isTimeMode = GameSetting.isTimeMode;
        if (!isTimeMode)
        {
            InitPlayerData();
            Debug.Log(num_blood + "!!!!@@@@InitPlayerData();");
        }
        else
        {
            InitTimeModePlayerDate();
            playSkill_Ui.SetActive(false);
            timeModeTimer_Ui.gameObject.SetActive(true);
            // Time mode hides the skill UI and starts the clock at 100 seconds.
            timeModeTimer = 100;
        }

        Application.targetFrameRate = 60;
        // Assigned before Start, where InitModeText and Initfloor read fields through _instance.
        _instance = this;
        ChoesPlayer();
        // Uses the stored language index, which is 0 when the key has never been saved. Only
        // indices 0–6 change the sprites.
        MyLanguageSetImageUI(PlayerPrefs.GetInt("language"));
        // With ads available, the reward callback is registered here and again on each revive
        // press. Without ads, the revive button is dimmed and disabled, because reviving only
        // happens through a reward ad.
        if (SDKManager.IsCanShowAD())
        {
            BaiDuSDKHandle.LoadAd();
            BaiDuSDKHandle.InitAd();
            BaiDuSDKHandle.SetLockGo(adLoad);
            BaiDuSDKHandle.AdRewardSuccessCallback(AdsExternalCall);
        }
        else
        {
            fuhuo.GetComponent<Image>().color = new Color(1,1,1,0.4f);
            fuhuo.GetComponent<Button>().enabled = false;
        }
    }

    void Start()
    {
        // Counts scene starts. At game over, Update shows an interstitial ad once this reaches 2
        // and then resets it to 0.
        GameSetting.dieNum++;
        // The 120 scale matches Update, which shows 120 minus the time left until the next
        // recovery. With 30 units left, the slider reads 90.
        recoverTiliSlider.maxValue = 120;
        addRecoverTiliSlider.maxValue = 120;
        InitModeText();
        if (GameSetting.isJiaoCheng && !isBossScence)
        {
            jiaoCheng.SetActive(true);
        }
        // Health starts at exactly one bar. This depends on Awake having set num_blood already.
        num_lifetime = num_blood;
        ChoesPlayerSkin();

        // Called after the skin is chosen, so the player starts with the avatar and attack effects
        // picked by ChoesPlayerSkin.
        playercontrol._instance.InitPlayer();
        if (!Uimanager.musicistrue)
        {
            mMusic.SetActive(false);
        }
        if (!Uimanager.soundeffect)
        {
            mMuEffect.SetActive(false);
        }
        // The detector reports a detected speed hack through OnSpeedHackDetected, which only sets
        // _cheated.
        SpeedHackDetector.StartDetection(OnSpeedHackDetected);
        Quality();
        qiehuanchangjin.Play("qiehuanchangjin2", 0, 0);
        xinjilu.SetActive(false);
        mycloud.color = Skycolor[0];
        blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0));

        // Boss scenes leave fristOpenGame at its field value; other scenes read it from the stored
        // flag.
        if (!isBossScence)
        {
            if (PlayerPrefs.GetInt("fristOpenGame") == 1)
            {
                fristOpenGame = false;
            }
            else
            {
                fristOpenGame = true;
            }
        }
        MyTime = 0;
        //先播放一次
        if (Uimanager.musicistrue)
        {
            // Plays the manager's own AudioSource once at start, but only when music is turned on.
            transform.GetComponent<AudioSource>().Play();
        }
        // All six sliders hold at most one bar each. Update fills them as three pairs, one pair
        // per bar.
        slider_lifetime_01.maxValue = num_lifetime;
        slider_lifetime_02.maxValue = num_lifetime;
        slider_lifetime_03.maxValue = num_lifetime;
        slider_lifetime_04.maxValue = num_lifetime;
        slider_lifetime_05.maxValue = num_lifetime;
        slider_lifetime_06.maxValue = num_lifetime;
        // Normal scenes build the level prefab through Initfloor. Boss scenes only switch the
        // material offset, and only for the isZhiNianBoss variant.
        if (!isBossScence)
        {
            Initfloor();
        }
        else
        {
            if (BossManager._instance.isZhiNianBoss)
            {
                _instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
            }
        }
        // Loads the saved level for the active difficulty, 0 when none is stored. The settlement
        // block in Update writes the same keys back.
        if (GameSetting.isXiaRen)
        {
            playercontrol._instance.cruentlevel = PlayerPrefs.GetInt("xiarenchooeslevel_num", 0);
        }
        else if (GameSetting.isZhongRen)
        {
            playercontrol._instance.cruentlevel = PlayerPrefs.GetInt("zhongrenchooeslevel_num", 0);
        }
        else if (GameSetting.isShangRen)
        {
            playercontrol._instance.cruentlevel = PlayerPrefs.GetInt("shangrenchooeslevel_num", 0);
        }
        else if (GameSetting.isXueLianMode)
        {
            playercontrol._instance.cruentlevel = GameSetting.chooeslevel_num;
        }
    }
    /// <summary>
    /// Runs each frame in a fixed order: the time-mode clock, clamping, draining, the slider
    /// display, the death check, and then the game-over flow. The clamp comes before the display,
    /// so the sliders never receive more than three bars.
    /// </summary>
    void Update () {

        tiLi_Num_Ui.text = GameSetting.tili.ToString();
        addtiLi_Num_Ui.text = GameSetting.tili.ToString();
        Changeleftandright();
        
        

        // The clock only runs while the player has attacked at least once and is not flying.
        if (isTimeMode && !playercontrol._instance.isfly && timeModeTimer>0 && playercontrol._instance.onecattack)
        {
            timeModeTimer -= Time.deltaTime;
            timeModeTimer_Ui.text = timeModeTimer.ToString("f1")+"s";
            
        }
    
        // When the clock goes below zero, health is set to 20, the revive button is disabled and
        // the death call is made. The check repeats every frame for as long as GameOver stays
        // false.
        if (timeModeTimer < 0 && (!GameOver))
        {
            

            num_lifetime = 20;

            fuhuo.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
            fuhuo.GetComponent<Button>().enabled = false;
            jvLiText.SetActive(false);
            jiSuText.SetActive(true);
            playercontrol._instance.Playerdie();


        }
        if (isBossScence)
        {
            hunhuo_text.text= GameSetting.hunhuonum.ToString();
            suiPianText.text = GameSetting.suiPianNum.ToString();
            
        }
        // Caps health at three bars. Pickups that push num_lifetime higher are trimmed here before
        // the sliders read it.
        if (num_lifetime > 3*num_blood)
        {
            num_lifetime = 3*num_blood;
        }
        flo_time += Time.deltaTime;
        // Play time counts only after the first attack, once the tutorial flag "fristopengame" is
        // stored as 1, and while health is draining.
        if(playercontrol._instance.onecattack&&PlayerPrefs.GetInt("fristopengame", 0)==1&&lifetime)
        {
            MyTime += Time.deltaTime;
        }
        if (lifetime)
        {
            // The drain is per second because it is scaled by Time.deltaTime. MyBackTime.stayTime
            // is zeroed on every frame of the drain.
            num_lifetime -= Time.deltaTime * GameSetting.kouXueNum;
                MyBackTime.stayTime = 0;
        }

        // Splits health into three bar pairs. With num_blood = 20 and num_lifetime = 47, the third
        // branch runs: pairs 01/02 and 03/04 are full at 20, and pair 05/06 shows 7. A value
        // exactly on a boundary, such as 40, takes the earlier branch. Negative values fall into
        // the first branch.
        if (num_lifetime <= num_blood)
        {
            slider_lifetime_01.value = num_lifetime;
            slider_lifetime_02.value = num_lifetime;
            slider_lifetime_03.value = 0;
            slider_lifetime_04.value = 0;
            slider_lifetime_05.value = 0;
            slider_lifetime_06.value = 0;
        }
        else if (num_lifetime >= num_blood && num_lifetime <= num_blood * 2)
        {
            slider_lifetime_03.value = num_lifetime - num_blood;
            slider_lifetime_04.value = num_lifetime - num_blood;
            slider_lifetime_05.value = 0;
            slider_lifetime_06.value = 0;
            slider_lifetime_01.value = num_blood;
            slider_lifetime_02.value = num_blood;

        }
        else if (num_lifetime >= num_blood * 2 && num_lifetime <= num_blood * 3)
        {
            slider_lifetime_05.value = num_lifetime - 2 * num_blood;
            slider_lifetime_06.value = num_lifetime - 2 * num_blood;
            slider_lifetime_03.value = num_blood;
            slider_lifetime_04.value = num_blood;
            slider_lifetime_01.value = num_blood;
            slider_lifetime_02.value = num_blood;

        }

        // Fill ratio is health over one bar, so it passes 1 above one bar. Unity clamps fillAmount
        // to the 0–1 range.
        if (flo_time > 1) {
            image_leftlifetime.fillAmount = num_lifetime / num_blood;
            image_rightlifetime.fillAmount = num_lifetime / num_blood;
            flo_time = 0;
        }
        // Death once health goes below zero. num_lifetime is set back to 0 so the death animation
        // is not started again on the next frame. In a boss scene the player only dies while the
        // boss still has life left.
        if (num_lifetime < 0)
        {
            if (!_instance.isBossScence)
            {
                playercontrol._instance.fangchuban.SetActive(true);
                playercontrol._instance.time = 0;
                StartCoroutine(playercontrol._instance.PlayerAnimation(playercontrol._instance.gameObject, "die", true));
                num_lifetime = 0;
            }
            else
            { 
                if(BossManager._instance.bossLifeValue > 0)
                {
                    playercontrol._instance.fangchuban.SetActive(true);
                    playercontrol._instance.time = 0;
                    StartCoroutine(playercontrol._instance.PlayerAnimation(playercontrol._instance.gameObject, "die", true));
                    num_lifetime = 0;
                }
            }
            
        }

        if (GameOver)
        {
            //回复体力
            if (GameSetting.tili < 20)
            {
                // Shows progress toward the next recovery only while the stored amount is below
                // the cap of 20; otherwise both sliders are emptied.
                recoverTiliSlider.value = 120- (GameSetting.isRecoverTiliTime - GameSetting.getCurrentTime());
                addRecoverTiliSlider.value = 120 - (GameSetting.isRecoverTiliTime - GameSetting.getCurrentTime());
            }
            else
            {
                recoverTiliSlider.value = 0;
                addRecoverTiliSlider.value = 0;
            }

            gamememu.SetActive(false);
            playercontrol._instance.time = 0;
           // Runs the task checks once per game over. Its coroutine sets tongjifenshu, which
           // unlocks the block below.
           if(!completetaskistrue)
            {
                showComplettask();
            }
            if (tongjifenshu)
            {
                // Counts down while the revive is still unused. Once the count reaches 1 or the
                // revive has been spent, the else branch settles the run once and clears
                // tongjifenshu.
                if (fuHuoTime > 1 && num_fuhuo == 1)
                {
                    fuHuoTime -= Time.deltaTime;
                    fuHuoTimeDaoJiShi.text = ((int)fuHuoTime).ToString();
                    fuHuoTimeDaoJiShi.gameObject.SetActive(true);
                    fuHuoBtn.SetActive(true);
                   
                }
                else
                {
                    // An interstitial ad is shown only when the revive went unused and at least
                    // two scene starts have been counted.
                    if (num_fuhuo == 1&&GameSetting.dieNum >= 2)
                    {
                        BaiDuSDKHandle.ShowInterAd();
                        GameSetting.dieNum = 0;
                    }
                    fuHuoTimeDaoJiShi.gameObject.SetActive(false);
                    MemuGameover.SetActive(true);
                    fuHuoBtn.SetActive(false);
                    Debug.Log(playercontrol._instance.cruentlevel + "关卡数");
                    // Saves the reached level under the current difficulty's key. lastlevel is
                    // kept so both restart paths can set GameSetting.chooeslevel_num from it.
                    int reachedLevel = playercontrol._instance.cruentlevel;
                 if (GameSetting.isXiaRen)
                    {
                        PlayerPrefs.SetInt("xiarenchooeslevel_num", reachedLevel);
                    }
                    else if (GameSetting.isZhongRen)
                    {
                        PlayerPrefs.SetInt("zhongrenchooeslevel_num", reachedLevel);
                    }
                    else if (GameSetting.isShangRen)
                    {
                        PlayerPrefs.SetInt("shangrenchooeslevel_num", reachedLevel);
                    }


                    lastlevel = reachedLevel;
                    GameSetting.currentdienum += 1;
                 
                    // Only levels 1–3 set the label; any other level leaves the text as it was.
                    if(playercontrol._instance.cruentlevel==1)
                    {
                        nextlevledes.text = "[断崖]"; 
                    }
                    else if (playercontrol._instance.cruentlevel == 2)
                    {
                        nextlevledes.text = "[雨夜]";
                    }
                    else if (playercontrol._instance.cruentlevel == 3)
                    {
                        nextlevledes.text = "[雪峰]";
                    }
                    // Shown value is |num_creatfloor2chushi − (move_num − |current_num_creat −
                    // move_num|)|. With chushi 50, move_num 30 and current_num_creat 40: |40 − 30|
                    // = 10, 30 − 10 = 20, and |50 − 20| = 30.
                    nextlevlenum.text = Mathf.Abs(floorcreat.num_creatfloor2chushi - (playercontrol._instance.move_num-Mathf.Abs(floorcreat.current_num_creat- playercontrol._instance.move_num)))+"";
                  
                    ObscuredPrefs.SetInt("nowscore", (int)playercontrol.score);
                    // Integer division by 5, so a score of 123 adds 24 coins.
                    coin += (int)playercontrol.score/5;
                    loadscence.myuser.userleijiScore += playercontrol.score;
                    if(isTimeMode)
                    {
                        TimeModeMaxScore();
                    }
                    if(GameSetting.isXueLianMode)
                    {
                        XueLianModeMaxScore();
                    }
                    // StartCoroutine runs SettleScore up to its first yield before returning, so
                    // the score bonus is already in shoujihunhuonum when the next line adds it to
                    // the total.
                    StartCoroutine(SettleScore());
                    GameSetting.hunhuonum += shoujihunhuonum;
                    PlayerPrefs.SetFloat("gametime", GameSetting.gametime);
                
                    loadscence.myuser.userhunhuonum = GameSetting.hunhuonum;
                    // Saves the user record after the score and collected amounts have been
                    // updated.
                    loadscence.mSaveUser(false);
                    tongjifenshu = false;
                }
               }
            // Stops the attack flag and the drain for every game-over frame, including frames
            // spent in the countdown.
            playercontrol._instance.onecattack = false;
            lifetime = false;
        }

        if (Gameispanpa)
        {
            playercontrol._instance.GetComponent<Animator>().SetLayerWeight(1, 1);
            playercontrol._instance.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
            RenderSettings.fog = false;
        }
        MyScreeEffect();

        // Scene changes are polled here, because their progress depends on animator state that is
        // only readable frame by frame.
        if(ischangjinqiehuan)
        {
            isqiehuanchangjin();
        }

        if (isRestart)
        {
            OnRestart();
        }

    }

    /// <summary>
    /// Charges the restart cost and then starts the reload. ReduceTiLiForUi replaces its argument
    /// with 2, so both branches charge the same amount.
    /// </summary>
    public void _OnRestartButtonDown()
    {
        MyBackTime.stayTime = 0;
        fangchuban2.SetActive(true);
        Debug.Log("GameSetting.isXueLianMode:  "+GameSetting.isXueLianMode);
        if (!isBossScence && !GameSetting.isXueLianMode)
        {
            StartCoroutine(ReduceTiLiForUi(1));
        }
        else
        {
            StartCoroutine(ReduceTiLiForUi(2));
        }
    }
    /// <summary>
    /// Polled every frame once isRestart is set. On the first call it starts the reload with
    /// activation held back; StartCoroutine runs loadScene up to its yield, so async is assigned
    /// straight away. When the Tili animation passes 90% the exit transition plays, and when that
    /// passes 80% the shared statics are reset and the new scene is allowed to activate.
    /// </summary>
    public void OnRestart()
    {

        if (!isLoadCurrent)
        {
            StartCoroutine(loadScene());
            Debug.Log("GameSetting.chooeslevel_num" + GameSetting.chooeslevel_num);
            isLoadCurrent = true;
        }

        if (TiLiAnima.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9)
        {
            if(TiLiAnima.GetCurrentAnimatorStateInfo(0).IsName("Tili"))
            {
                qiehuanchangjin.Play("qiehuanchangjin", 0, 0);
                isReduceTiLi = false;
            }
        }
        
        if (qiehuanchangjin.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.8f)
        {
            if (qiehuanchangjin.GetCurrentAnimatorStateInfo(0).IsName("qiehuanchangjin"))
            {
                level_num = 0;
                StartCoroutine(playercontrol._instance.PlayerAnimation(playercontrol._instance.gameObject, "die", false));

                // The level generator's static lists and counters survive the reload, so they are
                // cleared here. Without this, the next scene would start with the old floors and
                // enemies in its lists.
                floorcreat.num_floor = 0;
                floorcreat.num_creatfloor2chushi = floorcreat.num_creatfloor2add;
                gamememu.SetActive(true);
                playercontrol._instance.move_num = 0;
                floorcreat.num_creat = 0;
                floorcreat.current_num_creat = 0;
                playercontrol.score = 0;
                floorcreat.enmylist.Clear();
                floorcreat.floorlist.Clear();
                floorcreat.movelist.Clear();
                creatfloor2.floorposition.Clear();
                creatfloor2.enmylist.Clear();
                GameOver = false;
                MemuGameover.SetActive(false);

                Gameiskanguai = true;
                Gameispanpa = false;
                MyTime = 0;
                floorcreat.a = 0;
                GameSetting.chooeslevel_num = lastlevel;
                // Initfloor writes -1 after building level 7, so a -1 coming back is mapped to 7.
                if(GameSetting.chooeslevel_num==-1)
                {
                    GameSetting.chooeslevel_num = 7;
  
                }
                completetaskistrue = false;
                taskManager._instacnce.comptletask.Clear();
                asyncMenu = null;
                // The held reload is released here, and the current scene is then replaced.
                async.allowSceneActivation = true;
                timeModeTimer = 100;
                Resources.UnloadUnusedAssets();
                RecoverBtn();
            }
        }
    }
    /// <summary>
    /// Starts the exit transition. Update then polls isqiehuanchangjin, which loads the menu scene.
    /// </summary>
    public void _OnmemuButtonDown()
    {
        MyBackTime.stayTime = 0;
        qiehuanchangjin.Play("qiehuanchangjin", 0, 0);
        ischangjinqiehuan = true;
        }

    /// <summary>
    /// Registers the revive callback again, then plays the reward video. GameOver is cleared before
    /// the video, which stops the game-over countdown and settlement while it plays. Nothing
    /// happens once the single revive is used up or when ads are unavailable.
    /// </summary>
    public void _onfuhuoButtonDown()
    {
        MyBackTime.stayTime = 0;
        BaiDuSDKHandle.AdRewardSuccessCallback(AdsExternalCall);
        if (!SDKManager.IsCanShowAD())
            return;
        if (num_fuhuo == 1)
        {
            GameOver = false;
            BaiDuSDKHandle.OpenLockUI();
            BaiDuSDKHandle.ShowVideoAd();
            taskManager._instacnce.comptletask.Clear();
        }
    }
    /// <summary>
    /// Only the first flag matters. On success the player is revived and the lock overlay is
    /// closed.
    /// </summary>
    private void AdsExternalCall(bool success,bool msg)
    {
        if(success)
        {
            AdRewardSuccess();
            BaiDuSDKHandle.CloseLockUI2();
        }
    }
    /// <summary>
    /// Revives in place: hides the game-over UI, re-enables the buttons, reverses the death
    /// animation, refills one bar and sets MyTime to 20. It then uses up the single revive and
    /// disables its button, so later deaths go straight to settlement.
    /// </summary>
    private void AdRewardSuccess()
    {
        GameOver = false;
        MemuGameover.SetActive(false);
        fuHuoTimeDaoJiShi.gameObject.SetActive(false);
        fuHuoBtn.SetActive(false);
        gamememu.SetActive(true);
        RecoverBtn();
        StartCoroutine(playercontrol._instance.PlayerAnimation(playercontrol._instance.gameObject, "die", false));
        playercontrol._instance.fangchuban.SetActive(false);
        num_lifetime = num_blood;
        MyTime = 20;
        playercontrol._instance.kouxuetime = GameSetting.jiaXueNum;
        num_fuhuo -= 1;
        GameSetting.currentrelifenum += 1;
        completetaskistrue = false;
        fuhuo.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
        fuhuo.GetComponent<Button>().enabled = false;
        fuhuo.GetComponent<Button>().interactable = false;
        playercontrol._instance.isinvincible = false;
    }


    /// <summary>
    /// Pulses a spot filter while health is below 10. This is a fixed amount, not a share of
    /// num_blood.
    /// </summary>
    public void MyScreeEffect()
    {
        if (num_lifetime < 10)
        {
            if (!_instance.isBossScence)
            {
                GetComponent<CameraFilterPack_FX_Spot>().enabled = true;
                // The radius moves between about 0.5 and 0.7. A new tween starts only when the
                // radius is at or above 0.69, or below 0.51, and at zero health it closes down to
                // 0.13 over one second.
                if (GetComponent<CameraFilterPack_FX_Spot>().Radius >= 0.69 && num_lifetime > 0)

                {
                    DOTween.To(() => GetComponent<CameraFilterPack_FX_Spot>().Radius, x => GetComponent<CameraFilterPack_FX_Spot>().Radius = x, 0.5f, 0.5f);

                }
                else if (GetComponent<CameraFilterPack_FX_Spot>().Radius < 0.51 && num_lifetime > 0)
                {
                    DOTween.To(() => GetComponent<CameraFilterPack_FX_Spot>().Radius, x => GetComponent<CameraFilterPack_FX_Spot>().Radius = x, 0.7f, 0.5f);
                }
                else if (num_lifetime <= 0)
                {
                    DOTween.To(() => GetComponent<CameraFilterPack_FX_Spot>().Radius, x => GetComponent<CameraFilterPack_FX_Spot>().Radius = x, 0.13f, 1f);
                }
            }
            else
            {
                if (BossManager._instance.bossLifeValue > 0)
                {
                    GetComponent<CameraFilterPack_FX_Spot>().enabled = true;
                    if (GetComponent<CameraFilterPack_FX_Spot>().Radius >= 0.69 && num_lifetime > 0)

                    {
                        DOTween.To(() => GetComponent<CameraFilterPack_FX_Spot>().Radius, x => GetComponent<CameraFilterPack_FX_Spot>().Radius = x, 0.5f, 0.5f);

                    }
                    else if (GetComponent<CameraFilterPack_FX_Spot>().Radius < 0.51 && num_lifetime > 0)
                    {
                        DOTween.To(() => GetComponent<CameraFilterPack_FX_Spot>().Radius, x => GetComponent<CameraFilterPack_FX_Spot>().Radius = x, 0.7f, 0.5f);
                    }
                    else if (num_lifetime <= 0)
                    {
                        DOTween.To(() => GetComponent<CameraFilterPack_FX_Spot>().Radius, x => GetComponent<CameraFilterPack_FX_Spot>().Radius = x, 0.13f, 1f);
                    }
                }
            }
                
        }
        else
        {
            // Above the threshold, the filter is turned off and the radius reset to 0.7, so the
            // next low-health phase starts by shrinking.
            GetComponent<CameraFilterPack_FX_Spot>().enabled = false;
            GetComponent<CameraFilterPack_FX_Spot>().Radius = 0.7f;
        }
    }

    /// <summary>
    /// Runs every frame. It shows the button pair for the stored handedness and, until the
    /// "fristopengame" flag is 1, drives the tutorial arrows and masks by move count.
    /// </summary>
    public void Changeleftandright()
    {
        if (Uimanager.myhandedness == 0)
        {
            if (!isBossScence)
            {
                if (PlayerPrefs.GetInt("fristopengame", 0) != 1)
                {
                    // For handedness 0 the arrow labels and mask positions are crossed: the attack
                    // arrow shows the jump text, and each mask sits over the other button.
                    arrowsAttack.transform.GetChild(0).GetComponent<Text>().text = fanyi_jump.text;
                    arrowsJump.transform.GetChild(0).GetComponent<Text>().text = fanyi_attack.text;
                    JumpButMaks.GetComponent<RectTransform>().anchoredPosition3D = AttackBtn.GetComponent<RectTransform>().anchoredPosition3D;
                    AttackButMask.GetComponent<RectTransform>().anchoredPosition3D = JumpBtn.GetComponent<RectTransform>().anchoredPosition3D;
                    arrowsJump.SetActive(true);
                    AttackButMask.SetActive(true);

                    // Moves 10–19 switch the hint to the other button. The completion flag is
                    // stored only on a frame where move_num is exactly 20.
                    if (playercontrol._instance.move_num >= 10 && playercontrol._instance.move_num < 20)
                    {
                        AttackButMask.SetActive(false);
                        JumpButMaks.SetActive(true);
                        arrowsJump.SetActive(false);
                        arrowsAttack.SetActive(true);
                    }
                    else if (playercontrol._instance.move_num == 20)
                    {
                        JumpButMaks.SetActive(false);
                        arrowsJump.SetActive(false);
                        arrowsAttack.SetActive(false);
                        fristOpenGame = false;
                        PlayerPrefs.SetInt("fristopengame", 1);
                    }
                }
                else
                {
                    arrowsAttack.SetActive(false);
                    arrowsJump.SetActive(false);
                    AttackButMask.SetActive(false);
                    JumpButMaks.SetActive(false);

                }
                AttackBtn.SetActive(true);
                JumpBtn.SetActive(true);
                AttackBtn2.SetActive(false);
                JumpBtn2.SetActive(false);
            }
            //boss
            else
            {
                AttackBtn.SetActive(true);
                JumpBtn.SetActive(true);
                AttackBtn2.SetActive(false);
                JumpBtn2.SetActive(false);
            }
        }
        else
        {
            // Other handedness values use the second button pair, with labels and mask positions
            // that are not crossed.
            if (!isBossScence)
            {
                if (PlayerPrefs.GetInt("fristopengame", 0) != 1)
                {
                    arrowsAttack.transform.GetChild(0).GetComponent<Text>().text = fanyi_attack.text;
                    arrowsJump.transform.GetChild(0).GetComponent<Text>().text = fanyi_jump.text;

                    JumpButMaks.GetComponent<RectTransform>().anchoredPosition3D = JumpBtn2.GetComponent<RectTransform>().anchoredPosition3D;
                    AttackButMask.GetComponent<RectTransform>().anchoredPosition3D = AttackBtn2.GetComponent<RectTransform>().anchoredPosition3D;
                    arrowsAttack.SetActive(true);
                    JumpButMaks.SetActive(true);

                    if (playercontrol._instance.move_num >= 10 && playercontrol._instance.move_num < 20)
                    {
                        AttackButMask.SetActive(true);
                        JumpButMaks.SetActive(false);
                        arrowsJump.SetActive(true);
                        arrowsAttack.SetActive(false);
                    }
                    else if (playercontrol._instance.move_num == 20)
                    {
                        AttackButMask.SetActive(false);
                        arrowsJump.SetActive(false);
                        fristOpenGame = false;
                        PlayerPrefs.SetInt("fristopengame", 1);
                    }


                }
                else
                {
                    arrowsAttack.SetActive(false);
                    arrowsJump.SetActive(false);
                    AttackButMask.SetActive(false);
                    JumpButMaks.SetActive(false);
                }
                AttackBtn2.SetActive(true);
                JumpBtn2.SetActive(true);
                AttackBtn.SetActive(false);
                JumpBtn.SetActive(false);
            }
            else
            {
                AttackBtn2.SetActive(true);
                JumpBtn2.SetActive(true);
                AttackBtn.SetActive(false);
                JumpBtn.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Maps the combo count onto music layers and camera filters. The tiers are 15–29 grayscale,
    /// 30–59 Sobel, 60–99 blueprint, 100–149 golden, then a new filter or blueprint colour every 50
    /// up to 400. Counts 1–14 change nothing. A combo of 0 fades every layer out and clears the
    /// filters.
    /// </summary>
    public void JudgeLianjiOfTexiao()
    {
        int lianji_hanjiao = playercontrol._instance.lianji_hanjiao;
        if (lianji_hanjiao >= 15 && lianji_hanjiao <30)
        {
            // Kills any running fade-out before raising the volume, so the tween cannot keep
            // lowering it.
            music1.Kill();
            music2.Kill();
            BGM[1].volume = 0.7f;
            BGM[2].volume = 0.7f;

            // Filters are left alone in boss scenes and when effects are switched off. The music
            // changes still apply.
            if (!isBossScence && !GameSetting.closeEffect)
            {
                myfog.SetActive(false);
                GetComponent<CameraFilterPack_Color_GrayScale>().enabled = true;
                GetComponent<CameraFilterPack_Edge_Sobel>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Neon>().enabled = false;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Golden>().enabled = false;
            }
            playershout2 = false;
            playershout3 = false;
        }
        else if (lianji_hanjiao >= 30 && lianji_hanjiao < 60)
        {

            // The shout only plays when the count is exactly the tier threshold at the time of the
            // call. Clips 0, 3 and 6 belong to the three characters in myplayer order.
            if (lianji_hanjiao == 30)
            {
                if (playercontrol._instance.myplayer[0].activeSelf)
                {
                    au_lianji[0].Play();
                }
                if (playercontrol._instance.myplayer[1].activeSelf)
                {
                    au_lianji[3].Play();
                }
                if (playercontrol._instance.myplayer[2].activeSelf)
                {
                    au_lianji[6].Play();
                }
                playershout1 = true;
            }
            music3.Kill();
            music4.Kill();
            BGM[3].volume = 0.7f;
            BGM[4].volume = 0.7f;

            if (!isBossScence && !GameSetting.closeEffect)
            {
                myfog.SetActive(false);
                GetComponent<CameraFilterPack_Color_GrayScale>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Sobel>().enabled = true;
                GetComponent<CameraFilterPack_Edge_Neon>().enabled = false;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Golden>().enabled = false;
            }
            playershout1 = false;
            playershout3 = false;
        }
        else if (lianji_hanjiao >= 60 && lianji_hanjiao < 100)
        {
            if (lianji_hanjiao == 60)
            {
                if (playercontrol._instance.myplayer[0].activeSelf)
                {
                    au_lianji[1].Play();
                }
                if (playercontrol._instance.myplayer[1].activeSelf)
                {
                    au_lianji[4].Play();
                }
                if (playercontrol._instance.myplayer[2].activeSelf)
                {
                    au_lianji[7].Play();
                }
                playershout2 = true;
            }
            music5.Kill();
            music6.Kill();
            music7.Kill();
            BGM[5].volume = 0.7f;
            BGM[6].volume = 0.7f;
            BGM[7].volume = 0.7f;
            if (!isBossScence &&!GameSetting.closeEffect)
            {

                myfog.SetActive(false);
                GetComponent<CameraFilterPack_Color_GrayScale>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Sobel>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Neon>().enabled = false;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().enabled = true;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().SetColor(2);
                GetComponent<CameraFilterPack_Edge_Golden>().enabled = false;
            }
            playershout1 = false;
            playershout2 = false;
        }
        else if (lianji_hanjiao >= 100 && lianji_hanjiao < 150)
        {
            if (lianji_hanjiao == 100)
            {
                if (playercontrol._instance.myplayer[0].activeSelf)
                {
                    au_lianji[2].Play();
                }
                if (playercontrol._instance.myplayer[1].activeSelf)
                {
                    au_lianji[5].Play();
                }
                if (playercontrol._instance.myplayer[2].activeSelf)
                {
                    au_lianji[8].Play();
                }
                playershout3 = true;
            }
            if (!isBossScence && !GameSetting.closeEffect)
            {

                myfog.SetActive(false);
                GetComponent<CameraFilterPack_Color_GrayScale>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Sobel>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Neon>().enabled = false;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().enabled = false;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().SetColor(1);
                GetComponent<CameraFilterPack_Edge_Golden>().enabled = true;
            }

        }

       else if (lianji_hanjiao >= 150 && lianji_hanjiao < 200)
        {
            if (!isBossScence && !GameSetting.closeEffect)
            {
                myfog.SetActive(false);
                GetComponent<CameraFilterPack_Color_GrayScale>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Sobel>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Neon>().enabled = false;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().enabled = true;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().SetColor(4);
                GetComponent<CameraFilterPack_Edge_Golden>().enabled = false;
            }
            if (lianji_hanjiao == 150)
            {
                playerHanJiao();
            }
        }

        else if (lianji_hanjiao >= 200 && lianji_hanjiao < 250)
        {
            if (!isBossScence && !GameSetting.closeEffect)
            {
                myfog.SetActive(false);
                GetComponent<CameraFilterPack_Color_GrayScale>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Sobel>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Neon>().enabled = true;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().enabled = false;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().SetColor(3);
                GetComponent<CameraFilterPack_Edge_Golden>().enabled = false;
            }
            if (lianji_hanjiao == 200)
            {
                playerHanJiao();
            }
        }
        else if(lianji_hanjiao >= 250 && lianji_hanjiao < 300)
        {
            if (!isBossScence && !GameSetting.closeEffect)
            {
                myfog.SetActive(false);
                GetComponent<CameraFilterPack_Color_GrayScale>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Sobel>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Neon>().enabled = false;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().enabled = true;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().SetColor(5);
                GetComponent<CameraFilterPack_Edge_Golden>().enabled = false;
            }
            if (lianji_hanjiao == 250)
            {
                playerHanJiao();
            }
        }
        else if (lianji_hanjiao >= 300 && lianji_hanjiao < 350)
        {
            if (!isBossScence && !GameSetting.closeEffect)
            {
                myfog.SetActive(false);
                GetComponent<CameraFilterPack_Color_GrayScale>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Sobel>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Neon>().enabled = false;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().enabled = true;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().SetColor(6);
                GetComponent<CameraFilterPack_Edge_Golden>().enabled = false;
            }
            if (lianji_hanjiao == 300)
            {
                playerHanJiao();
            }
        }
        else if (lianji_hanjiao >= 350 && lianji_hanjiao < 400)
        {
            if (!isBossScence && !GameSetting.closeEffect)
            {
                myfog.SetActive(false);
                GetComponent<CameraFilterPack_Color_GrayScale>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Sobel>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Neon>().enabled = false;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().enabled = true;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().SetColor(7);
                GetComponent<CameraFilterPack_Edge_Golden>().enabled = false;
            }
            if (lianji_hanjiao == 350)
            {
                playerHanJiao();
            }
        }
        else if (lianji_hanjiao >= 400)
        {
            if (!isBossScence && !GameSetting.closeEffect)
            {
                myfog.SetActive(false);
                GetComponent<CameraFilterPack_Color_GrayScale>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Sobel>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Neon>().enabled = false;
                GetComponent<CameraFilterPack_Edge_Golden>().enabled = false;
                GetComponent<CameraFilterPack_Drawing_BluePrint>().enabled = true;
            }
            // At 400 and above, each multiple of 50 picks a random blueprint colour from 0–7 (the
            // integer upper bound is exclusive) and plays a random shout.
            if (lianji_hanjiao%50==0)
            {
                Debug.Log("!!!!!aaaaaaaaaaaaa");
                GetComponent<CameraFilterPack_Drawing_BluePrint>().SetColor(Random.Range(0, 8));
                playerHanJiao();
            }
        }
        else if (lianji_hanjiao == 0)
        {
            // Fades the layers out with shorter times for higher layers, from 10 seconds for layer
            // 1 down to 4 seconds for layer 7. The tweens are kept so the tiers above can kill
            // them.
            music1 = DOTween.To(() => BGM[1].volume, x => BGM[1].volume = x, 0, 10);
            music2 = DOTween.To(() => BGM[2].volume, x => BGM[2].volume = x, 0, 9);
            music3 = DOTween.To(() => BGM[3].volume, x => BGM[3].volume = x, 0, 8);
            music4 = DOTween.To(() => BGM[4].volume, x => BGM[4].volume = x, 0, 7);
            music5 = DOTween.To(() => BGM[5].volume, x => BGM[5].volume = x, 0, 6);
            music6 = DOTween.To(() => BGM[6].volume, x => BGM[6].volume = x, 0, 5);
            music7 = DOTween.To(() => BGM[7].volume, x => BGM[7].volume = x, 0, 4);


            // Fog comes back only above the lowest quality level and outside boss scenes.
            if (QualitySettings.GetQualityLevel() != 0 && (!isBossScence))
            {
                myfog.SetActive(true);
                
            }
            GetComponent<CameraFilterPack_Color_GrayScale>().enabled = false;
            GetComponent<CameraFilterPack_Edge_Sobel>().enabled = false;
            GetComponent<CameraFilterPack_Edge_Neon>().enabled = false;
            GetComponent<CameraFilterPack_Drawing_BluePrint>().enabled = false;
            GetComponent<CameraFilterPack_Edge_Golden>().enabled = false;
            playershout1 = false;
            playershout2 = false;
            playershout3 = false;
        }
    }


    public void closexinshouMemu()
    {
        Time.timeScale = 1;
        fristOpenGame = false;
        PlayerPrefs.SetInt("fristopengame", 1);
        xinshouzhidaomemu.SetActive(false);

    }



    /// <summary>
    /// else-if chain, so only the first set flag's character is activated.
    /// </summary>
    public void ChoesPlayer()
    {
       
        if (GameSetting.bairenistrue)
        {
            myplayer[0].gameObject.SetActive(true);
        }
        else if (GameSetting.daokuangistrue)
        {
            myplayer[1].gameObject.SetActive(true);
        }
        else if (GameSetting.xuejiistrue)
        {
            myplayer[2].gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// GameSetting.CurrentSkin is indexed by the RoleSkin enum, and each role owns a contiguous
    /// range of indices. For each selected skin, this sets the role animator's avatar, activates
    /// the skin object and picks its attack-effect arrays. Unselected skins are deactivated. If two
    /// skins of one role are flagged, the later index wins.
    /// </summary>
    public void ChoesPlayerSkin()
    {
        for(int i=0;i<GameSetting.CurrentSkin.Length;++i)
        {
            if(GameSetting.CurrentSkin[i])
            {
                if(i >= (int)GameSetting.RoleSkin.baiRen_Normal0 && i <= (int)GameSetting.RoleSkin.baiRen_BaiQi2)
                {
                    animatorRole[0].avatar = avatarRole[i];
                    skinRole[i].SetActive(true);
                    if (i == (int)GameSetting.RoleSkin.baiRen_Normal0)
                    {
                        bairenattacktexiao = baiRenNormalAttackTexiao;
                    }
                    if(i == (int)GameSetting.RoleSkin.baiRen_WuMian1)
                    {
                        Debug.Log("进来了！！！");
                        bairenattacktexiao = baiRenWuMianAttackTexiao;
                    }
                    if (i == (int)GameSetting.RoleSkin.baiRen_BaiQi2)
                    {
                        bairenattacktexiao = baiRenBaiQiAttackTexiao;
                    }
                }
                else if(i >= (int)GameSetting.RoleSkin.daoKuang_Normal0 && i <= (int)GameSetting.RoleSkin.daoKuang_SiShen2)
                {
                    animatorRole[1].avatar = avatarRole[i];
                    skinRole[i].SetActive(true);
                    if (i == (int)GameSetting.RoleSkin.daoKuang_Normal0)
                    {
                        daokuangattacktexiao = daoKuangNormalAttackTexiao;
                    }
                    if (i == (int)GameSetting.RoleSkin.daoKuang_TuFu1)
                    {
                        daokuangattacktexiao = daoKuangTuFuAttackTexiao;
                    }
                    if (i == (int)GameSetting.RoleSkin.daoKuang_SiShen2)
                    {
                        daokuangattacktexiao = daoKuangSiShenAttackTexiao;
                    }
                }
                else if(i >= (int)GameSetting.RoleSkin.xueJi_Noraml0 && i <= (int)GameSetting.RoleSkin.xueJi_HeiGuaFu2)
                {
                    animatorRole[2].avatar = avatarRole[i];
                    skinRole[i].SetActive(true);
                    if (i == (int)GameSetting.RoleSkin.xueJi_Noraml0)
                    {
                        xuejiattacktexiao = xueJiNormalAttackTexiao;
                    }
                    if (i == (int)GameSetting.RoleSkin.xueJi_BaiLing1)
                    {
                        xuejiattacktexiao = xueJiBaiLingAttackTexiao;
                    }
                    if (i == (int)GameSetting.RoleSkin.xueJi_HeiGuaFu2)
                    {
                        xuejiattacktexiao = xuejiHeiGuaFuAttackTexiao;
                    }

                }
            }
            else
            {
                skinRole[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Menu version of OnRestart, polled every frame. It starts loading build index 2 once, and
    /// when the transition passes 80% it resets the same statics, sets num_creatboss to 50 and lets
    /// the menu activate.
    /// </summary>
    public void isqiehuanchangjin()
    {
        if (!isLoadMenu)
        {
            StartCoroutine(loadSceneMenu());
            isLoadMenu = true;
        }

        if (qiehuanchangjin.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.8f)
        {
            if (qiehuanchangjin.GetCurrentAnimatorStateInfo(0).IsName("qiehuanchangjin"))
            {
                playercontrol._instance.move_num = 0;
                floorcreat.num_creat = 0;
                floorcreat.current_num_creat = 0;
                gamememu.SetActive(true);
                playercontrol.score = 0;
                floorcreat.enmylist.Clear();
                floorcreat.floorlist.Clear();
                floorcreat.movelist.Clear();
                creatfloor2.floorposition.Clear();
                creatfloor2.enmylist.Clear();
                floorcreat.num_floor = 0;
                floorcreat.num_creatboss = 50;
                GameOver = false;
                MemuGameover.SetActive(false);
                RecoverBtn();
                Gameispanpa = false;

                
                floorcreat.num_floor = 0;
                floorcreat.num_creatfloor2chushi = floorcreat.num_creatfloor2add;
                floorcreat.a = 0;
                GameSetting.chooeslevel_num = lastlevel;
                asyncMenu.allowSceneActivation = true;


            }
        }
    }
    AsyncOperation asyncMenu;
    /// <summary>
    /// Reloads the active scene by build index. Activation stays off until OnRestart allows it, so
    /// the transition can finish first.
    /// </summary>
    private IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
        async.allowSceneActivation = false;
        yield return async;
        
    }
    IEnumerator loadSceneMenu()
    {
        asyncMenu = SceneManager.LoadSceneAsync(2);
        asyncMenu.allowSceneActivation = false;
        yield return asyncMenu;
    }
    /// <summary>
    /// Copies the selected character's stats into the statics. These are separate ifs rather than
    /// else-ifs, so if more than one flag were set, the last block's values would stay.
    /// </summary>
    public void InitPlayerData()
    {

        if (GameSetting.bairenistrue)
        {
            num_blood = GameSetting.numPlayer1_MaxlifeValue;
            time_invincible = GameSetting.numPlayer1_wuditime;
            num_cross = (int)GameSetting.numPlayer1_crossnumber;
            num_lifeRecoverSpeed = GameSetting.numPlayer1_lifeRecoverSpeed;
            num_skillRecoverSpeed = GameSetting.numPlayer1_skillRecoverSpeed;
            bairenkilltime = GameSetting.numPlayer1_bairenskill;
        }
        if (GameSetting.daokuangistrue)
        {
            num_blood = GameSetting.numPlayer2_MaxlifeValue;
            time_invincible = GameSetting.numPlayer2_wuditime;
            num_cross = (int)GameSetting.numPlayer2_crossnumber;
            num_lifeRecoverSpeed = GameSetting.numPlayer2_lifeRecoverSpeed;
            num_skillRecoverSpeed = GameSetting.numPlayer2_skillRecoverSpeed;
            daokuangkilltime = GameSetting.numPlayer2_daokuangskill;
        }
        if (GameSetting.xuejiistrue)
        {
            num_blood = GameSetting.numPlayer3_MaxlifeValue;
            time_invincible = GameSetting.numPlayer3_wuditime;
            num_cross = (int)GameSetting.numPlayer3_crossnumber;
            num_lifeRecoverSpeed = GameSetting.numPlayer3_lifeRecoverSpeed;
            num_skillRecoverSpeed = GameSetting.numPlayer3_skillRecoverSpeed;
            xuejikilltime = GameSetting.numPlayer3_xuejiskill;
        }

    }
    /// <summary>
    /// Fixed stats for time mode. The kill-time statics are not touched.
    /// </summary>
    public void InitTimeModePlayerDate()
    {

        

            num_blood = 20f; 
            time_invincible = 4f;
            num_cross = 10;
            num_lifeRecoverSpeed = 1.5f;
            num_skillRecoverSpeed = 0.5f;
        

    }
    /// <summary>
    /// A stored quality of 0, which is also the value when the key is missing, hides the fog and
    /// texiao. Otherwise fog is shown outside boss scenes.
    /// </summary>
    public void Quality()
    {
        if (PlayerPrefs.GetInt("quality") == 0)
        {
            myfog.SetActive(false);
            texiao.SetActive(false);
        }
        else
        {
            if(!isBossScence)
            myfog.SetActive(true);
        }
    }
    /// <summary>
    /// Returns the stored progress as an int. A missing value is stored as "0" and returns 0.
    /// </summary>
    public int InitCurrentIntTaskValue(int i)
    {
        
        if (taskManager.mytaskList[i].currentvalue != null)
            return int.Parse(taskManager.mytaskList[i].currentvalue);
        else
            taskManager.mytaskList[i].currentvalue = "0";
        return 0;
    }

    /// <summary>
    /// Stores the value only when it is strictly greater than the target, then asks taskManager to
    /// check for completed tasks. For task 0, the new record also stores the active role's skin
    /// name under "maxscoreoc" and shows the record marker.
    /// </summary>
    public void CheakCurrentIntTaskValue(int i, float currentvalue, float targetvalue)
    {
        if (currentvalue > targetvalue)
        {
            taskManager.mytaskList[i].currentvalue = currentvalue.ToString();
            if (i == 0)
            {
                if (myplayer[0].activeSelf)
                {
                    if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.baiRen_Normal0])
                    {
                        PlayerPrefs.SetString("maxscoreoc", "白刃");
                    }
                    if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.baiRen_WuMian1])
                    {
                        PlayerPrefs.SetString("maxscoreoc", "无面");
                    }
                    if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.baiRen_BaiQi2])
                    {
                        PlayerPrefs.SetString("maxscoreoc", "白骑");
                    }
                }
              else if (myplayer[1].activeSelf)
                {
                    if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.daoKuang_Normal0])
                    {
                        PlayerPrefs.SetString("maxscoreoc", "刀狂");
                    }
                    if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.daoKuang_TuFu1])
                    {
                        PlayerPrefs.SetString("maxscoreoc", "屠夫");
                    }
                    if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.daoKuang_SiShen2])
                    {
                        PlayerPrefs.SetString("maxscoreoc", "死神");
                    }
                }
             else if (myplayer[2].activeSelf)
                {
                    if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.xueJi_Noraml0])
                    {
                        PlayerPrefs.SetString("maxscoreoc", "雪姬");
                    }
                    if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.xueJi_BaiLing1])
                    {
                        PlayerPrefs.SetString("maxscoreoc", "白灵");
                    }
                    if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.xueJi_HeiGuaFu2])
                    {
                        PlayerPrefs.SetString("maxscoreoc", "黑寡妇");
                    }
                }
                xinjilu.SetActive(true);
            }
                taskManager._instacnce.CheakTasksComplete();
        }

    }
    /// <summary>
    /// Stores the value without any comparison, then checks for completed tasks.
    /// </summary>
    public void CheakCurrentIntTaskValue2(int i, float currentvalue)
    {
        taskManager.mytaskList[i].currentvalue = currentvalue.ToString();

        taskManager._instacnce.CheakTasksComplete();


    }

    /// <summary>
    /// Each skin keeps its own blood-trial best.
    /// </summary>
    public void XueLianModeMaxScore()
    {
        // The score is cut to int before comparing, and a record needs a strictly higher score, so
        // a tie does not count. Each branch saves the new best and updates the GameSetting field
        // in one expression.
        if (myplayer[0].activeSelf)
        {
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.baiRen_Normal0]&&(int)playercontrol.score>(int)GameSetting.xueLianBaiRenScore)
            {
                ObscuredPrefs.SetInt("xueLianBaiRenScore", GameSetting.xueLianBaiRenScore = (int)playercontrol.score);
                xinjilu.SetActive(true);
            }
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.baiRen_WuMian1] && (int)playercontrol.score > (int)GameSetting.xueLianWuMianScore)
            {
                ObscuredPrefs.SetInt("xueLianWuMianScore", GameSetting.xueLianWuMianScore = (int)playercontrol.score);
                xinjilu.SetActive(true);
            }
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.baiRen_BaiQi2] && (int)playercontrol.score > (int)GameSetting.xueLianBaiQiScore)
            {
                ObscuredPrefs.SetInt("xueLianBaiQiScore", GameSetting.xueLianBaiQiScore = (int)playercontrol.score);
                xinjilu.SetActive(true);
            }
        }
       else if (myplayer[1].activeSelf)
        {
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.daoKuang_Normal0] && (int)playercontrol.score > (int)GameSetting.xueLianDaoKuangScore)
            {
                ObscuredPrefs.SetInt("xueLianDaoKuangScore", GameSetting.xueLianDaoKuangScore = (int)playercontrol.score);
                xinjilu.SetActive(true);
            }
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.daoKuang_TuFu1] && (int)playercontrol.score > (int)GameSetting.xueLianTuFuScore)
            {
                ObscuredPrefs.SetInt("xueLianTuFuScore", GameSetting.xueLianTuFuScore = (int)playercontrol.score);
                xinjilu.SetActive(true);
            }
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.daoKuang_SiShen2] && (int)playercontrol.score > (int)GameSetting.xueLianSiShenScore)
            {
                ObscuredPrefs.SetInt("xueLianSiShenScore", GameSetting.xueLianSiShenScore = (int)playercontrol.score);
                xinjilu.SetActive(true);
            }
        }
        else if (myplayer[2].activeSelf)
        {
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.xueJi_Noraml0] && (int)playercontrol.score > (int)GameSetting.xueLianXueJiScore)
            {
                ObscuredPrefs.SetInt("xueLianXueJiScore", GameSetting.xueLianXueJiScore = (int)playercontrol.score);
                xinjilu.SetActive(true);
            }
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.xueJi_BaiLing1] && (int)playercontrol.score > (int)GameSetting.xueLianBailingScore)
            {
                ObscuredPrefs.SetInt("xueLianBailingScore", GameSetting.xueLianBailingScore = (int)playercontrol.score);
                xinjilu.SetActive(true);
            }
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.xueJi_HeiGuaFu2] && (int)playercontrol.score > (int)GameSetting.xueLianHeiGuaFuScore)
            {
                ObscuredPrefs.SetInt("xueLianHeiGuaFuScore", GameSetting.xueLianHeiGuaFuScore = (int)playercontrol.score);
                xinjilu.SetActive(true);
            }
        }



    }
    public void TimeModeMaxScore()
    {
        // Time mode keeps a single shared best. The skin name under "timeModMaxScorec" is
        // rewritten at every time-mode settlement, not only on a new record.
        if ((int)playercontrol.score > (int)GameSetting.timeModMaxScore)
        {
            ObscuredPrefs.SetInt("timeModMaxScore", GameSetting.timeModMaxScore = (int)playercontrol.score);
            xinjilu.SetActive(true);
        }
        if (myplayer[0].activeSelf)
        {
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.baiRen_Normal0])
            {
                PlayerPrefs.SetString("timeModMaxScorec", "白刃");
            }
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.baiRen_WuMian1])
            {
                PlayerPrefs.SetString("timeModMaxScorec", "无面");
            }
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.baiRen_BaiQi2])
            {
                PlayerPrefs.SetString("timeModMaxScorec", "白骑");
            }
        }
        else if (myplayer[1].activeSelf)
        {
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.daoKuang_Normal0])
            {
                PlayerPrefs.SetString("timeModMaxScorec", "刀狂");
            }
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.daoKuang_TuFu1])
            {
                PlayerPrefs.SetString("timeModMaxScorec", "屠夫");
            }
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.daoKuang_SiShen2])
            {
                PlayerPrefs.SetString("timeModMaxScorec", "死神");
            }
        }
        else if (myplayer[2].activeSelf)
        {
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.xueJi_Noraml0])
            {
                PlayerPrefs.SetString("timeModMaxScorec", "雪姬");
            }
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.xueJi_BaiLing1])
            {
                PlayerPrefs.SetString("timeModMaxScorec", "白灵");
            }
            if (GameSetting.CurrentSkin[(int)GameSetting.RoleSkin.xueJi_HeiGuaFu2])
            {
                PlayerPrefs.SetString("timeModMaxScorec", "黑寡妇");
            }
        }



    }

    /// <summary>
    /// Feeds this run's values into the task list. Record-style tasks go through the
    /// compare-and-store method, and running totals are simply overwritten. Then it shows the
    /// completed tasks and marks this game over as checked.
    /// </summary>
    public void showComplettask()
    {
       CheakCurrentIntTaskValue(0, (int)playercontrol.score, GameSetting.maxscore);
       CheakCurrentIntTaskValue(1, playercontrol._instance.num_maxlianji, GameSetting.maxlianji);
       CheakCurrentIntTaskValue2(3, GameSetting.currentlevelnum);
       CheakCurrentIntTaskValue2(4, GameSetting.currentdaojunum);
       CheakCurrentIntTaskValue2(5, GameSetting.currenthunhuoshoujinum);
       CheakCurrentIntTaskValue2(6, GameSetting.currentBairenTime);
       CheakCurrentIntTaskValue2(7, GameSetting.currentDaokuangTime);
       CheakCurrentIntTaskValue2(8, GameSetting.currentXuejiTime);
       CheakCurrentIntTaskValue(9, playercontrol._instance.lianxuhuodeJZ, GameSetting.maxhavejznum);
       CheakCurrentIntTaskValue(10, playercontrol._instance.lianxuhuodeWD, GameSetting.maxhavewdnum);
       CheakCurrentIntTaskValue(11,playercontrol._instance.lianxuhuodeXP, GameSetting.maxhavexpnum);
       CheakCurrentIntTaskValue2(12, GameSetting.currentdienum);
       CheakCurrentIntTaskValue2(13, GameSetting.currentBRskillnum);
       CheakCurrentIntTaskValue2(14, GameSetting.currentDKskillnum);
       CheakCurrentIntTaskValue2(15, GameSetting.currentXJskillnum);
       CheakCurrentIntTaskValue(16, playercontrol._instance.lianjifor10s, GameSetting.maxlianjifor10s);
       CheakCurrentIntTaskValue2(19, GameSetting.currentrelifenum);
       CheakCurrentIntTaskValue(21, playercontrol._instance.oncelevel, GameSetting.maxoncelevelnum);
       StartCoroutine(showcompletetask());
       completetaskistrue = true;
    }
    /// <summary>
    /// Shows one pop-up per completed task, 0.22 s apart. completestr is read with the same index
    /// as comptletask. Only then does tongjifenshu turn on settlement in Update.
    /// </summary>
    IEnumerator showcompletetask()
    {
        if (taskManager._instacnce.comptletask.Count > 0)
        {
            for (int i = 0; i < taskManager._instacnce.comptletask.Count; i++)
            {
                GameObject gb = Instantiate(achievements);
                gb.GetComponent<showachievement>().des.text = taskManager._instacnce.comptletask[i].name + taskManager._instacnce.completestr[i];
                gb.transform.SetParent(achievementpanel.transform);
                gb.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                au_chengjiu.Play();
                yield return new WaitForSeconds(0.22f);
            }
        }
        tongjifenshu = true;
    }



    /// <summary>
    /// Animates a label counting up to end, then sets it to end exactly. Whatever result is passed
    /// in is replaced by 0. Large remainders use big steps and the last few use delta. With start 0
    /// and end = jumpTimes = 1234 (delta 1): three +100 steps reach 300, ninety-three +10 steps
    /// reach 1230, and four +1 steps reach 1234. A jumpTimes of 0 or less skips the loop.
    /// </summary>
    public IEnumerator JumpNumber(int result, int start, int end, int jumpTimes, Text label)
    {

        int delta;
        if (jumpTimes != 0)
        {
            delta = (end - start) / jumpTimes;
        }
        else
        {
            delta = 0;
        }

        result = 0;

        for (int i = 0; i < jumpTimes; )
        {
            if ((jumpTimes - i) >= 10000000)
            {
                result += 1000000;
                i += 1000000;
            }
            if ((jumpTimes - i) >= 1000000)
            {
                result += 100000;
                i += 100000;
            }
            if ((jumpTimes - i) >= 100000)
            {
                result += 10000;
                i += 10000;
            }
            if ((jumpTimes - i) >= 10000)
            {
                result += 1000;
                i += 1000;
            }
            if ((jumpTimes - i) >= 1000)
            {
                result += 100;
                i += 100;
            }

            else if ((jumpTimes - i) >= 10)
            {
                result += 10;
                i += 10;
            }
            else
            {
                result += delta;
                i += 1;
            }

            label.text = result.ToString();
            StartCoroutine(GetScoreMusic());
            // This wait is shorter than any frame, so each step lasts about one frame. Every step
            // also starts its own delayed score sound.
            yield return new WaitForSeconds(0.00001f);
        }

        result = end;
        label.text = result.ToString();

    }
    /// <summary>
    /// Adds a bonus by score tier. Scores of 30 or less get nothing; 150 falls in 101–200 and gets
    /// +10; anything over 50000 gets +100. These additions run before the first yield, so they take
    /// effect during the StartCoroutine call itself. After that, combo, score and collected amount
    /// count up 0.7 s and then 1.4 s apart.
    /// </summary>
    public IEnumerator SettleScore()
    {
        if ((int)playercontrol.score > 30 && (int)playercontrol.score <= 100)
        {
            shoujihunhuonum += 5;
        }
        if ((int)playercontrol.score > 100 && (int)playercontrol.score <= 200)
        {
            shoujihunhuonum += 10;
        }
        if ((int)playercontrol.score > 200 && (int)playercontrol.score <= 500)
        {
            shoujihunhuonum += 20;
        }
        if ((int)playercontrol.score > 500 && (int)playercontrol.score <= 2000)
        {
            shoujihunhuonum += 30;
        }
        if ((int)playercontrol.score > 2000 && (int)playercontrol.score <= 5000)
        {
            shoujihunhuonum += 40;
        }
        if ((int)playercontrol.score > 5000 && (int)playercontrol.score <= 10000)
        {
            shoujihunhuonum += 50;
        }
        if ((int)playercontrol.score > 10000 && (int)playercontrol.score <= 20000)
        {
            shoujihunhuonum += 60;
        }
        if ((int)playercontrol.score > 20000 && (int)playercontrol.score <= 50000)
        {
            shoujihunhuonum += 70;
        }
        if ((int)playercontrol.score > 50000)
        {
            shoujihunhuonum += 100;
        }
        StartCoroutine(JumpNumber(0, 0, playercontrol._instance.num_maxlianji, playercontrol._instance.num_maxlianji, playercontrol._instance.text_maxlianji));
        yield return new WaitForSeconds(0.7f);
        StartCoroutine(JumpNumber(0, 0, (int)playercontrol.score, (int)playercontrol.score, playercontrol._instance.textshowscore));
        yield return new WaitForSeconds(1.4f);
        StartCoroutine(JumpNumber(0, 0, (int)shoujihunhuonum, (int)shoujihunhuonum, money));
    }

    /// <summary>
    /// Plays the score sound 0.05 s after each count-up step.
    /// </summary>
    public IEnumerator GetScoreMusic()
    {
        yield return new WaitForSeconds(0.05f);
        au_score.Play();

    }

    /// <summary>
    /// Builds the level chosen by GameSetting.chooeslevel_num. Skycolor is read at that index
    /// before any branch, so it must be a valid index, and only 0–7 select a prefab. Each branch
    /// sets the fog objects, weather, material offset and ambient light, and places the player at
    /// the prefab's first child.
    /// </summary>
    public void Initfloor()
    {
        Debug.Log("GameSetting.chooeslevel_num" + GameSetting.chooeslevel_num);
        GameObject target = null;
        targetSkycolor = Skycolor[GameSetting.chooeslevel_num];
      
        GetComponent<Camera>().backgroundColor = Skycolor[GameSetting.chooeslevel_num];
        mycloud.color = Skycolor[GameSetting.chooeslevel_num];
        RenderSettings.fogColor = targetSkycolor;
        if (GameSetting.chooeslevel_num == 0)
        {
            target = Instantiate(gamelevel[0], new Vector3(0, 0, 0), Quaternion.identity);
            level1fog.SetActive(true);
            level2fog.SetActive(false);
            level3fog.SetActive(false);
            cameracontrol._instance.isguzhen = false;
            playercontrol._instance.transform.position = target.transform.GetChild(0).position;
            _instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0));
            RenderSettings.ambientLight = _instance.lightAmbient[0];

        }
        else if (GameSetting.chooeslevel_num == 1)
        {
            target = Instantiate(gamelevel[1], new Vector3(0, 0, 0), Quaternion.identity);
            level1fog.SetActive(false);
            level2fog.SetActive(false);
            level3fog.SetActive(false);
            cameracontrol._instance.isguzhen = false;
            au_yuye.Play();
            myweather.SetActive(true);
            playercontrol._instance.transform.position = target.transform.GetChild(0).position;
            _instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
            RenderSettings.ambientLight = _instance.lightAmbient[1];


        }
        else if (GameSetting.chooeslevel_num == 2)
        {
            target = Instantiate(gamelevel[2], new Vector3(0, 0, 0), Quaternion.identity);
            level1fog.SetActive(false);
            level2fog.SetActive(true);
            level3fog.SetActive(false);
            cameracontrol._instance.isguzhen = false;
            mysnow.SetActive(true);
            au_xuefeng.Play();
            playercontrol._instance.transform.position = target.transform.GetChild(0).position;
            _instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0));
            RenderSettings.ambientLight = _instance.lightAmbient[2];

        }
        else if (GameSetting.chooeslevel_num == 3)
        {
            // Level 3 is placed at x = −1.5 and does not change cameracontrol's isguzhen.
            target = Instantiate(gamelevel[3], new Vector3(-1.5f, 0, 0), Quaternion.identity);
            level1fog.SetActive(false);
            level2fog.SetActive(false);
            level3fog.SetActive(false);
            playercontrol._instance.transform.position = target.transform.GetChild(0).position;
            _instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0));

            RenderSettings.ambientLight = _instance.lightAmbient[3];
        }
        else if (GameSetting.chooeslevel_num == 4)
        {
            target = Instantiate(gamelevel[4], new Vector3(0, 0, 0), Quaternion.identity);
            level1fog.SetActive(false);
            level2fog.SetActive(false);
            level3fog.SetActive(false);
            cameracontrol._instance.isguzhen = true;
            // Level 4 takes the spawn position from a grandchild, while the rotation below still
            // comes from child 0.
            playercontrol._instance.transform.position = target.transform.GetChild(0).GetChild(0).position;
            _instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));

            RenderSettings.ambientLight = _instance.lightAmbient[4];
        }
        else if (GameSetting.chooeslevel_num == 5)
        {
            target = Instantiate(gamelevel[5], new Vector3(0, 0, 0), Quaternion.identity);
            level1fog.SetActive(false);
            level2fog.SetActive(false);
            level3fog.SetActive(false);
            cameracontrol._instance.isguzhen = false;

            playercontrol._instance.transform.position = target.transform.GetChild(0).position;
            _instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0f));
            myshuye.SetActive(true);

            RenderSettings.ambientLight = _instance.lightAmbient[5];
        }
        else if (GameSetting.chooeslevel_num == 6)
        {
            target = Instantiate(gamelevel[6], new Vector3(0, 0, 0), Quaternion.identity);
            level1fog.SetActive(false);
            level2fog.SetActive(false);
            level3fog.SetActive(false);
            cameracontrol._instance.isguzhen = true;

            playercontrol._instance.transform.position = target.transform.GetChild(0).position;
            _instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));

            RenderSettings.ambientLight = _instance.lightAmbient[6];
        }
        else if (GameSetting.chooeslevel_num == 7)
        {
            target = Instantiate(gamelevel[7], new Vector3(0, 0, 0), Quaternion.identity);
            level1fog.SetActive(false);
            level2fog.SetActive(false);
            level3fog.SetActive(false);
            cameracontrol._instance.isguzhen = false;
            playercontrol._instance.transform.position = target.transform.GetChild(0).position;
            _instance.blackrenzhe.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
            // Level 7 writes -1 after it is built. OnRestart turns -1 back into 7.
            GameSetting.chooeslevel_num = -1;
            RenderSettings.ambientLight = _instance.lightAmbient[7];
        }


        // Every level takes the player's rotation from the prefab's first child. CheakLianjinum is
        // then called on the player.
        playercontrol._instance.transform.eulerAngles = target.transform.GetChild(0).transform.eulerAngles;
        playercontrol._instance.CheakLianjinum();
    }

    /// <summary>
    /// Plays one of three shouts at random for whichever character objects are active. au_lianji
    /// holds three clips per character in myplayer order, so a roll of 1 with character 1 plays
    /// index 4.
    /// </summary>
    public void playerHanJiao()
    {
        int playrand = Random.Range(0, 3);
        if (playrand == 0)
        {
            if (playercontrol._instance.myplayer[0].activeSelf)
            {
                au_lianji[0].Play();
            }
            if (playercontrol._instance.myplayer[1].activeSelf)
            {
                au_lianji[3].Play();
            }
            if (playercontrol._instance.myplayer[2].activeSelf)
            {
                au_lianji[6].Play();
            }
        }
        if (playrand == 1)
        {
            if (playercontrol._instance.myplayer[0].activeSelf)
            {
                au_lianji[1].Play();
            }
            if (playercontrol._instance.myplayer[1].activeSelf)
            {
                au_lianji[4].Play();
            }
            if (playercontrol._instance.myplayer[2].activeSelf)
            {
                au_lianji[7].Play();
            }
        }
        if (playrand == 2)
        {
            if (playercontrol._instance.myplayer[0].activeSelf)
            {
                au_lianji[2].Play();
            }
            if (playercontrol._instance.myplayer[1].activeSelf)
            {
                au_lianji[5].Play();
            }
            if (playercontrol._instance.myplayer[2].activeSelf)
            {
                au_lianji[8].Play();
            }
        }
    }

    /// <summary>
    /// Language indices 0–6 pick matching sprites, and any other value keeps the current ones. The
    /// game-over copy always follows the combo sprite.
    /// </summary>
    public void MyLanguageSetImageUI(int  value)
    {
        if(value==0)
        {
            ui_lianji.sprite = ui_lianjiimage[0];
            ui_shiwu.sprite = ui_shiwuimage[0];
        }
        else if(value == 1)
        {
            ui_lianji.sprite = ui_lianjiimage[1];
            ui_shiwu.sprite = ui_shiwuimage[1];
        }
        else if (value == 2)
        {
            ui_lianji.sprite = ui_lianjiimage[2];
            ui_shiwu.sprite = ui_shiwuimage[2];
        }
        else if (value == 3)
        {
            ui_lianji.sprite = ui_lianjiimage[3];
            ui_shiwu.sprite = ui_shiwuimage[3];
        }
        else if (value == 4)
        {
            ui_lianji.sprite = ui_lianjiimage[4];
            ui_shiwu.sprite = ui_shiwuimage[4];
        }
        else if (value == 5)
        {
            ui_lianji.sprite = ui_lianjiimage[5];
            ui_shiwu.sprite = ui_shiwuimage[5];
        }
        else if (value == 6)
        {
            ui_lianji.sprite = ui_lianjiimage[6];
            ui_shiwu.sprite = ui_shiwuimage[6];
        }
        ui_gameoverlianji.sprite = ui_lianji.sprite;
    }

    /// <summary>
    /// Closes a first-time hint: restores normal time, stores the seen flag in memory and in prefs,
    /// and hides playercontrol's fangchuban object. The next two methods do the same for their own
    /// menus.
    /// </summary>
    public void CloseFrist_juanzhouMemu()
    {
        Time.timeScale = 1;
        frist_juanzhouMemu.SetActive(false);
        GameSetting.frist_juanzhou = 1;
        PlayerPrefs.SetInt("frist_juanzhou",GameSetting.frist_juanzhou);
        playercontrol._instance.fangchuban.SetActive(false);
    }

    public void CloseFrist_wudiMemu()
    {
        Time.timeScale = 1;
        frist_wudiMemu.SetActive(false);
        GameSetting.frist_wudi = 1;
        PlayerPrefs.SetInt("frist_wudi", GameSetting.frist_wudi);
        playercontrol._instance.fangchuban.SetActive(false);
    }

    public void CloseFrist_xuepingMemu()
    {
        Time.timeScale = 1;
        frist_xuepingMemu.SetActive(false);
        GameSetting.frist_xueping = 1;
        PlayerPrefs.SetInt("frist_xueping", GameSetting.frist_xueping);
        playercontrol._instance.fangchuban.SetActive(false);
    }
    /// <summary>
    /// "pingjia" is stored by both the rate action and the don't-ask action. The later option
    /// stores "pingjia1" instead.
    /// </summary>
    public void On5xinGood()
    {
        GJCNativeShare.Instance.Commentaries();
        PlayerPrefs.SetInt("pingjia", 1);
        pingjiamemu.SetActive(false);
    }
    public void OnBuZaiTiShi()
    {
        PlayerPrefs.SetInt("pingjia", 1);
        pingjiamemu.SetActive(false);
    }
    public void OnYiHouZaiShuo()
    {
        pingjiamemu.SetActive(false);
        PlayerPrefs.SetInt("pingjia1", 1);
    }

    /// <summary>
    /// Callback given to the speed-hack detector in Start.
    /// </summary>
    public void OnSpeedHackDetected()
    {
        _cheated = true;
    }
    /// <summary>
    /// The current time scale and guard are saved and time is frozen. The play button swaps the UI
    /// back and restores them.
    /// </summary>
    public void OnPauseButtonDown()
    {
        // Does nothing when time is already stopped, so a second press cannot overwrite the saved
        // scale with 0. The player's cross tween is paused, because DOTween tweens can keep
        // running while the time scale is 0.
        if (Time.timeScale != 0)
        {
            PauseText.SetActive(false);
            gmeTimeScale = Time.timeScale;
            Time.timeScale = 0;
            if (playercontrol._instance.crosstweener != null && playercontrol._instance.crosstweener.IsPlaying())
            {
                playercontrol._instance.crosstweener.Pause();
            }
            gmeFangchuban = playercontrol._instance.fangchuban.activeSelf;
            playercontrol._instance.fangchuban.SetActive(true);
            playButton.SetActive(true);
        }
    }
    /// <summary>
    /// Puts back the time scale and overlay state saved by the pause and resumes the cross tween.
    /// </summary>
    public void OnPlayButtonDown()
    {
        PauseText.SetActive(true);
        playButton.SetActive(false);
        Time.timeScale = gmeTimeScale;
        playercontrol._instance.crosstweener.Play();
        playercontrol._instance.fangchuban.SetActive(gmeFangchuban);
    }

    /// <summary>
    /// Keeps the weather, snow, fog and leaf effects level with the player chosen by player_num
    /// along z, leaving x and y unchanged. Boss scenes are skipped.
    /// </summary>
    public void ChangeWeatherPos()
    {
        if (!isBossScence)
        {
            myweather.transform.position = new Vector3(myweather.transform.position.x, myweather.transform.position.y, playercontrol._instance.myplayer[player_num].transform.position.z);
            mysnow.transform.position = new Vector3(mysnow.transform.position.x, mysnow.transform.position.y, playercontrol._instance.myplayer[player_num].transform.position.z);
            myfog.transform.position = new Vector3(myfog.transform.position.x, myfog.transform.position.y, playercontrol._instance.myplayer[player_num].transform.position.z);
            myshuye.transform.position = new Vector3(myshuye.transform.position.x, myshuye.transform.position.y, playercontrol._instance.myplayer[player_num].transform.position.z);
        }
    }

    /// <summary>
    /// Each call counts one flop. The first flop costs 0, and later ones cost flops × 250 in
    /// integer maths, so the third costs 750; the label is updated only from the second flop on.
    /// rand 0 returns an integer in [flops × 100, flops × 200), rand 1 returns one in [flops, 15),
    /// and any other value returns 1.
    /// </summary>
    public int JiuZiFlop(int rand)
    {
        jiuZiFlopNum++;
        if(jiuZiFlopNum<2)
        {
            jiuZiCost = 0;
        }
        else
        {
            jiuZiCost = jiuZiFlopNum * 500 / 2;
            BossCostNum.text = "需要魂火：" + jiuZiCost;
        }
        if(rand == 0)
        {
            
            return Random.Range(jiuZiFlopNum * 100, jiuZiFlopNum * 200);
        }
        if(rand == 1)
        {
            return Random.Range(jiuZiFlopNum, 15);
        }
        return 1;
    }

    /// <summary>
    /// Shows a label for each mode flag that is set, so overlapping flags show several labels. Boss
    /// scenes show none.
    /// </summary>
    public void InitModeText()
    {
        if(!_instance.isBossScence)
        {
            if(GameSetting.isXiaRen)
            {
                xiaRen_Text.SetActive(true);
            }
            if (GameSetting.isZhongRen)
            {
                zhongRen_Text.SetActive(true);
            }
            if (GameSetting.isShangRen)
            {
                shangRen_Text.SetActive(true);
            }
            if (GameSetting.isJiaoCheng)
            {
                jiaoCheng_Text.SetActive(true);
            }
            if (GameSetting.is100S)
            {
                jiSu_Text.SetActive(true);
            }
            if (GameSetting.isXueLianMode)
            {
                xueLian_Text.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Disabling a Button component stops it taking clicks. Every other button in myBtns is
    /// switched off, matched by instance id, until RecoverBtn re-enables them all. Clicks on a
    /// button that is not interactable change nothing.
    /// </summary>
    public void OnBtnClick(Button btn)
    {
        if (btn.interactable)
        {
            for (int i = 0; i < myBtns.Length; i++)
            {
                if (myBtns[i].GetInstanceID() != btn.GetInstanceID())
                {
                    myBtns[i].enabled = false;
                }
            }
        }
    }
    public void RecoverBtn()
    {
        for (int i=0;i<myBtns.Length;i+=1)
        {
            myBtns[i].enabled = true;
        }
    }


    /// <summary>
    /// The cost is fixed at 2, whatever argument is passed. If the player has too little and no
    /// unlimited flag, the overlay is hidden and the shortage menu opens, and nothing restarts.
    /// Otherwise isRestart is set right away, so Update starts the reload, while two icons fly to
    /// the touch point 0.2 s apart before the Tili animation trigger that OnRestart waits on.
    /// </summary>
    public IEnumerator ReduceTiLiForUi(int num)
    {
        num = 2;
        tiLi_Reduce_num.text = num.ToString();
        if (GameSetting.tili < num && !(bool)GameSetting.iswuxiantili)
        {
            fangchuban2.SetActive(false);
            TiLiBZMenu.GetComponent<UiMenu>().enabled = true;
            addtiLi_Num_Ui.text = GameSetting.tili.ToString();
        }
        else
        {
            isRestart = true;
            if (!isReduceTiLi)
            {
                isReduceTiLi = true;
                Vector2 _pos = Vector2.one;
                // Converts the pointer's screen position into the UI canvas's local space, so the
                // icons fly toward where the player tapped.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(_instance.uiCanvas.transform as RectTransform, Input.mousePosition, _instance.uiCanvas.worldCamera, out _pos);
                for (int i = 0; i < num; i += 1)
                {
                    yield return new WaitForSeconds(0.2f);
                    ReduceTiLi(_pos);

                }
                TiLiAnima.SetTrigger("play");
            }
        }
    }
  
    /// <summary>
    /// Takes one unit off unless the unlimited flag is set, saves, and flies an icon to targetPos
    /// over a random 1–2 s. The icon is destroyed at the end of the move, so its longer shrink
    /// tween never completes.
    /// </summary>
    public void ReduceTiLi(Vector2 targetPos)
    {
        if (!(bool)GameSetting.iswuxiantili)
        {
            GameSetting.tili--;
            tiLi_Num_Ui.text = GameSetting.tili.ToString();
            GameSetting.istilibuzu = true;
        }
        Debug.Log(GameSetting.tili);
        float time = Random.Range(1.0f, 2.0f);

        GameObject go = Instantiate(moveTiLi_Ui, showTiLi_Ui.GetComponent<RectTransform>().position, Quaternion.identity);

        go.transform.SetParent(showTiLi_Ui.transform.parent);
        go.transform.localScale = showTiLi_Ui.transform.localScale;
        go.GetComponent<RectTransform>().DOLocalMove(targetPos, time).SetEase(Ease.InCubic);
        go.GetComponent<RectTransform>().DOScale(new Vector3(0, 0, 0), time + 1f);
        Destroy(go, time);
        GameSetting.SaveTiliNum();
    }

    /// <summary>
    /// Spawns num icons 0.1 s apart. Each one adds a unit 1.8 s after it spawns, capped at 20, so
    /// with 15 stored, ten rewards leave the total at 20. It does nothing while isReduceTiLi is
    /// already set.
    /// </summary>
    public IEnumerator AddTiLiForUi(int num)
    {
        addtiLi_Reduce_num.text = num.ToString();

        if (!isReduceTiLi)
        {
            isReduceTiLi = true;
            for (int i = 0; i < num; i += 1)
            {
                yield return new WaitForSeconds(0.1f);
                AddTiLi(adshowTiLi_Ui.GetComponent<RectTransform>().localPosition);

            }
            addTiLiAnima.SetTrigger("play");
        }
    }

    public void AddTiLi(Vector2 targetPos)
    {
        Debug.Log(GameSetting.tili);
        float time = Random.Range(1.0f, 2.0f);

        GameObject go = Instantiate(adshowTiLi_Ui, freeAddhunhuo_btm.GetComponent<RectTransform>().position, Quaternion.identity);
        
            go.transform.SetParent(adshowTiLi_Ui.transform.parent.parent.parent);
        go.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        go.GetComponent<RectTransform>().DOLocalMove(targetPos, time).SetEase(Ease.InCubic);
        go.GetComponent<RectTransform>().DOScale(new Vector3(0, 0, 0), time + 1f);
        Destroy(go, time);

        StartCoroutine(AddTiLiAnima());
        
    }
    public IEnumerator AddTiLiAnima()
    {
        yield return new WaitForSeconds(1.8f);
        GameSetting.tili++;
        if (GameSetting.tili > 20)
        {
            GameSetting.tili = 20;
        }

        addtiLi_Num_Ui.text = GameSetting.tili.ToString();
        GameSetting.SaveTiliNum();
    }

    /// <summary>
    /// Registers the reward callback for this offer, then shows the video.
    /// </summary>
    public void OnFreeReward10Tili()
    {
        BaiDuSDKHandle.AdRewardSuccessCallback(OnFreeReward10TiliCallBack);
        BaiDuSDKHandle.ShowVideoAd();
    }
    public void OnFreeReward10TiliCallBack(bool success,bool msg)
    {
        if(success)
        {
            // AddTiLiForUi sets isReduceTiLi before its first wait, and the flag is cleared
            // straight after. That lets a later call start another reward while this one is still
            // adding.
            StartCoroutine(AddTiLiForUi(10));
            isReduceTiLi = false;
        }
        
    }
    /// <summary>
    /// Closing the shortage menu turns every button in myBtns back on, since OnBtnClick had
    /// disabled them.
    /// </summary>
    public void ClosedTiLiBuCuMenu()
    {
        TiLiBZMenu.GetComponent<UiMenu>().enabled = false;
        RecoverBtn();
    }

    /// <summary>
    /// Ends the revive countdown, so the next game-over frame in Update goes to settlement.
    /// </summary>
    public void SkipRevive()
    {
        fuHuoTime = 0;
    }

}
