/*
 * Runs the daily sign-in popup. Init fills one slot per prize from GameControl.Instance.signIns,
 * highlights the 1-based day, slides the two panels in and restacks the canvases. Display sets the
 * claim button from IsSign(). A claim runs SignIn, which marks the slot, advances
 * ArchiveManager.Days with wrap-around, stores today's date and calls Close1 one second later.
 * Close1 and the close button's Cloce both slide the panels out in reverse order, refresh the main
 * UI's daily warning and close the form; Close1 also opens the reward view for the claimed day.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SUIFW;
public class SignUIForm : BaseUIForm
{
    private static SignUIForm _instance = null;
    public static SignUIForm Current
    {
        get
        {
            return _instance;
        }
    }
    private SignUIForm() { }

    #region 成员变量
    public Transform bg;
    public Transform bg1;
    public UnityEngine.UI.Button closeBtn;
    public List<Text> dayList;
    public List<Image> prizeList;
    public List<Text> countList;
    public List<GameObject> maskList;
    public Button claimBtn;
    public GameObject m_goEffectButton;
    public Sprite DImage;
    public Sprite coinImage;
    public Sprite carImage;
    public GameObject eff;
    public GameObject eff_tishi;
    private int day;
    /// <summary>
    /// Slide endpoints in local space: bg1 moves between startPoint and target, and bg moves
    /// between bgStartPoint and bgTarget, each in 0.25 s.
    /// </summary>
    Vector3 target = new Vector3(10, 0, 0);
    Vector3 startPoint = new Vector3(742, 0, 0);
    Vector3 bgTarget = new Vector3(42.3f, -8.6f, 0);
    Vector3 bgStartPoint = new Vector3(753, -8.6f, 0);
    Color color1 = new Color32(90, 203, 255, 255);
    Color color2 = new Color32(255, 239, 101, 255);
    List<int> orders = new List<int>();//记录canvas的首个Order
    #endregion

    #region 生命周期
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        //一定要设置，UI窗体的脚本，当前的window的属性是类型是什么?
        CurrentUIType.UIForms_Type = UIFormType.PopUp;

        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
    }
    public void OnEnable()
    {
    }
    #endregion

    #region 外部调用
    /// <summary>
    /// day is 1-based. dayList, countList, maskList and signIns each need at least prizeList.Count
    /// entries, because the loop indexes all of them by i.
    /// </summary>
    public void Init(int day)
    {
        this.day = day;
        bg1.localPosition = startPoint;
        bg.localPosition = bgStartPoint;

        eff_tishi.SetActive(false);
        for (int i = 0; i < prizeList.Count; i++)
        {
            dayList[i].text = GameControl.Instance.signIns[i].Day.ToString();
            if (i + 1 == day)
            {
                dayList[i].color = color2;

                // The hint effect is moved under today's slot and centered there only while a
                // claim is still possible.
                if (GameControl.Instance.IsSign())
                {
                    eff_tishi.SetActive(true);

                    eff_tishi.transform.SetParent(maskList[i].transform.parent);
                    eff_tishi.transform.localPosition = Vector3.zero;
                }
            }
            else
            {
                dayList[i].color = color1;
            }
            // Reward 0 and 2 share the coin sprite, 1 uses DImage and 3 uses the car sprite; any
            // other value leaves the slot's sprite unchanged.
            if (GameControl.Instance.signIns[i].Reward == 0 || GameControl.Instance.signIns[i].Reward == 2)
            {
                prizeList[i].sprite = coinImage;
            }
            else if (GameControl.Instance.signIns[i].Reward == 1)
            {
                prizeList[i].sprite = DImage;
            }
            else if (GameControl.Instance.signIns[i].Reward == 3)
            {
                prizeList[i].sprite = carImage;
            }

            countList[i].text = GameControl.Instance.signIns[i].Display;
            // Masks are only hidden here and never shown, so days before today keep the claimed
            // mask that the view holds shown.
            if (i + 1 >= day)
            {
                maskList[i].SetActive(false);
            }

        }

        eff.gameObject.SetActive(false);
        Tween();



        // On the first Init, orders records each canvas's own sortingOrder. Later calls reuse
        // those saved values by visit order, so the offset does not pile up. For example, a canvas
        // at 2 with orderInLayer 3 gets 32 every time, not 32 and then 62.
        bool isfirst = false;
        int _index = 0;
        if (orders.Count == 0)
        {
            isfirst = true;
        }
        TransformUtils.SetAllComponentItem<Canvas>(transform, (Canvas canvas) =>
        {
            int order = 0;
            if (isfirst)
            {
                order = canvas.sortingOrder;
                orders.Add(order);
                canvas.sortingOrder = order + orderInLayer * 10;
            }
            else
            {
                order = orders[_index];
                canvas.sortingOrder = order + orderInLayer * 10;
                _index++;
            }
        });
    }

    void Start()
    {
        UtilsUGUI.SetOnClick(claimBtn.gameObject, (go) =>
        {
            ClaimClick();
        });
        // The close button and the closeEvent hook both go through Cloce, the slide-out path that
        // gives no reward.
        UtilsUGUI.SetOnClick(closeBtn.gameObject, Cloce);
        closeEvent = Cloce;
    }

    public override void Display()
    {
        base.Display();
        // The claim button, its effect and its sprite all follow IsSign(): yellow and clickable
        // when a claim is possible, blue and disabled otherwise.
        claimBtn.interactable = GameControl.Instance.IsSign();
        m_goEffectButton.SetActive(GameControl.Instance.IsSign());
        if (!GameControl.Instance.IsSign())
        {
            claimBtn.GetComponent<Image>().sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset
                (GameMain.GameEntry.OtherData["ui_common_button_blue"]);
        }
        else
        {
            claimBtn.GetComponent<Image>().sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset
                (GameMain.GameEntry.OtherData["ui_common_button_yellow"]);
        }
    }

    void Update()
    {

    }
    /// <summary>
    /// The button's interactable state is set only in Display, so IsSign() is checked again at
    /// click time.
    /// </summary>
    void ClaimClick()
    {
        if (GameControl.Instance.IsSign())
        {
            SignIn();
        }
        else
        {
            Debug.LogError("不能领取!");
        }
    }

    public void SignIn()
    {
        print("领取签到奖励" + day);
        eff_tishi.SetActive(false);

        // day - 1 turns the 1-based day into the slot index; the claim effect is placed on that
        // slot's mask.
        maskList[day - 1].SetActive(true);
        eff.transform.position = maskList[day - 1].transform.position;
        eff.transform.gameObject.SetActive(true);

        // Advances the stored day and wraps after the last slot. With 7 masks, Days 3 becomes 4
        // and Days 7 becomes 1.
        ArchiveManager.Days = ArchiveManager.Days % maskList.Count + 1;
        ArchiveManager.Year = System.DateTime.Now.Year;
        ArchiveManager.Month = System.DateTime.Now.Month;
        ArchiveManager.Day = System.DateTime.Now.Day;

        // Close1 runs one second later, so the claim effect stays visible before the panels slide
        // out.
        Invoke("Close1", 1);
    }

    void Tween()
    {
        MainUIForm.Current.Top(true);
        // bg1 slides in first, and bg starts only after it finishes; both close paths run the
        // reverse order.
        bg1.DOLocalMove(target, 0.25f).OnComplete(delegate
        {
            bg.DOLocalMove(bgTarget, 0.25f);
        });
    }

    void Cloce(GameObject gameObject)
    {
        MainUIForm.Current.Top(false);
        bg.DOLocalMove(bgStartPoint, 0.25f).OnComplete(delegate
        {
            bg1.DOLocalMove(startPoint, 0.25f).OnComplete(delegate
            {
                Warning();
                CloseUIForm();
            });
        });
    }
    void Close1()
    {
        MainUIForm.Current.Top(false);
        bg.DOLocalMove(bgStartPoint, 0.25f).OnComplete(delegate
        {
            bg1.DOLocalMove(startPoint, 0.25f).OnComplete(delegate
            {
                Warning();
                CloseUIForm();
                // day still holds the claimed day, because SignIn changes only
                // ArchiveManager.Days. The reward view therefore gets that day's Reward and Count
                // after the form closes.
                MainUIForm.Current.OpenGetView((int)GameControl.Instance.signIns[day - 1].Reward, GameControl.Instance.signIns[day - 1].Count, null, UnitType.Default, true);
            });
        });
    }

    /// <summary>
    /// Hides the main UI's daily warning once IsSign() reports that nothing is left to claim.
    /// </summary>
    void Warning()
    {
        if (!GameControl.Instance.IsSign())
        {
            MainUIForm.Current.dailyWarning.SetActive(false);
        }
    }
    #endregion
}
