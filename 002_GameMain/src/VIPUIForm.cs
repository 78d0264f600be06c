using System.Collections.Generic;
using DG.Tweening;
using GameMain;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VIP, diamonds and time props pop-up with three tabs: 1 buys income time for diamonds and gives
/// free coins by ad, 2 offers the VIP subscription and its free trial, 3 sells the diamond packs
/// and gives free diamonds by ad. The free rewards wait on the "timeFree" and "diamondsFree"
/// timers.
/// </summary>
public class VIPUIForm : BaseUIForm
{
    private static VIPUIForm _instance;
    public static VIPUIForm Current
    {
        get { return _instance; }
    }
    private VIPUIForm() { }

    public Transform bg;
    public Button closeBtn;

    public Button timeTabBtn;
    public Button vipTabBtn;
    public Button diamondsTabBtn;
    public GameObject timePanel;
    public GameObject vipPanel;
    public GameObject diamondsPanel;

    /// <summary>
    /// One row per TimeProps entry, in table order.
    /// </summary>
    public List<Button> timePropBtns;
    public List<Text> timePropTimeTexts;
    public List<Text> timePropCoinTexts;
    public List<Text> timePropDiamondsTexts;
    public Button timeFreeBtn;
    public Text timeFreeText;

    /// <summary>
    /// The free trial button; IAPComponent hides it once the subscription is bought.
    /// </summary>
    public Button statrBtn;
    public Button vipBtn;
    public Text vipPriceText;

    /// <summary>
    /// One row per consumable product of IAPComponent, in its order.
    /// </summary>
    public List<Button> diamondsBtns;
    public List<Text> diamondsCountTexts;
    public List<Text> diamondsPriceTexts;
    public Button diamondsFreeBtn;
    public Text diamondsFreeText;

