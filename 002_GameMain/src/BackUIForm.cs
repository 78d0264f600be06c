/*
 * Shows a pop-up that pays out the coins earned while away. Init stores the elapsed time, slides
 * the panel up and shows the 1x amount. Cloce pays 1x and Double pays 2x, each through Money, then
 * each slides the panel down and closes it after the coin animation. The amount is the revenue
 * value from MainUIForm summed once per unit of time, with the time capped by the game's offline
 * limit.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

public class BackUIForm : BaseUIForm
{
    private static BackUIForm _instance;
    public Transform bg;
    public Button closeBtn;
    public Image coin;
    public Text describeText;
    public Button doubleBtn;
    public Text addText;

    Vector3 target = new Vector3(0f, -60f, 0f);
    Vector3 startPoint = new Vector3(0f, -1400f, 0f);
    /// <summary>
    /// Base sortingOrder of each child Canvas, in the order TransformUtils visits them. It is
    /// recorded on the first pass so that later passes add the layer offset to the original value
    /// instead of to an already offset one.
    /// </summary>
    private List<int> orders = new List<int>();

    private BackUIForm()
    {
    }

    public static BackUIForm Current
    {
        get { return _instance; }
    }

    // Use this for initialization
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
        var isfirst = false;
        var _index = 0;
        if (orders.Count == 0)
        {
            isfirst = true;
        }

        // Example: a canvas with sortingOrder 5 and orderInLayer 2 becomes 5 + 2 * 10 = 25.
        TransformUtils.SetAllComponentItem<Canvas>(this.transform, canvas =>
        {
            int order = 0;
            if (isfirst)
            {
                order = canvas.sortingOrder;
                orders.Add(order);
                canvas.sortingOrder = order + this.orderInLayer * 10;
            }
            else
            {
                order = orders[_index];
                canvas.sortingOrder = order + this.orderInLayer * 10;
                _index++;
            }
        });
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Double(GameObject go)
    {
        print("看视频双倍奖励");
        MainUIForm.Current.Top(false);
        Money(2);
        bg.DOLocalMove(startPoint, 0.25f).OnComplete(() =>
        {
            GetAnimationManager.instance.GetCoinAnimation();
            CloseUIForm();
        });
    }

    public void OnClickedAdmobDoubleIncomeButton()
    {
        GameMain.GameEntry.MyAdmobComponent.OnClickedAdmobWelcomeDoubleIncomeButton(this);
    }

    public void Init(long time)
    {
        // Top(true) here is paired with the Top(false) in Cloce and Double when the panel leaves.
        MainUIForm.Current.Top(true);
        this.time = time;
        bg.localPosition = startPoint;

        bg.DOLocalMove(target, 0.25f);

        addText.text = Unit2String.StringToUnit(MoneyString(1));
    }

    void Money(int index)
    {
        var str = MoneyString(index);
        // The reward is paid once: a second close or double during the slide-out finds no time
        // left and pays 0.
        time = 0;
        ArchiveManager.Off_Line = "";
        Debug.Log("离线收益" + str);
        ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, str);
        MainUIForm.Current.UpdateMoney();
    }

    string MoneyString(int index)
    {
        // Time is capped at Off_Line_Time. With a limit of 100, a time of 250 and index 2, rev is
        // added 200 times. A time of 0 or less leaves the result at "0".
        var t = time > GameControl.Instance.gameInfo.Off_Line_Time
            ? GameControl.Instance.gameInfo.Off_Line_Time
            : time;
        var str = "0";

        for (int i = 0; i < index; i++)
        {
            for (int j = 0; j < t; j++)
            {
                str = CalculatorUtil.Addtion(str, MainUIForm.Current.rev);
            }
        }

        return str;
    }

    void Cloce(GameObject go)
    {
        MainUIForm.Current.Top(false);
        // Closing without the ad pays 1x. Double is a separate path that pays 2x.
        Money(1);
       bg.DOLocalMove(startPoint, 0.25f).OnComplete(() =>
        {
            GetAnimationManager.instance.GetCoinAnimation();
            CloseUIForm();
        });
    }

    private long time;
}
