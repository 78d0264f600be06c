/*
 * Pop-up that sells timed speed and income boosts for diamonds. Start binds the buttons and reads
 * each diamond button's DBtn id, which indexes GameControl.Instance.buttonInfos for the price.
 * Each show calls Tween, which restarts the spine loops, lifts every child canvas above the form's
 * layer and scales in bg1 and then bg. A successful purchase sets m_showEffect, and when the form
 * is later disabled that flag spawns the speed effect prefab unless PropSpeedEffect is already
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using SUIFW;
public class PropUIForm : BaseUIForm
{
    private static PropUIForm _instance;
    public static PropUIForm Current
    {
        get { return _instance; }
    }
    private PropUIForm() { }

    public Transform bg;
    public Transform bg1;
    public Button closeBtn;
    public Image speedBar;
    public Image incomeBar;
    public Text speedTiemText;

    public Text m_txtSpeedCount;
    public Text m_txtIncomeCount;
    public Text incomeTiemText;
    public Button speedFreeBtn;
    public Button incomeFreeBtn;
    public Button speedDBtn;
    public Button incomeDBtn;
    public SkeletonAnimation[] spines;
    public SkeletonAnimation _spines;
    public GameObject carAnimation;
    public RawImage RawImage;
    float scrollOffset = 0;
    int speedDId;
    int incomeDId;
    /// <summary>
    /// Authored sorting orders of the child canvases, captured on the first Tween in traversal
    /// order. Later shows reapply them by index, so the layer offset is added to the base order
    /// each time instead of piling up.
    /// </summary>
    List<int> orders = new List<int>();

    public bool m_showEffect =false;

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
        UtilsUGUI.SetOnClick(speedFreeBtn.gameObject, SpeedFree);
        UtilsUGUI.SetOnClick(incomeFreeBtn.gameObject, IncomeFree);
        UtilsUGUI.SetOnClick(speedDBtn.gameObject, SpeedD);
        UtilsUGUI.SetOnClick(incomeDBtn.gameObject, IncomeD);
        RecoveryDisplay();
        speedDId = speedDBtn.transform.GetComponent<DBtn>().id;
        incomeDId = incomeDBtn.transform.GetComponent<DBtn>().id;
    }

    public void OnEnable()
    {
        // Reset on every enable so the effect on disable only follows a purchase made during this
        // show.
        m_showEffect = false;
    }

    public void OnDisable()
    {
        if (m_showEffect)
        {
            m_showEffect = false;

            if (!PropSpeedEffect.m_enable)
            {
                UnityEngine.Object UIObject = GameMain.GameEntry.OtherData["SpeedEffectAnimation"] as GameObject;
                if (UIObject != null)
                    UnityEngine.Object.Instantiate(UIObject);
            }
        }
    }

    void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            // The offset grows by one UV unit per second, so the image's texture keeps moving
            // sideways while the form is active.
            scrollOffset += Time.deltaTime;
            RawImage.uvRect = new Rect(-scrollOffset, 0, 1, 1); ;
        }
    }

    public void Tween()
    {
        InitAnimation();
        bool isfirst = false;
        int index = 0;
        if (orders.Count == 0)
        {
            isfirst = true;
        }
        TransformUtils.SetAllComponentItem<Canvas>(transform, delegate (Canvas canvas) {
            int orderInOne = 0;
            if (isfirst)
            {
                orderInOne = canvas.sortingOrder;
                orders.Add(orderInOne);
                // Example: a canvas authored at order 5 with orderInLayer 3 gets 5 + 30 = 35.
                canvas.sortingOrder = orderInOne + orderInLayer * 10;
            }
            else
            {
                orderInOne = orders[index];
                canvas.sortingOrder = orderInOne + orderInLayer * 10;
                index++;
            }
            
        
        });
        MainUIForm.Current.Top(true);
        bg.localScale = Vector3.zero;
        bg1.localScale = Vector3.zero;
        // bg1 grows first and bg follows once it finishes; Cloce shrinks them in the reverse
        // order.
        bg1.DOScale(1, 0.25f).OnComplete(() =>
        {
            bg.DOScale(1, 0.25f);
        });
    }

    void Cloce(GameObject gameObject)
    {
        MainUIForm.Current.Top(false);
        bg.DOScale(0, 0.25f).OnComplete(() =>
        {
            bg1.DOScale(0, 0.25f).OnComplete(() =>
            {
                CloseUIForm();
            });
        });
    }

    void SpeedFree(GameObject gameObject)
    { 
    }

    void IncomeFree(GameObject gameObject)
    {
    }

    void SpeedD(GameObject gameObject)
    {
        print("速度钻石按钮事件");
        // The price is compared against the balance and is cast to int when deducted. props[0]
        // supplies the boost duration, and a short balance opens the VIP form instead.
        if (ArchiveManager.Diamonds >= GameControl.Instance. buttonInfos[speedDId].diamonds)
        {
            ArchiveManager.Diamonds -= (int)GameControl.Instance.buttonInfos[speedDId].diamonds;
            MainUIForm.Current.UpdateMoney();
            GameMain.GameEntry.OtherData.AddX2SpeedeCountDonwTime((float)GameControl.Instance.props[0].time);
            Debug.LogError("钱够");
            m_showEffect = true;

        }
        else
        {
            MainUIForm.Current.OpenVip();
            Debug.LogError("钱不够");
        }  
    }

    void IncomeD(GameObject gameObject)
    {
        print("收入钻石按钮事件");
        if (ArchiveManager.Diamonds >= GameControl.Instance.buttonInfos[incomeDId].diamonds)
        {
            ArchiveManager.Diamonds -= (int)GameControl.Instance.buttonInfos[incomeDId].diamonds;
            MainUIForm.Current.UpdateMoney();
            // Same flow as SpeedD, using the income button's price and props[1] for the duration.
            GameMain.GameEntry.OtherData.AddX3IncomeCountDonwTime((float)GameControl.Instance.props[1].time);

            m_showEffect = true;
        }
        else
        {
            MainUIForm.Current.OpenVip();
        }
    }

    public void BuySpeedTime()
    {
    }

    public void OnSpeedTimeChanged(Timer timer)
    {
        Debug.LogError("速度增益Buff时间结束");
    }

    public void BuyIncomeTime()
    {
        // Starts the triple-income countdown on BaseSystem.
        Singleton<BaseSystem>.Instance.StartExcuteThreeIncomeCountdown();
    }

    public void OnIncomeTimeChanged(Timer timer)
    {
    }
    void RecoveryDisplay()
    {
    }

    public void OnClickedAdmobSpeedButton()
    {
        // Delegates the speed button's ad flow to MyAdmobComponent, passing this form.
        GameMain.GameEntry.MyAdmobComponent.OnClickedAdmobSpeedButton(this);
    }

    public void OnClickedAdmobIncomeButton()
    {
        GameMain.GameEntry.MyAdmobComponent.OnClickedAdmobIncomeButton(this);
    }

    void InitAnimation()
    {
        for (int i = 0; i < spines.Length; i++)
        {
            spines[i].state.SetAnimation(0, "daoju_che", true);
            // Spine meshes sort at orderInLayer * 10 + 1, one above the form's layer base.
            spines[i].GetComponent<MeshRenderer>().sortingOrder = orderInLayer * 10 + 1;
        }
        
        string animationName =  "wewewe";
        _spines.state.SetAnimation(0, animationName, true);
        _spines.GetComponent<MeshRenderer>().sortingOrder = orderInLayer * 10 + 1;
    }
}
