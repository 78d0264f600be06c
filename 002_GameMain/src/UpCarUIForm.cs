/*
 * Popup for the car in a box. Init takes the box, shows its level, sprite, income and speed bars
 * and a gem price, then slides the panel in. Display plays an effect and hides these details for 2
 * s before ShowData reveals them. The close button returns the box to BoxControl's pool, while the
 * gem or ad path closes the form and then plays the box's _DoDakaiAnimation.
 */
using DG.Tweening;
using GameMain;
using SUIFW;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpCarUIForm : BaseUIForm
{
    private static UpCarUIForm _instance;
    public static UpCarUIForm Current
    {
        get { return _instance; }
    }
    public GameObject m_goAnimationEffect;
    public Text m_txtLV;
    public Transform bg;
    public Button closeBtn;
    public GameObject bar;
    public Image incomeBar;
    public Image speedBar;
    public Image car;
    private Sprite carSprite;
    public Button freeBtn;
    public Button diamondBtn;
    public Text diamondText;

    /// <summary>
    /// Passed to GetAssetFromPath with the car level appended, e.g. level 5 uses
    /// "MyAtlas/Ui/harvester/5".
    /// </summary>
    private string path = "MyAtlas/Ui/harvester/";

    private int diamond;
    private Box box;

    private Vector3 target = new Vector3(0, -60f, 0);
    private Vector3 startPoint = new Vector3(0, -1400, 0);
    /// <summary>
    /// The original sorting order of each child Canvas, recorded on the first Init.
    /// </summary>
    private List<int> orders = new List<int>();
    private UpCarUIForm()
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
    }

    private void OnEnable()
    {
    }
    private void Start()
    {
        UtilsUGUI.SetOnClick(freeBtn.gameObject, go => FreeOnClick());
        UtilsUGUI.SetOnClick(diamondBtn.gameObject, go => DiamondOnClick());
        UtilsUGUI.SetOnClick(closeBtn.gameObject,Cloce);
        closeEvent = Cloce;
    }

    public override void Display()
    {
        base.Display();
        m_goAnimationEffect.SetActive(true);

        m_txtLV.gameObject.SetActive(false);
        car.gameObject.SetActive(false);
        closeBtn.gameObject.SetActive(false);
        speedBar.gameObject.SetActive(false);
        incomeBar.gameObject.SetActive(false);

        // ShowData is invoked by name after 2 s; ExcuteAD and a gem purchase call it directly, so
        // the details appear even if they close sooner.
        Invoke("ShowData", 2f);
    }

    public void ShowData()
    {
        m_goAnimationEffect.SetActive(false);

        m_txtLV.gameObject.SetActive(true);
        car.gameObject.SetActive(true);
        closeBtn.gameObject.SetActive(true);
        speedBar.gameObject.SetActive(true);
        incomeBar.gameObject.SetActive(true);
    }

    public void Init(Box box)
    {
        #region Canvas
        bool isfirst = false;
        int _index = 0;
        if (orders.Count == 0)
        {
            isfirst = true;
        }
        // The first call records each canvas's own order, and later calls reuse the stored order
        // by visit position. This keeps the orderInLayer × 10 offset from being added twice, e.g.
        // order 5 with orderInLayer 2 stays 25 rather than growing to 45.
        TransformUtils.SetAllComponentItem<Canvas>(transform, (canvas) =>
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
        #endregion
        MainUIForm.Current.Top(true);
        this.box = box;
        Debug.LogError("等级" + box.carLv);
        m_txtLV.text = string.Format("Lv:{0}", box.carLv);
        bg.localPosition = startPoint;
        string path1 = GameEntry.OtherData.GetAssetFromPath(path + box.carLv);
        carSprite = GameEntry.OtherData.GetSpriteFromAsset(GameEntry.OtherData[path1]);

        // Income fills as carLv / cars.Count (5 of 20 gives 0.25); speed is cars[Count -
        // carLv].Speed over cars[0].Speed, so carLv must lie between 1 and cars.Count.
        incomeBar.fillAmount = (float)box.carLv / GameControl.Instance.cars.Count;
        speedBar.fillAmount = (float)GameControl.Instance.cars[GameControl.Instance.cars.Count - box.carLv].Speed / (float)GameControl.Instance.cars[0].Speed;
        car.sprite = carSprite;
        // The price is the car entry's Diamonds with a floor of 10, e.g. 6 becomes 10 and 25 stays
        // 25.
        diamond = GameControl.Instance.cars[box.carLv-1].Diamonds < 10 ? 10 : GameControl.Instance.cars[box.carLv-1].Diamonds;
        diamondText.text = diamond.ToString();
        bg.DOLocalMove(target, 0.25f);
    }
    // Update is called once per frame
    void Update()
    {

    }

    private void FreeOnClick()
    {
        Debug.LogError("！！！看视频！！！");
        GameEntry.MyAdmobComponent.OnClickedAdmobFreeCarFreeUpGraderButton(this);
    }

    public void ExcuteAD()
    {
        Debug.LogError("处理广告");
        ShowData();
        BtnCloce();
    }

    private void DiamondOnClick()
    {
        Debug.LogError("钻石");
        if(ArchiveManager.Diamonds >= diamond)
        {
            ArchiveManager.Diamonds -= diamond;
            MainUIForm.Current.UpdateMoney();
            ShowData();
            BtnCloce();
        }
        else
        {
            MainUIForm.Current.OpenVip();
        }
    }

    /// <summary>
    /// The close-button path hands the box back to BoxControl's pool after the slide-out; BtnCloce
    /// keeps the box and plays its animation instead.
    /// </summary>
    private void Cloce(GameObject gameObject)
    {
        MainUIForm.Current.Top(false);
        bg.DOLocalMove(startPoint, 0.25f).OnComplete(() =>
        {
            BoxControl.Instance.EnteringPool(box.gameObject);
            CloseUIForm();
        });
    }
    private void BtnCloce()
    {
        MainUIForm.Current.Top(false);
        bg.DOLocalMove(startPoint, 0.25f).OnComplete(() =>
        {
            CloseUIForm();
            box._DoDakaiAnimation();
        });
    }
}
