/*
 * Runs the popup shown after a boss fight is won, where the player picks one of three 3D chests. A
 * pick schedules ChooseButtonClick two seconds later, which rolls each chest's type and base
 * amount from the boss's reward row into the One/Two/Three fields and RewardTypeList.
 * DelayShowResultUIForm then scales the amounts by star rating and income count, fills
 * RewardValueList and opens the result form. CloseButtonClick pays out from both lists, either the
 * picked chest only or all three after the rewarded ad, adds the fragments and unloads the boss
 * scene. Type code 1 means diamonds and 2 means car-income time throughout.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using GameMain;
using SUIFW;
using System.Numerics;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Vector3 = UnityEngine.Vector3;
using System;
using UnityEngine.Networking;

/// <summary>
/// BOSS战斗胜利界面
/// </summary>
public class GameWinUIForm : BaseUIForm
{

    /// <summary>
    /// Set by the first instance to wake and never cleared here, so Current keeps returning that
    /// instance.
    /// </summary>
    private static GameWinUIForm _instance;

    private float coin;

    private double diamond;

    private GameWinUIForm()
    {

    }


    public static GameWinUIForm Current
    {
        get { return _instance; }
    }

    public void OnClickedChooseButton()
    {
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        // Cached once; SetReward, SetValue and ChooseButtonClick index this list by boss type
        // minus one.
        bossRewards = BossRewardList.instance._BossRewardList;
    }

    #region UI控件
    public Image m_imageMask;

    public Text title;

    public Button skinBtn;

    public GameObject chooseWindow;

    public GameObject getWindow;

    public GameObject openWindow;

    public GameWinType gameWinType;

    //宝箱选项
    public Button chooseItem0;
    public Button chooseItem1;
    public Button chooseItem2;

    //选择按钮
    public Button chooseButton;

    //关闭按钮
    public Button closeButton;

    //获得正常奖励按钮
    public Button adsButton;

    //领取按钮下方文字
    private string victoryStr = "VICTORY";

    //领取获得按钮下方文字
    private string getStr = "GET";

    //左边宝箱奖励
    public Text leftMoney;
    public Image leftIcon;

    //右边宝箱奖励
    public Text rightMoney;
    public Image rightIcon;

    //中间宝箱奖励
    public Image centerIcon;
    public Text centerMoney;


    public Text fragmentText;

    public Material[] boxMaterial1 = new Material[2];
    public Material[] boxMaterial2 = new Material[2];

    private int fragmentCount = 1;

    public Animator diankaiAnimator;
    public RawImage uibg;
    public Transform threeDUI;
    private Camera _camera;

    /// <summary>
    /// Seconds FixedUpdate waits while goToGetWindow is set before switching to the get window.
    /// </summary>
    private float goToTime = 1.5f;
    #endregion

    [System.NonSerialized]
    private bool m_clickedAdmobButton = false; //是否点击了激励广告按钮

    #region 宝箱随机奖励参数
    /// <summary>
    /// Picked chest, 0 to 2, or -1 when none is picked; Display resets it, and while it is negative
    /// InitData only draws indexes.
    /// </summary>
    public int chooseItemIndex = -1;

    /// <summary>
    /// Three distinct reward slot numbers from 1 to 6, filled by FindRewardIndexes; list position
    /// matches chest position.
    /// </summary>
    List<int> rewardIndexes = new List<int>();
    #endregion

    //宝箱奖励集合
    public List<BossReward> bossRewards;

    #region 宝箱奖励字符串
    string OneReward = "";
    string TwoReward = "";
    string ThreeReward = "";
    #endregion

    #region 宝箱奖励参数
    /// <summary>
    /// Per-chest type (1 diamonds, 2 car-income time, -1 not yet rolled) and amount; which chest
    /// One, Two and Three stand for depends on whether InitData or ChooseButtonClick filled them.
    /// </summary>
    public int OneType;
    public int OneValue;
    public int TwoType;
    public int TwoValue;
    public int ThreeType;
    public int ThreeValue;
    #endregion

    /// <summary>
    /// Parallel lists indexed by chest 0 to 2; types are stored in ChooseButtonClick, values only
    /// after star scaling in DelayShowResultUIForm, and CloseButtonClick pays out from both.
    /// </summary>
    public List<int> RewardTypeList = new List<int>();
    public List<int> RewardValueList = new List<int>();

    bool goToGetWindow = false;
    float newTime = 0;

    /// <summary>
    /// 等待延时
    /// </summary>
    private float m_delayTime;

    private void Start()
    {
        // - 注册点击事件
        UtilsUGUI.SetOnClick(chooseItem0.gameObject, ChooseOneItemClick);
        UtilsUGUI.SetOnClick(chooseItem1.gameObject, ChooseTwoItemClick);
        UtilsUGUI.SetOnClick(chooseItem2.gameObject, ChooseThreeItemClick);
        UtilsUGUI.SetOnClick(closeButton.gameObject, (go) => { CloseButtonClick(); });
        uibg.texture = MainUIForm.Current.renderTexture;
        // Start runs after OnEnable, which has already found _camera, so the 3D chest rig can be
        // moved under the 3D UI camera's parent and centred there.
        threeDUI.SetParent(_camera.transform.parent);
        threeDUI.localPosition = Vector3.zero;
    }


    /// <summary>
    /// Runs on every show, so per-show state is reset and the camera looked up again; the main
    /// form's own 3D UI is hidden while this one is shown, and OnDisable reverses both.
    /// </summary>
    private void OnEnable()
    {
        m_clickedAdmobButton = false;
        m_delayTime = 0;
        newTime = 0;
        goToGetWindow = false;
        m_isShow = false;
        _camera = GameObject.FindGameObjectWithTag("_3DUICamera").GetComponent<Camera>();
        _camera.transform.parent.Find("MainUIForm3DUI").gameObject.SetActive(false);
        threeDUI.gameObject.SetActive(true);
        // Restores the chest images that ChooseItemClick turned off on the previous pick.
        chooseItem0.GetComponent<Image>().enabled = true;
        chooseItem1.GetComponent<Image>().enabled = true;
        chooseItem2.GetComponent<Image>().enabled = true;
        ChangeBoxEff(0, false);
        ChangeBoxEff(1, false);
        ChangeBoxEff(2, false);
    }

    /// <summary>
    /// Counts fixed-step time while goToGetWindow is set and, once goToTime (1.5 s) is reached,
    /// switches to the get window; SkinButtonClick clears the flag and timer, so the switch fires
    /// once each time the flag is set.
    /// </summary>
    private void FixedUpdate()
    {
        if (goToGetWindow == true)
        {
            newTime += Time.fixedDeltaTime;
            if (newTime >= goToTime)
            {
                this.SkinButtonClick(null);
            }
        }

        if (!m_isShow)
        {
            if (m_delayTime > 0.5f)
                m_isShow = true;
        }
    }

    public override void Display()
    {
        base.Display();
        chooseItemIndex = -1;
        // StopCoroutine with a string stops only coroutines started by that string, so restarting
        // by name keeps a repeated show from running two pop-ins at once.
        StopCoroutine("ExcuteShow");
        StartCoroutine("ExcuteShow");
        GameMain.PlayerController.Instance?.ExcuteDelayHideBoss(0.5f);
    }

    /// <summary>
    /// Where the form stands on screen, kept while a show holds it off-screen.
    /// </summary>
    private Vector3 m_showPosition;

    IEnumerator ExcuteShow()
    {
        //显示瞬间拉大缩小 更自然一点
        // A run stopped within its wait (shown again, or hidden) leaves the form off-screen, so
        // the place to come back to is the one from the last run that found it on screen.
        if (transform.position != new Vector3(1000, 1000, 0))
            m_showPosition = transform.position;
        Vector3 ps = m_showPosition;
        transform.position = new Vector3(1000, 1000, 0);
        yield return new WaitForSeconds(.2f);
        transform.position = ps;

        m_imageMask.gameObject.SetActive(true);

        // Grows the form from zero to full size over 0.5 s; the last pass has percent just above
        // 1, which Vector3.Lerp clamps to Vector3.one, and that ends the loop with the mask taken
        // down.
        float percent = 0;
        float startTime = Time.time;

        while (percent <= 1)
        {
            percent = (Time.time - startTime) / 0.5f;
            transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, percent);
            yield return 0;
        }

        m_imageMask.gameObject.SetActive(false);
    }

    public override void Hiding()
    {
        base.Hiding();
    }

    //观看激励广告
    public void OnClickedGameWinAdmobButton()
    {
        GameEntry.MyAdmobComponent.OnClickedGameWinAdmobButton(this);
        // In the editor AdsButtonClick is also called directly, so the all-rewards path can be
        // tried without an ad.
        if (Application.isEditor)
        {
            AdsButtonClick(null);
        }
    }

    private void OnDisable()
    {
        threeDUI.gameObject.SetActive(false);
        _camera.transform.parent.Find("MainUIForm3DUI").gameObject.SetActive(true);
    }

    #region 界面初始化
    /// <summary>
    /// Swaps the three panels and the two 3D rigs (child 0 holds the three chests, child 1 is shown
    /// for the open window). ChooseWindow also resets the chest effects and fills labels from
    /// whatever One/Two/Three hold; OpenWindow draws new rewards only when a boss type is given;
    /// GetWindow only swaps panels and the title.
    /// </summary>
    public void InitWindow(GameWinType _gameWinType, BossType bossType = BossType.None, int fragmentCount = 1)
    {
        gameWinType = _gameWinType;
        this.fragmentCount = fragmentCount;
        fragmentText.text = "x " + fragmentCount;
        switch (gameWinType)
        {
            case GameWinType.ChooseWindow:
                chooseWindow.SetActive(true);
                getWindow.SetActive(false);
                openWindow.SetActive(false);
                title.text = victoryStr;
                title.transform.parent.gameObject.SetActive(true);
                ChooseItemInit();
                skinBtn.gameObject.SetActive(false);
                threeDUI.GetChild(0).gameObject.SetActive(true);
                threeDUI.GetChild(1).gameObject.SetActive(false);
                InitGetWindowInfo();
                break;
            case GameWinType.OpenWindow:
                // BossType.None would make SetReward read row -1, so without a boss type the
                // previous One/Two/Three values are shown unchanged.
                if (bossType != BossType.None)
                    InitData((int)bossType);
                chooseWindow.SetActive(false);
                getWindow.SetActive(false);
                openWindow.SetActive(true);
                title.transform.parent.gameObject.SetActive(false);
                skinBtn.gameObject.SetActive(true);
                threeDUI.GetChild(0).gameObject.SetActive(false);
                threeDUI.GetChild(1).gameObject.SetActive(true);
                ShowRewardInfo();
                break;
            case GameWinType.GetWindow:
                chooseWindow.SetActive(false);
                getWindow.SetActive(true);
                openWindow.SetActive(false);
                title.text = getStr;
                title.transform.parent.gameObject.SetActive(true);
                skinBtn.gameObject.SetActive(false);
                break;
        }
    }

    public enum GameWinType
    {
        ChooseWindow,
        OpenWindow,
        GetWindow
    }

    /// <summary>
    /// 三个选择宝箱都初始化
    /// </summary>
    public void ChooseItemInit()
    {
        ChangeBoxEff(0, false);
        ChangeBoxEff(1, false);
        ChangeBoxEff(2, false);
    }
    #endregion

    #region 界面数据显示

    /// <summary>
    /// 随机查找1-6的随机不重复的数字
    /// </summary>
    private void FindRewardIndexes()
    {
        // Recursive draw: each call takes a number from 1 to 6 (Range's int upper bound is
        // exclusive), keeps it only if not already held, and recurses until three are held; e.g.
        // draws 4, 4, 2, 6 give [4, 2, 6]. It stops only at exactly three, so the list must hold
        // fewer on entry, which InitData ensures by clearing it, and every duplicate draw adds a
        // call level.
        int i = UnityEngine.Random.Range(1, 7);
        if (rewardIndexes.Count == 0)
        {
            rewardIndexes.Add(i);
            FindRewardIndexes();
            return;
        }
        //rewardIndexes内的数字数量
        int differentCount = 0;
        for (int j = 0; j < rewardIndexes.Count; j++)
        {
            //如果rewardIndexes内的没有随机出来的数字，则加一，如果rewardIndexes内有，则加零
            if (rewardIndexes[j] != i)
            {
                differentCount += 1;
            }
        }
        //如果rewardIndexes内 没有随机出来的数字则添加，否则不添加
        if (differentCount == rewardIndexes.Count)
        {
            rewardIndexes.Add(i);
        }
        if (rewardIndexes.Count != 3)
        {
            FindRewardIndexes();
        }
    }

    ///<param name="index">关卡内数字索引 与实际数字无关</param>
    ///<param name="bossType">Boss的类型</param>
    private int SetReward(int index, int bossType)
    {
        // index picks rewardN (1 to 6) from row bossType - 1, so BossType.One (1) reads row 0; any
        // other index yields 0, and the stored double is truncated to int.
        int reward = 0;
        switch (index)
        {
            case 1:
                reward = (int)bossRewards[(bossType - 1)].reward1;
                break;
            case 2:
                reward = (int)bossRewards[(bossType - 1)].reward2;
                break;
            case 3:
                reward = (int)bossRewards[(bossType - 1)].reward3;
                break;
            case 4:
                reward = (int)bossRewards[(bossType - 1)].reward4;
                break;
            case 5:
                reward = (int)bossRewards[(bossType - 1)].reward5;
                break;
            case 6:
                reward = (int)bossRewards[(bossType - 1)].reward6;
                break;
        }
        return reward;
    }
    private int SetValue(int index, int bossType)
    {
        // Same slot lookup as SetReward, returning valueN instead.
        int value = 0;
        switch (index)
        {
            case 1:
                value = (int)bossRewards[bossType - 1].value1;
                break;
            case 2:
                value = (int)bossRewards[bossType - 1].value2;
                break;
            case 3:
                value = (int)bossRewards[bossType - 1].value3;
                break;
            case 4:
                value = (int)bossRewards[bossType - 1].value4;
                break;
            case 5:
                value = (int)bossRewards[bossType - 1].value5;
                break;
            case 6:
                value = (int)bossRewards[bossType - 1].value6;
                break;
        }
        return value;
    }
    /// <summary>
    /// 找出奖励的数据
    /// </summary>
    public void InitData(int bossType)
    {
        // Draws three distinct slots, one per chest position; with no chest picked the method
        // stops after this and leaves One/Two/Three as they were.
        rewardIndexes.Clear();
        FindRewardIndexes();
        if (chooseItemIndex < 0)
        {
            return;
        }
        //从doc中分出来的一个宝箱数据
        OneType = SetReward(rewardIndexes[chooseItemIndex], bossType);
        OneValue = SetValue(rewardIndexes[chooseItemIndex], bossType);
        // The picked chest's slot fills One and the other two, in chest order, fill Two and Three;
        // e.g. pick 1 with slots [5, 2, 3] gives One from slot 2, Two from slot 5 and Three from
        // slot 3.
        int twoIndex = 0;
        int threeIndex = 0;
        //剩余2个宝箱，随机一个给1号宝箱，一个给3号宝箱
        if (chooseItemIndex == 0)
        {
            //从rewardIndexes的队列中找出 除了rewardIndexes[0](就是1号宝箱数据)剩余两个数据，其余以此类推
            twoIndex = 1;
            threeIndex = 2;
        }
        else if (chooseItemIndex == 1)
        {
            twoIndex = 0;
            threeIndex = 2;
        }
        else
        {
            twoIndex = 0;
            threeIndex = 1;
        }
        //从doc中分出来的一个宝箱数据
        TwoType = SetReward(rewardIndexes[twoIndex], bossType);
        TwoValue = SetValue(rewardIndexes[twoIndex], bossType);
        //从doc中分出来的一个宝箱数据
        ThreeType = SetReward(rewardIndexes[threeIndex], bossType);
        ThreeValue = SetValue(rewardIndexes[threeIndex], bossType);
    }

    /// <summary>
    /// 显示奖励奖励
    /// </summary>
    public void ShowRewardInfo()
    {
        // Centre shows One, left Two, right Three; the index argument tells GetRewardTypeString
        // which value field to print, so it must match the type passed with it.
        centerMoney.text = GetRewardTypeString(OneType, 0);
        centerIcon.sprite = GetSprite(OneType);
        leftMoney.text = GetRewardTypeString(TwoType, 1);
        leftIcon.sprite = GetSprite(TwoType);
        rightMoney.text = GetRewardTypeString(ThreeType, 2);
        rightIcon.sprite = GetSprite(ThreeType);
    }
    /// <summary>
    /// 点击后随机宝箱
    /// </summary>
    /// <param name="go"></param>
    public void ChooseOneItemClick(GameObject go)
    {
        ChooseItemClick(0);
        // Invoke finds ChooseButtonClick by name, so a rename must be mirrored in all three
        // handlers; the roll comes two seconds after the pick.
        Invoke("ChooseButtonClick", 2f);
    }
    public void ChooseTwoItemClick(GameObject go)
    {
        ChooseItemClick(1);
        Invoke("ChooseButtonClick", 2f);
    }
    public void ChooseThreeItemClick(GameObject go)
    {
        ChooseItemClick(2);
        Invoke("ChooseButtonClick", 2f);
    }
    public void ChooseItemClick(int index)
    {
        // Opens the picked chest's effect and closes the other two; an index outside 0 to 2 is
        // still stored but changes no effect.
        chooseItemIndex = index;
        if (chooseItemIndex.Equals(0))
        {
            ChangeBoxEff(0, true);
            ChangeBoxEff(1, false);
            ChangeBoxEff(2, false);
        }
        else if (chooseItemIndex.Equals(1))
        {
            ChangeBoxEff(0, false);
            ChangeBoxEff(1, true);
            ChangeBoxEff(2, false);
        }
        else if (chooseItemIndex.Equals(2))
        {
            ChangeBoxEff(0, false);
            ChangeBoxEff(1, false);
            ChangeBoxEff(2, true);
        }
        // All three chest images are turned off after any pick, and OnEnable turns them back on
        // for the next show.
        chooseItem0.GetComponent<Image>().enabled = false;
        chooseItem1.GetComponent<Image>().enabled = false;
        chooseItem2.GetComponent<Image>().enabled = false;
    }


    /// <summary>
    /// 领取奖励时
    /// </summary>
    public void ChooseButtonClick()
    {
        // Rolls a fresh reward for each chest, replacing anything InitData set; -1 marks a slot
        // not yet rolled.
        OneType = -1;
        OneValue = -1;
        TwoType = -1;
        TwoValue = -1;
        ThreeType = -1;
        ThreeValue = -1;
        bool isOne = false;
        int num = 0;
        //先随机类型
        for (int i = 0; i < 3; i++)
        {
            // Each pass draws 1 or 2 for the next slot; only the first 1 drawn is kept as diamonds
            // (isOne), and any later 1 becomes 2, so at most one chest holds diamonds; e.g. draws
            // 2, 1, 1 give types 2, 1, 2.
            int value = UnityEngine.Random.Range(1, 3);
            if (value == 1)
            {
                if (!isOne)
                {
                    isOne = true;
                    num++;
                    if (num == 1)
                    {
                        OneType = value;
                    }
                    else if (num == 2)
                    {
                        TwoType = value;
                    }
                    else if (num == 3)
                    {
                        ThreeType = value;
                    }
                }
                else
                {
                    num++;
                    if (num == 1)
                    {
                        OneType = 2;
                    }
                    else if (num == 2)
                    {
                        TwoType = 2;
                    }
                    else if (num == 3)
                    {
                        ThreeType = 2;
                    }
                }
            }
            else
            {
                num++;
                if (num == 1)
                {
                    OneType = value;
                }
                else if (num == 2)
                {
                    TwoType = value;
                }
                else if (num == 3)
                {
                    ThreeType = value;
                }
            }
        }
        for (int i = 0; i < 3; i++)
        {
            int value = UnityEngine.Random.Range(1, 3);
            if (value == 1)
            {
                if (!isOne)
                {
                    isOne = true;
                    num++;
                    if (num == 1)
                    {
                        OneType = value;
                    }
                    else if (num == 2)
                    {
                        TwoType = value;
                    }
                    else if (num == 3)
                    {
                        ThreeType = value;
                    }
                }
                else
                {
                    num++;
                    if (num == 1)
                    {
                        OneType = 2;
                    }
                    else if (num == 2)
                    {
                        TwoType = 2;
                    }
                    else if (num == 3)
                    {
                        ThreeType = 2;
                    }
                }
            }
            else
            {
                num++;
                if (num == 1)
                {
                    OneType = value;
                }
                else if (num == 2)
                {
                    TwoType = value;
                }
                else if (num == 3)
                {
                    ThreeType = value;
                }
            }
        }

        //根据类型分出钻石 和 时间
        RewardTypeList.Clear();
        RewardTypeList.Add(OneType);
        RewardTypeList.Add(TwoType);
        RewardTypeList.Add(ThreeType);

        Debug.LogError(string.Format("Type  1:{0}", OneType));
        Debug.LogError(string.Format("Type  2:{0}", TwoType));
        Debug.LogError(string.Format("Type  3:{0}", ThreeType));
        // CurrentBossType minus one selects the same row InitData uses; value1 to value3 feed
        // diamond chests and value4 to value6 time chests.
        int index = (int)PlayerController.Instance.CurrentBossType - 1;
        List<int> rewardValues = new List<int>();
        rewardValues.Add((int)bossRewards[index].value1);
        rewardValues.Add((int)bossRewards[index].value2);
        rewardValues.Add((int)bossRewards[index].value3);
        rewardValues.Add((int)bossRewards[index].value4);
        rewardValues.Add((int)bossRewards[index].value5);
        rewardValues.Add((int)bossRewards[index].value6);
        // index1 becomes a random order of 0, 1, 2 and index2 of 3, 4, 5, so chests of the same
        // type never draw the same column; e.g. types 2, 1, 2 with index1 [2, 0, 1] and index2 [4,
        // 3, 5] give One = value5, Two = value1, Three = value6.
        List<int> index1 = new List<int>();
        for (int j = 0; j < 3; j++)
        {
            int random = UnityEngine.Random.Range(0, 3);
            do
            {
                random = UnityEngine.Random.Range(0, 3);
            } while (index1.Contains(random));
            index1.Add(random);
        }
        List<int> index2 = new List<int>();
        for (int j = 0; j < 3; j++)
        {
            int random = UnityEngine.Random.Range(3, 6);
            do
            {
                random = UnityEngine.Random.Range(3, 6);
            } while (index2.Contains(random));
            index2.Add(random);
        }
        if (OneType == 1)
        {
            OneValue = rewardValues[index1[0]];
        }
        else if (OneType == 2)
        {
            OneValue = rewardValues[index2[0]];
        }

        if (TwoType == 1)
        {
            TwoValue = rewardValues[index1[1]];
        }
        else if (TwoType == 2)
        {
            TwoValue = rewardValues[index2[1]];
        }

        if (ThreeType == 1)
        {
            ThreeValue = rewardValues[index1[2]];
        }
        else if (ThreeType == 2)
        {
            ThreeValue = rewardValues[index2[2]];
        }

        // The values are base amounts here; DelayShowResultUIForm scales them one second later.
        Invoke("DelayShowResultUIForm", 1f);
    }

    public void DelayShowResultUIForm()
    {
        // Closes this form and opens the result form, then scales each base value: diamonds by the
        // star score, any other type by the star score times the current income count, truncated
        // to int; e.g. 10 at StarScore 1.5 gives 15 diamonds, or 30 time units with income count
        // 2.
        CloseUIForm();
        GameMain.CameraMove.Instance.gameObject.SetActive(false);
        BossBattleResultUIForm.OpenThisUIForm();
        //计算
        string fragmentStr = "x " + GameEntry.OtherData.BossBattleIncomeCount.ToString();
        int rewardType1 = 1;
        int rewardType2 = 1;
        int rewardType3 = 1;
        //基础奖励 根据星级加成
        //1钻石 2时间
        if (OneType == 1)
        {
            OneValue = (int)(OneValue * BossBattleStar.StarScore);
        }
        else
        {
            OneValue = (int)(OneValue * BossBattleStar.StarScore * GameEntry.OtherData.CurrentIncomeCount);
        }
        if (TwoType == 1)
        {
            TwoValue = (int)(TwoValue * BossBattleStar.StarScore);
        }
        else
        {
            TwoValue = (int)(TwoValue * BossBattleStar.StarScore * GameEntry.OtherData.CurrentIncomeCount);
        }
        if (ThreeType == 1)
        {
            ThreeValue = (int)(ThreeValue * BossBattleStar.StarScore);
        }
        else
        {
            ThreeValue = (int)(ThreeValue * BossBattleStar.StarScore * GameEntry.OtherData.CurrentIncomeCount);
        }
        // These scaled values are what CloseButtonClick pays out; the fields are scaled in place,
        // so calling this method again for the same roll scales them a second time.
        RewardValueList.Clear();
        RewardValueList.Add(OneValue);
        RewardValueList.Add(TwoValue);
        RewardValueList.Add(ThreeValue);
        //单位转换 奖励的收益显示
        if (OneType == 1)
        {
            OneReward = OneValue.ToString();
            rewardType1 = 1;
        }
        else if (OneType == 2)
        {
            // Time chests show the top car's income times the value, formatted with units, while
            // diamond chests show the plain number.
            OneReward = Unit2String.StringToUnit(GetTimeIncome(GetMaxCarIncom(), OneValue), false);
            rewardType1 = 2;
        }

        if (TwoType == 1)
        {
            TwoReward = TwoValue.ToString();
            rewardType2 = 1;
        }
        else if (TwoType == 2)
        {
            TwoReward = Unit2String.StringToUnit(GetTimeIncome(GetMaxCarIncom(), TwoValue), false);
            rewardType2 = 2;
        }

        if (ThreeType == 1)
        {
            ThreeReward = ThreeValue.ToString();
            rewardType3 = 1;
        }
        else if (ThreeType == 2)
        {
            ThreeReward = Unit2String.StringToUnit(GetTimeIncome(GetMaxCarIncom(), ThreeValue), false);
            rewardType3 = 2;
        }

        Debug.LogError(string.Format("星级倍率{0}", BossBattleStar.StarScore));
        Debug.LogError(string.Format("Value  1:{0}    {1}", OneValue, OneReward));
        Debug.LogError(string.Format("Value  2:{0}    {1}", TwoValue, TwoReward));
        Debug.LogError(string.Format("Value  3:{0}    {1}", ThreeValue, ThreeReward));

        // Passes the three display strings with their types in chest order, plus the picked chest
        // index.
        BossBattleResultUIForm.Instance.ShowResultUIForm(BossBattleStar.Star, fragmentStr, "x " + OneReward, "x " + TwoReward, "x " + ThreeReward, rewardType1, rewardType2, rewardType3, chooseItemIndex);
    }

    /// <summary>
    /// 收益x时间，返回结果字符串
    /// </summary>
    public string GetTimeIncome(string icome, int time)
    {
        // BigInteger keeps the product from overflowing; e.g. "1200" and 30 give "36000". Parse
        // throws on a string that is not a plain integer, so the income passed in must be free of
        // unit suffixes.
        var incomeBig = BigInteger.Parse(icome);
        BigInteger timeBig = new BigInteger(time);
        incomeBig = incomeBig * timeBig;
        return incomeBig.ToString();
    }
    public string GetMaxCarIncom()
    {
        // Reads the car at CarCurrentMaxLv - 1, so levels count from 1, and turns its income and
        // unit into one string through Unit2String and CalculatorUtil.
        return CalculatorUtil.Addtion("0", Unit2String.UnitToString(GameControl.Instance.cars[ArchiveManager.CarCurrentMaxLv - 1].Income, Unit2String.UType(GameControl.Instance.cars[ArchiveManager.CarCurrentMaxLv - 1].IncomeUnit)));
    }

    /// <summary>
    /// 由于奖励打开宝箱动画后有碎片掉落动画。点击带走时延迟进场碎片
    /// </summary>
    public void DelayShow()
    {
        // Clones the main form's boss-battle end effect as a sibling of the template, centres the
        // clone and starts its fragment animation, leaving the template itself untouched.
        GameObject obj = Instantiate(MainUIForm.Current.m_goBossBattleEndEffect);
        obj.transform.SetParent(MainUIForm.Current.m_goBossBattleEndEffect.transform.parent);
        obj.SetActive(true);
        obj.transform.localPosition = Vector3.zero;
        obj.GetComponent<GetFragment>().Show();
    }

    public void SkinButtonClick(GameObject gameObject)
    {
        // Switches to the get window and clears the FixedUpdate timer so the automatic switch
        // doesn't repeat.
        InitWindow(GameWinType.GetWindow, PlayerController.Instance.CurrentBossType, GameEntry.OtherData.BossBattleIncomeCount);
        newTime = 0;
        goToGetWindow = false;
    }
    public void AdsButtonClick(GameObject gameObject)
    {
        //通过看广告领取奖励
        m_clickedAdmobButton = true;
        // Setting the flag makes CloseButtonClick grant all three chests instead of only the
        // picked one.
        fragmentCount = 1;
        BossBattleResultUIForm.Instance?.GetAllReward();

        Debug.LogError(string.Format("看广告获得三个碎片"));
    }
    public void CloseButtonClick()
    {
        //获得未点击广告的奖励
        if (!m_clickedAdmobButton)
        {

            // Without the ad only the picked chest pays: type 1 adds its value to diamonds,
            // anything else adds income times value to the coin string. Needs the lists filled by
            // the roll and a pick in 0 to 2, or the indexing throws.
            if (RewardTypeList[chooseItemIndex] == 1)
            {
                ArchiveManager.Diamonds += RewardValueList[chooseItemIndex];
                Debug.LogError($"添加钻石：{RewardValueList[chooseItemIndex]} ，{ArchiveManager.Diamonds}");
            }
            else
            {
                ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, GetTimeIncome(GetMaxCarIncom(), RewardValueList[chooseItemIndex]));
                Debug.LogError("添加金币：" + ArchiveManager.Coin + " ，" + GetTimeIncome(GetMaxCarIncom(), RewardValueList[chooseItemIndex]));
            }
        }
        else
        {
            Debug.LogError(string.Format("Value  1:{0}", OneValue));
            Debug.LogError(string.Format("Value  2:{0}", TwoValue));
            Debug.LogError(string.Format("Value  3:{0}", ThreeValue));
            // After the ad every chest pays the same way, and the flag is cleared for the next
            // win.
            for (int i = 0; i < 3; i++)
            {
                if (RewardTypeList[i] == 1)
                {
                    ArchiveManager.Diamonds += RewardValueList[i];
                    Debug.LogError($"{i}添加钻石：{RewardValueList[i]}");
                }
                else
                {
                    ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, GetTimeIncome(GetMaxCarIncom(), RewardValueList[i]));
                    Debug.LogError("添加金币：" + GetTimeIncome(GetMaxCarIncom(), RewardValueList[i]));
                }
            }
            m_clickedAdmobButton = false;
            Debug.LogError(string.Format("看广告获得全部奖励"));

        }
        // Fragments are granted on both paths before the boss scene is unloaded.
        MainUIForm.Current.CurrentDebris += GameEntry.OtherData.BossBattleIncomeCount;
        MainUIForm.Current.UpdateMoney();
        //看完奖励直接才 卸载三维场景
        DelayExcuteUnloadBossScene();
    }

    private void DelayExcuteUnloadBossScene()
    {
        MainUIForm.Current.UnLoadBossScene();
    }

    #endregion

    #region 领取界面获得的奖励显示
    /// <summary>
    /// 设置领取界面三个宝箱内容
    /// </summary>
    public void InitGetWindowInfo()
    {
        // Same layout as ShowRewardInfo: centre One, left Two, right Three.
        centerMoney.text = GetRewardTypeString(OneType, 0);
        centerIcon.sprite = GetSprite(OneType);
        leftMoney.text = GetRewardTypeString(TwoType, 1);
        leftIcon.sprite = GetSprite(TwoType);
        rightMoney.text = GetRewardTypeString(ThreeType, 2);
        rightIcon.sprite = GetSprite(ThreeType);
    }

    /// <summary>
    /// 获得该类型的钻石或金币图片
    /// </summary>
    /// <param name="bossRewardType"></param>
    /// <returns></returns>
    public Sprite GetSprite(int bossRewardType)
    {
        Sprite _sprite = null;
        // Codes follow RewardType, where Diamonds is 1 and CarTime 2, matching the type codes
        // rolled in ChooseButtonClick; any other code, including -1, returns null.
        if (bossRewardType == (int)RewardType.Diamonds)
        {
            string path = GameEntry.OtherData.GetAssetFromPath("MyAtlas/Ui/currency/ui_common_icon_diamond200");
            _sprite = GameEntry.OtherData.GetSpriteFromAsset(GameEntry.OtherData[path]);
        }
        else if (bossRewardType == (int)RewardType.CarTime)
        {
            string path = GameEntry.OtherData.GetAssetFromPath("MyAtlas/Ui/currency/ui_common_icon_coin200");
            _sprite = GameEntry.OtherData.GetSpriteFromAsset(GameEntry.OtherData[path]);
        }
        return _sprite;
    }

    /// <summary>
    /// Values 1 and 2 are the chest type codes; Coin (0) is never produced by the roll.
    /// </summary>
    public enum RewardType
    {
        Coin,
        Diamonds,
        CarTime
    }

    /// <summary>
    /// 根据奖励key转换对应
    /// </summary>
    public string GetRewardTypeString(int bossRewardType, int index)
    {
        // index chooses which value field to print (0 One, 1 Two, 2 Three), independent of
        // bossRewardType; a type other than 1 or 2, or an index outside 0 to 2, gives an empty
        // string.
        string str = "";
        if (bossRewardType == (int)RewardType.Diamonds)
        {
            //钻石
            if (index == 0)
            {
                str = OneValue.ToString();
                Debug.LogError(string.Format("0  {0}", OneValue));
            }
            else if (index == 1)
            {
                str = TwoValue.ToString();
                Debug.LogError(string.Format("1  {0}", TwoValue));
            }
            else if (index == 2)
            {
                str = ThreeValue.ToString();
                Debug.LogError(string.Format("2  {0}", ThreeValue));
            }
        }
        else if (bossRewardType == (int)RewardType.CarTime)
        {
            //时间
            if (index == 0)
            {
                str = TimePropManager.Instance.TimePropIncome(OneValue, true);
                Debug.LogError(string.Format("3  {0}", OneValue));
            }
            else if (index == 1)
            {
                str = TimePropManager.Instance.TimePropIncome(TwoValue, true);
                Debug.LogError(string.Format("4  {0}", TwoValue));
            }
            else if (index == 2)
            {
                str = TimePropManager.Instance.TimePropIncome(ThreeValue, true);
                Debug.LogError(string.Format("5  {0}", ThreeValue));
            }
        }
        return str;
    }

    /// <summary>
    /// 选择抽取奖励盒子时的显示
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isOpen"></param>
    public void ChangeBoxEff(int index, bool isOpen)
    {
        // Child 0 of the 3D rig holds the chests in pick order. Each chest has nine mesh parts
        // named 001 to 009, and the path is built as "00" plus i, so the loop can't pass 9 without
        // the names changing. Open uses boxMaterial1 and shows the opened-chest object; closed
        // uses boxMaterial2 and hides it.
        Transform parentT = threeDUI.transform.GetChild(0).GetChild(index);
        if (isOpen)
        {
            for (int i = 1; i <= 9; i++)
            {
                parentT.transform.Find($"xj_baoxiangdaiji/BOX_2/00{i}").GetComponent<MeshRenderer>().materials = boxMaterial1;
            }
        }
        else
        {
            for (int i = 1; i <= 9; i++)
            {
                parentT.transform.Find($"xj_baoxiangdaiji/BOX_2/00{i}").GetComponent<MeshRenderer>().materials = boxMaterial2;
            }
        }
        parentT.Find("xj_baoxiang").gameObject.SetActive(isOpen);
    }

    /// <summary>
    /// boss类型
    /// </summary>
    public enum BossType
    {
        /// <summary>
        /// The numeric value minus one is the row in the boss reward list; None (0) has no row.
        /// </summary>
        None,
        One,
        Two,
        Three
    }
    #endregion

    /// <summary>
    /// 防止重入
    /// </summary>
    private bool m_isShow = false;
}