    private const string TimeFreeTimer = "timeFree";
    private const string DiamondsFreeTimer = "diamondsFree";

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
    }

    void Start()
    {
        UtilsUGUI.SetOnClick(closeBtn.gameObject, Cloce);
        closeEvent = Cloce;
        UtilsUGUI.SetOnClick(timeTabBtn.gameObject, go => ShowTab(1));
        UtilsUGUI.SetOnClick(vipTabBtn.gameObject, go => ShowTab(2));
        UtilsUGUI.SetOnClick(diamondsTabBtn.gameObject, go => ShowTab(3));
        for (int i = 0; i < timePropBtns.Count; i++)
        {
            int index = i;
            timePropBtns[i].onClick.AddListener(() => BuyTimeProp(index));
        }
        for (int i = 0; i < diamondsBtns.Count; i++)
        {
            int index = i;
            diamondsBtns[i].onClick.AddListener(() => BuyDiamonds(index));
        }
        timeFreeBtn.onClick.AddListener(OnClickedFreeGoldButton);
        diamondsFreeBtn.onClick.AddListener(OnClickedFreeDiamondButton);
        statrBtn.onClick.AddListener(OnClickedFreeTrialButton);
        vipBtn.onClick.AddListener(OnClickedVIPButton);
    }

    /// <summary>
    /// tab: 1 time props and gold, 2 VIP, 3 diamonds.
    /// </summary>
    public void Init(int tab)
    {
        ShowTab(tab);
        Tween();
    }

    /// <summary>
    /// Shows one tab's panel and fills it from its table.
    /// </summary>
    void ShowTab(int tab)
    {
        timePanel.SetActive(tab == 1);
        vipPanel.SetActive(tab == 2);
        diamondsPanel.SetActive(tab == 3);
        switch (tab)
        {
            case 1:
                InitTimeProps();
                break;
            case 2:
                InitVIP();
                break;
            case 3:
                InitDiamonds();
                break;
        }
        SetDown();
    }

    /// <summary>
    /// Each row shows its hours, the coins that many seconds of income give now, and its price.
    /// </summary>
    void InitTimeProps()
    {
        List<TimeProps> timeProps = GameControl.Instance.TimeProps;
        for (int i = 0; i < timePropBtns.Count; i++)
        {
            bool show = i < timeProps.Count;
            timePropBtns[i].gameObject.SetActive(show);
            if (!show)
            {
                continue;
            }
            timePropTimeTexts[i].text = (timeProps[i].time / 60d / 60d) + "hours";
            timePropCoinTexts[i].text = Unit2String.StringToUnit(IncomeOf((long)timeProps[i].time));
            timePropDiamondsTexts[i].text = timeProps[i].diamonds.ToString();
        }
    }

    /// <summary>
    /// The free trial button shows only while no subscription is held.
    /// </summary>
    void InitVIP()
    {
        statrBtn.gameObject.SetActive(!GameEntry.MyIAPComponent.HasSubscriptionVIP);
        List<SubscriptionProductData> products = GameEntry.MyIAPComponent.CurrentSubscriptionProductDatas;
        if (products != null && products.Count > 0)
        {
            vipPriceText.text = "$" + products[0].Price;
        }
    }

    void InitDiamonds()
    {
        List<ConsumableProductData> products = GameEntry.MyIAPComponent.CurrentConsumableProductDatas;
        for (int i = 0; i < diamondsBtns.Count; i++)
        {
            bool show = products != null && i < products.Count;
            diamondsBtns[i].gameObject.SetActive(show);
            if (!show)
            {
                continue;
            }
            diamondsCountTexts[i].text = products[i].DiamondCount.ToString();
            diamondsPriceTexts[i].text = "$" + products[i].USDPrice;
        }
    }

    /// <summary>
    /// The income of the given seconds at the current revenue per second, as offline income counts
    /// it.
    /// </summary>
    string IncomeOf(long seconds)
    {
        string coin = "0";
        for (long i = 0; i < seconds; i++)
        {
            coin = CalculatorUtil.Addtion(coin, MainUIForm.Current.rev);
        }
        return coin;
    }

    /// <summary>
    /// Pays the row's diamonds and credits its seconds of income; without enough diamonds the
    /// diamonds tab opens.
    /// </summary>
    void BuyTimeProp(int index)
    {
        TimeProps timeProp = GameControl.Instance.TimeProps[index];
        if (ArchiveManager.Diamonds >= timeProp.diamonds)
        {
            ArchiveManager.Diamonds -= (int)timeProp.diamonds;
            GiveCoin((long)timeProp.time);
        }
        else
        {
            ShowTab(3);
        }
    }

    void GiveCoin(long seconds)
    {
        string coin = IncomeOf(seconds);
        ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, coin);
        MainUIForm.Current.UpdateMoney();
        MainUIForm.Current.OpenGetView(0, Unit2String.StringToUnit(coin));
        InitTimeProps();
    }

    /// <summary>
    /// The store answers through IAPComponent: ProcessPurchase on success, OnPurchaseFailed
    /// otherwise.
    /// </summary>
    void BuyDiamonds(int index)
    {
        GameEntry.MyIAPComponent.BuyConsumableProductByIndex(index);
    }

    public void OnClickedFreeTrialButton()
    {
        GameEntry.MyIAPComponent.OnClickedFreeTrialButton(this);
    }

    public void OnClickedVIPButton()
    {
        GameEntry.MyIAPComponent.BuySubscription();
    }

    public void OnClickedFreeGoldButton()
    {
        GameEntry.MyAdmobComponent.OnClickedFreeGoldButton(this);
        // In the editor no ad is shown, so the reward is granted at once.
        if (Application.isEditor)
        {
            TimeFreeClick();
        }
    }

    public void OnClickedFreeDiamondButton()
    {
        GameEntry.MyAdmobComponent.OnClickedFreeDiamondButton(this);
        if (Application.isEditor)
        {
            ExcuteAdmonReward();
        }
    }

    /// <summary>
    /// Free coins after the ad: a TimeCD row drawn by its probability gives that many seconds of
    /// income, then the "timeFree" timer runs for gameInfo.TimeCD seconds. Nothing is given while
    /// the timer runs.
    /// </summary>
    public void TimeFreeClick()
    {
        if (GameObject.Find(TimeFreeTimer) != null)
        {
            return;
        }
        List<TimeCD> timeCDs = GameControl.Instance.timeCDs;
        GiveCoin((long)timeCDs[RandomIndex(timeCDs, row => row.probability)].Time);
        TimerCtrl.Instance.CreateTimer(TimeFreeTimer, (long)GameControl.Instance.gameInfo.TimeCD, timeFreeText, null, true);
        SetDown();
    }

    /// <summary>
    /// Free diamonds after the ad: a DiamondsCD row drawn by its probability, then the
    /// "diamondsFree" timer runs for gameInfo.DiamondsCD seconds. Nothing is given while the timer
    /// runs.
    /// </summary>
    public void ExcuteAdmonReward()
    {
        if (GameObject.Find(DiamondsFreeTimer) != null)
        {
            return;
        }
        List<DiamondsCD> diamondsCDs = GameControl.Instance.diamondsCDs;
        // GetUIForm credits the diamonds of id 1 in Init.
        MainUIForm.Current.OpenGetView(1, diamondsCDs[RandomIndex(diamondsCDs, row => row.probability)].Diamonds);
        MainUIForm.Current.UpdateMoney();
        TimerCtrl.Instance.CreateTimer(DiamondsFreeTimer, (long)GameControl.Instance.gameInfo.DiamondsCD, diamondsFreeText, null, true);
        SetDown();
    }

    /// <summary>
    /// The rows' probabilities are weights: with 50, 35 and 15 a roll of 0 to 99 below 50 gives row
    /// 0, below 85 row 1, else row 2.
    /// </summary>
    int RandomIndex<T>(List<T> rows, System.Func<T, double> probability)
    {
        double total = 0;
        for (int i = 0; i < rows.Count; i++)
        {
            total += probability(rows[i]);
        }
        double roll = Random.Range(0f, (float)total);
        for (int i = 0; i < rows.Count; i++)
        {
            if (roll < probability(rows[i]))
            {
                return i;
            }
            roll -= probability(rows[i]);
        }
        return rows.Count - 1;
    }

    /// <summary>
    /// Refreshes the free buttons: while a timer runs its button is off and its text shows the
    /// countdown, otherwise the button offers the free reward. The main screen's VIP warning
    /// shows while either reward is free.
    /// </summary>
    public void SetDown()
    {
        SetFreeButton(TimeFreeTimer, timeFreeBtn, timeFreeText);
        SetFreeButton(DiamondsFreeTimer, diamondsFreeBtn, diamondsFreeText);
        MainUIForm.Current.vipWarning.SetActive(GameObject.Find(DiamondsFreeTimer) == null || GameObject.Find(TimeFreeTimer) == null);
    }

    void SetFreeButton(string timerName, Button button, Text text)
    {
        GameObject timerObj = GameObject.Find(timerName);
        if (timerObj != null)
        {
            // A timer restored from the save has no text yet; it writes the countdown from the
            // next tick.
            Timer timer = timerObj.GetComponent<Timer>();
            timer.text = text;
            if (timer._text.Length > 0)
            {
                text.text = timer._text;
            }
            button.interactable = false;
        }
        else
        {
            text.text = "FREE";
            button.interactable = true;
        }
    }

    public void Tween()
    {
        MainUIForm.Current.Top(true);
        bg.localScale = Vector3.zero;
        bg.DOScale(1, 0.25f);
    }

    void Cloce(GameObject gameObject)
    {
        CloseVIPUIForm();
    }

    /// <summary>
    /// Shrinks the panel, then closes the form; does nothing while the form is not showing.
    /// </summary>
    public void CloseVIPUIForm()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        MainUIForm.Current.Top(false);
        bg.DOScale(0, 0.25f).OnComplete(() =>
        {
            CloseUIForm();
        });
    }
}
