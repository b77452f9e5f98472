using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using anysdk;

public class Uimanager : MonoBehaviour
{
    public GameObject gameLogo;
    public static bool musicistrue = true;
    public static bool soundeffect = true;
    public Text jiefeng;
    public Text huanHua;
    public Text baoliu;
    public Text BuBaoliu;
    public Slider hunjingSlider;
    public Text hour;
    public Text min;
    public Slider recoverTiliSlider;
    public Slider addRecoverTiliSlider;
    public GameObject IapMemu01;
    public GameObject IapMemu02;

    public GameObject freeAddhunhuo_btm;
    public Text addtiLi_Reduce_num;
    public Text addtiLi_Num_Ui;
    public Animator addTiLiAnima;
    public GameObject adshowTiLi_Ui;

    public int openPlayerMenuNum;
    public Text tiLi_Reduce_num;
    public GameObject adLoad;

    public Text liping_fanyi;
    public Text huode_liping_fanyi;

    public Text reward_LiPing;
    public GameObject TiLiBZMenu;
    public GameObject tiliUi;

    public Text liPing_Time_text;
    #region Boss挑战需要
    public bool isBossMode = false;
    public bool isTanNian = false;
    public bool isWangNian = false;
    public bool isZhiNian = false;
    #endregion
    #region 单例
    public static Uimanager _instance;
    public Canvas uiCanvas;
    #endregion
    public bool isReduceTiLi = false;
    public Text tiLi_Num_Ui;
    public Animator TiLiAnima;
    public GameObject moveTiLi_Ui;
    public GameObject showTiLi_Ui;
    public Button[] myBtns;
    public enum RankType
    {
        normal = -1,//正常上传，以末关为评判指标
        S100 = 1,//百秒上传
    }
    public GameObject liLianDangban;
    public GameObject GameDangBan;
    public GameObject WeaponMenu;//武器面板


    #region 排行榜
    private string xueLianType;
    public GameObject CreatUserMenuXueLian;
    public GameObject RankMenuXueLian;
    public GameObject paihangmemuXueLian;
    public Text mypaihangnumXueLian;
    public Text rankTitleXueLian_Text;
    public Text maxScore_FanYi;
    public GameObject xueLianConten;
    public GameObject xueLianMemu;
    public Text jiXianRank;
    public Text jiSuRank;

    public GameObject giftButton;
    #endregion
    #region 狩猎模式定义
    public GameObject ModeDangban;
    public Text rankTitle_Text;
    public GameObject helpForMode;
    public Text testTip_text;
    #endregion
    public GameObject bossDangBan;
    private bool issuipianbuzu;
    public Text meiYouZuGouPiFuSuiPian_text;
    public GameObject[] nanDuZheDang_button;
    public Text[] hunjingbuzufangyi;
    public Text bestlevel_text;
    public Text level_fanti_text;
    #region 选择难度
    public Toggle[] nanDuTogoole;
    public Color[] nanDuXuanZhongColor;
    public GameObject helpMenu;
    public Text helpMenuText;
    public Text[] helpText;
    #endregion
    public GameObject uiMenu;
    #region 狩猎模式Boss挑战
    public GameObject[] boss_Tu;
    public GameObject bossTip;
    public Text boss_Time_Text;
    public Text boss_Name_Text;
    #endregion
    public ParticleSystem huanHua_texiao;
    public Text suiPian_Num_Text;
    public GameObject skinJieSuoDangBan;
    public GameObject playModleMenu;
    public Text skinZhuShuXing01;//下忍模式的下部属性
    public Text skinZhuShuXing02;//下忍模式的上部属性
    #region 保留皮肤
    public Toggle baoliu1Toggle;
    public Toggle baoliu2Toggle;
    #endregion
    public GameObject skinValue;
    public Text[] text_SkinNrmal;
    public Text[] text_SkinSkill;
    public Button button_nextSkin;
    public Button button_lastSkin;
    public Button button_UpgradeSkin;
    public Text[] playerSkinTitle;
    public Text[] playerSkinTalent;
    #region 保留皮肤文件
    public Avatar[] avatarRole;
    public GameObject[] skinRole;
    public Animator[] animatorRole;

    #endregion

    [HideInInspector]
    public string userName;
    public string maxscore_occupation;
    public GameObject mySound;

    public GameObject paihangmemu, paihangpre, iospaihangMenu;
    public Text mypaihangnum;//我自己的排名
    public Text showTiptext;
    public Text debug;//测试
    public InputField input_username;
    public Animator gamememu, levelmemu;
    public bool test;
    public Text nowscore, maxscore;

    public Text showhandnesstext;

    public GameObject pingjiamemu;
    #region 成长
    public Text level_blood, level_cross, level_bosskill, level_wuditime;
    private static int num_level_blood = 1;
    private static int num_money_blood = 1599;
    private static int num_level_cross = 1;
    private static int num_money_cross = 1599;
    private static int num_level_bosskill = 1;
    private static int num_money_bosskill = 1599;
    private static int num_level_wuditime = 1;
    private static int num_money_wuditime = 1599;
    public Text money_dao, money_blood, money_cross, money_bosskill, money_wuditime;
    public GameObject gb_levelmemu;
    #endregion

    #region 设置
    //设置系统
    public Toggle BgmmusicT;
    public Toggle soundeffectT;
    public Dropdown myhandednessD;
    public static int myhandedness = 0;
    public static int buttonChange = 0;
    public Text lefttext, righttext;
    public Toggle fanzhuanT;
    public Dropdown qualityDrop;
    public Text coin_text;
    public Color selectColor, unselectColor;
    public GameObject logo;
    public GameObject logo1;
    #endregion
    public GameObject memu;
    public GameObject player;
    public GameObject shopMemu, SettingMemu, AboutMemu;
    public GameObject playerchoose;
    public GameObject tipPanel;
    public Button playerchoosebtn;
    public GameObject qiehuanchangjin;
    public Text[] qualitytext;
    public GameObject ShopMemu;
    private AsyncOperation async;
    private bool ischangjinqiehuan;
    private int quit_num;
    private static bool isfristonpengame;
    #region 角色
    public GameObject playerMemu;
    public GameObject fuwenMemu;
    public GameObject makeFuwenMemu;
    public Image playerbuttonimage;
    public Image fuwenbuttonimage;
    public Image makefuwenbuttonimage;
    public Image weaponButtonImage;
    public Animator playermemuanimator;
    public Text[] playertianfu;
    public Text[] playerjianjie;
    public Text[] playertitleshuzu;
    public GameObject daokuangsuo;
    public GameObject xuejisuo;
    public GameObject weijisuodangmemu;
    public GameObject hunjing;
    private Tweener hunjingtw;
    public static bool ishunjing01, ishunjing02, ishunjing03, ishunjing04, ishunjing05, ishunjing06, ishunjing07, ishunjing08, ishunjing09, ishunjing10;
    public Text hunjingleveltext;
    private int cruuenthunjinnum;
    public Text fuwentext, fuwentext2;
    public static GameObject selectfuwen;
    public Color[] backgroundcolor;
    public GameObject bairenmemu, daokuangmemu, xuejimemu;
    public GameObject fuwentiao;
    public ParticleSystem[] shandian;//闪电
    public GameObject bairenfuwen, daokuangfuwen, xuejifuwen;
    #endregion
    #region 成就
    public Animator achievementmemu;
    public GameObject achievementpanel;
    public Text textcompletetask;
    public Text textcompleteshowtasknum;
    public Text honortext;
    public Text honortexthome;
    public Text gametimestr;
    public GameObject[] paizitexiao;//牌子特效
    public GameObject daokuangjiesuo, xuejijiesuo;//角色解锁
    #endregion
    public Text iaphunhuonum;
    public GameObject iapLoadingmemu;
    public int hunjinglevel;//隐形魂境等级
    public GameObject RankMenu, CreatUserMenu;
    public GameObject RedeemCodePanel;
    public Text pay1500, pay3999, pay9999, pay14999, pay50000;
    public GameObject RewardMemu;
    public string ADscence;//广告场景的判断
    public GameObject fuwenDefeatMemu;//符文被破坏的面板
    public Animator player1choseAnim, player2choseAnim, player3choseAnim;
    public Text tianfuname, playerdes, playertitle;

    #region 符文获取新增
    public AudioSource au_anniu, au_chaijiefuwen, au_anzhuangfuwen, au_huodegaojifuwen;
    #endregion

    public Text debugText;
    /// <summary>
    /// 游戏结束的ui
    /// </summary>
    public GameObject gameExitGo;

    public List<GameObject> paihanglist = new List<GameObject>();

