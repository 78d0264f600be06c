/*
 * Drives the base popup screen. It shows three technology upgrade rows with cost, buff and
 * progress bars, lets the player browse base levels 1 to 4 by buttons or vertical swipes, and
 * shows one airship model per browsed level on a 3D UI layer. Start wires the buttons, builds the
 * airships and subscribes to base events. Init is called from outside; it picks Skill, CountDowm
 * or Landing from BaseSystem's cooldown and landing flag, then plays the opening tweens. The
 * shared BaseUpgradeAdmobType flags halve a row's cost in both RefreshTechnologyInformation and
 * LateUpdate, and Hiding clears them. Upgrade clicks go out as events, and the
 * EID_BasesystemUpgradeSucceed handlers redraw the bars and reset the browsed level.
 */
using DG.Tweening;
using GameMain;
using SUIFW;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseViewUIForm : BaseUIForm
{
    /// <summary>
    /// Awake stores the first instance created here, and Current returns it so other forms can call
    /// back into this one.
    /// </summary>
    private static BaseViewUIForm _instance;

    /// <summary>
    /// Screen phase. OnCountDown advances it by adding one, so it relies on the declaration order
    /// Skill, CountDowm, Landing.
    /// </summary>
    private enum VIewState
    {
        Skill,
        CountDowm,
        Landing
    }

    /// <summary>
    /// One arrow per technology row; RefreshTechnologyInformation hides a row's arrow once that
    /// technology reaches level 20.
    /// </summary>
    public GameObject[] m_goArrows;
    public GameObject m_goBaselv;

    /// <summary>
    /// Locked-level tips indexed by browsed level minus two, so BottomMove shows entry 1 when level
    /// 3 is browsed above the current base level.
    /// </summary>
    public GameObject[] m_goUnlockBaseTip;

    /// <summary>
    /// Three discount buttons; Awake wires entries 0, 1 and 2 to the Skill0, Skill1 and Skill2 ad
    /// handlers.
    /// </summary>
    public Button[] m_btnDiscounts;

    /// <summary>
    /// Upgrade effects; ShowUpgradeEffect and OnDisable use only the first three.
    /// </summary>
    public GameObject[] m_goEffects;

    public Slider m_sliderCDTime;

    /// <summary>
    /// Starts as Skill in Awake; changed later by Init, OnLanding, ShowLoadingState and
    /// OnCountDown.
    /// </summary>
    private VIewState state;
    public static BaseViewUIForm Current => _instance;

    /// <summary>
    /// Filled by InitAirShip; entry i is expected to be the model for base level i + 1, which
    /// SetAirship relies on.
    /// </summary>
    public List<GameObject> AirShips = new List<GameObject>();

    public GameObject allBtn;
    public Button returnBtn;
    public Button upgradeBtn;
    public Text upgradeText;
    public GameObject upLock;
    public Button topBtn;
    public Button bottomBtn;
    public Button rightBtn;
    public GameObject skillView;
    public Transform bg;
    public List<Transform> skills;
    public List<Text> names;
    public List<Text> skill;
    public List<Image> bars;
    public List<GameObject> fulls;
    public List<Button> upBtns;
    public List<BoxCollider> upBtnBoxs;
    public List<Image> btnImages;
    public List<Text> moneys;
    public Sprite canUp;
    public Sprite dontUp;
    public Transform countDowm;
    public Transform bar;
    public Transform barRight;
    public Text countDowmText;

    /// <summary>
    /// Number of ShowBar calls that found a full bar since the last reset; Full unlocks the base
    /// upgrade when it reaches 3.
    /// </summary>
    private int fullCount;
    /// <summary>
    /// Read from the DBtn on zeroBtn in Start; Zero uses it to look up the diamond price in
    /// GameControl's buttonInfos.
    /// </summary>
    private int zeroBtnId;

    public int cdTime;
    public Button adBtn;
    public Button zeroBtn;

    /// <summary>
    /// Base level being browsed, from 1 to 4. Downward moves stop at the current base level, so
    /// only that level and higher ones are ever shown.
    /// </summary>
    private int index = 0;

    /// <summary>
    /// Skill panel positions: on screen at pos1 and pushed 720 units right at pos2; SkillViewTween
    /// slides between them.
    /// </summary>
    private Vector3 skillPos1 = new Vector3(0, 0, 0);
    private Vector3 skillPos2 = new Vector3(720, 0, 0);
    /// <summary>
    /// Countdown panel positions; Init parks the panel at pos2, 720 units left, before deciding
    /// whether to show it.
    /// </summary>
    private Vector3 countDowmPos1 = new Vector3(13, -95, 0);
    private Vector3 countDowmPos2 = new Vector3(-720, -95, 0);

    public RawImage uibg;
    public Transform threeDUI;
    /// <summary>
    /// Found by tag in OnEnable. Start reparents threeDUI under this camera's parent, which works
    /// because Unity runs OnEnable before Start.
    /// </summary>
    private Camera _camera;

    public Button landingBtn;

    public Transform lockLvTips;
    public Text lvText;
    /// <summary>
    /// Cost labels: entries 0 to 2 belong to the technology rows, and entry 3 holds the base
    /// upgrade cost written by Full and LaterUpgradeReNewBar.
    /// </summary>
    public Text[] costText;
    /// <summary>
    /// Per-row label showing the buff of the next level; it is cleared at level 20.
    /// </summary>
    public Text[] m_txtBuffs1;
    /// <summary>
    /// Pointer positions at press and release, compared in Update to detect a vertical swipe.
    /// </summary>
    private Vector3 oldPos;
    private Vector3 newPos;

    public GameObject showShip;

    /// <summary>
    /// Top and down hints. BottomMove hides the down hint at level 4 and the top hint at the
    /// current base level.
    /// </summary>
    public GameObject m_goTop;
    public GameObject m_goDown;

    private BaseViewUIForm() { }

    private void Awake()
    {
        // Only the first instance becomes Current; any later one keeps running but cannot be
        // reached through it.
        if (_instance == null)
        {
            _instance = this;
        }
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        // Browsing starts at the current base level; Display resets it the same way each time the
        // form is shown.
        index = BaseSystem.Instance.currentBaseLv;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        state = VIewState.Skill;
        // Level 1 has no lower level to move to, so the top button starts hidden; Update keeps it
        // in step afterwards.
        if (index == 1)
        {
            topBtn.gameObject.SetActive(false);
        }
        m_btnDiscounts[0].onClick.AddListener(OnClickedSkill0AdmobButton);
        m_btnDiscounts[1].onClick.AddListener(OnClickedSkill1AdmobButton);
        m_btnDiscounts[2].onClick.AddListener(OnClickedSkill2AdmobButton);
    }

    // Start is called before the first frame update
    private void Start()
    {
        lockLvTips.gameObject.SetActive(false);
        UtilsUGUI.SetOnClick(upgradeBtn.gameObject, delegate (GameObject go)
        {
            UpGrade();
        });
        UtilsUGUI.SetOnClick(topBtn.gameObject, delegate (GameObject go)
        {
                Top();
        });
        UtilsUGUI.SetOnClick(bottomBtn.gameObject, delegate (GameObject go)
        {
                Bottom();
        });
        UtilsUGUI.SetOnClick(rightBtn.gameObject, delegate (GameObject go)
        {
            Rigth();
        });
        UtilsUGUI.SetOnClick(adBtn.gameObject, delegate (GameObject go)
        {
            Ad();
        });
        UtilsUGUI.SetOnClick(zeroBtn.gameObject, delegate (GameObject go)
        {
            Zero();
        });
        UtilsUGUI.SetOnClick(landingBtn.gameObject, delegate (GameObject go)
        {
            OnLanding();
        });
        // The return button and the framework's closeEvent share the same closing animation.
        UtilsUGUI.SetOnClick(returnBtn.gameObject, ReturnMainUI);
        closeEvent = ReturnMainUI;

        //逻辑相关
        zeroBtnId = zeroBtn.GetComponent<DBtn>().id;
        RefreshTechnologyInformation();
        for (int i = 0; i < upBtns.Count; i++)
        {
            // Copied on each pass so every click closure gets its own row id; capturing i would
            // give every button the value i has after the loop.
            int id = i;
            ShowBar(id);
            UtilsUGUI.SetOnClick(upBtns[i].gameObject, delegate (GameObject go)
              {
                  UpdateBar(id);
              });
        }

        upLock.GetComponent<Button>().onClick.AddListener(OnClickedUpLockButton);
        // The 3D scene is rendered into MainUIForm's render texture and shown here as the
        // background.
        uibg.texture = MainUIForm.Current.renderTexture;
        // Relies on _camera having been set in OnEnable, which runs first.
        threeDUI.SetParent(_camera.transform.parent);
        threeDUI.localPosition = Vector3.zero;
        threeDUI.localScale = Vector3.one;
        // The subscriptions last until OnDestroy; OnDisable does not remove them.
        AddEventListener();

        // Airships are built once here, after OnEnable has already run its hide loop, so on the
        // first open that loop finds an empty list.
        InitAirShip();
    }

    private void OnEnable()
    {
        BaseEffectController.Instance?.ShowOrHideEffect0(true);
        // The camera is looked up on every enable. Its sibling MainUIForm3DUI is swapped out for
        // this form's threeDUI, and OnDisable swaps them back.
        _camera = GameObject.FindGameObjectWithTag("_3DUICamera").GetComponent<Camera>();
        _camera.transform.parent.Find("MainUIForm3DUI").gameObject.SetActive(false);
        threeDUI.gameObject.SetActive(true);

        // All airships start hidden; Init's coroutine or a level move later reveals the one for
        // the browsed level.
        if (AirShips.Count > 0)
        {
            for (int i = 0; i < AirShips.Count; i++)
            {
                AirShips[i].gameObject.SetActive(false);
            }
        }
        // Rows are redrawn on each enable, so costs reflect the coins and discounts at that
        // moment.
        RefreshTechnologyInformation();
    }


    /// <summary>
    /// Records Skill0 as the clicked discount type in OtherFrameWorkDataComponent before passing
    /// this form to the ad component.
    /// </summary>
    public void OnClickedSkill0AdmobButton()
    {
        GameMain.OtherFrameWorkDataComponent.CurrentClickedAdmobType = GameMain.BaseUpgradeAdmob.Skill0;
        GameMain.GameEntry.MyAdmobComponent.OnClickedRewardBasedVideoAdmobDiscountButton(this);
    }

    public void OnClickedSkill1AdmobButton()
    {
        GameMain.OtherFrameWorkDataComponent.CurrentClickedAdmobType = GameMain.BaseUpgradeAdmob.Skill1;
        GameMain.GameEntry.MyAdmobComponent.OnClickedRewardBasedVideoAdmobDiscountButton(this);

    }
    public void OnClickedSkill2AdmobButton()
    {
        GameMain.OtherFrameWorkDataComponent.CurrentClickedAdmobType = GameMain.BaseUpgradeAdmob.Skill2;
        GameMain.GameEntry.MyAdmobComponent.OnClickedRewardBasedVideoAdmobDiscountButton(this);
      
    }

    /// <summary>
    /// Adds the discount as a bit flag, so several rows can be discounted at once; each set bit
    /// halves that row's cost until Hiding clears the flags. Example: Skill0 and then Skill2 leave
    /// both bits set and halve rows 0 and 2.
    /// </summary>
    public void ExcuteClickedDiscountUpgradeButton(BaseUpgradeAdmob admob)
    {
        GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType |= admob;
        RefreshTechnologyInformation();
    }


    public void OnClickedUpLockButton()
    {
        GameTipUIForm.Instance.ShowTip(BaseSystem.Instance.TipSettingList[17].type, BaseSystem.Instance.TipSettingList[17].display, 2f);
    }


    /// <summary>
    /// The top hint and the unlock tips are hidden here because BottomMove may have left them on
    /// during an earlier visit.
    /// </summary>
    public override void Display()
    {
        base.Display();
        GameMain.OtherFrameWorkDataComponent.CurrentClickedAdmobType = GameMain.BaseUpgradeAdmob.Null;
        m_goTop.SetActive(false);
        for (int i = 0; i < m_goUnlockBaseTip.Length; i++)
        {
            m_goUnlockBaseTip[i].SetActive(false);
        }
  
        index = BaseSystem.Instance.currentBaseLv;
    }

    /// <summary>
    /// Both ad types are cleared on hide, so a granted discount lasts only while this form stays
    /// open.
    /// </summary>
    public override void Hiding()
    {
        base.Hiding();
        GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType = GameMain.BaseUpgradeAdmob.Null;
        GameMain.OtherFrameWorkDataComponent.CurrentClickedAdmobType = GameMain.BaseUpgradeAdmob.Null;
        MainUIForm.Current.ShowOrHideTop = true;
    }


    /// <summary>
    /// Picks the phase from BaseSystem, then plays the opening animation. A running cooldown gives
    /// CountDowm. No cooldown with the landing button not yet pressed gives Landing and shows that
    /// button. Otherwise the state from earlier calls is kept, which is Skill after Awake or
    /// OnLanding.
    /// </summary>
    public void Init()
    {
        if (BaseSystem.Instance.CurrentBaseUpgradeCDTime > 0)
        {
            state = VIewState.CountDowm;
        }

        if (!BaseSystem.Instance.IsClickedLandingButton && BaseSystem.Instance.CurrentBaseUpgradeCDTime <= 0)
        {
            state = VIewState.Landing;
            ShowLandingButton(true);
        }
        // The form starts at zero scale with both panels off screen, so the sequence scales it to
        // 1 over 0.25 s and can then slide the skill panel in.
        transform.localScale = Vector3.zero;
        skillView.transform.localPosition = skillPos2;
        countDowm.localPosition = countDowmPos2;
        Sequence s = DOTween.Sequence();
        s.Append(transform.DOScale(1, 0.25f));
        allBtn.gameObject.SetActive(true);
        switch (state)
        {
            case VIewState.Skill:
                // The panel slides in only when the current base level is being viewed; otherwise
                // the tween slides it out and deactivates it.
                s.Append(SkillViewTween(index == BaseSystem.Instance.currentBaseLv));
                // The coroutine waits 0.25 s, the length of the scale tween, before it shows the
                // airship.
                StartCoroutine(_SetAirship());

                break;
            case VIewState.Landing:
                StartCoroutine(_SetAirship());
                break;
            default:
                break;
        }

        // During a cooldown the countdown panel replaces the skill panel and all buttons are
        // hidden. The countdown is started only when BaseSystem reports that the upgrade is not
        // already running.
        if (BaseSystem.Instance.CurrentBaseUpgradeCDTime > 0)
        {
            skillView.gameObject.SetActive(false);
            countDowm.gameObject.SetActive(true);
            countDowm.localScale = Vector3.one;
            countDowm.localPosition = Vector3.zero;
            allBtn.gameObject.SetActive(false);
            if (!BaseSystem.Instance.IsExcuteBaseUpgrade)
            {
                BaseSystem.Instance.StartCountDownBaseUpgrade();
            }
        }
    }
    /// <summary>
    /// Hides the first three effects, then restarts the chosen one. The coroutine is started by its
    /// name, so renaming ShowEffect2 breaks this call without a compile error.
    /// </summary>
    public void ShowUpgradeEffect(int index)
    { 
        for (int i = 0; i < 3; i++)
        {
            m_goEffects[i].SetActive(false);
        }
       StartCoroutine("ShowEffect2", m_goEffects[index]);
    }

    /// <summary>
    /// Switches the object off for one frame and then back on, so its enable-driven behaviour
    /// starts again even if it was already active; after 2 seconds it is hidden again.
    /// </summary>
    private IEnumerator ShowEffect2(GameObject go)
    {
        go.SetActive(false);
        yield return 0;
        go.SetActive(true);
        yield return new WaitForSeconds(2);
        go.SetActive(false);
    }

    private void Update()
    {
        // While BaseSystem runs the upgrade, all of this frame's bar, button and swipe handling is
        // skipped.
        if (BaseSystem.Instance.IsExcuteBaseUpgrade)
        {
            return;
        }
        if (countDowm.gameObject.activeSelf)
        {
            // Keeps the bar's right cap at the fill edge: x = 391 * scale - 187.5. Scale 0 gives
            // -187.5, scale 0.5 gives 8, and scale 1 gives 203.5.
            barRight.transform.localPosition = new Vector3(391 * bar.transform.localScale.x - 187.5f, 0, 0);
        }
        if (index != 1 && !topBtn.gameObject.activeSelf)
        {
            topBtn.gameObject.SetActive(true);
        }
        else if (index == 1 && topBtn.gameObject.activeSelf)
        {
            topBtn.gameObject.SetActive(false);
        }
        // Swipe detection: a vertical move of more than a tenth of the screen height between press
        // and release changes the level. Screen.height / 10 is integer division, so on a
        // 1920-pixel screen the move must exceed 192 pixels.
        if (Input.GetMouseButtonDown(0))
        {
            oldPos = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // During the guide, releases are ignored, but the press position above is still
            // recorded.
            if (GuideManager.instance.IsGuiding)
            {
                return;
            }
            newPos = Input.mousePosition;
            // Screen y grows upward, so dragging up moves to the next level as Bottom does, and
            // dragging down moves back as Top does.
            if (newPos.y - oldPos.y > Screen.height / 10)
            {
                if (index < 4)
                {
                    index++;
                    BottomMove();
                }
            }
            else if (newPos.y - oldPos.y < -Screen.height / 10)
            {
                if (index == 1)
                {
                    return;
                }
                if (index == BaseSystem.Instance.currentBaseLv)
                {
                    return;
                }
                index--;
                // Returning to level 1 uses TopMove; any other level goes through BottomMove,
                // which also handles the tips for levels above the current one.
                if (index == 1)
                {
                    TopMove();
                }
                else
                {
                    BottomMove();
                }
            }
        }
        // Editor-only shortcut that triggers the base upgrade with the A key.
        if (Input.GetKeyDown(KeyCode.A) && Application.isEditor)
        {
            UpGrade();
        }
    }

    /// <summary>
    /// If the skill panel is showing, it slides out first; then the form scales to zero over 0.25
    /// s. The form closes only in the final callback, after both tweens.
    /// </summary>
    private void ReturnMainUI(GameObject gameObject)
    {
        Sequence s = DOTween.Sequence();
        if (skillView.activeSelf)
        {
            s.Append(SkillViewTween(false));
        }
        s.Append(transform.DOScale(0, 0.25f)).AppendCallback(() =>
          {
              CloseUIForm();
          });


    }

    /// <summary>
    /// The upgrade is carried out by the listeners of EID_BasesystemUpgrade, with the current base
    /// level sent as the argument.
    /// </summary>
    private void UpGrade()
    {
        Debug.LogError("升级基地");
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_BasesystemUpgrade, new object[] { BaseSystem.Instance.currentBaseLv });
        MainUIForm.Current?.UpdateMoney();
    }

    /// <summary>
    /// Moves one level down. It stops at level 1 and at the current base level, so levels below the
    /// current one are never shown.
    /// </summary>
    private void Top()
    {
        if (index == 1)
        {
            return;
        }
        if (index == BaseSystem.Instance.currentBaseLv)
        {
            return;
        }
        index--;
        if (index == 1)
        {
            TopMove();
        }
        else
        {
            BottomMove();
        }
    }

    /// <summary>
    /// Moves one level up, capped at 4.
    /// </summary>
    private void Bottom()
    {
        if (index == 4)
        {
            return;
        }
        index++;
        BottomMove();
    }

    /// <summary>
    /// Opens the details form for the browsed level, passing index - 1 as the zero-based level.
    /// </summary>
    private void Rigth()
    {
        Debug.LogError("详情");
        OpenUIForm("BaseLvUIForm");
        BaseLvUIForm.Current?.Init(index - 1);
    }

    private void Ad()
    {
        TimerCtrl.Instance.AddTimer("base_up_time", -30);

    }

    /// <summary>
    /// Pays diamonds to end the cooldown at once. Example: with 50 diamonds and a price of 30, the
    /// balance becomes 20 and CurrentBaseUpgradeCDTime is set to 0. With 20 diamonds the VIP form
    /// opens instead and nothing is spent. The price is compared as read but truncated to int when
    /// it is subtracted.
    /// </summary>
    private void Zero()
    {
        if (ArchiveManager.Diamonds >= GameControl.Instance.buttonInfos[zeroBtnId].diamonds)
        {
            ArchiveManager.Diamonds -= (int)GameControl.Instance.buttonInfos[zeroBtnId].diamonds;
            MainUIForm.Current.UpdateMoney();
            BaseSystem.Instance.CurrentBaseUpgradeCDTime = 0;
        }
        else
        {
            MainUIForm.Current.OpenVip();
        }

        
    }

    /// <summary>
    /// Completes the landing step. The flag is set first so that Init below does not choose Landing
    /// again. The succeed event also reaches this form's ShowLoadingState, which sets Landing;
    /// state is set to Skill after the dispatch so that Init takes the Skill branch when the
    /// handlers run during the dispatch.
    /// </summary>
    private void OnLanding()
    {
        BaseSystem.Instance.IsClickedLandingButton = true;
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_BasesystemUpgradeSucceed, new object[] { BaseSystem.Instance.currentBaseLv });
        state = VIewState.Skill;
        Init();
        BaseEffectController.Instance?.ShowBaseUpgrade();
        GameTipUIForm.Instance.ShowTip(BaseSystem.Instance.TipSettingList[9].type, BaseSystem.Instance.TipSettingList[9].display, 2f);
        DelayPlaySound();
        ShowLandingButton(false);
    }

    private void DelayPlaySound()
    {
        StartCoroutine("DelayBroadcast");
    }

    private IEnumerator DelayBroadcast()
    {
        yield return new WaitForSeconds(0.08f);
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_UISound, new object[] { 10009 });
    }

    public void ShowLandingButton(bool value)
    {
        if (value)
        {
            landingBtn.gameObject.SetActive(true);
        }
        else
        {

            landingBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sends the upgrade request for row id, then redraws that bar and all rows. The bar reads
    /// BaseSystem's levels, so it shows the new value only if the event has been handled before
    /// ShowBar runs.
    /// </summary>
    private void UpdateBar(int id)
    {
        NotificationToSystemCenter(id);
        ShowBar(id);
        RefreshTechnologyInformation();
    }

    /// <summary>
    /// Sets the bar from TechnologyProgress. A full bar hides the row's upgrade button and is
    /// counted toward the base unlock in Full. The star count is then recomputed from the first
    /// three bars and sent to BaseEffectController; for example, two full bars show two stars.
    /// </summary>
    private void ShowBar(int index)
    {
        bars[index].fillAmount = TechnologyProgress(index);
        // An exact comparison works here because a level equal to the limit gives exactly 1.
        if (bars[index].fillAmount == 1)
        {
            upBtns[index].gameObject.SetActive(false);
            Full();
        }
        int starCount = 0;
        for (int i = 0; i < 3; i++)
        {
            if (bars[i].fillAmount == 1)
            {
                starCount++;
            }
        }
        BaseEffectController.Instance.ShowOrHideStar(true, starCount);
    }

    /// <summary>
    /// Every frame this recolours the upgrade buttons: green when CompareCoin says the cost, halved
    /// if discounted, is affordable, and blue otherwise. Rows are read as TechnologyType i + 1, so
    /// the dictionary keys must run from 1 to Count, and upBtns needs at least Count entries.
    /// </summary>
    private void LateUpdate()
    {
        Dictionary<TechnologyType, TechnologyNode> dic = TechnologySystem.Instance.TechnologySets;
        for (int i = 0; i < dic.Count; i++)
        {
            TechnologyType techType = (TechnologyType)(i + 1);
            TechnologyNode node = dic[techType];
            double consume = node.techNodeData.Consume;
            // A set discount bit halves only its own row: Skill0 row 0, Skill1 row 1, Skill2 row
            // 2. For example, a cost of 800 becomes 400.
            if ((GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType & GameMain.BaseUpgradeAdmob.Skill0) != 0 && i == 0)
            {
                consume *= 0.5f;
            }
            else if ((GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType & GameMain.BaseUpgradeAdmob.Skill1) != 0 && i == 1)
            {
                consume *= 0.5f;
            }
            else if ((GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType & GameMain.BaseUpgradeAdmob.Skill2) != 0 && i == 2)
            {
                consume *= 0.5f;
            }

            // The cost is formatted with the node's unit and passed as a string to CompareCoin,
            // which checks it against the player's coins.
            string c = Unit2String.UnitToString(consume, Unit2String.UType(node.techNodeData.IncomeUnit));
            if (!GameMain.GameEntry.OtherData.CompareCoin(c))
            {
                upBtns[i].GetComponent<Image>().sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData["ui_shop_button_blue"]);
            }
            else
            {
                upBtns[i].GetComponent<Image>().sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData["ui_shop_button_green"]);
            }
        }
    }

    /// <summary>
    /// Redraws every technology row: level, current and next buff, arrow, affordability sprite and
    /// cost. All discount badges are hidden first and then shown again for each row whose discount
    /// bit is set, so after each call the badges match the flags.
    /// </summary>
    private void RefreshTechnologyInformation()
    {
        if (BaseAdmobController.Instance != null)
        {
            for (int i = 0; i < BaseAdmobController.Instance.m_goDiscounts.Length; i++)
            {
                BaseAdmobController.Instance.m_goDiscounts[i].SetActive(false);
            }
        }
        // Updates the next-level configuration before each node's cost and buff are read below.
        TechnologySystem.Instance?.UpdateNextLevelTechnologySysConfiguration();
        Dictionary<TechnologyType, TechnologyNode> dic = TechnologySystem.Instance.TechnologySets;
        for (int i = 0; i < dic.Count; i++)
        {
            TechnologyType techType = (TechnologyType)(i + 1);
            TechnologyNode node = dic[techType];
            double consume = node.techNodeData.Consume;
            if ((GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType & GameMain.BaseUpgradeAdmob.Skill0) != 0 && i == 0)
            {
                consume *= 0.5f;
                if (BaseAdmobController.Instance != null)
                {
                    BaseAdmobController.Instance.m_goDiscounts[0].SetActive(true);
                }
            }
            else if ((GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType & GameMain.BaseUpgradeAdmob.Skill1) != 0 && i == 1)
            {
                consume *= 0.5f;
                if (BaseAdmobController.Instance != null)
                {
                    BaseAdmobController.Instance.m_goDiscounts[1].SetActive(true);
                }
            }
            else if ((GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType & GameMain.BaseUpgradeAdmob.Skill2) != 0 && i == 2)
            {
                consume *= 0.5f;
                if (BaseAdmobController.Instance != null)
                {
                    BaseAdmobController.Instance.m_goDiscounts[2].SetActive(true);
                }
            }

            string c = Unit2String.UnitToString(consume, Unit2String.UType(node.techNodeData.IncomeUnit));

            names[i].text = node.techNodeData.Level.ToString();
            m_goArrows[i].gameObject.SetActive(true);
            // Level 0 has no buff yet, so the row shows 0.
            if (node.techNodeData.Level == 0)
            {
                skill[i].text = "0";
            }
            else
            {
                // This local hides the field of the same name; the field itself is not changed
                // here.
                int index = (int)node.techNodeData.Level;
               // The buff table holds 21 entries per technology, read at level + 21 * row - 1; for
               // example, row 2 at level 5 reads entry 46. Values are divided by 100 to give a
               // percentage, so 1250 shows 12.5%.
               skill[i].text = (TechnologySystem.Instance.TechDataConfigInfo[index + 21 * i - 1].Buff / 100f) + "%" + (node.techNodeData.Level == 20 ? "%" : "");
            }
            // Level 20 is the cap: below it the next buff and the arrow are shown, and at it both
            // are removed.
            if (node.techNodeData.Level < 20)
            {
                m_txtBuffs1[i].text = (dic[techType].techNodeData.Buff / 100).ToString("0") + "%";
            }
            else
            {
                m_txtBuffs1[i].text = "";
                m_goArrows[i].gameObject.SetActive(false);
            }
            if (!GameMain.GameEntry.OtherData.CompareCoin(c))
            {
                upBtns[i].GetComponent<Image>().sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData["ui_shop_button_blue"]);
                Debug.LogError("买不起 " + c);

            }
            else
            {

                upBtns[i].GetComponent<Image>().sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData["ui_shop_button_green"]);
            }
            costText[i].text = Unit2String.StringToUnit(c, false);
            MainUIForm.Current.UpdateIncomeInfo();
            MainUIForm.Current.UpdateMoney();
        }
    }

    /// <summary>
    /// Handler for EID_BasesystemUpgradeSucceed. It redraws every bar, shows every upgrade button
    /// again, locks the base upgrade and writes the new base upgrade cost into costText[3].
    /// </summary>
    public void LaterUpgradeReNewBar(CoreEvent coreEvent)
    {
        Debug.LogError("升级基地后更新科技读条");
        int techCount = TechnologySystem.Instance.TechnologySets.Keys.Count;
        for (int i = 0; i < techCount; i++)
        {
            ShowBar(i);
            upBtns[i].gameObject.SetActive(true);
        }
        // Reset after the loop above, so any increments Full made during that redraw do not count
        // toward the unlock.
        fullCount = 0;
        upLock.SetActive(true);
        upgradeBtn.gameObject.SetActive(false);
        string c = Unit2String.UnitToString(BaseSystem.Instance.baseSysData.Consume, Unit2String.UType(BaseSystem.Instance.baseSysData.CoinUnit));
        costText[3].text = Unit2String.StringToUnit(c, false);
    }

    private void NotificationToSystemCenter(int id)
    {
        // Sends the tech type and its level as they were before the upgrade; the system handles
        // EID_TechnologyUpgrade.
        int level = (int)TechnologySystem.Instance.TechnologySets[(TechnologyType)(id + 1)].techNodeData.Level;
        object[] objs = new object[] { (TechnologyType)(id + 1), level };
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_TechnologyUpgrade, objs);
        MainUIForm.Current?.UpdateMoney();
    }

    /// <summary>
    /// Shows progress over the last five levels below the limit, as 1 - (limit - level) / 5.
    /// Example: limit 10 and level 7 give 0.4, and level 10 gives 1. A level more than five below
    /// the limit gives a negative value.
    /// </summary>
    private float TechnologyProgress(int type)
    {
        Debug.Log("科技类型   " + type);
        float H = BaseSystem.Instance.currentTechnologiesLevel[type];
        float H2 = BaseSystem.Instance.currentTechLevelLimit;
        return 1 - (H2 - H) / 5f;
    }

    /// <summary>
    /// Called once for each full bar that is seen. At 3, the base upgrade button replaces the lock,
    /// unless BaseLevel is already 4 or higher, in which case the lock stays.
    /// </summary>
    private void Full()
    {
        fullCount++;

        if (fullCount == 3)
        {
            if (BaseSystem.Instance.baseSysData.BaseLevel < 4d)
            {
                upLock.SetActive(false);
                upgradeBtn.gameObject.SetActive(true);
            }
            else
            {
                upLock.SetActive(true);
                upgradeBtn.gameObject.SetActive(false);
            }
        }
        // The base upgrade cost text is refreshed on every call, whatever the count.
        string c = Unit2String.UnitToString(BaseSystem.Instance.baseSysData.Consume, Unit2String.UType(BaseSystem.Instance.baseSysData.CoinUnit));
        costText[3].text = Unit2String.StringToUnit(c, false);
    }

    /// <summary>
    /// Slides the skill panel in when flag is true and out otherwise; the out tween deactivates the
    /// panel when it finishes. At base level 4 the down hint is hidden as the panel slides in. The
    /// tween is returned so callers can append it to a sequence.
    /// </summary>
    private Tween SkillViewTween(bool flag)
    {
        Tween t;
        if (flag)
        {
            skillView.SetActive(true);
            if (BaseSystem.Instance.currentBaseLv == 4)
            {
                m_goDown?.SetActive(false);
            }
            t = skillView.transform.DOLocalMove(skillPos1, 0.25f);
        }
        else
        {
            t = skillView.transform.DOLocalMove(skillPos2, 0.25f).OnComplete(() =>
            {
                skillView.SetActive(false);
            });
        }
        return t;
    }

    private Tween CountDowmTween(bool flag)
    {
        return null;
        
    }

    /// <summary>
    /// Reports upgrade success with the current base level; on this form the event reaches
    /// LaterUpgradeReNewBar and ShowLoadingState.
    /// </summary>
    public void CountDowmTime()
    {
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_BasesystemUpgradeSucceed, new object[] { BaseSystem.Instance.currentBaseLv });
    }

    /// <summary>
    /// Shows level 1 after a downward move. The details form gets the zero-based level, the unlock
    /// tips and top hint are hidden, and the lock tip shrinks away. In Skill state the skill panel
    /// also slides in or out, but only inside the SetAirship callback, which runs only when another
    /// airship gets hidden.
    /// </summary>
    private void TopMove()
    {
        Debug.LogError(string.Format("TopMove    {0}", index));
        BaseLvUIForm.Current?.UpdateUIForm(index - 1);
        for (int i = 0; i < m_goUnlockBaseTip.Length; i++)
        {
            m_goUnlockBaseTip[i].SetActive(false);
        }
        if (index == BaseSystem.Instance.currentBaseLv)
        {
            Debug.LogError("--------------------------");
        }
        m_goTop.SetActive(false);
        m_goBaselv.SetActive(true);

        switch (state)
        {
            case VIewState.Skill:
                lockLvTips.DOScale(0, 0.25f);
                SetAirship(
                  () =>
                  {
                      SkillViewTween(index == BaseSystem.Instance.currentBaseLv);
                      if (lockLvTips.gameObject.activeSelf)
                      {
                          lockLvTips.gameObject.SetActive(false);
                      }
                  }
               );
                break;
            case VIewState.CountDowm:
                lockLvTips.DOScale(0, 0.25f);
                SetAirship(() =>
                {
                    if (lockLvTips.gameObject.activeSelf)
                    {
                        lockLvTips.gameObject.SetActive(false);
                    }
                });
                break;
            case VIewState.Landing:
                lockLvTips.DOScale(0, 0.25f);
                SetAirship(() =>
                {
                    if (lockLvTips.gameObject.activeSelf)
                    {
                        lockLvTips.gameObject.SetActive(false);
                    }
                });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows the browsed level after a move. It updates the level label and the details form and
    /// sets the hints. For a level above the current base it closes the details form, hides the
    /// base level panel and shows that level's unlock tip. The lock tip is collapsed at once and
    /// scaled back in by OnTriggerLvTips once SetAirship swaps ships.
    /// </summary>
    private void BottomMove()
    {

        if (index == BaseSystem.Instance.currentBaseLv)
        {
            Debug.LogError("--------------------------");
        }
        lvText.text = "LV:" + index;
        lockLvTips.localScale = Vector3.zero;
        Debug.LogError(string.Format("BottomMove {0}", index));
        BaseLvUIForm.Current?.UpdateUIForm(index - 1);
        m_goDown?.SetActive(index != 4);
        m_goTop?.SetActive(index != BaseSystem.Instance.currentBaseLv);
        for (int i = 0; i < m_goUnlockBaseTip.Length; i++)
        {
            m_goUnlockBaseTip[i].SetActive(false);
        }
        if (index > BaseSystem.Instance.currentBaseLv)
        {
            if (BaseLvUIForm.Current != null && BaseLvUIForm.Current.isActiveAndEnabled)
            {
                BaseLvUIForm.Current?.Cloce(null);
            }
          
            m_goBaselv.SetActive(false);
            // Example: browsing level 4 with a current level of 2 shows tip entry 2.
            m_goUnlockBaseTip[index - 2].SetActive(true);
        }
        else
        {
            m_goBaselv.SetActive(true);
        }

        switch (state)
        {
            case VIewState.Skill:
                // The skill panel is visible only at the current base level.
                SkillViewTween(index == BaseSystem.Instance.currentBaseLv);
                SetAirship(() =>
                {
                    OnTriggerLvTips();
                }
                );
                break;
            case VIewState.CountDowm:
                SetAirship(() =>
                {
                    OnTriggerLvTips();
                });
                break;
            case VIewState.Landing:
                SetAirship(() =>
                {
                    OnTriggerLvTips();
                });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The lock tip appears only for levels above the current base level, growing over 0.25 s from
    /// the zero scale that BottomMove set.
    /// </summary>
    private void OnTriggerLvTips()
    {
        if (index <= BaseSystem.Instance.currentBaseLv)
        {
            lockLvTips.gameObject.SetActive(false);
            return;
        }
        else
        {
            lockLvTips.gameObject.SetActive(true);
            lockLvTips.DOScale(1, 0.25f);
        }
    }

    /// <summary>
    /// Undoes OnEnable: the main form's 3D UI returns, and this form's effects and stars are turned
    /// off.
    /// </summary>
    private void OnDisable()
    {
        threeDUI.gameObject.SetActive(false);
        _camera.transform.parent.Find("MainUIForm3DUI").gameObject.SetActive(true);
        BaseEffectController.Instance?.ShowOrHideEffect0(false);
        BaseEffectController.Instance?.ShowOrHideStar(false, 0);
        for (int i = 0; i < 3; i++)
        {
            m_goEffects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Loads airship_001 to airship_004 from OtherData and instantiates each one, hidden, under
    /// showShip's parent on the UI layer. A missing asset is skipped, which shifts later ships down
    /// one slot in the list, so they no longer match index - 1.
    /// </summary>
    private void InitAirShip()
    {
        for (int i = 0; i < 4; i++)
        {
            string name = "airship_00" + (i + 1);
            if (GameEntry.OtherData[name] != null)
            {
                GameObject ship = Instantiate(GameEntry.OtherData[name] as GameObject);
                ship.transform.SetParent(showShip.transform.parent);
                ship.transform.localPosition = Vector3.up * 2;
                ship.transform.localRotation = Quaternion.identity;
                ship.layer = LayerMask.NameToLayer("UI");
                AirShips.Add(ship);
                ship.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits out the 0.25 s opening tween before showing the ship.
    /// </summary>
    private IEnumerator _SetAirship()
    {
        yield return new WaitForSeconds(0.25f);
        SetAirship();
    }

    /// <summary>
    /// Pops in the airship for the browsed level, scaling it from zero to its stored scale over
    /// 0.25 s, and hides any other active ship. The action runs once for each ship hidden, so if no
    /// other ship was active it does not run at all and the tips it drives stay as they were.
    /// </summary>
    private void SetAirship(Action action = null)
    {
        Debug.LogError($"显示飞船等级：{index}");
        if (index <= 4)
        {
            for (int i = 0; i < AirShips.Count; i++)
            {
                if (i + 1 == index)
                {
                    // The scale is read before it is zeroed so that the tween restores the ship's
                    // existing scale.
                    Vector3 scale = AirShips[i].transform.localScale;
                    AirShips[i].transform.localScale = Vector3.zero;
                    AirShips[i].SetActive(true);

                    Tween tween = AirShips[i].transform.DOScale(scale, 0.25f);
                    tween.OnComplete(() =>
                    {
                        tween.Kill();
                    });
                }
                else if (AirShips[i].activeInHierarchy)
                {
                    AirShips[i].SetActive(false);
                    if (action != null)
                    {
                        action();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called once from Start.
    /// </summary>
    private void AddEventListener()
    {
        EventMgr.Ins.AddEventListener(EventID.EID_BasesystemUpgradeSucceed, LaterUpgradeReNewBar);
        EventMgr.Ins.AddEventListener(EventID.EID_BasesystemUpgradeCountdown, OnCountDown);
        // Both EID_BasesystemUpgradeSucceed handlers are removed in OnDestroy, so the form must be
        // destroyed to stop receiving them.
        EventMgr.Ins.AddEventListener(EventID.EID_BasesystemUpgradeSucceed, ShowLoadingState);
    }

    private void OnDestroy()
    {
        EventMgr.Ins.RemoveEventListener(EventID.EID_BasesystemUpgradeSucceed, LaterUpgradeReNewBar);
        EventMgr.Ins.RemoveEventListener(EventID.EID_BasesystemUpgradeCountdown, OnCountDown);
        EventMgr.Ins.RemoveEventListener(EventID.EID_BasesystemUpgradeSucceed, ShowLoadingState);
    }

    /// <summary>
    /// Handler for EID_BasesystemUpgradeSucceed alongside LaterUpgradeReNewBar. It resets the viewed
    /// level to the current base level.
    /// </summary>
    private void ShowLoadingState(CoreEvent coreEvent = null)
    {
        // Landing state makes later level moves skip the skill panel until OnLanding sets Skill
        // again.
        state = VIewState.Landing;
        index = BaseSystem.Instance.currentBaseLv;
    }

    /// <summary>
    /// Advances the state by one step: Skill to CountDowm, or CountDowm to Landing.
    /// </summary>
    private void OnCountDown(CoreEvent coreEvent = null)
    {
        state += 1;
    }


    /// <summary>
    /// Passes this form to the ad component for the base upgrade ad; unlike the discount buttons,
    /// it sets no clicked ad type.
    /// </summary>
    public void OnClickedBaseUpgradeAdmobButton()
    {
        GameMain.GameEntry.MyAdmobComponent.OnClickedBaseUpgradeAdmobButton(this);
    }
}
