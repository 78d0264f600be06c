/*
 * Runs the main game screen. It wires the top, right and bottom buttons to open other UI forms,
 * shows coin, diamond, income and speed values, and keeps a three-step fragment bar that, once
 * full, starts a timed super-mining run. Start renders a 3D camera into a render texture behind
 * the UI, subscribes to boss-scene load events and resumes any saved countdowns. The boss flow is
 * a chain of coroutines started by name: each fades a black overlay, slides the parking area off
 * or back, and loads or unloads the boss scene additively. Purchases, save restores and clearing
 * of parked harvesters go through singleton managers and ArchiveManager, and this form redraws its
 * values after each change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameFramework.Event;
using GameMain;
using Newtonsoft.Json;
using SUIFW;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// 主界面
/// </summary>
public class MainUIForm : BaseUIForm
{
    /// <summary>
    /// Update shows this while the prop feature is locked; m_goUblockTask does the same for the
    /// task feature.
    /// </summary>
    public GameObject m_goUnlockProp;
    public GameObject m_goUblockTask;
    /// <summary>
    /// Switched on or off together through the ShowOrHideTop setter.
    /// </summary>
    public GameObject[]    m_goTops;
    public RawImage        m_marPanel;
    public GameObject    m_goBossBattleEndEffect;
    public Transform    m_tfAddGoldPosition;
    public GameObject    m_goSuperMineYellow;
    public Text            m_txtSuperMine;
    /// <summary>
    /// Faded in together with m_cgSuperMine when super mining starts, but only m_cgSuperMine is
    /// faded back out and hidden.
    /// </summary>
    public CanvasGroup    m_cgSuperMineTimeCountDown;
    public CanvasGroup    m_cgSuperMine;
    public Image        m_imageCarIcon;
    /// <summary>
    /// ExcuteBossCommingTip fades this group in twice, holds it, then hides it.
    /// </summary>
    public CanvasGroup    m_canvasGBossTip;
    public Image        m_imageMask;
    /// <summary>
    /// Only the first MainUIForm to run Awake is stored here; later instances leave it unchanged.
    /// Current returns it and other classes reach this form through it.
    /// </summary>
    static MainUIForm _instance;
    public static MainUIForm Current
    {
        get { return _instance; }
    }
    #region UI 赋值

    public GameObject top;
    public GameObject set;

    public GameObject mineral;
    public Button mineralBtn;
    public Text mineralText;

    public GameObject diamonds;
    public Button diamondsBtn;
    public Text diamondsText;

    public GameObject Illustration;
    public Text RevenueText;

    public GameObject left;

    public GameObject income;
    public Text incomeText;
    public Text m_txtIncomeEffectContent;
    public GameObject incomeBar;
    public Image _incomeBar;

    public GameObject speed;
    public Text speedText;
    public GameObject speedBar;
    public Image _speedBar;

    public GameObject Debris;
    public GameObject arrows;
    public List<GameObject> arrowList;
    public GameObject icomBG;
    public GameObject icom;
    public GameObject superTip;
    public GameObject m_goArrowBG;
    public Text DebrisText;
    public Text DebrisText2;
    public Text m_txtTopGo;

    public GameObject ProgressBar;
    public Image Bar;
    public Slider m_sliderBarEffect;
    public Transform effBar;
    /// <summary>
    /// Pixel width of Bar, read in Start. Places effBar at the fill edge: with barWide 300 and a
    /// fill of 2/3, x = -150 + 200 = 50.
    /// </summary>
    int barWide;
    public GameObject tips;
    public Image Pointer;

    public GameObject right;

    public GameObject rank;
    public GameObject rankWarning;

    public GameObject vip;
    public GameObject vipWarning;

    public GameObject turntable;
    public GameObject turntableWarning;

    public GameObject daily;
    public GameObject dailyWarning;

    public GameObject trash;
    public GameObject trashEff;
    public Text addCoin;
    /// <summary>
    /// Resting local position of addCoin, captured in Start, so TrashAddCoin can put the text back
    /// before each float-up tween.
    /// </summary>
    Vector3 addCoinVec;

    public GameObject bottom;

    public GameObject skill;
    public GameObject skillWarning;

    public GameObject prop;
    public GameObject propWarning;

    public GameObject buy;
    public Text price;
    public Text butLv;

    public GameObject store;
    public GameObject storeWarning;

    public GameObject task;
    public Image _task;
    public Material materialTask;
    public GameObject taskWarning;

    public GameObject fuse;

    public List<Transform> fuseList;

    public List<GameObject> lockList;

    public List<GameObject> lvList;

    public List<Text> lvTextList;
    public List<GameObject> eff_tishiList;

    public Transform preview;
    public Text tramcarCount;
    public ScrollRect ScrollRect;
    public Transform grid;
    public Button rightBtn;

    public Transform Triangle;

    public GameObject harvester;

    public List<GameObject> exceptTop;

    /// <summary>
    /// Filled by reference in UpdateIncomeInfo through GetIncomeInfo.
    /// </summary>
    public double startValue = 0;
    public double endValue = 0;
    #endregion

    #region 顶部ui轮子动画

    /// <summary>
    /// 是否正在转动
    /// </summary>
    public bool m_isExcuteCoinAnimation = false;

    /// <summary>
    /// 记录初始位置
    /// </summary>
    private Vector3 m_initisPosition = Vector3.zero;
    #endregion

    //是否跳到商店界面
    public bool GetDescri = false;
    /// <summary>
    /// The top-bar click handlers return early while this is false; Top(false) sets it back to
    /// true.
    /// </summary>
    bool topTouch = true;

    //超级挖矿球
    public int debrisTotal = 3;
    /// <summary>
    /// Overwritten with BaseSystem.LimitNumber whenever UpdateTramcarCount runs with BaseSystem
    /// present.
    /// </summary>
    public int tramcarTotal = 20;

    //超级挖矿透明遮罩
    bool isPlay = false;
    /// <summary>
    /// State of the arrow blink in Update: while isPlay is set, one more arrow lights every
    /// timeTotal seconds (0.1), and the count wraps at 8.
    /// </summary>
    int arrowCount = 0;
    float times = 0;
    float timeTotal = 0.1f;
    public List<Sprite> ImageList;

    public TipsUIForm TipsUIForm;

    GameObject combine;

    public RawImage uibg;

    public RenderTexture renderTexture;

    public Transform threeDUI;
    Camera _camera;
    public Transform pos;

    //飞船
    public List<GameObject> AirShips;

    //轮廓
    public Material  outLineMaterial;
    public Transform fragmentPos;

    //判断状态
    private Image     debrisImage;
    private Image     icomImage;

    public Transform coinPos;
    public Transform diamondPos;

    /// <summary>
    /// Merge-effect objects waiting for reuse; Combine takes from here and each effect's onTweenEnd
    /// puts its object back.
    /// </summary>
    private List<GameObject> combinePool = new List<GameObject>();

    /// <summary>
    /// 各个界面的顺序值
    /// </summary>
    private List<int> orders = new List<int>();
    /// <summary>
    /// The last boss-scene event received. SceneName is the scene that ExcuteMask0 loads and
    /// ExcuteMask2 unloads, so it must still hold the boss scene's name when unloading.
    /// </summary>
    private LoadBossSceneEventSets bossSceneEvent;
    private int SceneIndex;
    public string SceneName;

    /// <summary>
    /// Fraction of the remaining scale gap that PlayCoinAmimation closes each frame; must be above
    /// 0 or the grow loop never ends.
    /// </summary>
    public float m_coinAnimationSpeed = 0.2f;
    /// <summary>
    /// Running revenue total kept as a decimal string for CalculatorUtil; Revenue adds to it and
    /// subtracts from it.
    /// </summary>
    public string rev = "0";

    MainUIForm() { }

    /// <summary>
    /// Write-only; assigns the same active state to every object in m_goTops.
    /// </summary>
    public bool ShowOrHideTop
    {
        set
        {
            for (int i = 0; i < m_goTops.Length; i++)
            {
                m_goTops[i].SetActive(value);
            }
        }
    }

    public void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    /// <summary>
    /// The order here matters: barWide and the two cached Images must be set before Init, because
    /// Init calls UPdateBar and SwitchBtn, which use them.
    /// </summary>
    void Start()
    {
        m_initisPosition = fuse.transform.position;
        // Assigning the stored count to itself runs the setter, which clamps it to 0–3, saves it
        // and redraws the fragment text, bar and arrows. Init's UPdateBar later moves effBar again
        // once barWide is known.
        CurrentDebris = CurrentDebris;
        UpdateIncomeInfo();

        // Kept for outside use. MoveFuse instead returns to m_initisPosition, captured above as a
        // world position.
        m_fuseInitiaPosition = fuse.transform.localPosition;
        Unlock(10);
        barWide = (int)Bar.GetComponent<RectTransform>().sizeDelta.x;
        Debug.Log("barWide" + barWide);
        if (UnlockManager.Turntable()==false)
        {
            turntable.SetActive(false);
        }
        ButtonEventOnClick();
        debrisImage = Debris.GetComponent<Image>();
        icomImage = icom.GetComponent<Image>();
        Init();

        // The 3D UI camera draws into a screen-sized texture shown by uibg. It clears to
        // transparent black, so only the rendered models appear over the 2D layers.
        _camera = GameObject.FindGameObjectWithTag("_3DUICamera").GetComponent<Camera>();
        renderTexture = new RenderTexture(Screen.width, Screen.height, 16);
        renderTexture.width = Screen.width;
        renderTexture.height = Screen.height;
        _camera.targetTexture = renderTexture;
        threeDUI.gameObject.SetActive(true);
        uibg.texture = renderTexture;
        // threeDUI is moved under the camera's parent at its origin, so the models sit where that
        // camera looks.
        threeDUI.SetParent(_camera.transform.parent);
        threeDUI.localPosition = Vector3.zero;
        _camera.clearFlags = CameraClearFlags.SolidColor;
        _camera.orthographic = true;
        _camera.backgroundColor = new Color(0, 0, 0, 0);

        // Unsubscribed again in OnDestroy.
        GameMain.GameEntry.Event.Subscribe(LoadBossSceneEventSets.EventId, OnLoadBossSceneEvent);
        addCoinVec = addCoin.transform.localPosition;
        // Time is left on super mining but it is not flagged as running, so the countdown is
        // restarted.
        if (GameMain.GameEntry.OtherData.SuperMineDoubleSpeedCountDownTime > 0 && !GameMain.GameEntry.OtherData.EnableSuperMine)
        {
            ShowSuperMineTip();
        }
            // The base-upgrade cooldown and the double-speed and triple-income countdowns are
            // resumed only while no base upgrade is running. A countdown with no time left has its
            // bar emptied instead.
            if (!Singleton<BaseSystem>.Instance.IsExcuteBaseUpgrade)
            {
                if (Singleton<BaseSystem>.Instance.CurrentBaseUpgradeCDTime > 0)
                {
                    Singleton<BaseSystem>.Instance.StartCountDownBaseUpgrade();
                }

                if (GameMain.GameEntry.OtherData.DoubleSpeedCountDownTime > 0)
                {
                    Singleton<BaseSystem>.Instance.StartExcuteDoubleSpeedCountdown();
                }
                else
                {
                    _speedBar.fillAmount = 0;
                }
                if (GameMain.GameEntry.OtherData.DoubleIncomeCountDownTime > 0)
                {
                    Singleton<BaseSystem>.Instance.StartExcuteThreeIncomeCountdown();
                }
                else
                {
                    _incomeBar.fillAmount = 0;
                }
            }
    }
    /// <summary>
    /// Waits one frame, then sets coin and diamonds to fixed large amounts, refreshing the display
    /// after each.
    /// </summary>
    IEnumerator DelayAddPropertities()
    {
        yield return 0;
        ArchiveManager.Coin = CalculatorUtil.Addtion("0", "99999999999999999999999999999999");
        Current.UpdateMoney();

        ArchiveManager.Diamonds = 999999999;
        Current.UpdateMoney();
    }
    /// <summary>
    /// 修改ui层级
    /// </summary>
    private void InitCanvas()
    {
        // On the first call, each child Canvas's sortingOrder is recorded in traversal order.
        // Every call then sets the order to recorded + orderInLayer * 10, e.g. 3 with orderInLayer
        // 2 gives 23. Later calls reuse the list by index, so the canvas set and order must stay
        // the same.
        bool isfirst = false;
        int _index = 0;
        if (orders.Count == 0)
        {
            isfirst = true;
        }
        TransformUtils.SetAllComponentItem(transform, (Canvas canvas) =>
        {
            int _order = 0;
            if (isfirst)
            {
                _order = canvas.sortingOrder;
                orders.Add(_order);
                canvas.sortingOrder = _order + orderInLayer * 10;
            }
            else
            {
                _order = orders[_index];
                canvas.sortingOrder = _order + orderInLayer * 10;
                _index++;
            }
        });
    }
    void OnEnable()
    {
    }

    /// <summary>
    /// Binds each button object to its handler; TrashClick is not bound here.
    /// </summary>
    void ButtonEventOnClick()
    {
        UtilsUGUI.SetOnClick(set, SetClick);
        UtilsUGUI.SetOnClick(mineralBtn.gameObject, MineralClick);
        UtilsUGUI.SetOnClick(diamondsBtn.gameObject, DiamondsClick);
        UtilsUGUI.SetOnClick(Illustration, IllustrationClick);
        //Bar
        UtilsUGUI.SetOnClick(Debris, SuperMines);

        //Right
        UtilsUGUI.SetOnClick(vip, VipClick);
        UtilsUGUI.SetOnClick(rank, RankClick);
        UtilsUGUI.SetOnClick(turntable, TurntableClick);
        UtilsUGUI.SetOnClick(daily, DailyClick);

        ////Bottom
        UtilsUGUI.SetOnClick(skill, SkillClick);
        UtilsUGUI.SetOnClick(prop, PropClick);
        UtilsUGUI.SetOnClick(buy, BuyClick);
        UtilsUGUI.SetOnClick(store, StoreClick);
        UtilsUGUI.SetOnClick(task, TaskClick);
        UtilsUGUI.SetOnClick(rightBtn.gameObject, RightClick);
    }

    /// <summary>
    /// 显示超级挖机倒计时
    /// </summary>
    public void ShowSuperMineTip()
    {
        // Hides the guide's second mask, then restarts the countdown. The coroutine is started by
        // name so StopCoroutine can end a run already in progress.
        SuperMineGuideTip.Instance.m_goSuperMineMasks[1].SetActive(false);
        StopCoroutine("ExcuteSuperMineTip");
        StartCoroutine("ExcuteSuperMineTip");
    }

    /// <summary>
    /// Super-mining run: flag on and counters reset, a 1 s fade-in, a 3 s hold, a 1 s fade-out,
    /// then doubled speed until the saved countdown drops below zero. Afterwards it waits until the
    /// boss scene is left before showing the result.
    /// </summary>
    IEnumerator ExcuteSuperMineTip()
    {
        //如果正在引导，可以提前结束为自动点击挖矿，并结束引导
        if (SuperMineGuideTip.IsGuide)
        {
            SuperMineGuideTip.Instance.ShowOrHideGuideTip(false, null, MainMenuGuideType.SuperMiner);
            SuperMineGuideTip.IsGuide = false;
        }
        // The diamond counter and the income total are reset, so the result panel shows only this
        // run's gains.
        GameMain.GameEntry.OtherData.EnableSuperMine = true;
        TotalPointNodes.Instance.m_goSuperMineDiamond.SetActive(true);
        GameMain.GameEntry.OtherData.SuperMineDiamondIncomeCount = 0;

        float startTime = Time.time;
        float percent = 0;
        // A run with no saved time left gets 60 seconds; a resumed run keeps the time that
        // remains.
        if (GameMain.GameEntry.OtherData.SuperMineDoubleSpeedCountDownTime <= 0)
        {
            GameMain.GameEntry.OtherData.SuperMineDoubleSpeedCountDownTime = 60f;
        }
        m_txtSuperMine.text = GameMain.GameEntry.OtherData.GetHMSTime(GameMain.GameEntry.OtherData.SuperMineDoubleSpeedCountDownTime);
        string time = m_txtSuperMine.text;
        // Only the text after the first three characters of GetHMSTime's output is shown; the loop
        // below trims it the same way.
        time = time.Substring(3, time.Length - 3);
        m_txtSuperMine.text = time;
        GameMain.GameEntry.OtherData.CurrentSuperMineIncome = "0";
        GameMain.GameEntry.Event.Fire(this, new CarEffectEvent(this, true));
        m_txtSuperMine.transform.parent.gameObject.SetActive(true);
        m_cgSuperMine.gameObject.SetActive(true);
        // percent passes 1 one frame after the second ends, so both groups end fully opaque.
        while (percent <= 1f)
        {
            percent = (Time.time - startTime) / 1f;
            m_cgSuperMineTimeCountDown.alpha = m_cgSuperMine.alpha = percent;
            yield return 0;
        }
        yield return new WaitForSeconds(3);
        percent = 0;
        startTime = Time.time;
        GameMain.GameEntry.Event.Fire(this, new MarsEffectEvent(this, true));
        while (percent <= 1f)
        {
            percent = (Time.time - startTime) / 1f;
            m_cgSuperMine.alpha = 1f - percent;
            yield return 0;
        }
        m_cgSuperMine.gameObject.SetActive(false);

        // Doubled speed starts only after the intro fades, and UpdateSpeedInfo shows x2.00 because
        // EnableSuperMine is set.
        GameMain.GameEntry.OtherData.DoubleSpeed = true;
        UpdateSpeedInfo();
        float timeTemp = 0;
        GameMain.GameEntry.Sound.PlayMusic(6, null);
        if (SuperMineResultUIForm.Instance != null)
        {
            SuperMineResultUIForm.Instance.m_goSuperMineEffect.SetActive(true);
        }
        // Deducts frame time from the saved value, so a run that is stopped part-way leaves the
        // remaining time for Start to resume.
        while (GameMain.GameEntry.OtherData.SuperMineDoubleSpeedCountDownTime >= 0)
        {
            m_txtSuperMine.text = GameMain.GameEntry.OtherData.GetHMSTime(GameMain.GameEntry.OtherData.SuperMineDoubleSpeedCountDownTime);
            time = m_txtSuperMine.text;
            time = time.Substring(3, time.Length - 3);
            m_txtSuperMine.text = time;
            // Inside the boss scene the timer is hidden, but the countdown keeps running.
            m_txtSuperMine.transform.parent.gameObject.SetActive(!GameMain.PlayerController.InBossScene);
            GameMain.GameEntry.OtherData.SuperMineDoubleSpeedCountDownTime -= Time.deltaTime;
            // Outside the boss scene, each time more than 2 s pass, one gold effect is spawned at
            // every hone and every tower position.
            if ((timeTemp += Time.deltaTime) > 2f && !GameMain.PlayerController.InBossScene)
            {
                timeTemp = 0f;
                GameObject obj = GameMain.GameEntry.OtherData["SuperMineAddGoldEffect"] as GameObject;
                if (obj != null)
                {
                    for (int i = 0; i < TotalPointNodes.Instance.HoneList.Count; i++)
                    {
                        GameObject.Instantiate(obj).transform.position = TotalPointNodes.Instance.HoneList[i].transform.position;
                    }
                    for (int i = 0; i < TotalPointNodes.Instance.TowerList.Count; i++)
                    {
                        GameObject.Instantiate(obj).transform.position = TotalPointNodes.Instance.TowerList[i].transform.position;
                    }
                }
                else
                {
                    Debug.LogError("!!!!!!");
                }
            }
            yield return 0;
        }
        if (SuperMineResultUIForm.Instance != null)
        {
            SuperMineResultUIForm.Instance.m_goSuperMineEffect.SetActive(false);
        }
        m_txtSuperMine.text = "00:00";
        GameMain.GameEntry.OtherData.DoubleSpeed = false;
        GameMain.GameEntry.OtherData.EnableSuperMine = false;
        m_txtSuperMine.transform.parent.gameObject.SetActive(false);
        TotalPointNodes.Instance.m_goSuperMineDiamond.SetActive(false);
        // Holds the result panel and the music change until the player has left the boss scene.
        while (GameMain.PlayerController.InBossScene)
        {
            yield return 0;
        }
        GameMain.GameEntry.Sound.PlayMusic(4, null);
        if (SuperMineResultUIForm.Instance != null)
        {
            SuperMineResultUIForm.Instance.SetSuperMineResultPanel(true, GameMain.GameEntry.OtherData.CurrentSuperMineIncome, GameMain.GameEntry.OtherData.SuperMineDiamondIncomeCount);
        }
        // DoubleSpeed was cleared above, so the car effect is switched off unless something set
        // DoubleSpeed again during the wait.
        if(!GameMain.GameEntry.OtherData.DoubleSpeed)
            GameMain.GameEntry.Event.Fire(this, new CarEffectEvent(this, false));
        UpdateSpeedInfo();
        GameMain.GameEntry.Event.Fire(this, new MarsEffectEvent(this, false));
        MarModController.Ins.SetSupMineEffect(false);
    }

    /// <summary>
    /// 显示挖矿器开启倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowEnableSuperMineAnimationTip()
    {
        // Each 0.1 s, all arrows go dark and the next adjacent pair lights. With 8 arrows the
        // pairs run (1,2) to (6,7), then (0,1). At least two arrows are needed.
        yield return new WaitForSeconds(1f);
        int index = 0;
        while (true)
        {
            for (int i = 0; i < arrowList.Count; i++)
            {
                arrowList[i].SetActive(false);
            }
            // The index wraps at Count - 1 so that index + 1 stays inside the list.
            index += 1;
            if (index >= arrowList.Count - 1)
            {
                index = 0;
            }
            arrowList[index].SetActive(true);
            arrowList[index + 1].SetActive(true);

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// 载入Boss场景
    /// </summary>
    public void OnLoadBossSceneEvent(object sender, GameEventArgs e)
    {
        // The argument must be a LoadBossSceneEventSets, because it is cast directly. BeginLoad
        // starts ExcuteMask0 (wait, fade to black, load); any other status starts ExcuteMask1
        // (fade from black).
        bossSceneEvent = (LoadBossSceneEventSets)e;
        if (bossSceneEvent != null)
        {
            Debug.Log(bossSceneEvent.CurrentStatus);
            SceneIndex = bossSceneEvent.SceneIndex;
            SceneName = bossSceneEvent.SceneName;
            // Any running fade is stopped first so two coroutines never drive the black overlay at
            // once.
            StopCoroutine("ExcuteMask0");
            StopCoroutine("ExcuteMask1");
            StopCoroutine("ExcuteMask2");
            if (bossSceneEvent.CurrentStatus == LoadSceneStatus.BeginLoad)
            {
                StartCoroutine("ExcuteMask0");
                BlackUIForm.Instance.m_imageBlack.gameObject.SetActive(true);
            }
            else
            {
                    StartCoroutine("ExcuteMask1");
            }
        }
    }
    /// <summary>
    /// Restarts the boss warning flash and dispatches a UI sound event.
    /// </summary>
    public void ShowBossCommingTip()
    {
        StopCoroutine("ExcuteBossCommingTip");
        StartCoroutine("ExcuteBossCommingTip");
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_UISound, new object[] { 10002 }, 0);
    }
    /// <summary>
    /// Restarts the slide by name so a new call replaces one already running.
    /// </summary>
    public void StartMoveFuse(bool down = true)
  {
      StopCoroutine("MoveFuse");
      StartCoroutine("MoveFuse",down);
  }

  /// <summary>
  /// The parking area slides over 1 s between local x 0 and x -1000 at y -300: down moves it away,
  /// false brings it back.
  /// </summary>
  IEnumerator MoveFuse(bool down)
  {
        float startTime = Time.time;
        float percent = 0;
        while (percent <= 1f)
        {
            percent = (Time.time - startTime) / 1f;
            fuse.transform.localPosition = Vector3.Lerp(down ? new Vector3(0, -300f, 0f) : new Vector3(-1000f, -300f, 0), down ? new Vector3(-1000, -300f, 0f) : new Vector3(0, -300f, 0), percent);
            yield return 0;
        }
        if (down)
        {
            fuse.transform.position = new Vector3(-1000, -300f, 0);
        }
        else
        {
            // After the return slide, the world position from Start is restored and
            // ExcuteBossBattle is cleared, which lets SuperMines start a run again.
            fuse.transform.position = m_initisPosition;
            GameMain.GameEntry.OtherData.ExcuteBossBattle = false;
        }
    }
    /// <summary>
    /// Two fade-ins of 0.8 s each, both starting from 0, then a 1 s hold before the tip is hidden.
    /// </summary>
    IEnumerator ExcuteBossCommingTip()
    {
        float startTime = Time.time;
        m_canvasGBossTip.alpha = 0;
        m_canvasGBossTip.gameObject.SetActive(true);
        for (int i = 0; i < 2; i++)
        {
            m_canvasGBossTip.alpha = 0;
            startTime = Time.time;
        while (m_canvasGBossTip.alpha < 1f)
        {
                m_canvasGBossTip.alpha = (Time.time - startTime) / 0.8f;
            yield return 0;
        }
        }
        yield return new WaitForSeconds(1f);
        m_canvasGBossTip.alpha = 0;
        m_canvasGBossTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the kill flag, waits 2 s, slides the parking area away and fades the overlay to black
    /// over 2 s. It then loads the boss scene on top of the current one and hides the exceptTop
    /// objects.
    /// </summary>
    IEnumerator ExcuteMask0()
    {
        GameMain.GameEntry.OtherData.SuccessKillBoss = false;
        yield return new WaitForSeconds(2f);
        BlackUIForm.Instance.m_imageBlack.gameObject.SetActive(true);
        StartMoveFuse();
        float startTime = Time.time;
        float percent = 0;
        Color color = BlackUIForm.Instance.m_imageBlack.color;
        while (percent <= 1f)
        {
            percent = (Time.time - startTime) / 2f;
            color.a = Mathf.Lerp(0f, 1f, percent);
            BlackUIForm.Instance.m_imageBlack.color = color;
            yield return 0;
        }
        Debug.Log("加载场景：" + SceneName);
        SceneManager.LoadScene(SceneName, LoadSceneMode.Additive);
        SetObj(false);
    }


    /// <summary>
    /// Fades the black overlay out over 1 s, then hides it.
    /// </summary>
    IEnumerator ExcuteMask1()
    {
        Debug.Log("-------------");
        
        float startTime = Time.time;
        float percent = 0;
        Color color = BlackUIForm.Instance.m_imageBlack.color;
        while (percent <= 1f)
        {
            percent = (Time.time - startTime) / 1f;
            color.a = Mathf.Lerp(1f, 0f, percent);
            BlackUIForm.Instance.m_imageBlack.color = color;
            yield return 0;
        }
        BlackUIForm.Instance.m_imageBlack.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops any running fade-out or unload sequence and restarts the unload.
    /// </summary>
    public void UnLoadBossScene()
    {
        StopCoroutine("ExcuteMask1");
        StopCoroutine("ExcuteMask2");
        StartCoroutine("ExcuteMask2");
    }

    /// <summary>
    /// Fades to black over 2 s, then resets TotalPointNodes, closes whichever result form is open
    /// and unloads the boss scene. It restores the main UI, slides the parking area back and fades
    /// out over 2 s.
    /// </summary>
    IEnumerator ExcuteMask2()
    {
        BlackUIForm.Instance.m_imageBlack.gameObject.SetActive(true);
        float startTime = Time.time;
        float percent = 0;
        Color color = BlackUIForm.Instance.m_imageBlack.color;
        yield return new WaitForSeconds(0f);
        while (percent <= 1f)
        {
            percent = (Time.time - startTime) / 2f;
            color.a = Mathf.Lerp(0f, 1f, percent);
            BlackUIForm.Instance.m_imageBlack.color = color;
            yield return 0;
        }
        Debug.Log("卸载场景：" + SceneName);
        //卸载关卡
        TotalPointNodes.Instance.transform.localPosition =  Vector3.zero;
        // Win is checked before fail, so at most one result form is closed.
        if (GameWinUIForm.Current != null && GameWinUIForm.Current.gameObject.activeSelf)
        {
            GameWinUIForm.Current?.CloseUIForm();
        }
        else if (GameFailUIForm.Current != null && GameFailUIForm.Current.gameObject.activeSelf)
        {
            GameFailUIForm.Current?.CloseUIForm();
        }
        // The unload is started, not awaited; the fade-out begins at once.
        SceneManager.UnloadSceneAsync(SceneName);
        SetObj(true);
        startTime = Time.time;
        percent = 0;
        MainUIForm.Current.ShowOrHideTop = true;
        StartMoveFuse(false);
        while (percent <= 1f)
        {
            percent = (Time.time - startTime) / 2f;
            color.a = Mathf.Lerp(1f, 0f, percent);
            BlackUIForm.Instance.m_imageBlack.color = color;
            yield return 0;
        }
        yield return new WaitForSeconds(0.5f);
        BlackUIForm.Instance.m_imageBlack.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        // Set when the player is sent to the shop; the tip at index 13 is shown once, about 1.5 s
        // after the overlay clears.
        if (GetDescri)
        {
            GetDescri = false;
            GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[13].type,Singleton<BaseSystem>.Instance.TipSettingList[13].display, 2f);
        }
    }


    /// <summary>
    /// 获取碎片动画
    /// </summary>
    /// <param name="startPos">碎片开始位置</param>
    /// <param name="fragmentCount">碎片数量</param>
    public void GetFragmentAnimation(Transform startPos, int fragmentCount)
    {
        // After 1.5 s, fragments fly from startPos to fragmentPos, and fragmentCount is added only
        // when that animation completes.
        StartCoroutine(getFragment(startPos, fragmentCount));
    }

    /// <summary>
    /// 更新加速文本
    /// </summary>
    public void UpdateSpeedInfo()
    {
        // x2.00 while super mining runs or the timed double speed has not ended; otherwise x1.00.
        speedText.text = (GameMain.GameEntry.OtherData.EnableSuperMine || !GameMain.GameEntry.OtherData.DoubleSpeedTimeEnd)? "x2.00": "x1.00";
    }

    /// <summary>
    /// 更新倍率文本
    /// </summary>
    public void UpdateIncomeInfo()
    {
        // The multiplier is 1 plus the ProductRatio tech buff, tripled under ThreeIncome. Example:
        // level 3 reads config entry 2; a Buff of 2500 gives 0.25, shown as "1.25", or "3.75" when
        // tripled. Level 0 gives no buff.
        GameMain.GameEntry.OtherData.GetIncomeInfo(ref startValue, ref endValue);
        int level = (int)Singleton<TechnologySystem>.Instance.TechnologySets[TechnologyType.ProductRatio].techNodeData.Level;
        float buff = 0;
        if (level > 0)
        {
            buff = (float)(Singleton<TechnologySystem>.Instance.TechDataConfigInfo[level - 1].Buff / 10000f);
        }
        if (GameMain.GameEntry.OtherData.ThreeIncome)
        {
            GameMain.GameEntry.OtherData.CurrentIncomeCount = (1 + buff) * 3;
        }
        else
        {
            GameMain.GameEntry.OtherData.CurrentIncomeCount = 1 + buff;
        }
        Current.incomeText.text = GameMain.GameEntry.OtherData.CurrentIncomeCount.ToString("0.00");
    }

    /// <summary>
    /// Coroutine behind GetFragmentAnimation.
    /// </summary>
    IEnumerator getFragment(Transform startPos, int fragmentCount)
    {
        yield return new WaitForSeconds(1.5f);
        GetAnimationManager.instance.GetFragmentAnimation(startPos, fragmentPos, () =>
        {
            AddDebris(fragmentCount);
        });
    }

    /// <summary>
    /// HasBattleResult lets only the first win or fail report of a battle open a result form; it
    /// also needs a live PlayerController.
    /// </summary>
    public void OnWin(GameWinUIForm.BossType type,int incomeCount = 1)
    {
        if (GameMain.PlayerController.Instance != null && !GameMain.PlayerController.HasBattleResult)
        {
            GameMain.GameEntry.OtherData.BossBattleIncomeCount = incomeCount;
            GameMain.PlayerController.HasBattleResult = true;
            OpenUIForm("GameWinUIForm");
            GameWinUIForm.Current.InitWindow(GameWinUIForm.GameWinType.ChooseWindow, type, incomeCount);
            GameMain.GameEntry.OtherData.SuccessKillBoss = true;
        }
    }
    /// <summary>
    /// Opens the fail form under the same single-result guard as OnWin.
    /// </summary>
    public void OnFail(GameWinUIForm.BossType type)
    {
        if (GameMain.PlayerController.Instance != null && !GameMain.PlayerController.HasBattleResult)
        {
            GameMain.PlayerController.HasBattleResult = true;
            OpenUIForm("GameFailUIForm");
            GameMain.GameEntry.OtherData.SuccessKillBoss = false;
            Debug.LogError($"OnFail   {type}");
        }
    }

    public void OpenSuperMineGuide()
    {
        OpenUIForm("GuideUIForm");
    }

    /// <summary>
    /// Ignored when value is false or the pulse is already running, so repeated coin gains do not
    /// restart it mid-pulse.
    /// </summary>
    public void StartPlayCoinAnimation(bool value)
    {
        if (value && !m_isExcuteCoinAnimation)
        {
            StopCoroutine("PlayCoinAmimation");
            StartCoroutine("PlayCoinAmimation");
        }
    }

    /// <summary>
    /// 数值变大或变小的动画
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayCoinAmimation()
    {
        // Per frame, the scale moves a fixed fraction toward 2, then back toward 1. At 0.2 the gap
        // shrinks by 0.8 each frame, so growing past 1.95 takes 14 frames. The pulse length
        // depends on frame rate.
        m_isExcuteCoinAnimation = true;
        mineralText.transform.localScale = Vector3.one;
        while (mineralText.transform.localScale.x <= 1.95f)
        {
            mineralText.transform.localScale = Vector3.Lerp(mineralText.transform.localScale, Vector3.one * 2f, m_coinAnimationSpeed);
            yield return 0;
        }
        while (mineralText.transform.localScale.x >= 1.05f)
        {
            mineralText.transform.localScale = Vector3.Lerp(mineralText.transform.localScale, Vector3.one, m_coinAnimationSpeed);
            yield return 0;
        }
        mineralText.transform.localScale = Vector3.one;
        m_isExcuteCoinAnimation = false;
    }

    /// <summary>
    /// Opens the VIP form initialised with 3, as DiamondsClick does.
    /// </summary>
    public void OpenVip()
    {
        OpenUIForm("VIPUIForm");
        VIPUIForm.Current.Init(3);
    }

    /// <summary>
    /// Init is reached only from Start, after barWide and debrisImage are set.
    /// </summary>
    void Init()
    {
        // The merge-effect prefab is looked up by asset path; Combine instantiates it.
        string assetpath = GameMain.GameEntry.OtherData.GetAssetFromPath("UIPrefabs/Combine");
        combine = GameMain.GameEntry.OtherData[assetpath] as GameObject;
        UPdateBar(CurrentDebris);

        UpdateTramcarCount();
        SwitchBtn(false);
        UpdateMoney();
        // The coin and diamond anchors are found by fixed hierarchy paths, so renaming those
        // children breaks the lookup.
        coinPos = transform.Find("Top/Mineral/coinPos");
        diamondPos = transform.Find("Top/Diamonds/diamondPos");
        InitCanvas();
        // While tasks are locked, the task icon uses materialTask.
        if (!UnlockManager.Task())
        {
            _task.material = materialTask;
        }
        AddEventListener();
    }

    /// <summary>
    /// Runs every frame: lock overlays, editor-only debug keys, the arrow blink, one-time unlock
    /// reveals and the income buff lookup.
    /// </summary>
    void Update()
    {
        m_goUnlockProp.SetActive(!UnlockManager.Prop());
        m_goUblockTask.SetActive(!UnlockManager.Task());
        // Editor only: logs the income of the highest unlocked car level, indexed as
        // CarCurrentMaxLv - 1.
        if ((Input.GetKeyDown(KeyCode.Space) && Application.isEditor))
        {
            string count = "0";
            count = CalculatorUtil.Addtion(count,
                Unit2String.UnitToString(
                    GameControl.Instance.cars[ArchiveManager.CarCurrentMaxLv - 1].Income,
                    Unit2String.UType(GameControl.Instance
                        .cars[ArchiveManager.CarCurrentMaxLv - 1].IncomeUnit)));
            Debug.LogError("获取最高等级矿车收益：" + count);
        }

        if (isPlay)
        {
            times += Time.deltaTime;
            if (times >= timeTotal)
            {
                // After arrow index 7 lights, all arrows go dark and lighting restarts from 0, so
                // arrowList needs at least 8 entries.
                if (arrowCount == 8)
                {
                    arrowCount = 0;
                    ArrowClose();
                }

                arrowList[arrowCount].SetActive(true);


                times = 0;
                arrowCount++;
            }
        }

        //按钮显示
        if (UnlockManager.Turntable() && ArchiveManager.Turntable == 0)
        {
            // Turntable state 0 means not yet revealed. Setting 1 here shows the button with its
            // warning once; TurntableClick later moves it to 2.
            turntable.SetActive(true);
            turntableWarning.SetActive(true);
            ArchiveManager.Turntable = 1;
            GameMain.GameEntry.OtherData.m_turntableLock = true;
        }
        // Editor-only shortcuts: T opens a win form for the third boss type, B opens the car
        // upgrade form with an empty Box, and keypad plus and minus change the fragment count.
        if (Input.GetKeyDown(KeyCode.T) && Application.isEditor)
        {
            OpenUIForm("GameWinUIForm");
            GameWinUIForm.Current.InitWindow(GameWinUIForm.GameWinType.ChooseWindow, GameWinUIForm.BossType.Three,1);
        }
        if (Input.GetKeyDown(KeyCode.B) && Application.isEditor)
        {
            OpenUIForm("UpCarUIForm");
            UpCarUIForm.Current.Init(new Box());
        }
        // Called with no arguments, this resolves to the parameterless float overload, not the
        // string overload with a default parameter.
        SetIncomeEffectContent();
        if (Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.KeypadPlus) && Application.isEditor)
            {
                CurrentDebris++;
            }
            if (Input.GetKeyDown(KeyCode.KeypadMinus) && Application.isEditor)
            {
                CurrentDebris--;
            }
        }
        // The first time props with timers unlock, the tip flag is set to 1 and m_timePropLock is
        // raised, once.
        if (UnlockManager.TimeProp() && GameMain.GameEntry.OtherData.IsShowTimePropTip == 0)
        {
            GameMain.GameEntry.OtherData.IsShowTimePropTip = 1;
            GameMain.GameEntry.OtherData.m_timePropLock = true;
        }

        Canvas can = GetComponent<Canvas>();
        if (can != null)
        {
            int order = can.sortingOrder;
        }

    }

    /// <summary>
    /// 技术等级，提供人物技能天赋所有buff计算数值，获取buff文本描
    /// </summary>
    /// <param name="show_effect">是否为显示则需要设置解锁</param>
    /// <returns></returns>
    public string SetIncomeEffectContent(bool show_effect = false)
    {
        // Returns the ProductRatio buff scaled by 10000 as text, e.g. 2500 gives "0.25", or an
        // empty string when the node is missing. When show_effect is set, the node's description
        // is also written to m_txtIncomeEffectContent.
        string buff = "";
        Dictionary<TechnologyType, TechnologyNode> dicNode = Singleton<TechnologySystem>.Instance.TechnologySets;
        TechnologyType type = TechnologyType.ProductRatio;
        if (dicNode.ContainsKey(type))
        {
            TechnologyNode tech = dicNode[type];
            string coin = Unit2String.UnitToString(tech.techNodeData.Consume, Unit2String.UType(tech.techNodeData.IncomeUnit));
            string lv = " " + tech.techNodeData.Level.ToString();

            string desc = tech.techNodeData.Description;
            if (show_effect)
            {
                m_txtIncomeEffectContent.text = desc;
            }
            buff = (tech.techNodeData.Buff/10000d).ToString("0.00");
            Debug.LogError($"technology.techNodeData.Buff:  {tech.techNodeData.Buff}");
        }
        return buff;
    }

    /// <summary>
    /// 提供人物技能天赋buff
    /// </summary>
    /// <returns></returns>
    public float SetIncomeEffectContent()
    {
        // Returns the raw ProductRatio Buff without the 10000 scaling, or 0 when the node is
        // missing.
        float buff =0;
        Dictionary<TechnologyType, TechnologyNode> dicNode = Singleton<TechnologySystem>.Instance.TechnologySets;
        TechnologyType type = TechnologyType.ProductRatio;
        if (dicNode.ContainsKey(type))
        {
            TechnologyNode tech = dicNode[type];
            string coin = Unit2String.UnitToString(tech.techNodeData.Consume, Unit2String.UType(tech.techNodeData.IncomeUnit));
            string lv = " " + tech.techNodeData.Level.ToString();

            string desc = tech.techNodeData.Description;
            buff = (float)tech.techNodeData.Buff;
        }
        return buff;
    }


    /// <summary>
    /// flag true subtracts num from rev, first resetting rev to "0" when no harvesters exist.
    /// Otherwise num is raised by TechnologyBuff and then added, e.g. 50 with ratio 0.2 adds 60.
    /// </summary>
    public void Revenue(double num, UnitType unitType, bool flag = false)
    {
        if (flag)
        {

            if (Singleton<HarvesterManager>.Instance.harvesterLists.Count == 0)
            {
                rev = "0";
            }

            rev = CalculatorUtil.Subtraction(rev, Unit2String.UnitToString(num, unitType));
        }
        else
        {
            //只判断获取时有Buff加成
            num = TechnologyBuff(num, unitType);
            rev = CalculatorUtil.Addtion(rev, Unit2String.UnitToString(num, unitType));
        }

        var test = Unit2String.StringToUnit(rev, false);
        int count = grid.childCount;
    }

    /// <summary>
    /// 技术buff
    /// </summary>
    /// <param name="earnings"></param>
    private double TechnologyBuff(double earnings, UnitType unitType)
    {
        // If technology data has not loaded yet, the raw earnings are cached in OfflineCache and
        // returned without a buff.
        if (Singleton<TechnologySystem>.Instance.TechnologySets.Count == 0)
        {
            // Only the latest values are kept; a second call before data loads overwrites the
            // first.
            OfflineCache.number = earnings;
            OfflineCache.unitType = unitType;
            return earnings;
        }

        if (Singleton<TechnologySystem>.Instance.TechnologySets != null)
        {
            if (Singleton<TechnologySystem>.Instance.TechnologyBuff == null)
            {
                return earnings;
            }

            //收益加成buff
            double ratio = Singleton<TechnologySystem>.Instance.TechnologyBuff[2];

            // Entry 2 of TechnologyBuff is the income ratio: earnings 100 with ratio 0.25 become
            // 125.
            earnings = (1 + ratio) * earnings;
        }

        return earnings;
    }

    /// <summary>
    /// Plays the merge effect for a car going from lv - 1 to lv. A pooled effect is reused when one
    /// is free, otherwise a new one is instantiated. When the tween ends, the car is shown again
    /// and the effect is returned to combinePool.
    /// </summary>
    public void Combine(GameObject car, int lv, Transform transform, Vector3 pos, int index)
    {
        if (combinePool.Count == 0)
        {
            GameObject go = Instantiate(combine);
            CombineComponent combineComponent = go.GetComponent<CombineComponent>();
            combineComponent.onTweenEnd = () =>
            {
                car.SetActive(true);
                combinePool.Add(go);
                Debug.LogError("合并动画结束时调用");
            };
            combineComponent.ShowAndSetData(transform, pos, lv - 1, lv, index);
        }
        else
        {
            GameObject go = combinePool[0];
            combinePool.Remove(go);
            CombineComponent combineComponent = go.GetComponent<CombineComponent>();
            combineComponent.onTweenEnd = () =>
            {
                car.SetActive(true);
                combinePool.Add(go);
                Debug.Log("合并动画结束时调用");
            };
            combineComponent.ShowAndSetData(transform, pos, lv - 1, lv, index);
        }
    }

    /// <summary>
    /// Returns early if the settings form is already up or top touches are disabled. Otherwise it
    /// opens and animates the form and passes the clicked object to TryOpenInterstitialAdmob.
    /// </summary>
    void SetClick(GameObject go = null)
    {
        if (SetUIForm.Current != null && SetUIForm.Current.isActiveAndEnabled) return;
        if (topTouch == false)
        {
            return;
        }

        print("设置");
        OpenUIForm("SetUIForm");
        SetUIForm.Current.Tween();
        GameMain.GameEntry.OtherData.TryOpenInterstitialAdmob(go);
    }

    /// <summary>
    /// Opens the VIP form initialised with 1 once props with timers are unlocked; otherwise shows
    /// tip 7.
    /// </summary>
    void MineralClick(GameObject go = null)
    {
        if (topTouch == false)
        {
            return;
        }
        if (UnlockManager.TimeProp())
        { 
        print("矿石");
        OpenUIForm("VIPUIForm");
            VIPUIForm.Current.Init(1);
        }
        else
        {
            Debug.LogError("XXXXXXX");
            GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[7].type,  Singleton<BaseSystem>.Instance.TipSettingList[7].display, 2f);
        }
    }

    /// <summary>
    /// Same VIP form and value as OpenVip, with no ad call.
    /// </summary>
    void DiamondsClick(GameObject go = null)
    {
        if (topTouch == false)
        {
            return;
        }

        print("钻石");
        OpenUIForm("VIPUIForm");
        VIPUIForm.Current.Init(3);
    }

    /// <summary>
    /// Same guards as SetClick, for the illustration form.
    /// </summary>
    void IllustrationClick(GameObject go = null)
    {
        if (IllustrationUIForm.Current != null && IllustrationUIForm.Current.isActiveAndEnabled) return;
        if (topTouch == false)
        {
            return;
        }
        print("图鉴");
        OpenUIForm("IllustrationUIForm");
        IllustrationUIForm.Current.Tween();
        GameMain.GameEntry.OtherData.TryOpenInterstitialAdmob(go);
    }


    /// <summary>
    /// Opens the upgrader form without initialising it.
    /// </summary>
    void TrashClick(GameObject go = null)
    {
        print("垃圾桶");
        OpenUIForm("UpgraderUIForm");
    }

    void RankClick(GameObject go = null)
    {
    }

    /// <summary>
    /// The form is looked up by its clone name and opened only when absent or inactive. Init(2)
    /// runs in both cases, so an open form switches to that state.
    /// </summary>
    public void VipClick(GameObject go = null)
    {
        if (GameObject.Find("VIPUIForm(Clone)") == null || GameObject.Find("VIPUIForm(Clone)").activeSelf == false)
        {
            OpenUIForm("VIPUIForm");
            GameMain.GameEntry.OtherData.TryOpenInterstitialAdmob(go);
        }
        VIPUIForm.Current.Init(2);
    }

    /// <summary>
    /// Does nothing until the turntable is unlocked. The first visit after the reveal hides the
    /// warning and moves the saved state from 1 to 2.
    /// </summary>
    void TurntableClick(GameObject go = null)
    {
        if (UnlockManager.Turntable())
        {
            print("转盘");
            if (ArchiveManager.Turntable == 1)
            {
                turntableWarning.SetActive(false);
                ArchiveManager.Turntable = 2;
            }
            OpenUIForm("TurntableUIForm");
            TurntableUIForm.Current.Init();
            GameMain.GameEntry.OtherData.TryOpenInterstitialAdmob(go);
        }
    }

    /// <summary>
    /// The sign-in form is initialised with the saved day count.
    /// </summary>
    void DailyClick(GameObject go = null)
    {
        print("每日");
        OpenUIForm("SignUIForm");
        SignUIForm.Current.Init(ArchiveManager.Days);
        GameMain.GameEntry.OtherData.TryOpenInterstitialAdmob(go);
    }

    /// <summary>
    /// Shown through UIManager directly instead of OpenUIForm.
    /// </summary>
    void SkillClick(GameObject go = null)
    {
        print("技能");
        SUIFW.UIManager.GetInstance().ShowUIForms("BaseViewUIForm");
        BaseViewUIForm.Current.Init();
        GameMain.GameEntry.OtherData.TryOpenInterstitialAdmob(go);
    }

    /// <summary>
    /// Locked props show tip 7's text with a type of "0".
    /// </summary>
    void PropClick(GameObject go = null)
    {
        if (UnlockManager.Prop())
        {
            Debug.LogError("解锁了道具");
            print("道具");
            OpenUIForm("PropUIForm");
            PropUIForm.Current.Tween();
            GameMain.GameEntry.OtherData.TryOpenInterstitialAdmob(go);
        }
        else
        {
            GameTipUIForm.Instance.ShowTip("0",Singleton<BaseSystem>.Instance.TipSettingList[7].display, 2f);
        }

        Debug.LogError("没有解锁道具");
    }

    /// <summary>
    /// The shop's list data is loaded after the form opens.
    /// </summary>
    void StoreClick(GameObject go = null)
    {
        OpenUIForm("ShopUIForm");
        ShopUIForm.Current.Tween();
        LoopListExample.Current.SetData();
        GameMain.GameEntry.OtherData.TryOpenInterstitialAdmob(go);
    }

    /// <summary>
    /// Flips m_one on every click, whether or not tasks are unlocked.
    /// </summary>
    void TaskClick(GameObject go = null)
    {
        m_one = !m_one;
        Debug.Log($"切换开关    {m_one}");

        if (UnlockManager.Task())
        {
            OpenUIForm("TaskUIForm");
            TaskUIForm.Current.Tween();
            GameMain.GameEntry.OtherData.TryOpenInterstitialAdmob(go);
        }
        else
        {
            GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[8].type, Singleton<BaseSystem>.Instance.TipSettingList[8].display, 2f);
        }
    }

    /// <summary>
    /// RightClick's state: true while the preview is moved out to x 750.
    /// </summary>
    bool flag = false;

    /// <summary>
    /// Each click toggles the preview between local x 0 and x 750 and turns Triangle between 0 and
    /// 180 degrees on Y, both over 0.25 s with linear easing.
    /// </summary>
    void RightClick(GameObject go = null)
    {
        if (flag)
        {
            flag = !flag;
            preview.DOLocalMoveX(0, 0.25f).SetEase(Ease.Linear);
            Triangle.DORotate(new Vector3(0, 0, 0), 0.25f).SetEase(Ease.Linear);
        }
        else
        {
            flag = !flag;
            preview.DOLocalMoveX(750, 0.25f).SetEase(Ease.Linear);
            Triangle.DORotate(new Vector3(0, 180, 0), 0.25f).SetEase(Ease.Linear);
        }
    }

    //超级挖矿工具

    /// <summary>
    /// 添加碎片
    /// </summary>
    /// <param name="count">添加碎片数</param>
    public void AddDebris(int count)
    {
        // The saved total grows by count, then the visible count is rebuilt from it.
        ArchiveManager.Debris += count;
        UpdateSuperMinesText();
    }

    void UpdateSuperMinesText()
    {
        // The setter clamps to 0–3, so a saved total of 5 is stored and shown as 3.
        CurrentDebris = ArchiveManager.Debris;
        
        if (CurrentDebris<13)
        {
            UPdateBar(CurrentDebris);
            // Reaching exactly 3 enables the super-mine button and starts Update's arrow blink
            // through SwitchBtn.
            if (CurrentDebris == 3)
            {
                SwitchBtn(true);
            }
        }
        else
        {
            CurrentDebris =0;
            UPdateBar(CurrentDebris);
        }

        effBar.transform.localPosition = new Vector3(-barWide / 2 + (Bar.fillAmount * barWide), 0, 0);
    }

    /// <summary>
    /// Kept in PlayerPrefs, so the value survives restarts apart from ArchiveManager.Debris.
    /// </summary>
    public int CurrentDebris
    {
        get
        {
            return PlayerPrefs.GetInt("CurrentDebrisCount", 0);
        }
        set
        {
            // Values outside 0–3 are clamped: -1 becomes 0 and 4 becomes 3.
            value = Mathf.Clamp(value, 0, 3);
            PlayerPrefs.SetInt("CurrentDebrisCount", value);
            DebrisText.text = string.Format("{0}", value);
            // When full, the number is made transparent and the "go" text replaces the second
            // label.
            if (value >= 3)
            {
                Color color = DebrisText.color;
                color.a = 0;
                DebrisText.color = color;
                DebrisText2.gameObject.SetActive(false);
                m_txtTopGo.gameObject.SetActive(true);
            }
            else
            {
                Color color = DebrisText.color;
                color.a = 1;
                DebrisText.color = color;
                DebrisText2.gameObject.SetActive(true);
                m_txtTopGo.gameObject.SetActive(false);
            }
            // The fill is a third per fragment: 2 gives 0.667.
            Bar.fillAmount = value / 3f;
            m_sliderBarEffect.value = value / 3f;
            effBar.transform.localPosition = new Vector3(-barWide / 2 + Bar.fillAmount * barWide, 0, 0);
            Debug.LogError("碎片数量变化 1");
            // The ready state is reset first (arrows, highlight, icon, tip, progress sprite); case
            // 3 below switches it back on.
            StopCoroutine("ShowEnableSuperMineAnimationTip");
            for (int i = 0; i < arrowList.Count; i++)
            {
                arrowList[i].SetActive(false);
            }
            m_goSuperMineYellow.gameObject.SetActive(false);
            icom.gameObject.SetActive(false);
            superTip.gameObject.SetActive(false);
            m_goArrowBG.gameObject.SetActive(true);
            Bar.GetComponent<Image>().sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData["ui_main_progress02"]);
            int debris = PlayerPrefs.GetInt("CurrentDebrisCount", 0);
            switch (debris)
            {
                case 0:
                    for (int i = 0; i < arrowList.Count; i++)
                    {
                        arrowList[i].SetActive(false);
                    }
                    break;
                case 1:
                case 2:
                    break;
                // A full bar starts the paired-arrow animation, shows the highlight, icon and tip,
                // hides the arrow background and swaps the bar sprite.
                case 3:
                    StartCoroutine("ShowEnableSuperMineAnimationTip");
                    m_goSuperMineYellow.gameObject.SetActive(true);
                    icom.gameObject.SetActive(true);
                    superTip.gameObject.SetActive(true);
                    m_goArrowBG.gameObject.SetActive(false);
                    Bar.GetComponent<Image>().sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData["ui_main_progress04"]);
                    Debug.Log($"当前碎片1：{PlayerPrefs.GetInt("CurrentDebrisCount", 0)}");
                    break;
            }
        }
    }

    /// <summary>
    /// 超级挖矿倒计时
    /// </summary>
    void SuperMines(GameObject go = null)
    {
        // Needs three fragments and no boss battle running. It spends all three, turns the button
        // off, stops Update's blink, starts the countdown, and then notifies TaskManager, bumps
        // SuperMinerCount and turns on the model effect.
        if (CurrentDebris >= 3 && !GameMain.GameEntry.OtherData.ExcuteBossBattle)
        {
            SwitchBtn(false);
            ArrowClose();
            //停止伸缩动画
            isPlay = false;
            times = 0;
            arrowCount = 0;
            // Setting the count to 0 also stops the paired-arrow coroutine and resets the ready
            // visuals through the setter.
            CurrentDebris = 0;
            ShowSuperMineTip();
            TaskManager.Instance.SuperMines();
            GameMain.GameEntry.OtherData.SuperMinerCount++;
            MarModController.Ins.SetSupMineEffect(true);
        }
    }
    
    /// <summary>
    /// Sets the ready state of the super-mine button. ImageList must hold at least 8 sprites: 7 and
    /// 3 mark ready, 6 and 2 not ready. The flag also drives Update's arrow blink and the tip.
    /// </summary>
    void SwitchBtn(bool flag)
    {
        isPlay = flag;
        tips.SetActive(flag);
        if (flag)
        {
            debrisImage.sprite = ImageList[7];
            debrisImage.SetNativeSize();
            Pointer.sprite = ImageList[3];
            Debris.GetComponent<Button>().enabled = true;
        }
        else
        {
            debrisImage.sprite = ImageList[6];
            debrisImage.SetNativeSize();
            Pointer.sprite = ImageList[2];
            Debris.GetComponent<Button>().enabled = false;
        }
    }

    void ArrowClose()
    {
        for (int i = 0; i < arrowList.Count;i++)
        {
            arrowList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Fill and slider are the stored fragment count over debrisTotal (3 by default), and effBar
    /// follows the fill edge.
    /// </summary>
    void UPdateBar(float count)
    {
        Bar.fillAmount = CurrentDebris / (float)debrisTotal;
        m_sliderBarEffect.value = CurrentDebris / (float)debrisTotal;
        Debug.LogError("碎片数量变化 2");
        effBar.transform.localPosition = new Vector3(-barWide / 2 +( Bar.fillAmount * barWide), 0, 0);
    }

    /// <summary>
    /// Example: 4 and 20 give "&lt;size=24&gt;4&lt;/size&gt;&lt;size=18&gt;/20&lt;/size&gt;", a
    /// larger count before a smaller "/20".
    /// </summary>
    void RichText(Text text,float front, float after)
    {
        text.text = "<size=24>" + front.ToString() + "</size><size=18>/" + after.ToString()+"</size>";
    }


    /// <summary>
    /// Picks the level from CanBuyLv2, saves it as BuyLv and shows that car's price. cars is
    /// indexed by level - 1.
    /// </summary>
    public void UpdateBuyCarUI()
    {
       int lv = CanBuyLv2();
       
        ArchiveManager.BuyLv = lv;
        string count = Unit2String.UnitToString(GameControl.Instance.cars[lv - 1].Coin, Unit2String.UType(GameControl.Instance.cars[lv - 1].CoinUnit));

        Current.SetBuyText(Unit2String.StringToUnit(count, false));
    }

    /// <summary>
    /// Buys a car of level BuyLv for coin.
    /// </summary>
    void BuyClick(GameObject go = null)
    {
        print("快速购买");
        Car car = GameControl.Instance.cars[ArchiveManager.BuyLv - 1];
        string count = Unit2String.UnitToString(car.Coin, Unit2String.UType(car.CoinUnit));
        // A purchase needs both enough coin and a free slot; FindPos returns -1 when no slot is
        // free.
        if (CalculatorUtil.CanBuy(count) && Singleton<HarvesterManager>.Instance.FindPos() != -1)
        {
            ArchiveManager.Coin = CalculatorUtil.Subtraction(ArchiveManager.Coin, count);


            BoxControl.Instance.CreatBox(Boxtype.Buy, ArchiveManager.BuyLv);


            UpdateMoney();
            GameControl.Instance.CoinUp(ArchiveManager.BuyLv - 1);

            GameControl.Instance.UpdateCarList();
            // CanBuyLv sets the level used for the 3D model; UpdateBuyCarUI then replaces BuyLv
            // with CanBuyLv2's choice.
            ArchiveManager.BuyLv = CanBuyLv();
            Current.ChangeThreeDCarModel();
            Unit2String.UnitToString(GameControl.Instance.cars[ArchiveManager.BuyLv - 1].Coin, Unit2String.UType(GameControl.Instance.cars[ArchiveManager.BuyLv - 1].CoinUnit));
            Current.UpdateBuyCarUI();
            Debug.Log("coin+++" + GameControl.Instance.cars[ArchiveManager.BuyLv - 1].Coin);
        }
        else
        {
            Debug.Log("金币不足！或没有空位");
            // With enough coin, the failure was a full parking area, so tip 3 is shown; without
            // enough coin, tip 0's text is shown.
            if (CalculatorUtil.CanBuy(count))
            {
                GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[3].type, Singleton<BaseSystem>.Instance.TipSettingList[3].display, 2f);
            }

            if (!CalculatorUtil.CanBuy(count))
            {
                GameTipUIForm.Instance.ShowTip("0", Singleton<BaseSystem>.Instance.TipSettingList[0].display, 2f);
            }
        }
    }

    /// <summary>
    /// Scans from the highest car level down and returns the first affordable level no higher than
    /// CarCurrentMaxLv + CoinBuyLv, or 1 when none is affordable.
    /// </summary>
    int CanBuyLv()
    {
        for (int i = GameControl.Instance.cars.Count - 1; i >= 0; i--)
        {
            if (GameControl.Instance.cars[i].Lv > ArchiveManager.CarCurrentMaxLv + GameControl.Instance.shopInfo.CoinBuyLv)
                continue;
            if (CalculatorUtil.CanBuy(Unit2String.UnitToString(GameControl.Instance.cars[i].Coin,
                Unit2String.UType(GameControl.Instance.cars[i].CoinUnit))))
            {
                return GameControl.Instance.cars[i].Lv;
            }
        }
        return 1;
    }

    int CanBuyLv2()
    {
        for (int i = GameControl.Instance.cars.Count - 1; i >= 0; i--)
        {
            // Only levels at least 7 below the current max are considered: with max level 12,
            // levels 1–5. The index is kept within 0–59.
            if (GameControl.Instance.cars[i].Lv > ArchiveManager.CarCurrentMaxLv - 7) continue;
            int num = Mathf.Clamp(i, 0, 59);
            if (CalculatorUtil.CanBuy(Unit2String.UnitToString(GameControl.Instance.cars[num].Coin, Unit2String.UType(GameControl.Instance.cars[num].CoinUnit))))
            {
                return GameControl.Instance.cars[num].Lv;
            }
        }

        return 1;
    }

    /// <summary>
    /// 实装后，界面右下角显示矿车数量
    /// </summary>
    public void UpdateTramcarCount()
    {
        // The grid is 60 units wide per child plus 10, so 4 children give 250.
        grid.GetComponent<RectTransform>().sizeDelta = new Vector2(grid.childCount * 60 + 10, 50);
        if (Singleton<BaseSystem>.Instance != null)
        {
            tramcarTotal = Singleton<BaseSystem>.Instance.LimitNumber;
            RichText(tramcarCount, grid.childCount, tramcarTotal);
        }
    }

    /// <summary>
    /// Hides the first count lock overlays that are still active in the hierarchy; overlays at
    /// count and above are left as they are.
    /// </summary>
    void Unlock(int count)
    {
        for (int i = 0; i < lockList.Count; i++)
        {
            if (i < count)
            {
                if (lockList[i].activeInHierarchy)
                {
                    lockList[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides the level label of parking slot index. When flag is true, go must carry
    /// HarvesterDowm for its level to be written as "LV:n".
    /// </summary>
    public void UpdateParkingInfo(int index, bool flag = false,GameObject go = null)
    {
        lvList[index].SetActive(flag);
        if (!flag)
        { 
            return;
        }


        if (lvTextList != null && lvTextList.Count > index && lvTextList[index] != null)
        {
            if (go.GetComponent<HarvesterDowm>() != null)
            {

                lvTextList[index].text = "LV:" + go.GetComponent<HarvesterDowm>().lv;
            }
            else
            {

                Debug.LogError($"有Bug {go.GetComponent<HarvesterDowm>()!=null}");
            }

        }
        else
        {
            Debug.LogError($"有Bug {lvTextList.Count} {index}");
        }
    }


    /// <summary>
    /// Restores the screen from saved player data. With no data, it only hides the 10 slot labels.
    /// </summary>
    public void Recovery(PlayerInfo playerInfo)
    {
        if (playerInfo == null)
        {
            for (int i = 0; i < 10; i++)
            {
                UpdateParkingInfo(i);
            }
            return;
        }
        // Order: money, fragment bar, unlocked slots, upgraded cars, then slot labels cleared
        // before parked cars and boxes are rebuilt.
        UpdateMoney();
     
        UPdateBar(playerInfo.Debris);
        
        Unlock(playerInfo.lockCount);
        CarUpList(playerInfo.carUp);
        for (int i = 0; i < 10; i++)
        {
            UpdateParkingInfo(i);
        }
        CarList(playerInfo.cars);
        BoxList(playerInfo.boxes);
        
    }

    void CarList(List<Cars> cars)
    {
        for (int i = 0; i < cars.Count; i++)
        {

           Singleton<HarvesterManager>.Instance.BuyTramcar(cars[i].lv, cars[i].pos);
        }
    }

    /// <summary>
    /// Each upgraded car is bought into slot 0, and the object at carIndex in that slot is passed
    /// to UpTramcar with 999.
    /// </summary>
    void CarUpList(List<Cars> cars)
    {
        for (int i = 0; i < cars.Count; i++)
        {
            Singleton<HarvesterManager>.Instance.BuyTramcar(cars[i].lv, 0);
            

            GameObject go = fuseList[0].GetChild(GameControl.Instance.carIndex).gameObject;
           
            Singleton<HarvesterManager>.Instance.UpTramcar(go,999);
        }
    }

    /// <summary>
    /// Removes every parked harvester and car from the slots and the bottom grid, then hides all 10
    /// labels.
    /// </summary>
    private void OnClearAllHarvesterData(CoreEvent evt)
    {
        OnClearFuseList();
        DestroyObjectOnPlant();
        OnClearFuseList();
        for (int i = 0; i < 10; i++)
        {
            UpdateParkingInfo(i);
        }
    }
    /// <summary>
    /// 销毁矿机
    /// </summary>
    private void DestroyObjectOnPlant()
    {
        // The count is read once, and child 0 is used on every pass, so each pass acts on whatever
        // is first in grid at that time.
        int count = grid.childCount;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                grid.GetChild(0).GetComponent<HarvesterDowm>().DowmClick(grid.GetChild(0).gameObject);
            }
        }
    }

    /// <summary>
    /// Runs only when there are exactly 10 slots. Each slot loses its harvester clone or, failing
    /// that, a fifth child whose name contains "car" or "Box"; then every slot position in
    /// carPosList is zeroed.
    /// </summary>
    private void OnClearFuseList()
    {
        if (fuseList.Count == 10)
        {
            for (int i = fuseList.Count, j = 0; j < i; j++)
            {
                if (fuseList[j].Find("harvester(Clone)") != null)
                {
                    GameObject gameObject = fuseList[j].Find("harvester(Clone)").gameObject;
                    // Detaching first removes the object from the slot's children at once, because
                    // Destroy takes effect only at the end of the frame.
                    gameObject.transform.SetParent(null);
                    Destroy(gameObject);
                }
                else if (fuseList[j].childCount > 4 && fuseList[j].GetChild(4) != null)
                {
                    if (fuseList[j].GetChild(4).name.Contains("car") || fuseList[j].GetChild(4).name.Contains("Box"))
                    {
                        GameObject gameObject = fuseList[j].GetChild(4).gameObject;
                        gameObject.transform.SetParent(null);
                        Destroy(gameObject);
                    }
                }
            }
        }
        for (int i = 0; i < Current.fuseList.Count; i++)
        {
            GameControl.Instance.carPosList[i] = 0;
        }
    }
    /// <summary>
    /// Reads the saved PlayerInfo JSON, empties its cars and upgraded cars, and writes it back.
    /// </summary>
    private void ClearHarvestDatas()
    {
        DebugUtil.Log("基地升级成功,清空后数据", "yellow");
        //清空矿车的待收集矿石等数据
        PlayerInfo playerInfo = JsonConvert.DeserializeObject<PlayerInfo>(ArchiveManager.PlayerInfo);
        playerInfo.cars.Clear();
        playerInfo.carUp.Clear();
        ArchiveManager.PlayerInfo = JsonConvert.SerializeObject(playerInfo);
    }

    private void AddEventListener()
    {
    }

    public void OnLoadTechnologyData(CoreEvent evt = null)
    {
        // The earnings that TechnologyBuff cached while technology data was missing are in rev already.
        var test = Unit2String.StringToUnit(rev, false);
    }

    /// <summary>
    /// Static, so shared by every MainUIForm; TechnologyBuff writes to it while technology data is
    /// empty.
    /// </summary>
    public class OfflineCache
    {
        public static double number;
        public static UnitType unitType;
    }

    private void RemoveEventListener()
    {
    }

    private void OnDestroy()
    {
        RemoveEventListener();
        // Unsubscribes only if the event component still exists and the handler is registered.
        if (GameMain.GameEntry.Event != null && GameMain.GameEntry.Event.Check(LoadBossSceneEventSets.EventId, OnLoadBossSceneEvent))
        {
            GameMain.GameEntry.Event.Unsubscribe(LoadBossSceneEventSets.EventId, OnLoadBossSceneEvent);
        }
    }
    /// <summary>
    /// Recreates each saved box with its type, car level and position.
    /// </summary>
    void BoxList(List<Boxs> boxes)
    {
        for (int i = 0; i < boxes.Count; i++)
        {

            BoxControl.Instance.CreatBox(boxes[i].boxtype, boxes[i].carLv, boxes[i].Pos);
        }
    }

    /// <summary>
    /// Reward popup for a numeric amount with a unit.
    /// </summary>
    public void OpenGetView(int id, double count, Action action = null, UnitType unitType = UnitType.Default, bool showAnimation = true)
    {
        OpenUIForm("GetUIForm");
        GetUIForm.Current.Init(id, count, action, unitType, showAnimation);
    }

    /// <summary>
    /// Reward popup for an amount already held as a string.
    /// </summary>
    public void OpenGetView(int id, string count, Action action = null, bool showAnimation = true)
    {
        OpenUIForm("GetUIForm");
        GetUIForm.Current.Init(id, count, action, showAnimation: showAnimation);
    }

    public void SetBuyText(string str)
    {
        price.text = str;

        int lv = ArchiveManager.BuyLv;
        butLv.text = "LV:" + lv;
        // The car icon asset is looked up by the level number as text.
        m_imageCarIcon.sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[lv.ToString()]);
    }

    public void UpdateMoney()
    {
        mineralText.text = Unit2String.StringToUnit(ArchiveManager.Coin,false);
        diamondsText.text = Unit2String.StringToUnit(ArchiveManager.Diamonds.ToString(),false);
        // BaseSystem may not be loaded yet; the exception is caught and logged so the money text
        // still updates.
        try
        {
            Singleton<BaseSystem>.Instance.CheckedCanUpgrade();
        }
        catch (Exception)
        {
            DebugUtil.Log("基地系统还未来得及加载出来","yellow");
        }
    }

    public void OpenUpLv(int carLv)
    {
        OpenUIForm("UpgraderUIForm");
        UpgraderUIForm.Current.Init(carLv);
    }

    public void OpenUpCar(Box box)
    {
        OpenUIForm("UpCarUIForm");
        UpCarUIForm.Current.Init(box);
    }

    public void NewCar(int lv)
    {
        OpenUIForm("NewCarUIForm");
        NewCarUIForm.Current.Init(lv);
    }

    /// <summary>
    /// Shows the 3D model for BuyLv. Levels below 10 get a leading zero, so 7 gives "MC_007" and 12
    /// gives "MC_012". An existing clone is reused; otherwise one is instantiated.
    /// </summary>
    public void ChangeThreeDCarModel()
    {
        string id = ArchiveManager.BuyLv.ToString();
        if (ArchiveManager.BuyLv < 10)
        { 
            id = "0" + ArchiveManager.BuyLv.ToString();
        }
        string str = "MC_0" + id;
        Debug.Log(str + "(Clone)");
        var transform = threeDUI.Find("Parent/" + str + "(Clone)");

        if (transform != null)
        {
            transform.gameObject.SetActive(true);
        }
        else
        {
            var obj = GameMain.GameEntry.OtherData[str] as GameObject;
            if (obj != null)
            {
                GameObject go = GameObject.Instantiate(obj);
                Debug.Log(go.name);
                go.transform.SetParent(pos.transform.parent);
                go.transform.localPosition = pos.transform.localPosition;
                go.transform.localScale = pos.transform.localScale;
                go.transform.localRotation = pos.transform.localRotation;
                // New models are placed like pos, moved to the UI layer so the 3D UI camera draws
                // them, and every material is replaced with outLineMaterial.
                go.layer = LayerMask.NameToLayer("UI");
                MeshRenderer[] meshRenderers = go.transform.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0; i < meshRenderers.Length; i++)
                {
                    meshRenderers[i].gameObject.layer = LayerMask.NameToLayer("UI");
                    Material[] materials = meshRenderers[i].materials;
                    for (int j = 0; j < materials.Length; j++)
                    {
                        materials[j] = outLineMaterial;
                    }
                    meshRenderers[i].materials = materials;
                }
                AirShips.Add(go);
            }
        }

        // Every other active model in AirShips is hidden, so only the current level's model stays
        // visible.
        if (AirShips.Count != 0)
        {
            for (int i = 0; i < AirShips.Count; i++)
            {
                if (AirShips[i].name != str + "(Clone)" && AirShips[i].activeInHierarchy)
                {
                    AirShips[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Opens the offline-earnings form with the elapsed time.
    /// </summary>
    public void Off_Line(long time)
    {
        OpenUIForm("BackUIForm");
        BackUIForm.Current.Init(time);
    }


    /// <summary>
    /// Shows or hides every object in exceptTop; the boss flow hides them while the boss scene is
    /// loaded.
    /// </summary>
    void SetObj(bool flag)
    {
        for (int i = 0; i < exceptTop.Count; i++)
        {
            exceptTop[i].SetActive(flag);
        }
    }

    /// <summary>
    /// 提示，
    /// 显示当前矿车里边的矿车背景,第几个子集与对应矿机位置是错开的
    /// </summary>
    /// <param name="lv"></param>
    /// <param name="id"></param>
    public void EffTiShi(int lv, int id)
    {
        // Lights the hint on every other slot whose last child sits at carIndex, is not a Box, and
        // holds a harvester of the same level.
        for (int i = 0; i < eff_tishiList.Count; i++)
        {
            if (i != id)
            {
                if (fuseList[i].childCount == GameControl.Instance.carIndex + 1)
                {
                    if (!fuseList[i].GetChild(GameControl.Instance.carIndex).name.Contains("Box"))
                    {
                        if (fuseList[i].GetChild(GameControl.Instance.carIndex).GetComponent<HarvesterDowm>()
                                .lv == lv)
                        {
                            eff_tishiList[i].SetActive(true);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Turns off every slot hint.
    /// </summary>
    public void EffTiShiAllClose()
    {
        for (int i = 0; i < eff_tishiList.Count; i++)
        {
            eff_tishiList[i].SetActive(false);
        }
    }

    /// <summary>
    /// true only raises the top canvas to order 10. false returns early when more than two popups
    /// are active; otherwise it also re-enables top touches and the four top buttons.
    /// </summary>
    public void Top(bool flag)
    {
        if (flag)
        {
            top.GetComponent<Canvas>().sortingOrder = 10;
        }
        else
        {
            GameObject go = GameObject.Find("PopUp");
            if (go != null)
            {
                int count = 0;
                for (int i = 0; i < go.transform.childCount; i++)
                {
                    if (go.transform.GetChild(i)
                        .gameObject.activeInHierarchy)
                    {
                        count++;
                    }
                }
                if (count > 2)
                {
                    return;
                }
            }
            topTouch = true;
            top.GetComponent<Canvas>().sortingOrder = 10;

            set.GetComponent<Button>().enabled = true;
            mineralBtn.enabled = true;
            diamondsBtn.enabled = true;
            Illustration.GetComponent<Button>().enabled = true;
        }
    }

    /// <summary>
    /// Adds coin to the saved total, then shows "+coin" from its resting spot, rising to local y 70
    /// and fading out over 1.5 s.
    /// </summary>
    public void TrashAddCoin(int coin)
    {
        addCoin.text = "+" + coin;
        ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, coin.ToString());

        UpdateMoney();

        addCoin.color = new Color(1, 1, 1, 1);
        addCoin.transform.localPosition = addCoinVec;
        addCoin.transform.DOLocalMoveY(70, 1.5f);
        addCoin.DOFade(0, 1.5f);
    }

    /// <summary>
    /// Enters a boss battle for type 1, 2 or 3; any other index does nothing.
    /// </summary>
    public void OnClickedEnterBossBattle(int index)
    {
        switch (index)
        {
            case 1:
                GameMain.GameEntry.OtherData.BeginEnterBossBattleScene = true;
                GameMain.PlayerController.CurrentPlayType = PlayType.One;

                GameMain.GameEntry.OtherData.EnterBossBattleScene(GameWinUIForm.BossType.One);
                break;
            case 2:
                GameMain.GameEntry.OtherData.BeginEnterBossBattleScene = true;
                // Type 2 picks play type One or Two with about equal chance.
                GameMain.PlayerController.CurrentPlayType = UnityEngine.Random.value > 0.5f ? PlayType.One : PlayType.Two;

                GameMain.GameEntry.OtherData.EnterBossBattleScene(GameWinUIForm.BossType.Two);
                break;
            case 3:
                GameMain.GameEntry.OtherData.BeginEnterBossBattleScene = true;

                GameMain.PlayerController.CurrentPlayType = PlayType.Two;
                GameMain.GameEntry.OtherData.EnterBossBattleScene(GameWinUIForm.BossType.Three);
                break;
        }
    }
    /// <summary>
    /// Set in Start from the parking area's local position.
    /// </summary>
    public Vector3 m_fuseInitiaPosition;
    public bool m_one = false;      //测试
}