    public enum help
    {
        /// <summary>
        /// 装备符文
        /// </summary>
        装备符文,
        /// <summary>
        /// 绘制符文
        /// </summary>
        绘制符文,
        /// <summary>
        /// 排行榜
        /// </summary>
        排行榜奖励,
        /// <summary>
        /// 解封皮肤
        /// </summary>
        解封皮肤,
        /// <summary>
        /// 狩猎模式
        /// </summary>
        狩猎模式,
        /// <summary>
        /// 关卡模式
        /// </summary>
        关卡模式,
        /// <summary>
        /// 历练模式
        /// </summary>
        历练模式,
    }
    #region LifeCycle
    void Awake()
    {
        Debug.unityLogger.logEnabled = false;
        Application.targetFrameRate = 60;
        _instance = this;
        UITool.AddBtnsLisener(myBtns, OnBtnClick);

        BaiDuSDKHandle.InitAd();
        BaiDuSDKHandle.LoadAd();
        BaiDuSDKHandle.SetLockGo(adLoad);
    }
    void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            gameLogo.SetActive(true);
        }
        else
        {
            gameLogo.SetActive(false);
        }
        RecoverBtn();
        ModeDangban.SetActive(false);
        GameDangBan.SetActive(false);
        uiMenu.SetActive(true);
        loadscence._instance.loadFuWen();
        StartCoroutine(myfuwen._instance.LoadFuWen());
        SetAnySDKUserCall();

        hunjinglevel = PlayerPrefs.GetInt("hunjinlevel");
        Debug.Log(hunjinglevel + "hunjinglevel");
        userName = PlayerPrefs.GetString("username", string.Empty);
        hunjing.SetActive(true);
        tiliUi.SetActive(true);

        GameSetting.isXueLianMode = false;


        _instance.qualityDrop.options[0].text = _instance.qualitytext[0].text;
        _instance.qualityDrop.options[1].text = _instance.qualitytext[1].text;
        _instance.qualityDrop.options[2].text = _instance.qualitytext[2].text;
        tiLi_Num_Ui.text = GameSetting.tili.ToString();

        if (!GameSetting.islastleijifenshu)
        {
            Debug.Log(loadscence.myuser.userleijiScore + " loadscence.myuser.userleijiScore");
            mSetHunJingMax(hunjingSlider, (int)loadscence.myuser.userleijiScore);
            inithunjingnum();
            GameSetting.islastleijifenshu = true;
        }
        else
        {
            mSetHunJingMax2(hunjingSlider, hunjinglevel);
        }
        Debug.Log(GameSetting.lastleijifenshu + " GameSetting.lastleijifenshu");
        hunjingSlider.value = GameSetting.lastleijifenshu;
        StartCoroutine(addhunjingvalue());

        qiehuanchangjin.GetComponent<Animator>().Play("qiehuanchangjin2", 0, 0);
        StartCoroutine(loadScene());
        StartCoroutine(InitPlayerSelect());

        Debug.Log(GameSetting.bairenistrue + "   GameSetting.bairenistrue");
        if (selectfuwen == null)
        {
            fuwentext.text = string.Empty;
            fuwentext2.text = string.Empty;
        }
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.1f).AppendCallback(() =>
        {
            SDKManager.AddHunHuoByCode();
        });
    }

    void Update()
    {
        tiLi_Num_Ui.text = GameSetting.tili.ToString(); ;
        addtiLi_Num_Ui.text = GameSetting.tili.ToString();
        if (baoliu1Toggle.isOn)
        {
            baoliu1Toggle.transform.GetChild(1).GetComponent<Text>().text = BuBaoliu.text;
            baoliu1Toggle.transform.GetChild(1).GetComponent<Text>().color = Color.red;
        }
        else
        {
            baoliu1Toggle.transform.GetChild(1).GetComponent<Text>().text = baoliu.text;
            baoliu1Toggle.transform.GetChild(1).GetComponent<Text>().color = Color.green;
        }
        if (baoliu2Toggle.isOn)
        {
            baoliu2Toggle.transform.GetChild(1).GetComponent<Text>().text = BuBaoliu.text;
            baoliu2Toggle.transform.GetChild(1).GetComponent<Text>().color = Color.red;
        }
        else
        {
            baoliu2Toggle.transform.GetChild(1).GetComponent<Text>().text = baoliu.text;
            baoliu2Toggle.transform.GetChild(1).GetComponent<Text>().color = Color.green;
        }
        if (achievementmemu.gameObject.activeInHierarchy && achievementmemu.GetBool("achievementmemu"))
        {
            gametimestr.text = GameSetting.GetGameTime();//更新游戏时间
        }
        cheakleijinum();
        if (ischangjinqiehuan)
        {
            isqiehuanchangjin();
        }
        if(isReduceTiLi)
        {
            isReduceTili();
        }
        if ((int)GameSetting.tili < 20)
        {
            recoverTiliSlider.value = 120 - (GameSetting.isRecoverTiliTime - GameSetting.getCurrentTime());
            addRecoverTiliSlider.value = 120 - (GameSetting.isRecoverTiliTime - GameSetting.getCurrentTime());
        }
        else
        {
            recoverTiliSlider.value = 0;
            addRecoverTiliSlider.value = 0;
        }
    }
    #endregion
    public IEnumerator InitPlayerSelect()
    {
        yield return new WaitForSeconds(0.1f);
        if (GameSetting.bairenistrue)
        {
            string tempjianjie = playerjianjie[0].text;
            setPlayerjianjie(playertitleshuzu[0].text, tempjianjie, playertianfu[0].text);
            bairenmemu.SetActive(true);
            bairenfuwen.SetActive(true);
            daokuangmemu.SetActive(false);
            daokuangfuwen.SetActive(false);
            xuejimemu.SetActive(false);
            xuejifuwen.SetActive(false);
            GameSetting.OnCheakSkin(0, (int)GameSetting.RoleSkin.baiRen_BaiQi2, (int)GameSetting.RoleSkin.baiRen_Normal0);
        }
        Debug.Log(GameSetting.daokuangistrue + "   GameSetting.daokuangistrue");
        if (GameSetting.daokuangistrue)
        {
            string tempjianjie = playerjianjie[1].text;
            Uimanager._instance.setPlayerjianjie(playertitleshuzu[1].text, tempjianjie, playertianfu[1].text);
            bairenmemu.SetActive(false);
            bairenfuwen.SetActive(false);
            daokuangmemu.SetActive(true);
            daokuangfuwen.SetActive(true);
            xuejimemu.SetActive(false);
            xuejifuwen.SetActive(false);
            GameSetting.OnCheakSkin(1, (int)GameSetting.RoleSkin.daoKuang_SiShen2, (int)GameSetting.RoleSkin.daoKuang_Normal0);
        }
        if (GameSetting.xuejiistrue)
        {
            string tempjianjie = playerjianjie[2].text;
            setPlayerjianjie(playertitleshuzu[2].text, tempjianjie, playertianfu[2].text);
            bairenmemu.SetActive(false);
            bairenfuwen.SetActive(false);
            daokuangmemu.SetActive(false);
            daokuangfuwen.SetActive(false);
            xuejimemu.SetActive(true);
            xuejifuwen.SetActive(true);
            GameSetting.OnCheakSkin(2, (int)GameSetting.RoleSkin.xueJi_HeiGuaFu2, (int)GameSetting.RoleSkin.xueJi_Noraml0);
        }
    }
    public void _OnlevelButtondown()
    {
        openPlayerMenuNum++;
        if (openPlayerMenuNum >= 4)
        {
            BaiDuSDKHandle.ShowInterAd();
            openPlayerMenuNum = 0;
        }
        
        loadscence._instance.myCheakdingdan();
        au_anniu.Play();
        playerchoose.SetActive(true);
        playerMemu.SetActive(true);
        playerbuttonimage.color = selectColor;
        gamememu.SetBool("playback", true);
        logo1.SetActive(false);

        hunjing.SetActive(false);
        tiliUi.SetActive(false);
        suiPian_Num_Text.text = GameSetting.suiPianNum.ToString();


        if (GameSetting.jiesuo_num == 0)
        {
            daokuangsuo.SetActive(true);
            xuejisuo.SetActive(true);
        }
        if (GameSetting.jiesuo_num == 1)
        {
            daokuangsuo.SetActive(false);
            xuejisuo.SetActive(true);
        }
        if (GameSetting.jiesuo_num == 2 || GameSetting.jiesuo_num == -1)
        {
            daokuangsuo.SetActive(false);
            xuejisuo.SetActive(false);

        }
        if (GameSetting.bairenistrue)
        {
            string tempjianjie = playerjianjie[0].text;
            setPlayerjianjie(playertitleshuzu[0].text, tempjianjie, playertianfu[0].text);
            bairenmemu.SetActive(true);
            bairenfuwen.SetActive(true);
            daokuangmemu.SetActive(false);
            daokuangfuwen.SetActive(false);
            xuejimemu.SetActive(false);
            xuejifuwen.SetActive(false);
            paizitexiao[0].SetActive(true);
            paizitexiao[1].SetActive(false);
            paizitexiao[2].SetActive(false);
            paizitexiao[3].SetActive(false);
            paizitexiao[4].SetActive(true);
            paizitexiao[5].SetActive(true);

            player1choseAnim.SetBool("bairenbtn", true);
            player2choseAnim.SetBool("daokuangbtn", false);
            player3choseAnim.SetBool("xuejibtn", false);
            _instance.button_nextSkin.onClick.RemoveAllListeners();
            _instance.button_lastSkin.onClick.RemoveAllListeners();
            _instance.button_nextSkin.onClick.AddListener(GameSetting.OnBaiRenChangeNextSkin);
            _instance.button_lastSkin.onClick.AddListener(GameSetting.OnBaiRenChangeLastSkin);
            GameSetting.OnCheakSkin(0, (int)GameSetting.RoleSkin.baiRen_BaiQi2, (int)GameSetting.RoleSkin.baiRen_Normal0);
        }
        if (GameSetting.daokuangistrue)
        {


            if (GameSetting.jiesuo_num == 0)
            {
                daokuangjiesuo.SetActive(true);
                xuejijiesuo.SetActive(false);
            }
            string tempjianjie = playerjianjie[1].text;
            Uimanager._instance.setPlayerjianjie(playertitleshuzu[1].text, tempjianjie, playertianfu[1].text);
            bairenmemu.SetActive(false);
            bairenfuwen.SetActive(false);
            daokuangmemu.SetActive(true);
            daokuangfuwen.SetActive(true);
            xuejimemu.SetActive(false);
            xuejifuwen.SetActive(false);
            paizitexiao[0].SetActive(false);
            paizitexiao[1].SetActive(true);
            paizitexiao[2].SetActive(false);
            paizitexiao[3].SetActive(true);
            paizitexiao[4].SetActive(false);
            paizitexiao[5].SetActive(true);

            player1choseAnim.SetBool("bairenbtn", false);
            player2choseAnim.SetBool("daokuangbtn", true);
            player3choseAnim.SetBool("xuejibtn", false);
            _instance.button_nextSkin.onClick.RemoveAllListeners();
            _instance.button_lastSkin.onClick.RemoveAllListeners();
            _instance.button_nextSkin.onClick.AddListener(GameSetting.OnDaoKuangChangeNextSkin);
            _instance.button_lastSkin.onClick.AddListener(GameSetting.OnDaoKuangChangeLastSkin);
            GameSetting.OnCheakSkin(1, (int)GameSetting.RoleSkin.daoKuang_SiShen2, (int)GameSetting.RoleSkin.daoKuang_Normal0);
        }
        if (GameSetting.xuejiistrue)
        {
            if (GameSetting.jiesuo_num == 0 || GameSetting.jiesuo_num == 1)
            {
                xuejijiesuo.SetActive(true);
                daokuangjiesuo.SetActive(false);
            }


            string tempjianjie = playerjianjie[2].text;
            setPlayerjianjie(playertitleshuzu[2].text, tempjianjie, playertianfu[2].text);
            bairenmemu.SetActive(false);
            bairenfuwen.SetActive(false);
            daokuangmemu.SetActive(false);
            daokuangfuwen.SetActive(false);
            xuejimemu.SetActive(true);
            xuejifuwen.SetActive(true);
            paizitexiao[0].SetActive(false);
            paizitexiao[1].SetActive(false);
            paizitexiao[2].SetActive(true);
            paizitexiao[3].SetActive(true);
            paizitexiao[4].SetActive(true);
            paizitexiao[5].SetActive(false);

            player1choseAnim.SetBool("bairenbtn", false);
            player2choseAnim.SetBool("daokuangbtn", false);
            player3choseAnim.SetBool("xuejibtn", true);
            _instance.button_nextSkin.onClick.RemoveAllListeners();
            _instance.button_lastSkin.onClick.RemoveAllListeners();
            _instance.button_nextSkin.onClick.AddListener(GameSetting.OnXueJiChangeNextSkin);
            _instance.button_lastSkin.onClick.AddListener(GameSetting.OnXueJiChangeLastSkin);
            GameSetting.OnCheakSkin(2, (int)GameSetting.RoleSkin.xueJi_HeiGuaFu2, (int)GameSetting.RoleSkin.xueJi_Noraml0);
        }
        playermemuanimator.Play("playerMemuAnim", 0, -1);
    }
    public void _OnBackButtondown()
    {
        RecoverBtn();
        au_anniu.Play();
        playerchoose.SetActive(false);
        playerMemu.SetActive(false);
        fuwenMemu.SetActive(false);
        makeFuwenMemu.SetActive(false);
        WeaponMenu.SetActive(false);

        fuwenbuttonimage.color = unselectColor;
        makefuwenbuttonimage.color = unselectColor;
        weaponButtonImage.color = unselectColor;

        hunjing.SetActive(true);
        tiliUi.SetActive(true);
        gamememu.SetBool("playback", false);
        logo1.SetActive(true);
        shopMemu.SetActive(false);
        fuwentiao.SetActive(false);
        GameSetting.CheakCurrentIntTaskValue2(17, GameSetting.currentFWdestorynum);
        GameSetting.CheakCurrentIntTaskValue2(2, GameSetting.currentFWnum);
        textcompletetask.text = taskManager._instacnce.numtotalcompletetask.ToString();
        textcompleteshowtasknum.text = taskManager._instacnce.numtotalcompletetask.ToString();
        honortext.text = taskManager._instacnce.numhonor.ToString();
        honortexthome.text = taskManager._instacnce.numhonor.ToString();
        PlayerPrefs.SetFloat("gametime", GameSetting.gametime);

        if (GameSetting.bairenistrue)
        {
            _instance.bairenmemu.SetActive(true);
            _instance.daokuangmemu.SetActive(false);
            _instance.xuejimemu.SetActive(false);
            _instance.GetComponent<Camera>().backgroundColor = _instance.backgroundcolor[0];
            _instance.bairenfuwen.SetActive(true);
            _instance.daokuangfuwen.SetActive(false);
            _instance.xuejifuwen.SetActive(false);
            GameSetting.OnCheakSkin(0, (int)GameSetting.RoleSkin.baiRen_BaiQi2, (int)GameSetting.RoleSkin.baiRen_Normal0);
        }
        else if (GameSetting.daokuangistrue)
        {
            _instance.bairenmemu.SetActive(false);
            _instance.daokuangmemu.SetActive(true);
            _instance.xuejimemu.SetActive(false);
            _instance.GetComponent<Camera>().backgroundColor = _instance.backgroundcolor[1];
            _instance.bairenfuwen.SetActive(false);
            _instance.daokuangfuwen.SetActive(true);
            _instance.xuejifuwen.SetActive(false);
            GameSetting.OnCheakSkin(1, (int)GameSetting.RoleSkin.daoKuang_SiShen2, (int)GameSetting.RoleSkin.daoKuang_Normal0);
        }
        else if (GameSetting.xuejiistrue)
        {
            _instance.bairenmemu.SetActive(false);
            _instance.daokuangmemu.SetActive(false);
            _instance.xuejimemu.SetActive(true);
            _instance.GetComponent<Camera>().backgroundColor = _instance.backgroundcolor[2];
            _instance.bairenfuwen.SetActive(false);
            _instance.daokuangfuwen.SetActive(false);
            _instance.xuejifuwen.SetActive(true);
            GameSetting.OnCheakSkin(2, (int)GameSetting.RoleSkin.xueJi_HeiGuaFu2, (int)GameSetting.RoleSkin.xueJi_Noraml0);
        }
        _instance.weijisuodangmemu.SetActive(false);
        RecoverBtn();
    }
    public void _OnStartButtondown()
    {
        MyBackTime.stayTime = 0;
        ModeDangban.SetActive(true);
        StartCoroutine(GameSetting.UserStatus("开始游戏"));
        au_anniu.Play();
        OnSelectTogole();
        ischangjinqiehuan = true;
    }
    public void OnNormalStartButtonDown()
    {
        MyBackTime.stayTime = 0;
        StartCoroutine(ReduceTiLiForUi(1));
        _OnStartButtondown();
    }
    public void OnPlayerButtondown()
    {
        MyBackTime.stayTime = 0;
        StartCoroutine(GameSetting.UserStatus("打开角色面板"));
        openPlayerMenuNum++;
        if(openPlayerMenuNum >=4)
        {
            BaiDuSDKHandle.ShowInterAd();
            openPlayerMenuNum = 0;
        }
        
        au_anniu.Play();
        playerbuttonimage.color = selectColor;
        fuwenbuttonimage.color = unselectColor;
        makefuwenbuttonimage.color = unselectColor;
        weaponButtonImage.color = unselectColor;
        playerMemu.SetActive(true);
        fuwenMemu.SetActive(false);
        makeFuwenMemu.SetActive(false);
        WeaponMenu.SetActive(false);
        playermemuanimator.Play("playerMemuAnim", 0, -1);
        fuwentiao.SetActive(false);
        mChoosePlayerTeXiao();
    }
    public void OnfuwenButtondown()
    {
        MyBackTime.stayTime = 0;
        openPlayerMenuNum++;
        if (openPlayerMenuNum >= 4)
        {
            BaiDuSDKHandle.ShowInterAd();
            openPlayerMenuNum = 0;
        }
        au_anniu.Play();
        playerbuttonimage.color = unselectColor;
        fuwenbuttonimage.color = selectColor;
        makefuwenbuttonimage.color = unselectColor;
        weaponButtonImage.color = unselectColor;
        playerMemu.SetActive(false);
        fuwenMemu.SetActive(true);
        makeFuwenMemu.SetActive(false);
        fuwentiao.SetActive(true);
        WeaponMenu.SetActive(false);

        mChoosePlayerTeXiao();

        if (myfuwen._instance.showfuwen.Count > 0)
        {
            myfuwen._instance.showfuwen[myfuwen._instance.showfuwen.Count - 1].GetComponent<Button>().Select();
            fuwentext2.text = myfuwen._instance.showfuwen[myfuwen._instance.showfuwen.Count - 1].GetComponent<fuwenbtn>().des;
            fuwentext2.color = myfuwen._instance.ShowFuWenColor(myfuwen._instance.showfuwen[myfuwen._instance.showfuwen.Count - 1].GetComponent<fuwenbtn>().colorstr);
        }

    }
    public void OnMakefuwenButtondown()
    {
        MyBackTime.stayTime = 0;
        openPlayerMenuNum++;
        if (openPlayerMenuNum >= 4)
        {
            BaiDuSDKHandle.ShowInterAd();
            openPlayerMenuNum = 0;
        }
        StartCoroutine(GameSetting.UserStatus("打开制作符文面板"));
        myfuwen._instance.hunhuoui_text.text = GameSetting.hunhuonum + string.Empty;
        _instance.iaphunhuonum.text = GameSetting.hunhuonum + string.Empty;
        loadscence.myuser.userhunhuonum = GameSetting.hunhuonum;
        au_anniu.Play();
        playerbuttonimage.color = unselectColor;
        fuwenbuttonimage.color = unselectColor;
        makefuwenbuttonimage.color = selectColor;
        weaponButtonImage.color = unselectColor;
        paizitexiao[0].SetActive(false);
        paizitexiao[1].SetActive(false);
        paizitexiao[2].SetActive(false);
        paizitexiao[3].SetActive(false);
        paizitexiao[4].SetActive(false);
        paizitexiao[5].SetActive(false);
        playerMemu.SetActive(false);
        fuwenMemu.SetActive(true);
        makeFuwenMemu.SetActive(true);
        WeaponMenu.SetActive(false);
        fuwentiao.SetActive(true);
        if (myfuwen._instance.showfuwen.Count > 0)
        {
            myfuwen._instance.showfuwen[myfuwen._instance.showfuwen.Count - 1].GetComponent<Button>().Select();
            fuwentext.text = myfuwen._instance.showfuwen[myfuwen._instance.showfuwen.Count - 1].GetComponent<fuwenbtn>().des;
            fuwentext.color = myfuwen._instance.ShowFuWenColor(myfuwen._instance.showfuwen[myfuwen._instance.showfuwen.Count - 1].GetComponent<fuwenbtn>().colorstr);
        }

    }
    public void OnWeaponButtondown()
    {
        StartCoroutine(GameSetting.UserStatus("打开武器面板"));
        au_anniu.Play();
        playerbuttonimage.color = unselectColor;
        fuwenbuttonimage.color = unselectColor;
        makefuwenbuttonimage.color = unselectColor;
        weaponButtonImage.color = selectColor;
        playerMemu.SetActive(false);
        fuwenMemu.SetActive(false);
        makeFuwenMemu.SetActive(false);
        fuwentiao.SetActive(false);
        WeaponMenu.SetActive(true);
        mChoosePlayerTeXiao();
    }
    public void loadgame()
    {
        nowscore.text = PlayerPrefs.GetInt("nowscore") + string.Empty;
        maxscore.text = taskManager.mytaskList[0].currentvalue + string.Empty;
        textcompletetask.text = taskManager._instacnce.numtotalcompletetask.ToString();
        textcompleteshowtasknum.text = taskManager._instacnce.numtotalcompletetask.ToString();
        honortext.text = taskManager._instacnce.numhonor.ToString();
        honortexthome.text = taskManager._instacnce.numhonor.ToString();

        if (PlayerPrefs.GetInt("handness") == 0)
        {
            fanzhuanT.isOn = false;
        }
        else
        {
            fanzhuanT.isOn = true;
        }
        if (PlayerPrefs.GetInt("musicistrue") == 0)
        {
            BgmmusicT.isOn = false;
        }
        else
        {
            BgmmusicT.isOn = true;
        }
        if (PlayerPrefs.GetInt("soundeffect") == 0)
        {
            soundeffectT.isOn = false;
        }
        else
        {
            soundeffectT.isOn = true;
        }
        SetQualityDrop(PlayerPrefs.GetInt("quality", 1));
        BGMMusicSwitch();
        SoundEffectSwitch();
        Handedness();
    }
    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
        async.allowSceneActivation = false;
        yield return async;
    }
    public void OpenShop()
    {
        MyBackTime.stayTime = 0;
        StartCoroutine(GameSetting.UserStatus("打开商店面板"));
        au_anniu.Play();
        playerchoose.SetActive(false);
        shopMemu.SetActive(true);
        IapMemu01.SetActive(true);
        IapMemu02.SetActive(false);
    }
   public void OpenNextShop()
    {
        if(IapMemu01.gameObject.activeSelf)
        {
            IapMemu01.SetActive(false);
            IapMemu02.SetActive(true);
        }else
        {
            IapMemu01.SetActive(true);
            IapMemu02.SetActive(false);
        }
    }
    public void CloseShop()
    {
        au_anniu.Play();
        shopMemu.SetActive(false);
        playerchoose.SetActive(true);
    }
    public void ResetAllData()
    {
        PlayerPrefs.SetInt("fristopengame", 0);

    }
    public void CloseSettingMemu()
    {
        au_anniu.Play();
        SettingMemu.GetComponent<Animator>().SetFloat("speed", -1);
        SettingMemu.GetComponent<Animator>().Play("settingmemu", 0, 1f);
        hunjing.SetActive(true);
        tiliUi.SetActive(true);
        RecoverBtn();
    }
    public void OpenSettingMemu()
    {
        MyBackTime.stayTime = 0;
        openPlayerMenuNum++;
        if (openPlayerMenuNum >= 4)
        {
            BaiDuSDKHandle.ShowInterAd();
            openPlayerMenuNum = 0;
        }
        au_anniu.Play();
        SettingMemu.SetActive(true);
        SettingMemu.GetComponent<Animator>().SetFloat("speed", 1);
        SettingMemu.GetComponent<Animator>().Play("settingmemu", 0, 0f);

        hunjing.SetActive(false);
        tiliUi.SetActive(false);

    }
    public void CloseAboutMemu()
    {
        au_anniu.Play();
        AboutMemu.GetComponent<Animator>().SetFloat("speed", -1);
        AboutMemu.GetComponent<Animator>().Play("settingmemu", 0, 1f);
        hunjing.SetActive(true);
        tiliUi.SetActive(true);
        RecoverBtn();
    }
    public void OpenAboutMemu()
    {
        StartCoroutine(GameSetting.UserStatus("打开关于我们面板"));
        au_anniu.Play();
        AboutMemu.SetActive(true);
        AboutMemu.GetComponent<Animator>().SetFloat("speed", 1);
        AboutMemu.GetComponent<Animator>().Play("settingmemu", 0, 0f);
        hunjing.SetActive(false);
        tiliUi.SetActive(false);
    }
    public void CloseRewardMemu()
    {
        au_anniu.Play();
        RewardMemu.SetActive(false);
        RecoverBtn();
    }
    public void CloseFuWenDefeatMemu()
    {
        myfuwen._instance.isfuwendefeat = false;
        fuwenDefeatMemu.SetActive(false);
        au_anniu.Play();
    }
    public void OpenAchievementMemu()
    {
        MyBackTime.stayTime = 0;
        openPlayerMenuNum++;
        if (openPlayerMenuNum >= 4)
        {
            BaiDuSDKHandle.ShowInterAd();
            openPlayerMenuNum = 0;
        }
        StartCoroutine(GameSetting.UserStatus("打开成就面板"));
        achievementmemu.transform.gameObject.SetActive(true);
        au_anniu.Play();
        achievementmemu.SetBool("achievementmemu", true);
        PlayerPrefs.SetFloat("gametime", GameSetting.gametime);
        hunjing.SetActive(false);
        tiliUi.SetActive(false);
    }
    public void CloseAchievementMemu()
    {
        au_anniu.Play();
        achievementmemu.SetBool("achievementmemu", false);
        achievementmemu.transform.gameObject.SetActive(false);
        PlayerPrefs.SetFloat("gametime", GameSetting.gametime);
        hunjing.SetActive(true);
        tiliUi.SetActive(true);
        RecoverBtn();
    }
    public void OpenPlayModleMenu()
    {
        if (int.Parse(hunjingleveltext.text) >= 2)
        {
            liLianDangban.SetActive(false);
        }
        if (int.Parse(hunjingleveltext.text) >= 3)
        {
            bossDangBan.SetActive(false);
            nanDuZheDang_button[0].SetActive(false);
        }
        if (int.Parse(hunjingleveltext.text) >= 7)
        {
            nanDuZheDang_button[1].SetActive(false);
        }

        bestlevel_text.text = PlayerPrefs.GetInt("bestlevel", 0) + level_fanti_text.text;
        BossModeChange();
        playModleMenu.GetComponent<UiMenu>().enabled = true;

        InitNanDuToggle();

        #region 限时开放Boos 刷新机制
        if (GameSetting.isBosstime <= GameSetting.getCurrentTime() && GameSetting.isBossShoulie == true)
        {
            GameSetting.bossModeIndex += 1;
            PlayerPrefs.SetInt("bossModeIndex", GameSetting.bossModeIndex);
            GameSetting.isBossShoulie = false;
            PlayerPrefs.SetInt("isBossShoulie", 0);
            if (GameSetting.bossModeIndex > 2)
            {
                GameSetting.bossModeIndex = 0;
                PlayerPrefs.SetInt("bossModeIndex", GameSetting.bossModeIndex);
                GameSetting.isBossShoulie = false;
                PlayerPrefs.SetInt("isBossShoulie", 0);
            }
            BossModeChange();
        }
        if (GameSetting.isBosstime <= GameSetting.getCurrentTime() && GameSetting.isBossStart == true)
        {
            GameSetting.bossModeIndex += 1;
            PlayerPrefs.SetInt("bossModeIndex", GameSetting.bossModeIndex);
            GameSetting.isBossStart = false;
            PlayerPrefs.SetInt("isBossStart", 0);
            if (GameSetting.bossModeIndex > 2)
            {
                GameSetting.bossModeIndex = 0;
                PlayerPrefs.SetInt("bossModeIndex", GameSetting.bossModeIndex);
                GameSetting.isBossStart = false;
                PlayerPrefs.SetInt("isBossStart", 0);
            }
            BossModeChange();
        }
        if (GameSetting.isBossShoulie == true)
        {
            boss_Time_Text.text = GameSetting.GetGameTimeTool(GameSetting.isBosstime - GameSetting.getCurrentTime()) + "后可免费再次狩猎";
        }

        else if (GameSetting.isBossStart == true)
        {
            boss_Time_Text.text = GameSetting.GetGameTimeTool(GameSetting.isBosstime - GameSetting.getCurrentTime()) + "后刷新狩猎";
        }
        else
        {
            boss_Time_Text.text = string.Empty;
            BossModeChange();
        }

        #endregion
        uiMenu.SetActive(false);
        if (GameSetting.isJiaoCheng)
        {
            helpForMode.SetActive(true);
        }
    }
    public void ClosePlayModleMenu()
    {
        playModleMenu.GetComponent<UiMenu>().enabled = false;
        uiMenu.SetActive(true);
        au_anniu.Play();
        RecoverBtn();
    }
    #region 狩猎Boss模式
    public void BossModeChange()
    {
        for (int i = 0; i < boss_Tu.Length; i++)
        {
            if (i == GameSetting.bossModeIndex)
            {
                boss_Tu[i].SetActive(true);
                if (i == 0)
                {
                    boss_Name_Text.text = "执念";
                }
                else if (i == 1)
                {
                    boss_Name_Text.text = "妄念";
                }
                else if (i == 2)
                {
                    boss_Name_Text.text = "贪念";
                }
            }
            else
            {
                boss_Tu[i].SetActive(false);
            }
        }
    }

    #endregion
    //展示排名系统
    void ShowLeaderboardUI()
    {
        SDKManager.ShowLeaderboardUI();
    }
    public void BGMMusicSwitch()
    {
        if (BgmmusicT.isOn)
        {
            musicistrue = false;
            PlayerPrefs.SetInt("musicistrue", 1);
        }
        else
        {
            musicistrue = true;
            PlayerPrefs.SetInt("musicistrue", 0);
        }
        if (!musicistrue)
        {
            transform.GetComponent<AudioSource>().Stop();
        }
        else
        {
            if (transform.GetComponent<AudioSource>().isPlaying == false)
                transform.GetComponent<AudioSource>().Play();
        }
    }

    public void SoundEffectSwitch()
    {
        if (soundeffectT.isOn)
        {
            soundeffect = false;
            PlayerPrefs.SetInt("soundeffect", 1);
            mySound.SetActive(false);

        }
        else
        {
            soundeffect = true;
            PlayerPrefs.SetInt("soundeffect", 0);
            mySound.SetActive(true);
        }

    }
    public void Handedness()
    {
        if (fanzhuanT.isOn)
        {
            myhandedness = 1;
            buttonChange = 1;
            PlayerPrefs.SetInt("handness", myhandedness);
        }
        else
        {
            myhandedness = 0;
            buttonChange = 0;
            PlayerPrefs.SetInt("handness", myhandedness);
        }

    }
    public void setPlayerjianjie(string playertitle, string playerdes, string tianfuname)
    {
        this.playertitle.text = playertitle;
        this.playerdes.text = playerdes;
        this.tianfuname.text = tianfuname;
    }



    public void isqiehuanchangjin()
    {
        if (qiehuanchangjin.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9)
        {
            if (qiehuanchangjin.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("qiehuanchangjin"))
            {
                if (!isBossMode)
                {
                    async.allowSceneActivation = true;

                }
                else
                {
                    if (isZhiNian)
                    {
                        SceneManager.LoadScene(4);
                    }
                    if(isWangNian)
                    {

                        SceneManager.LoadScene(5);
                    }
                    if(isTanNian)
                    {
                        SceneManager.LoadScene(6);
                    }
                }
            }
        }
    }
    public void isReduceTili()
    {
        if (TiLiAnima.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9)
        {
            if (TiLiAnima.GetCurrentAnimatorStateInfo(0).IsName("Tili"))
            {
                qiehuanchangjin.GetComponent<Animator>().Play("qiehuanchangjin", 0, 0);
                isReduceTiLi = false;
            }
        }

    }
    #region 画质设置
    public void ChangeQuality()
    {
        if (qualityDrop.value == 0)
        {
            QualitySettings.SetQualityLevel(0);
        }
        if (qualityDrop.value == 1)
        {
            QualitySettings.SetQualityLevel(1);
        }
        if (qualityDrop.value == 2)
        {
            QualitySettings.SetQualityLevel(3);
        }
        PlayerPrefs.SetInt("quality", qualityDrop.value);
    }
    public void SetQualityDrop(int value)
    {
        qualityDrop.value = value;
        if (value == 0)
        {
            QualitySettings.SetQualityLevel(0);
        }
        if (value == 1)
        {
            QualitySettings.SetQualityLevel(1);
        }

        if (value == 2)
        {
            QualitySettings.SetQualityLevel(3);
        }
    }
    #endregion
    public void mChoosePlayerTeXiao()
    {
        if (GameSetting.bairenistrue)
        {
            paizitexiao[0].SetActive(true);
            paizitexiao[1].SetActive(false);
            paizitexiao[2].SetActive(false);
            paizitexiao[3].SetActive(false);
            paizitexiao[4].SetActive(true);
            paizitexiao[5].SetActive(true);
        }
        else if (GameSetting.daokuangistrue)
        {
            paizitexiao[0].SetActive(false);
            paizitexiao[1].SetActive(true);
            paizitexiao[2].SetActive(false);
            paizitexiao[3].SetActive(true);
            paizitexiao[4].SetActive(false);
            paizitexiao[5].SetActive(true);
        }
        else if (GameSetting.xuejiistrue)
        {
            paizitexiao[0].SetActive(false);
            paizitexiao[1].SetActive(false);
            paizitexiao[2].SetActive(true);
            paizitexiao[3].SetActive(true);
            paizitexiao[4].SetActive(true);
            paizitexiao[5].SetActive(false);
        }
    }

    public void mSetHunJingMax(Slider myslider, int value)
    {
        if (value < 5000)
        {
            myslider.maxValue = 5000;
            hunjingleveltext.text = 1 + string.Empty;
            cruuenthunjinnum = 0;
        }
        if (value >= 5000)
        {
            myslider.maxValue = 15000;
            hunjingleveltext.text = 2 + string.Empty;
            ishunjing01 = true;
            cruuenthunjinnum = 5000;
        }
        if (value >= 20000)
        {
            myslider.maxValue = 30000;
            hunjingleveltext.text = 3 + string.Empty;
            ishunjing02 = true;
            cruuenthunjinnum = 20000;
        }
        if (value >= 50000)
        {
            myslider.maxValue = 50000;
            hunjingleveltext.text = 4 + string.Empty;
            ishunjing03 = true;
            cruuenthunjinnum = 50000;
        }
        if (value >= 100000)
        {
            myslider.maxValue = 100000;
            hunjingleveltext.text = 5 + string.Empty;
            ishunjing04 = true;
            cruuenthunjinnum = 100000;
        }
        if (value >= 200000)
        {
            myslider.maxValue = 200000;
            hunjingleveltext.text = 6 + string.Empty;
            ishunjing05 = true;
            cruuenthunjinnum = 200000;
        }
        if (value >= 400000)
        {
            myslider.maxValue = 400000;
            hunjingleveltext.text = 7 + string.Empty;
            ishunjing06 = true;
            cruuenthunjinnum = 400000;
        }
        if (value >= 800000)
        {
            myslider.maxValue = 1200000;
            hunjingleveltext.text = 8 + string.Empty;
            ishunjing07 = true;
            cruuenthunjinnum = 800000;
        }
        if (value >= 2000000)
        {
            myslider.maxValue = 2000000;
            hunjingleveltext.text = 9 + string.Empty;
            ishunjing08 = true;
            cruuenthunjinnum = 2000000;
        }
        if (value >= 4000000)
        {
            myslider.maxValue = 4000000;
            hunjingleveltext.text = 10 + string.Empty;
            ishunjing09 = true;
            cruuenthunjinnum = 4000000;
        }
    }
    public void mSetHunJingMax2(Slider myslider, int value)
    {
        if (value == 0)
        {
            myslider.maxValue = 5000;
            hunjingleveltext.text = 1 + string.Empty;
            cruuenthunjinnum = 0;
        }
        if (value == 1)
        {
            myslider.maxValue = 15000;
            hunjingleveltext.text = 2 + string.Empty;
            ishunjing01 = true;
            cruuenthunjinnum = 5000;
        }
        if (value == 2)
        {
            myslider.maxValue = 30000;
            hunjingleveltext.text = 3 + string.Empty;
            ishunjing02 = true;
            cruuenthunjinnum = 20000;
        }
        if (value == 3)
        {
            myslider.maxValue = 50000;
            hunjingleveltext.text = 4 + string.Empty;
            ishunjing03 = true;
            cruuenthunjinnum = 50000;
        }
        if (value == 4)
        {
            myslider.maxValue = 100000;
            hunjingleveltext.text = 5 + string.Empty;
            ishunjing04 = true;
            cruuenthunjinnum = 100000;
        }
        if (value == 5)
        {
            myslider.maxValue = 200000;
            hunjingleveltext.text = 6 + string.Empty;
            ishunjing05 = true;
            cruuenthunjinnum = 200000;
        }
        if (value == 6)
        {
            myslider.maxValue = 400000;
            hunjingleveltext.text = 7 + string.Empty;
            ishunjing06 = true;
            cruuenthunjinnum = 400000;
        }
        if (value == 7)
        {
            myslider.maxValue = 1200000;
            hunjingleveltext.text = 8 + string.Empty;
            ishunjing07 = true;
            cruuenthunjinnum = 800000;
        }
        if (value == 8)
        {
            myslider.maxValue = 2000000;
            hunjingleveltext.text = 9 + string.Empty;
            ishunjing08 = true;
            cruuenthunjinnum = 2000000;
        }
        if (value == 9)
        {
            myslider.maxValue = 4000000;
            hunjingleveltext.text = 10 + string.Empty;
            ishunjing09 = true;
            cruuenthunjinnum = 4000000;
        }
    }
    public void inithunjingnum()
    {
        if (loadscence.myuser.userleijiScore < 5000)
        {
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore;
        }
        if (loadscence.myuser.userleijiScore >= 5000)
        {
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 5000;
        }
        if (loadscence.myuser.userleijiScore >= 20000)
        {
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 20000;
        }
        if (loadscence.myuser.userleijiScore >= 50000)
        {
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 50000;
        }
        if (loadscence.myuser.userleijiScore >= 100000)
        {
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 100000;
        }
        if (loadscence.myuser.userleijiScore >= 200000)
        {
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 200000;
        }

        if (loadscence.myuser.userleijiScore >= 400000)
        {
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 400000;
        }
        if (loadscence.myuser.userleijiScore >= 800000)
        {
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 800000;
        }
        if (loadscence.myuser.userleijiScore >= 2000000)
        {
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 2000000;
        }

        if (loadscence.myuser.userleijiScore >= 4000000)
        {
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 4000000;
        }
    }
    public void cheakleijinum()
    {
        if (hunjingSlider.value >= 5000 && hunjinglevel == 0)
        {
            hunjingtw.Kill();
            hunjingSlider.maxValue = 15000;
            hunjingSlider.value = 0;
            hunjingtw = DOTween.To(() => hunjingSlider.value, x => hunjingSlider.value = x, loadscence.myuser.userleijiScore - 5000, 2f);
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 5000;
            hunjinglevel = 1;
            hunjingleveltext.text = 2 + string.Empty;
            ishunjing01 = true;
             
            PlayerPrefs.SetInt("hunjinlevel", hunjinglevel);
        }
        if (hunjingSlider.value >= 15000 && hunjinglevel == 1)
        {
            hunjingtw.Kill();
            hunjingSlider.maxValue = 30000;
            hunjingSlider.value = 0;
            hunjingtw = DOTween.To(() => hunjingSlider.value, x => hunjingSlider.value = x, loadscence.myuser.userleijiScore - 20000, 2f);
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 20000;

            hunjingleveltext.text = 3 + string.Empty;
            ishunjing02 = true;
            hunjinglevel = 2;
            PlayerPrefs.SetInt("hunjinlevel", hunjinglevel);
        }

        if (hunjingSlider.value >= 30000 && hunjinglevel == 2)
        {
            hunjingtw.Kill();
            hunjingSlider.maxValue = 50000;
            hunjingSlider.value = 0;
            hunjingtw = DOTween.To(() => hunjingSlider.value, x => hunjingSlider.value = x, loadscence.myuser.userleijiScore - 50000, 2f);
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 50000;

            hunjingleveltext.text = 4 + string.Empty;
            ishunjing03 = true;
            hunjinglevel = 3;
            PlayerPrefs.SetInt("hunjinlevel", hunjinglevel);
        }
        if (hunjingSlider.value >= 50000 && hunjinglevel == 3)
        {
            hunjingtw.Kill();
            hunjingSlider.maxValue = 100000;
            hunjingSlider.value = 0;
            hunjingtw = DOTween.To(() => hunjingSlider.value, x => hunjingSlider.value = x, loadscence.myuser.userleijiScore - 100000, 2f);
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 100000;

            hunjingleveltext.text = 5 + string.Empty;
            ishunjing04 = true;
            hunjinglevel = 4;
            PlayerPrefs.SetInt("hunjinlevel", hunjinglevel);
        }
        if (hunjingSlider.value >= 100000 && hunjinglevel == 4)
        {
            hunjingtw.Kill();
            hunjingSlider.maxValue = 200000;
            hunjingSlider.value = 0;
            hunjingtw = DOTween.To(() => hunjingSlider.value, x => hunjingSlider.value = x, loadscence.myuser.userleijiScore - 200000, 2f);
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 200000;

            hunjingleveltext.text = 6 + string.Empty;
            ishunjing05 = true;
            hunjinglevel = 5;
            PlayerPrefs.SetInt("hunjinlevel", hunjinglevel);
        }
        if (hunjingSlider.value >= 200000 && hunjinglevel == 5)
        {
            hunjingtw.Kill();
            hunjingSlider.maxValue = 400000;
            hunjingSlider.value = 0;
            hunjingtw = DOTween.To(() => hunjingSlider.value, x => hunjingSlider.value = x, loadscence.myuser.userleijiScore - 400000, 2f);
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 400000;

            hunjingleveltext.text = 7 + string.Empty;
            ishunjing06 = true;
            hunjinglevel = 6;
            PlayerPrefs.SetInt("hunjinlevel", hunjinglevel);
        }
        if (hunjingSlider.value >= 400000 && hunjinglevel == 6)
        {
            hunjingtw.Kill();
            hunjingSlider.maxValue = 1200000;
            hunjingSlider.value = 0;
            hunjingtw = DOTween.To(() => hunjingSlider.value, x => hunjingSlider.value = x, loadscence.myuser.userleijiScore - 800000, 2f);
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 800000;

            hunjingleveltext.text = 8 + string.Empty;
            ishunjing07 = true;
            hunjinglevel = 7;
            PlayerPrefs.SetInt("hunjinlevel", hunjinglevel);
        }
        if (hunjingSlider.value >= 1200000 && hunjinglevel == 7)
        {
            hunjingtw.Kill();
            hunjingSlider.maxValue = 2000000;
            hunjingSlider.value = 0;
            hunjingtw = DOTween.To(() => hunjingSlider.value, x => hunjingSlider.value = x, loadscence.myuser.userleijiScore - 2000000, 2f);
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 2000000;

            hunjingleveltext.text = 9 + string.Empty;
            ishunjing08 = true;
            hunjinglevel = 8;
            PlayerPrefs.SetInt("hunjinlevel", hunjinglevel);
        }
        if (hunjingSlider.value >= 2000000 && hunjinglevel == 8)
        {
            hunjingtw.Kill();
            hunjingSlider.maxValue = 4000000;
            hunjingSlider.value = 0;
            hunjingtw = DOTween.To(() => hunjingSlider.value, x => hunjingSlider.value = x, loadscence.myuser.userleijiScore - 4000000, 2f);
            GameSetting.lastleijifenshu = (int)loadscence.myuser.userleijiScore - 4000000;

            hunjingleveltext.text = 10 + string.Empty;
            ishunjing09 = true;
            hunjinglevel = 9;
            PlayerPrefs.SetInt("hunjinlevel", hunjinglevel);
        }


    }
    IEnumerator addhunjingvalue()
    {
        yield return new WaitForSeconds(1f);
        hunjingtw = DOTween.To(() => hunjingSlider.value, x => hunjingSlider.value = x, loadscence.myuser.userleijiScore - cruuenthunjinnum, 2f);
        inithunjingnum();
    }
    public void OpenRank()
    {
        MyBackTime.stayTime = 0;
        openPlayerMenuNum++;
        if(openPlayerMenuNum >= 4)
        {
            BaiDuSDKHandle.ShowInterAd();
            openPlayerMenuNum = 0;
        }
        ClearNativeScore clear = GetComponent<ClearNativeScore>();
        if (clear != null)
        {
            clear.CheckReset(_OpenRank);
        }
        else
        {
            _OpenRank();
        }
        
    }

    void _OpenRank()
    {
        rankTitle_Text.text = jiXianRank.text;
        StartCoroutine(GameSetting.UserStatus("打开排行榜面板"));
        if (SDKManager.curChannelId == "ios")
        {
            OpenIosRankMenu();
        }
        else if (SDKManager.curChannelId == "anysdk" || SDKManager.curChannelId == "google")
        {
            JudgeUserAndOpenRank();
        }
    }

    public void CloseRank()
    {
        RankMenu.SetActive(false);
        au_anniu.Play();
        RecoverBtn();
    }
    public void CloseRankXueLian()
    {
        RankMenuXueLian.SetActive(false);
        xueLianMemu.SetActive(true);
        au_anniu.Play();
        RecoverBtn();
    }

    /// <summary>
    /// 判断用户名和是否打开排行榜
    /// </summary>
    public void JudgeUserAndOpenRank()
    {
        if (userName == "")
        {
            OpenCreatUserMenu();
        }
        else
        {
            StartCoroutine(ScoreUpdate());
            RankMenu.SetActive(true);
        }
    }
    /// <summary>
    /// 判断用户名和是否打开历炼排行榜
    /// </summary>
    public void JudgeUserAndOpenRankXueLian(string type)
    {
        xueLianType = type;
        if (userName == "")
        {
            OpenCreatUserMenuXueLian();
        }
        else
        {
            xueLianMemu.SetActive(false);
            RankMenuXueLian.SetActive(true);
            if (xueLianType == "断崖")
            {
                StartCoroutine(ScoreUpdateXueLian("白刃", "2", (int)GameSetting.xueLianBaiRenScore, "断崖排行"));
            }
            if (xueLianType == "雨夜")
            {
                StartCoroutine(ScoreUpdateXueLian("刀狂", "3", (int)GameSetting.xueLianDaoKuangScore, "雨夜排行"));
            }
            if (xueLianType == "雪峰")
            {
                StartCoroutine(ScoreUpdateXueLian("雪姬", "4", (int)GameSetting.xueLianXueJiScore, "雪峰排行"));
            }
            if (xueLianType == "古镇")
            {
                StartCoroutine(ScoreUpdateXueLian("白灵", "5", (int)GameSetting.xueLianBailingScore, "古镇排行"));
            }
            if (xueLianType == "房间")
            {
                StartCoroutine(ScoreUpdateXueLian("屠夫", "6", (int)GameSetting.xueLianTuFuScore, "房间排行"));
            }
            if (xueLianType == "丛林")
            {
                StartCoroutine(ScoreUpdateXueLian("死神", "7", (int)GameSetting.xueLianSiShenScore, "丛林排行"));
            }
            if (xueLianType == "古墓")
            {
                StartCoroutine(ScoreUpdateXueLian("黑寡妇", "8", (int)GameSetting.xueLianHeiGuaFuScore, "古墓排行"));
            }
            if (xueLianType == "崩坏")
            {
                StartCoroutine(ScoreUpdateXueLian("无面", "9", (int)GameSetting.xueLianWuMianScore, "崩坏排行"));
            }
            if (xueLianType == "随机")
            {
                StartCoroutine(ScoreUpdateXueLian("白骑", "10", (int)GameSetting.xueLianBaiQiScore, "随机排行"));
            }

        }

    }
    public void OpenIosRankMenu()
    {
        iospaihangMenu.SetActive(true);
    }
    public void CloseIosRankMenu()
    {
        iospaihangMenu.SetActive(false);
        au_anniu.Play();
        RecoverBtn();
    }
    public void OpenIosRank()
    {
        SDKManager.ReportScore((long)GameSetting.maxscore, LeaderBoardType.Score);
        ShowLeaderboardUI();


    }
    public void OpenCreatUserMenu()
    {
        CreatUserMenu.SetActive(true);
        au_anniu.Play();
    }
    public void OpenCreatUserMenuXueLian()
    {
        xueLianMemu.SetActive(false);
        CreatUserMenuXueLian.SetActive(true);
        au_anniu.Play();
    }
    public void OnCreatUser()
    {
        userName = input_username.text;
        Debug.Log(input_username.text);
        StartCoroutine(ScoreUpdate());
    }
    public void OnCreatUserXueLian()
    {
        userName = input_username.text;
        Debug.Log(input_username.text);
        if (xueLianType == "断崖")
        {
            StartCoroutine(ScoreUpdateXueLian("白刃", "2", (int)GameSetting.xueLianBaiRenScore, "断崖排行"));
        }
        if (xueLianType == "雨夜")
        {
            StartCoroutine(ScoreUpdateXueLian("刀狂", "3", (int)GameSetting.xueLianDaoKuangScore, "雨夜排行"));
        }
        if (xueLianType == "雪峰")
        {
            StartCoroutine(ScoreUpdateXueLian("雪姬", "4", (int)GameSetting.xueLianXueJiScore, "雪峰排行"));
        }
        if (xueLianType == "古镇")
        {
            StartCoroutine(ScoreUpdateXueLian("白灵", "5", (int)GameSetting.xueLianBailingScore, "古镇排行"));
        }
        if (xueLianType == "房间")
        {
            StartCoroutine(ScoreUpdateXueLian("屠夫", "6", (int)GameSetting.xueLianTuFuScore, "房间排行"));
        }
        if (xueLianType == "丛林")
        {
            StartCoroutine(ScoreUpdateXueLian("死神", "7", (int)GameSetting.xueLianSiShenScore, "丛林排行"));
        }
        if (xueLianType == "古墓")
        {
            StartCoroutine(ScoreUpdateXueLian("黑寡妇", "8", (int)GameSetting.xueLianHeiGuaFuScore, "古墓排行"));
        }
        if (xueLianType == "崩坏")
        {
            StartCoroutine(ScoreUpdateXueLian("无面", "9", (int)GameSetting.xueLianWuMianScore, "崩坏排行"));
        }
        if (xueLianType == "随机")
        {
            StartCoroutine(ScoreUpdateXueLian("白骑", "10", (int)GameSetting.xueLianBaiQiScore, "随机排行"));
        }

    }
    public void CloseCreatUserMenu()
    {
        CreatUserMenu.SetActive(false);
        au_anniu.Play();
        RecoverBtn();
    }
    public void CloseCreatUserMenuXueLian()
    {
        CreatUserMenuXueLian.SetActive(false);
        au_anniu.Play();
        RecoverBtn();
    }
    public void OpenRedeemCodePanel()
    {
        if (GameSetting.isLiWuTime <= GameSetting.getCurrentTime())
        {
            liPing_Time_text.text = liping_fanyi.text;
        }
        else
        {
            liPing_Time_text.text = GameSetting.GetGameTimeTool((float)(GameSetting.isLiWuTime - GameSetting.getCurrentTime())) + huode_liping_fanyi.text;
        }
        StartCoroutine(GameSetting.UserStatus("打开礼品兑换面板"));
        RedeemCodePanel.SetActive(true);
        RedeemCodePanel.GetComponent<Animator>().SetFloat("speed", 1);
        RedeemCodePanel.GetComponent<Animator>().Play("settingmemu", 0, 0f);
        au_anniu.Play();
    }
    public void CloseRedeemCodeMenu()
    {
        RedeemCodePanel.SetActive(false);
        RedeemCodePanel.GetComponent<Animator>().SetFloat("speed", -1);
        RedeemCodePanel.GetComponent<Animator>().Play("settingmemu", 0, 1f);
        au_anniu.Play();
        RecoverBtn();
    }
    /// <summary>
    /// 提交username 和score
    /// </summary>
    public IEnumerator ScoreUpdateXueLian(string name, string ranktype, int score, string rankName)
    {
        rankTitleXueLian_Text.text = rankName;
        WWWForm form = new WWWForm();
        Dictionary<string, string> data = new Dictionary<string, string>()
        {
            { "userName",userName },
            { "score", score.ToString()},
            {"simDeviceKey",SystemInfo.deviceUniqueIdentifier},
            {"occupation",name},
            {"type",ranktype},
            {"version","4.5" },
        };
        foreach (var item in data)
        {
            form.AddField(item.Key, item.Value);
        }
        WWW www = new WWW ("http://rank.example:82/index.php/ajaxgateway/index/user_c/getRankList", form);
        yield return www;
        if (www.error != null)
        {
            showTiptext.text = (www.error);
            yield break;
        }

        JsonData dats = LitJson.JsonMapper.ToObject(www.text);
        if (dats.Contains("message"))
        {
            showTiptext.text = dats["message"] + "请重新输入";
            userName = string.Empty;

        }
        else
        {
            if (!dats.Contains("result"))
            {
                showTiptext.text = "出现未知错误";
                yield break;
            }
            PlayerPrefs.SetString("username", userName);
            CloseCreatUserMenuXueLian();
            user userUnity = new user();
            List<user> paihangList = JsonMapper.ToObject<List<user>>(dats["result"]["rankListChange"]["rankList"].ToJson());
            int needchangeitem = paihangList.Count;
            int existstanditem = paihangmemuXueLian.transform.childCount;
            if (paihangList.Count > paihangmemuXueLian.transform.childCount)
            {
                for (int i = 0; i < (needchangeitem - existstanditem); i++)
                {
                    GameObject temp = Instantiate(paihangpre, paihangmemuXueLian.transform);
                    temp.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                    temp.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    paihanglist.Add(temp);
                    if (i == 0)
                    {
                        temp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
                        temp.transform.GetChild(1).GetComponent<Text>().color = Color.red;
                        temp.transform.GetChild(2).GetComponent<Text>().color = Color.red;
                        temp.transform.GetChild(3).GetComponent<Text>().color = Color.red;
                    }
                    if (i == 1)
                    {
                        temp.transform.GetChild(0).GetComponent<Text>().color = Color.yellow;
                        temp.transform.GetChild(1).GetComponent<Text>().color = Color.yellow;
                        temp.transform.GetChild(2).GetComponent<Text>().color = Color.yellow;
                        temp.transform.GetChild(3).GetComponent<Text>().color = Color.yellow;
                    }
                    if (i == 2)
                    {
                        temp.transform.GetChild(0).GetComponent<Text>().color = Color.magenta;
                        temp.transform.GetChild(1).GetComponent<Text>().color = Color.magenta;
                        temp.transform.GetChild(2).GetComponent<Text>().color = Color.magenta;
                        temp.transform.GetChild(3).GetComponent<Text>().color = Color.magenta;
                    }
                }
            }
            for (int i = 0; i < paihangList.Count; i++)
            {
                paihangmemuXueLian.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = (i + 1) + string.Empty;
                paihangmemuXueLian.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = paihangList[i].userName;
                paihangmemuXueLian.transform.GetChild(i).GetChild(2).GetComponent<Text>().text = paihangList[i].score;
                paihangmemuXueLian.transform.GetChild(i).GetChild(3).GetComponent<Text>().text = paihangList[i].occupation;
            }
            JsonData myRankInfo = LitJson.JsonMapper.ToObject<JsonData>(dats["result"]["rankListChange"]["myRankInfo"].ToJson());
            mypaihangnumXueLian.text = myRankInfo["rankNum"].ToString();
        }
    }
    /// <summary>
    /// 提交username 和score
    /// </summary>
    public IEnumerator ScoreUpdate()
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> data = new Dictionary<string, string>()
        {
            { "userName",userName },
            { "score", GameSetting.maxscore.ToString()},
            {"simDeviceKey",SystemInfo.deviceUniqueIdentifier},
            {"occupation",PlayerPrefs.GetString("maxscoreoc","白刃")},
            {"type",((int)RankType.normal).ToString()},
            {"version","4.5" },
        };
        foreach (var item in data)
        {
            form.AddField(item.Key, item.Value);
        }
        WWW www = new WWW ("http://rank.example:82/index.php/ajaxgateway/index/user_c/getRankList", form);
        yield return www;
        if (www.error != null)
        {
            showTiptext.text = (www.error);
            yield break;
        }

        JsonData dats = LitJson.JsonMapper.ToObject(www.text);
        if (dats.Contains("message"))
        {
            showTiptext.text = dats["message"] +"请重新输入";
            userName = string.Empty;

        }
        else
        {
            if (!dats.Contains("result"))
            {
                showTiptext.text = "出现未知错误";
                yield break;
            }
            PlayerPrefs.SetString("username", userName);
            CloseCreatUserMenu();
            user userUnity = new user();
            List<user> paihangList = JsonMapper.ToObject<List<user>>(dats["result"]["rankListChange"]["rankList"].ToJson());
            Debug.Log(paihangList.Count + "paihang " + paihangmemu.transform.childCount + "paihangmemu.transform.childCount");
            int needchangeitem = paihangList.Count;
            int existstanditem = paihangmemu.transform.childCount;
            if (paihangList.Count > paihangmemu.transform.childCount)
            {
                for (int i = 0; i < (needchangeitem - existstanditem); i++)
                {
                    GameObject temp = Instantiate(paihangpre, paihangmemu.transform);
                    temp.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                    temp.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    paihanglist.Add(temp);
                    if (i == 0)
                    {
                        temp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
                        temp.transform.GetChild(1).GetComponent<Text>().color = Color.red;
                        temp.transform.GetChild(2).GetComponent<Text>().color = Color.red;
                        temp.transform.GetChild(3).GetComponent<Text>().color = Color.red;
                    }
                    if (i == 1)
                    {
                        temp.transform.GetChild(0).GetComponent<Text>().color = Color.yellow;
                        temp.transform.GetChild(1).GetComponent<Text>().color = Color.yellow;
                        temp.transform.GetChild(2).GetComponent<Text>().color = Color.yellow;
                        temp.transform.GetChild(3).GetComponent<Text>().color = Color.yellow;
                    }
                    if (i == 2)
                    {
                        temp.transform.GetChild(0).GetComponent<Text>().color = Color.magenta;
                        temp.transform.GetChild(1).GetComponent<Text>().color = Color.magenta;
                        temp.transform.GetChild(2).GetComponent<Text>().color = Color.magenta;
                        temp.transform.GetChild(3).GetComponent<Text>().color = Color.magenta;
                    }
                }
            }
            for (int i = 0; i < paihangList.Count; i++)
            {
                paihangmemu.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = (i + 1) + string.Empty;
                paihangmemu.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = paihangList[i].userName;
                paihangmemu.transform.GetChild(i).GetChild(2).GetComponent<Text>().text = paihangList[i].score;
                paihangmemu.transform.GetChild(i).GetChild(3).GetComponent<Text>().text = paihangList[i].occupation;
            }
            JsonData myRankInfo = LitJson.JsonMapper.ToObject<JsonData>(dats["result"]["rankListChange"]["myRankInfo"].ToJson());
            mypaihangnum.text = myRankInfo["rankNum"].ToString();
        }
    }
    /// <summary>
    /// 提交username 和score百秒
    /// </summary>
    public IEnumerator ScoreUpdateTianTi()
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> data = new Dictionary<string, string>()
        {
            { "userName",userName },
            { "score", GameSetting.timeModMaxScore+string.Empty},
            {"simDeviceKey",SystemInfo.deviceUniqueIdentifier},
            {"occupation",PlayerPrefs.GetString("timeModMaxScorec","白刃")},
            {"type",((int)RankType.S100).ToString()},
            {"version","4.5" },
        };
        foreach (var item in data)
        {
            form.AddField(item.Key, item.Value);
        }
        WWW www = new WWW ("http://rank.example:82/index.php/ajaxgateway/index/user_c/getRankList", form);
        yield return www;
        if (www.error != null)
        {
            showTiptext.text = (www.error);
            yield break;
        }

        JsonData dats = LitJson.JsonMapper.ToObject(www.text);
        if (dats.Contains("message"))
        {
            showTiptext.text = dats["message"] +"请重新输入";
            userName = string.Empty;

        }
        else
        {
            if (!dats.Contains("result"))
            {
                showTiptext.text = "出现未知错误";
                yield break;
            }
            PlayerPrefs.SetString("username", userName);
            CloseCreatUserMenu();
            user userUnity = new user();
            List<user> paihangList = JsonMapper.ToObject<List<user>>(dats["result"]["rankListChange"]["rankList"].ToJson());
            Debug.Log(paihangList.Count + "paihang " + paihangmemu.transform.childCount + "paihangmemu.transform.childCount");
            int needchangeitem = paihangList.Count;
            int existstanditem = paihangmemu.transform.childCount;
            if (paihangList.Count > paihangmemu.transform.childCount)
            {
                for (int i = 0; i < (needchangeitem - existstanditem); i++)
                {
                    GameObject temp = Instantiate(paihangpre, paihangmemu.transform);
                    temp.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                    temp.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    paihanglist.Add(temp);
                    if (i == 0)
                    {
                        temp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
                        temp.transform.GetChild(1).GetComponent<Text>().color = Color.red;
                        temp.transform.GetChild(2).GetComponent<Text>().color = Color.red;
                        temp.transform.GetChild(3).GetComponent<Text>().color = Color.red;
                    }
                    if (i == 1)
                    {
                        temp.transform.GetChild(0).GetComponent<Text>().color = Color.yellow;
                        temp.transform.GetChild(1).GetComponent<Text>().color = Color.yellow;
                        temp.transform.GetChild(2).GetComponent<Text>().color = Color.yellow;
                        temp.transform.GetChild(3).GetComponent<Text>().color = Color.yellow;
                    }
                    if (i == 2)
                    {
                        temp.transform.GetChild(0).GetComponent<Text>().color = Color.magenta;
                        temp.transform.GetChild(1).GetComponent<Text>().color = Color.magenta;
                        temp.transform.GetChild(2).GetComponent<Text>().color = Color.magenta;
                        temp.transform.GetChild(3).GetComponent<Text>().color = Color.magenta;
                    }
                }
            }
            for (int i = 0; i < paihangList.Count; i++)
            {
                paihangmemu.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = (i + 1) + string.Empty;
                paihangmemu.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = paihangList[i].userName;
                paihangmemu.transform.GetChild(i).GetChild(2).GetComponent<Text>().text = paihangList[i].score;
                paihangmemu.transform.GetChild(i).GetChild(3).GetComponent<Text>().text = paihangList[i].occupation;
            }
            JsonData myRankInfo = LitJson.JsonMapper.ToObject<JsonData>(dats["result"]["rankListChange"]["myRankInfo"].ToJson());
            mypaihangnum.text = myRankInfo["rankNum"].ToString();
        }
    }


    public void OnTianTiRankButtonDown()
    {
        rankTitle_Text.text = jiXianRank.text;
        ClearRank();
        StartCoroutine(ScoreUpdate());
    }
    public void On100sButtonDown()
    {
        rankTitle_Text.text = jiSuRank.text;
        ClearRank();
        StartCoroutine(ScoreUpdateTianTi());
    }
    public void ClearRank()
    {
        foreach (GameObject item in paihanglist)
        {
            GameObject.Destroy(item);
        }
        paihanglist.Clear();
    }

    public void Tip(string text, Action<int> cb = null)
    {
        tipPanel.SetActive(true);
        tipPanel.GetComponent<TipPanel>().Tip(text, cb);
    }
    #region 评价我们
    public void _On5xinGood()
    {
        GJCNativeShare.Instance.Commentaries();
        PlayerPrefs.SetInt("pingjia", 1);
        pingjiamemu.SetActive(false);
    }
    public void _OnBuZaiTiShi()
    {
        PlayerPrefs.SetInt("pingjia", 1);
        pingjiamemu.SetActive(false);
    }
    public void _OnYiHouZaiShuo()
    {
        pingjiamemu.SetActive(false);
    }
    #endregion

    #region anysdk登出
    private void SetAnySDKUserCall()
    {
        if (SDKManager.subChannelId == "OPPO")
        {
            AnySDKUser.getInstance().setListener(this, "UserExternalCall");
            debugText.gameObject.SetActive(true);
            gameExitGo.SetActive(true);
        }
    }

    public void OnGameExit()
    {
        debugText.text = "OnGameExit";
        if (AnySDKUser.getInstance().isFunctionSupported("exit"))
        {
            debugText.text = "exit";
            AnySDKUser.getInstance().callFuncWithParam("exit", (List<AnySDKParam>)null);
        }

        if (AnySDKUser.getInstance().isFunctionSupported("logout"))
        {
            debugText.text = "logout";

            AnySDKUser.getInstance().callFuncWithParam("logout", (List<AnySDKParam>)null);
        }
    }

    void UserExternalCall(string msg)
    {
        Debug.Log("UserExternalCall(" + msg + ")");
        Dictionary<string, string> rsDict = AnySDKUtil.stringToDictionary(msg);
        int code = Convert.ToInt32(rsDict["code"]);
        string strCache = rsDict["msg"];
        debugText.text = msg;
    }

    #endregion
    #region 狩猎模式代码块
    public void OnBossModeButtonDown()
    {
        ModeDangban.SetActive(true);
        au_anniu.Play();
        GameSetting.isTimeMode = false;
        GameSetting.kouXueNum = 3;
        GameSetting.scoreMultiple = 1;
        GameSetting.jiaXueNum = 1;

        if (!GameSetting.isBossShoulie)
        {
            if (GameSetting.bossModeIndex == 0)
            {
                OnZhiNianBossButtonDown();
            }
            if (GameSetting.bossModeIndex == 1)
            {
                OnWangNianBossButtonDown();
            }
            if (GameSetting.bossModeIndex == 2)
            {
                OnTanNianBossButtonDown();
            }
        }
        else
        {
            bossTip.transform.GetChild(1).GetChild(2).GetComponent<Text>().text = "继续狩猎该首领，需花费3000魂火。确定要继续吗？";
            bossTip.SetActive(true);
            bossTip.GetComponent<TipPanel>().ShowPanel();
        }
    }
    public void OnBossHunHuoButtonDown()
    {
        if (issuipianbuzu)
        {
            issuipianbuzu = false;
            bossTip.GetComponent<TipPanel>().HidePanel(0);


        }
        else
        {
            Debug.Log(GameSetting.bossModeIndex + "GameSetting.bossModeIndex");
            if (GameSetting.hunhuonum >= 3000)
            {
                if (GameSetting.tili >= 2 || GameSetting.iswuxiantili)
                {
                    GameSetting.hunhuonum -= 3000;
                    loadscence.myuser.userhunhuonum = GameSetting.hunhuonum;
                    loadscence.mSaveUser(true);
                }
                bossTip.GetComponent<TipPanel>().HidePanel(0);
                if (GameSetting.bossModeIndex == 0)
                {
                    OnZhiNianBossButtonDown();
                }
                if (GameSetting.bossModeIndex == 1)
                {
                    OnWangNianBossButtonDown();
                }
                if (GameSetting.bossModeIndex == 2)
                {
                    OnTanNianBossButtonDown();
                }
            }
            else
            {
                bossTip.transform.GetChild(1).GetChild(2).GetComponent<Text>().text = "您的魂火不足3000";
                bossTip.transform.GetChild(1).GetChild(2).DOShakePosition(0.5f, 5, 10, 90, false);
                issuipianbuzu = true;
            }
        }
    }
    public void OnClosedBossTip()
    {
        bossTip.GetComponent<TipPanel>().HidePanel(0);
        au_anniu.Play();
        ModeDangban.SetActive(false);

    }
    public void OnWangNianBossButtonDown()
    {
        ischangjinqiehuan = true;
        isBossMode = true;
        isWangNian = true;
        StartCoroutine(GameSetting.UserStatus("前去打妄念Boss"));
        StartCoroutine(ReduceTiLiForUi(2));
    }
    public void OnZhiNianBossButtonDown()
    {
        ischangjinqiehuan = true;
        isBossMode = true;
        isZhiNian = true;
        StartCoroutine(GameSetting.UserStatus("前去打执念Boss"));
        StartCoroutine(ReduceTiLiForUi(2));
    }
    public void OnTanNianBossButtonDown()
    {
        ischangjinqiehuan = true;
        isBossMode = true;
        isTanNian = true;
        StartCoroutine(GameSetting.UserStatus("前去打贪念Boss"));
        StartCoroutine(ReduceTiLiForUi(2));
    }
    public void ClosedHelpMenu()
    {
        au_anniu.Play();
        helpMenu.GetComponent<TipPanel>().HidePanel(0);
    }
    public void OpenHelpMenu()
    {
        helpMenu.SetActive(true);
        au_anniu.Play();
        helpMenu.GetComponent<TipPanel>().ShowPanel();
    }
    public void HelpZhuangBeiFuWen()
    {
        helpMenuText.text = helpText[(int)help.装备符文].text;
        OpenHelpMenu();
    }
    public void HelpHuiZhiFuWen()
    {
        helpMenuText.text = helpText[(int)help.绘制符文].text;
        OpenHelpMenu();
    }
    public void HelpPaiHangBang()
    {
        helpMenuText.text = helpText[(int)help.排行榜奖励].text;
        OpenHelpMenu();
    }
    public void HelpJieFengSkin()
    {
        helpMenuText.text = helpText[(int)help.解封皮肤].text;
        OpenHelpMenu();
    }
    public void HelpShouLieMode()
    {
        helpMenuText.text = helpText[(int)help.狩猎模式].text;
        OpenHelpMenu();
    }
    public void HelpGuanQiaMode()
    {
        helpMenuText.text = helpText[(int)help.关卡模式].text;
        OpenHelpMenu();
    }
    public void HelpLiLianMode()
    {
        helpMenuText.text = helpText[(int)help.历练模式].text;
        OpenHelpMenu();
    }
    public void OnNanDuZheDangButtonDown0()
    {

        tipPanel.transform.GetComponent<TipPanel>().tipText.text = hunjingbuzufangyi[0].text;
        tipPanel.SetActive(true);
        tipPanel.transform.GetComponent<TipPanel>().ShowPanel();

    }
    public void OnNanDuZheDangButtonDown1()
    {
        tipPanel.transform.GetComponent<TipPanel>().tipText.text = hunjingbuzufangyi[1].text;
        tipPanel.SetActive(true);
        tipPanel.transform.GetComponent<TipPanel>().ShowPanel();
    }
    public void OnSelectTogole()
    {
        au_anniu.Play();
        for (int i = 0; i < nanDuTogoole.Length; i++)
        {
            if (nanDuTogoole[i].isOn)
            {
                PlayerPrefs.SetInt("nanDu", i);
                nanDuTogoole[i].transform.GetChild(0).GetComponent<Text>().color = nanDuXuanZhongColor[0];
            }
            else
            {
                nanDuTogoole[i].transform.GetChild(0).GetComponent<Text>().color = nanDuXuanZhongColor[1];
            }
        }
        if (nanDuTogoole[(int)GameSetting.nanDu.下忍].isOn)
        {
            StartCoroutine(GameSetting.UserStatus("选择下忍"));
            GameSetting.kouXueNum = 3;
            GameSetting.scoreMultiple = 1;
            GameSetting.jiaXueNum = 1.2f;
            GameSetting.isXiaRen = true;
            GameSetting.isZhongRen = false;
            GameSetting.isShangRen = false;
            GameSetting.isJiaoCheng = false;
            GameSetting.is100S = false;
            GameSetting.isTimeMode = false;
            GameSetting.chooeslevel_num = 0;
            PlayerPrefs.SetInt("xiaren", 1);
            PlayerPrefs.SetInt("zhongren", 0);
            PlayerPrefs.SetInt("shangren", 0);
            PlayerPrefs.SetInt("jiaocheng", 0);
            PlayerPrefs.SetInt("100s", 0);
            PlayerPrefs.SetInt("fristopengame", 1);


        }
        if (nanDuTogoole[(int)GameSetting.nanDu.中忍].isOn)
        {
            StartCoroutine(GameSetting.UserStatus("选择中忍"));
            GameSetting.kouXueNum = 7;
            GameSetting.scoreMultiple = 5;
            GameSetting.jiaXueNum = 2.25f;
            GameSetting.isXiaRen = false;
            GameSetting.isZhongRen = true;
            GameSetting.isShangRen = false;
            GameSetting.isJiaoCheng = false;
            GameSetting.is100S = false;
            GameSetting.isTimeMode = false;
            GameSetting.chooeslevel_num = 0;
            PlayerPrefs.SetInt("xiaren", 0);
            PlayerPrefs.SetInt("zhongren", 1);
            PlayerPrefs.SetInt("shangren", 0);
            PlayerPrefs.SetInt("jiaocheng", 0);
            PlayerPrefs.SetInt("100s", 0);
            PlayerPrefs.SetInt("fristopengame", 1);

        }
        if (nanDuTogoole[(int)GameSetting.nanDu.上忍].isOn)
        {
            StartCoroutine(GameSetting.UserStatus("选择上忍"));
            GameSetting.kouXueNum = 15;
            GameSetting.scoreMultiple = 20;
            GameSetting.jiaXueNum = 3.8f;
            GameSetting.isXiaRen = false;
            GameSetting.isZhongRen = false;
            GameSetting.isShangRen = true;
            GameSetting.isJiaoCheng = false;
            GameSetting.is100S = false;
            GameSetting.isTimeMode = false;
            GameSetting.chooeslevel_num = 0;
            PlayerPrefs.SetInt("xiaren", 0);
            PlayerPrefs.SetInt("zhongren", 0);
            PlayerPrefs.SetInt("shangren", 1);
            PlayerPrefs.SetInt("jiaocheng", 0);
            PlayerPrefs.SetInt("100s", 0);
            PlayerPrefs.SetInt("fristopengame", 1);
        }
        if (nanDuTogoole[(int)GameSetting.nanDu.教程].isOn)
        {
            StartCoroutine(GameSetting.UserStatus("选择教程"));
            GameSetting.kouXueNum = 3;
            GameSetting.scoreMultiple = 1;
            GameSetting.jiaXueNum = 1.2f;

            GameSetting.isXiaRen = false;
            GameSetting.isZhongRen = false;
            GameSetting.isShangRen = false;
            GameSetting.isJiaoCheng = true;
            GameSetting.is100S = false;
            GameSetting.isTimeMode = false;
            GameSetting.chooeslevel_num = 0;
            PlayerPrefs.SetInt("xiaren", 0);
            PlayerPrefs.SetInt("zhongren", 0);
            PlayerPrefs.SetInt("shangren", 0);
            PlayerPrefs.SetInt("jiaocheng", 1);
            PlayerPrefs.SetInt("100s", 0);

            //调整了教程模式
            PlayerPrefs.SetInt("fristopengame", 0);
            GameSetting.frist_juanzhou = 0;
            GameSetting.frist_wudi = 0;
            GameSetting.frist_xueping = 0;
            GameSetting.frist_fly = 0;
        }
        if (nanDuTogoole[(int)GameSetting.nanDu.S100].isOn)
        {
            StartCoroutine(GameSetting.UserStatus("选择疾速"));
            GameSetting.kouXueNum = 3;
            GameSetting.scoreMultiple = 1;
            GameSetting.jiaXueNum = 1.2f;

            GameSetting.isXiaRen = false;
            GameSetting.isZhongRen = false;
            GameSetting.isShangRen = false;
            GameSetting.isJiaoCheng = false;
            GameSetting.is100S = true;
            GameSetting.isTimeMode = true;
            GameSetting.chooeslevel_num = 0;
            PlayerPrefs.SetInt("xiaren", 0);
            PlayerPrefs.SetInt("zhongren", 0);
            PlayerPrefs.SetInt("shangren", 0);
            PlayerPrefs.SetInt("jiaocheng", 0);
            PlayerPrefs.SetInt("100s", 1);
            PlayerPrefs.SetInt("fristopengame", 1);
        }
    }
    public void InitNanDuToggle()
    {
        if (PlayerPrefs.GetInt("xiaren") == 1)
        {
            nanDuTogoole[(int)GameSetting.nanDu.下忍].isOn = true;
        }
        if (PlayerPrefs.GetInt("zhongren") == 1)
        {
            nanDuTogoole[(int)GameSetting.nanDu.中忍].isOn = true;
        }
        if (PlayerPrefs.GetInt("shangren") == 1)
        {
            nanDuTogoole[(int)GameSetting.nanDu.上忍].isOn = true;
        }
        if (PlayerPrefs.GetInt("jiaocheng") == 1)
        {
            nanDuTogoole[(int)GameSetting.nanDu.教程].isOn = true;
        }
        if (PlayerPrefs.GetInt("100s") == 1)
        {
            nanDuTogoole[(int)GameSetting.nanDu.S100].isOn = true;
        }
        OnSelectTogole();
    }
    #endregion
    #region 历炼模式
    public void OnXueLianModeOpen()
    {
        xueLianMemu.SetActive(true);
        XueLianUnLock();
    }
    public void OnXueLianModeClosed()
    {
        xueLianMemu.SetActive(false);
        RecoverBtn();
    }
    public void OnXueLianButtonDown(string role)
    {
        _OnStartButtondown();
        StartCoroutine(ReduceTiLiForUi(2));
        if (role == "bairen")
        {
            XueLianCurrent(0, GameSetting.RoleSkin.baiRen_Normal0);
        }
        if (role == "wumian")
        {
            XueLianCurrent(7, GameSetting.RoleSkin.baiRen_WuMian1);
        }
        if (role == "baiqi")
        {
            XueLianCurrent(UnityEngine.Random.Range(0, 8), GameSetting.RoleSkin.baiRen_BaiQi2);
        }
        if (role == "daokuang")
        {
            XueLianCurrent(1, GameSetting.RoleSkin.daoKuang_Normal0);
        }

        if (role == "tufu")
        {
            XueLianCurrent(4, GameSetting.RoleSkin.daoKuang_TuFu1);
        }
        if (role == "sishen")
        {
            XueLianCurrent(5, GameSetting.RoleSkin.daoKuang_SiShen2);
        }
        if (role == "xueji")
        {
            XueLianCurrent(2, GameSetting.RoleSkin.xueJi_Noraml0);
        }
        if (role == "bailing")
        {
            XueLianCurrent(3, GameSetting.RoleSkin.xueJi_BaiLing1);
        }
        if (role == "heiguafu")
        {
            XueLianCurrent(6, GameSetting.RoleSkin.xueJi_HeiGuaFu2);
        }
    }
    public void ClearGamesetting()
    {
        GameSetting.isJiaoCheng = false;
        GameSetting.isZhongRen = false;
        GameSetting.isShangRen = false;
        GameSetting.isXiaRen = false;
        GameSetting.is100S = false;
        GameSetting.isTimeMode = false;
        PlayerPrefs.SetInt("fristopengame", 1);
    }
    public void XueLianCurrent(int gameLevel, GameSetting.RoleSkin roleSkin)
    {
        GameSetting.isXueLianMode = true;
        if (roleSkin >= GameSetting.RoleSkin.baiRen_Normal0 && roleSkin <= GameSetting.RoleSkin.baiRen_BaiQi2)
        {
            GameSetting.bairenistrue = true;
            GameSetting.daokuangistrue = false;
            GameSetting.xuejiistrue = false;
        }
        if (roleSkin >= GameSetting.RoleSkin.daoKuang_Normal0 && roleSkin <= GameSetting.RoleSkin.daoKuang_SiShen2)
        {
            GameSetting.bairenistrue = false;
            GameSetting.daokuangistrue = true;
            GameSetting.xuejiistrue = false;
        }
        if (roleSkin >= GameSetting.RoleSkin.xueJi_Noraml0 && roleSkin <= GameSetting.RoleSkin.xueJi_HeiGuaFu2)
        {
            GameSetting.bairenistrue = false;
            GameSetting.daokuangistrue = false;
            GameSetting.xuejiistrue = true;
        }
        GameSetting.ClearCurrentSkin();
        GameSetting.CurrentSkin[(int)roleSkin] = true;
        GameSetting.SkinEffect();
        GameSetting.chooeslevel_num = gameLevel;
        GameSetting.kouXueNum = 7;
        GameSetting.scoreMultiple = 1;
        GameSetting.jiaXueNum = 2.25f;
        ClearGamesetting();
    }
    public void XueLianUnLock()
    {
        xueLianConten.transform.Find("白刃").Find("conten").Find("maxscore").GetComponent<Text>().text = maxScore_FanYi.text + ":" + GameSetting.xueLianBaiRenScore;
        xueLianConten.transform.Find("刀狂").Find("conten").Find("maxscore").GetComponent<Text>().text = maxScore_FanYi.text + ":" + GameSetting.xueLianDaoKuangScore;
        xueLianConten.transform.Find("雪姬").Find("conten").Find("maxscore").GetComponent<Text>().text = maxScore_FanYi.text + ":" + GameSetting.xueLianXueJiScore;
        xueLianConten.transform.Find("无面").Find("conten").Find("maxscore").GetComponent<Text>().text = maxScore_FanYi.text + ":" + GameSetting.xueLianWuMianScore;
        xueLianConten.transform.Find("白骑").Find("conten").Find("maxscore").GetComponent<Text>().text = maxScore_FanYi.text + ":" + GameSetting.xueLianBaiQiScore;
        xueLianConten.transform.Find("屠夫").Find("conten").Find("maxscore").GetComponent<Text>().text = maxScore_FanYi.text + ":" + GameSetting.xueLianTuFuScore;
        xueLianConten.transform.Find("死神").Find("conten").Find("maxscore").GetComponent<Text>().text = maxScore_FanYi.text + ":" + GameSetting.xueLianSiShenScore;
        xueLianConten.transform.Find("白灵").Find("conten").Find("maxscore").GetComponent<Text>().text = maxScore_FanYi.text + ":" + GameSetting.xueLianBailingScore;
        xueLianConten.transform.Find("黑寡妇").Find("conten").Find("maxscore").GetComponent<Text>().text = maxScore_FanYi.text + ":" + GameSetting.xueLianHeiGuaFuScore;
        if (GameSetting.jiesuo_num == 1)
        {
            xueLianConten.transform.Find("刀狂").Find("Button").gameObject.SetActive(false);
        }
        if (GameSetting.jiesuo_num == 2 || GameSetting.jiesuo_num == -1)
        {
            xueLianConten.transform.Find("刀狂").Find("Button").gameObject.SetActive(false);
            xueLianConten.transform.Find("雪姬").Find("Button").gameObject.SetActive(false);

        }
        if (GameSetting.jiesuoSkin[(int)GameSetting.RoleSkin.baiRen_WuMian1])
        {
            xueLianConten.transform.Find("无面").Find("Button").gameObject.SetActive(false);
        }
        if (GameSetting.jiesuoSkin[(int)GameSetting.RoleSkin.baiRen_BaiQi2])
        {
            xueLianConten.transform.Find("白骑").Find("Button").gameObject.SetActive(false);
        }
        if (GameSetting.jiesuoSkin[(int)GameSetting.RoleSkin.daoKuang_TuFu1])
        {
            xueLianConten.transform.Find("屠夫").Find("Button").gameObject.SetActive(false);
        }
        if (GameSetting.jiesuoSkin[(int)GameSetting.RoleSkin.daoKuang_SiShen2])
        {
            xueLianConten.transform.Find("死神").Find("Button").gameObject.SetActive(false);
        }
        if (GameSetting.jiesuoSkin[(int)GameSetting.RoleSkin.xueJi_BaiLing1])
        {
            xueLianConten.transform.Find("白灵").Find("Button").gameObject.SetActive(false);
        }
        if (GameSetting.jiesuoSkin[(int)GameSetting.RoleSkin.xueJi_HeiGuaFu2])
        {
            xueLianConten.transform.Find("黑寡妇").Find("Button").gameObject.SetActive(false);
        }
    }
    #endregion
    #region 功能按钮点击管理
    public void OnBtnClick(Button btn)
    {
        for (int i = 0; i < myBtns.Length; i++)
        {
            if (myBtns[i].GetInstanceID() != btn.GetInstanceID())
            {
                myBtns[i].enabled = false;
            }
        }

    }
    public void RecoverBtn()
    {
        for (int i = 0; i < myBtns.Length; i++)
        {
            myBtns[i].enabled = true;
        }
    }
    #endregion
    #region 体力
    #region 体力UI显示动画
    public IEnumerator ReduceTiLiForUi(int num)
    {
        num = 2;
        tiLi_Reduce_num.text = num.ToString();

        if (GameSetting.tili < num && GameSetting.iswuxiantili == false)
        {
            TiLiBZMenu.GetComponent<UiMenu>().enabled = true;
            ModeDangban.SetActive(false);
            addtiLi_Num_Ui.text = GameSetting.tili.ToString();
        }
        else
        {
            if (!isReduceTiLi)
            {
                isReduceTiLi = true;
                Vector2 _pos = Vector2.one;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(_instance.uiCanvas.transform as RectTransform, Input.mousePosition, _instance.uiCanvas.worldCamera, out _pos);
                for (int i = 0; i < num; i++)
                {
                    yield return new WaitForSeconds(0.2f);
                    ReduceTiLi(_pos);
                }
            TiLiAnima.SetTrigger("play");
            }
        }
    }
    public void ReduceTiLi(Vector2 targetPos)
    {
        if (GameSetting.iswuxiantili == false)
        {
            GameSetting.tili--;
            tiLi_Num_Ui.text = GameSetting.tili.ToString();
            GameSetting.istilibuzu = true;
        }
        Debug.Log(GameSetting.tili);
        float randomtime = UnityEngine.Random.Range(1f, 2f);
        GameObject tempObj = Instantiate(moveTiLi_Ui, showTiLi_Ui.GetComponent<RectTransform>().position, Quaternion.identity);
        tempObj.transform.SetParent(showTiLi_Ui.transform.parent);
        tempObj.transform.localScale = showTiLi_Ui.transform.localScale;
        tempObj.GetComponent<RectTransform>().DOLocalMove(targetPos, randomtime).SetEase(Ease.InCubic);
        tempObj.GetComponent<RectTransform>().DOScale(new Vector3(0, 0, 0), randomtime + 1);
        Destroy(tempObj, randomtime);
        GameSetting.SaveTiliNum();
    }
    public IEnumerator AddTiLiForUi(int num)
    {

        addtiLi_Reduce_num.text = num.ToString();
        if (!isReduceTiLi)
        {
            isReduceTiLi = true;
            for (int i = 0; i < num; i++)
            {
                yield return new WaitForSeconds(0.1f);
                AddTiLi((Vector2)adshowTiLi_Ui.GetComponent<RectTransform>().localPosition);
            }
            addTiLiAnima.SetTrigger("play");
        }
    }
    public void AddTiLi(Vector2 targetPos)
    {
        Debug.Log(GameSetting.tili);
        float randomtime = UnityEngine.Random.Range(1f, 2f);
        GameObject tempObj = Instantiate(adshowTiLi_Ui, freeAddhunhuo_btm.GetComponent<RectTransform>().position, Quaternion.identity);
        tempObj.transform.SetParent(adshowTiLi_Ui.transform.parent.parent.parent);
        tempObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        tempObj.GetComponent<RectTransform>().DOLocalMove(targetPos, randomtime).SetEase(Ease.InCubic);
        tempObj.GetComponent<RectTransform>().DOScale(new Vector3(0, 0, 0), randomtime + 1);
        Destroy(tempObj, randomtime);
        StartCoroutine(AddTiLiAnima());
    }
    public IEnumerator AddTiLiAnima()
    {
        yield return new WaitForSeconds(1.8f);
        GameSetting.tili++;
        if ((int)GameSetting.tili > 20)
        {
            GameSetting.tili = 20;
        }
        addtiLi_Num_Ui.text = GameSetting.tili.ToString();
        GameSetting.SaveTiliNum();
    }
    #endregion
    #endregion
    #region 华丽的分割线
    public void HuodeLiPingCallBack(bool success,bool msg)
    {
        if(success)
        {
            GameSetting.SetLiWuTime();
            liPing_Time_text.text = reward_LiPing.text;
            GameSetting.hunhuonum += 1500;
            loadscence.myuser.userhunhuonum = GameSetting.hunhuonum;
            loadscence.mSaveUser(true);
        }
        
    }
    public void OnHuoDeLiPing()
    {
        Debug.Log(GameSetting.isLiWuTime + "GameSetting.isLiWuTime");
        if (GameSetting.isLiWuTime <= GameSetting.getCurrentTime())
        {
            BaiDuSDKHandle.AdRewardSuccessCallback(HuodeLiPingCallBack);
            BaiDuSDKHandle.ShowVideoAd();
        }
        else
        {
            RedeemCodePanel.SetActive(false);
            RedeemCodePanel.GetComponent<Animator>().SetFloat("speed", -1);
            RedeemCodePanel.GetComponent<Animator>().Play("settingmemu", 0, 1f);
            au_anniu.Play();
            RecoverBtn();
        }
    }
    public void OnFreeReward10Tili()
    {
        BaiDuSDKHandle.AdRewardSuccessCallback(OnFreeReward10TiliCallBack);
        BaiDuSDKHandle.ShowVideoAd();
    }
    public void OnFreeReward10TiliCallBack(bool success, bool msg)
    {
        if (success)
        {
            StartCoroutine(AddTiLiForUi(10));
            isReduceTiLi = false;
        }
    }
    public void ClosedTiLiBuCuMenu()
    {
        TiLiBZMenu.GetComponent<UiMenu>().enabled = false;
        ModeDangban.SetActive(false);
        RecoverBtn();

    }
    #endregion
}
